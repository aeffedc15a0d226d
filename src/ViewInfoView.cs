/*
 * Animates the info modal. OnExecCue starts a coroutine for "open" or "close" that tweens the
 * panel and three data blocks, then calls EndSynchronized once the tween time has passed. Other
 * tags such as "wait" are not handled here, and _Datas needs at least three entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ViewInfoView : ViewStandardBase
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator ShowMotion ()
	{
		isShow = true;
		
		_Target.SetActive (true);
		_Target.SetAnchoredPositionZero ();
		_Target.FadeIn (0.3f);
		
		// Blocks 0 and 1 start 100 units to the left and block 2 starts 100 units to the right,
		// then all slide back to their stored startPos x.
		_Datas [0].SetAnchoredPosition (-100,  0);
		_Datas [1].SetAnchoredPosition (-100,  0);
		_Datas [2].SetAnchoredPosition ( 100,  0);
		
		
		_Datas [0].rectTransform.DOAnchorPosX (_Datas [0].startPos.x, 0.3f).SetEase (Ease.OutQuint);
		_Datas [1].rectTransform.DOAnchorPosX (_Datas [1].startPos.x, 0.3f).SetEase (Ease.OutQuint);
		_Datas [2].rectTransform.DOAnchorPosX (_Datas [2].startPos.x, 0.3f).SetEase (Ease.OutQuint);
		
		yield return new WaitForSeconds (0.3f);
		EndSynchronized ();
	}
	
	IEnumerator CloseMotion ()
	{
		
		isShow = false;
		
		// Mirrors the opening: the blocks move back out the same 100 units, but faster, over 0.2
		// seconds.
		_Datas [0].rectTransform.DOAnchorPosX (_Datas [0].startPos.x - 100, 0.2f).SetEase (Ease.InQuint);
		_Datas [1].rectTransform.DOAnchorPosX (_Datas [1].startPos.x - 100, 0.2f).SetEase (Ease.InQuint);
		_Datas [2].rectTransform.DOAnchorPosX (_Datas [2].startPos.x + 100, 0.2f).SetEase (Ease.InQuint);
		
		
		_Target.FadeOut (0.2f);
		
		yield return new WaitForSeconds (0.2f);
		
		_Target.SetActive (false);
		_Target.ResetAnchoredPosition ();
		EndSynchronized ();
	}
	
	public override void OnExecCue (string[] tag)
	{
		switch (tag [0]) {
		case "open":
			StartCoroutine (ShowMotion ());
			break;
		case "close":
			StartCoroutine (CloseMotion ());
			break;
		}
	}
	
	public override void SetInitialize (object obj)
	{
		
	}
	
	public override void DrawUpdate ()
	{}
}
