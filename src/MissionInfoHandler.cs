/*
 * Renders one mission's briefing into the panel. It shows the name, the deadline and action-point
 * requirement, resource rewards, and attack and retreat turn targets. It also shows win, loss and
 * special conditions, item rewards for the current difficulty, a thumbnail, a description and a
 * short status block. DrawList does all of this from a MissionDataSet plus the user's difficulty,
 * r18 mode, unit masks and force data. The panel reflects those values only as they were at the
 * time of the call.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

//----------------------------------------------------------------------------------------------
// 任務説明のハンドラ
//----------------------------------------------------------------------------------------------
public class MissionInfoHandler : ComponentsBase 
{
	[SerializeField][SetComponent("caption1")]			valueControl captionText;
	[SerializeField][SetComponent("limitText")]			valueControl limit;
	[SerializeField][SetComponent("resource{0}", 4)]	valueControl[] resource;
	[SerializeField][SetComponent("goal")]				valueControl goal;
	[SerializeField][SetComponent("provision")]			valueControl provision;
	[SerializeField][SetComponent("sideview/Image")]	Image sideImage;
	[SerializeField][SetComponent("sideview/comment")]	valueControl comment;
	[SerializeField][SetComponent("winText")]			valueControl winText;
	[SerializeField][SetComponent("loseText")]			valueControl loseText;
	[SerializeField][SetComponent("ssText")]			valueControl ssText;
	[SerializeField][SetComponent("itemText")]			valueControl itemText;
	[SerializeField][SetComponent("infoText")]			valueControl infoText;
	[SerializeField]									Image _r18mode;
	[SerializeField]									Image _masks;
	//----------------------------------------------------------------------------------------------
	/*暫定*/ public override void ResetControlComponents(){SetControlComponents();}
	/*暫定*/ public override void SetControlComponents(){}	
	//----------------------------------------------------------------------------------------------
	void Start(){
	}
	//----------------------------------------------------------------------------------------------
	public void DrawList(DataSet.MissionDataSet d){
		// 難易度
		int diff = GameDatas.Instance.userData.gameData.difficulty;
		
		// 名称
		if (captionText != null)
		{
			captionText.text = d.name;
		}
		
		// 条件
		if (d.limit == -1)
		{
			// A limit of -1 means the mission supplies its own deadline text, and 0 means no
			// deadline. Any other value is filled into the chapter-end template.
			limit.text = d.advanceLimit;
		}
		else
		{
			if (d.limit == 0)
			{
				limit.text = TextResource.Get("scene_mission","期限無し");
			}
			else
			{
				limit.text = string.Format(TextResource.Get("scene_mission","章終了"), d.limit);
			}
		}
		if(d.moved > 0){
			// The separator is added only when deadline text comes before it; deadline text T,
			// moved 3 and current points 5 give "T / <label> 3/5".
			if(limit.text != string.Empty) limit.text += " / ";
			limit.text += string.Format("{0} {1}/{2}", TextResource.Get("scene_mission","行動値"), d.moved, _userData.gameData.moved);
		}
		// 金・材の報酬
		for (int i = 0; i < 4; ++i)
		{
			if (d.reward.resource[0] > 0)
			{
				resource[i].gameObject.SetActive(true);
				resource[i].value1 = d.reward.resource[i];
			}
			else
			{
				resource[i].gameObject.SetActive(false);
			}
		}

		// 攻撃するなら何ターン
		goal.text = string.Empty;
		if (d.goal > 0)
		{
			// Both turn targets use the same turn template and stay blank when the value is zero
			// or negative.
			goal.text = string.Format(TextResource.Get("scene_mission","ターン"), d.goal);
		}

		// 撤退するなら
		provision.text = string.Empty;
		if (d.provision > 0)
		{
			provision.text = string.Format(TextResource.Get("scene_mission","ターン"), d.provision);
		}

		// 勝利条件
		winText.text = d.winConditions;

		// 敗北条件
		loseText.text = d.loseConditions;

		// SS(超大勝利)条件
		ssText.text = d.spConditions;

		// 報酬アイテム 
		if (!string.IsNullOrEmpty(d.reward.special[diff]))
		{
			// 特殊報酬
			string itemSet = string.Empty;
			// The string holds id;count pairs, and one trailing semicolon is removed first.
			// "a;2;b;1;" splits into a, 2, b, 1 and yields two lines, so the token count must be
			// even.
			string item = d.reward.special[diff]; 
			item = item.EndsWith(";") ? item.TrimEnd(';') : item;
			string[] its = item.Split(';');
			for (int i = 0; i < its.Length; i += 2)
			{
				// An id found in the item catalogue is shown by its item name; an unknown id is
				// shown as the raw id.
				ItemDataSet items = GameDatas.Instance.userData.itemDatas.Find(a => a.id == its[i]);
				if (items != null)
				{
					itemSet += items.name + " x " + its[i + 1] + "\n";
				}
				else
				{
					itemSet += its[i] + " x " + its[i + 1] + "\n";
				}
			}
			itemText.text = itemSet;
		}
		else
		{
			itemText.text = string.Empty;
		}
		
		// サムネイル
		if (sideImage != null)
		{
			// Mode 0 loads the "_aa" variant, so the path becomes quest/<image>_aa.png.
			string addR18img = _userData.r18mode == 0 ? "_aa" : string.Empty;
            sideImage.sprite = BinaryLoad.Load<Sprite>("quest/" + d.image + addR18img + ".png");
		}
		
		// 説明
		if (comment != null)
		{
			comment.text = d.comment;
		}

		// フォローテキスト
		if (infoText != null)
		{
			string infoSet = string.Empty;
			// Two lines: divisions destroyed so far and enemy divisions waiting to return.
			infoSet += string.Format("{0} {1}\n",TextResource.Get("scene_mission","撃破師団数"),_userData.forceData.killing);
			infoSet += string.Format("{0} {1}\n",TextResource.Get("scene_mission","復活待機師団数"),_userData.Divisions.GetEnemyBackStandby());
			infoText.text = infoSet;
		}

		// 指示見出し
		_r18mode.enabled = _userData.r18mode == 0 ? true : false;

		// マスクにしてある条件取得
		_masks.enabled = false;
		// The loop does not stop at the first set flag, so the sprite comes from the last true
		// entry. Flags false, true, true show MasksImage[2]; with no flag set, the image stays
		// disabled.
		for(int i=0;i < _userData.gameData.unitmasks.Count;i++){
			if(_userData.gameData.unitmasks[i]){
				_masks.enabled = true;
				_masks.sprite = Resources.Load<Sprite>(ExValue.MasksImage[i]);
			}
		}
	}
}
