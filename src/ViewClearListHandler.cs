/*
 * Fills a scrollable list of cleared missions from user data, one mission per fixed row slot, and
 * can snap the scrollbar to either end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class ViewClearListHandler : ComponentsBase
{
	[SerializeField][SetComponent("List/list")]
	private RectTransform _list;
	[SerializeField][SetComponent("Scrollbar")]
	private Scrollbar _Scrollbar;
	[SerializeField][SetComponent("List/list/BlockList{0}",30)]
	private ViewClearListInfoHandler[] _lists;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void DrawMove (int n)
	{
		
		// Only the sign of n matters; zero leaves the scrollbar where it is.
		if (n < 0) {
			_Scrollbar.value = 0;
		}
		else if (n > 0) {
			_Scrollbar.value = 1;
		}
		
	}
	
	public void DrawList ()
	{
		int listMax = _userData.forceData.missions.Count;
		
		for (int k = 0; k < _lists.Length; k++) {
			if (k < listMax) {
				_lists [k].DrawData (_userData.forceData.missions [k]);
			}
			
			_lists [k].gameObject.SetActive (k < listMax);
		}
		// The height grows by 28 per mission, so 5 missions give 140; missions past the last slot
		// add to the height but get no row.
		_list.sizeDelta = new Vector2 (520, 28 * listMax);
	}
	
	
}
