/*
 * Writes one mission's name, ranks, rate, difficulty label and star rating into the row's text
 * controls.
 */
using UnityEngine;
using CoreSystem;

public class ViewClearListInfoHandler : ComponentsBase
{
	[SerializeField][SetComponent("name")]
	private valueControl _name;
	[SerializeField][SetComponent("crank")]
	private valueControl _crank;
	[SerializeField][SetComponent("srank")]
	private valueControl _srank;
	[SerializeField][SetComponent("rate")]
	private valueControl _rate;
	[SerializeField][SetComponent("def")]
	private valueControl _def;
	[SerializeField][SetComponent("def2")]
	private valueControl _def2;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void DrawData (DataSet.MissionInfo d)
	{
		_name.text = d.name;
		_crank.text = d.rank;
		_srank.text = d.score;
		// The rate is shown with three decimals, so 0.5 reads "0.500".
		_rate.text = ((float)d.rate).ToString ("F3");
		
		_def.text = HDDataSetDef.STRDIFFICULTY [d.difficulty];
		// Cleared first so that a redraw replaces the stars instead of adding to them; difficulty2
		// of 3 gives "★★★", and zero or less gives nothing.
		_def2.text = string.Empty;
		
		for (int k = 0; k < d.difficulty2; k++)
			_def2.text += "★";
		
	}

}
