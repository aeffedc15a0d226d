/*
 * Fills three ten-row ranking tables, one for each ranking kind, from the string list that the
 * unit data returns for that kind.
 */
using System.Collections.Generic;
using UnityEngine;
using CoreSystem;

public class ViewRankHandler : ComponentsBase
{
	[SerializeField][SetComponent("RankText0/Text{0}",10)]
	private valueControl[] _atk;
	[SerializeField][SetComponent("RankText1/Text{0}",10)]
	private valueControl[] _def;
	[SerializeField][SetComponent("RankText2/Text{0}",10)]
	private valueControl[] _deth;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void DrawList ()
	{
		DrawListView (_atk, HDDataSetDef.ENUMUNITRANKING.攻撃ダメージ);
		DrawListView (_def, HDDataSetDef.ENUMUNITRANKING.反撃ダメージ);
		DrawListView (_deth, HDDataSetDef.ENUMUNITRANKING.討伐数);
	}
	
	private void DrawListView (valueControl[] dat, HDDataSetDef.ENUMUNITRANKING m)
	{
		List<string> tmp = _userData.UnitData.UnitRankingSort (m);
		

		int k = 0;
		// Each row reads three entries, because n also gains 2 at the end. Row k uses tmp[3k] as
		// an ExValue.jobImage index, tmp[3k+1] as text and tmp[3k+2] as a number, so row 2 reads
		// tmp[6] to tmp[8]. The list needs at least 30 entries, and an empty first entry hides the
		// row.
		for (int n = 0; k < 10; n++) {
			
			
			Debug.Log ("_userData.UnitData.UnitRankingSort.s[" + n + "]= " + tmp [n]);
			
			if (!string.IsNullOrEmpty (tmp [n])) {
				string img = ExValue.jobImage [int.Parse (tmp [n])];
				dat [k].TextTarget2.text = tmp [n + 1];
				dat [k].value1 = int.Parse (tmp [n + 2]);
				dat [k].SetImage (img);
			}
			dat [k].gameObject.SetActive (!string.IsNullOrEmpty (tmp [n]));
			
			k++;
			n += 2;
		}
		
		
	}
}
