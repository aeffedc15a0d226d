/*
 * Holds a list handler reference and a public list of image/text selection entries for a mission
 * sub-window. Its drawing and clearing methods are empty, and SetControlComponents is overridden
 * with an empty body.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;

//----------------------------------------------------------------------------------------------
// サブウィンドウのハンドラ
//----------------------------------------------------------------------------------------------
public class MissionListHandler : ComponentsBase 
{
	[SerializeField] coreListHandler		m_coreListHandler;
	/// <summary>
	/// Each entry pairs an image string with a text; nothing in this class reads the list.
	/// </summary>
	public List<MissionView.SelectData> selectlist = new List<MissionView.SelectData>();
	//----------------------------------------------------------------------------------------------
	/*暫定*/ public override void ResetControlComponents(){SetControlComponents();}
	/*暫定*/ public override void SetControlComponents(){}
	//----------------------------------------------------------------------------------------------
	void Start(){
	}
	//----------------------------------------------------------------------------------------------
	public void DrawList(){}
	//----------------------------------------------------------------------------------------------
	void clearList(){}
}
