/*
 * Animates the log modal. On "open" the panel fades in while block 0 drops into place from above;
 * on "close" the block slides down and the panel fades out and is then hidden. Both then call
 * EndSynchronized.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ViewLogView : ViewStandardBase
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
		_Target.FadeIn (0.5f);
		
		_Datas [0].SetAnchoredPosition (0, 465);
		
		_Datas [0].rectTransform.DOAnchorPosY (_Datas [0].startPos.y, 0.3f).SetEase (Ease.OutQuint);
		
		// The wait is 0.3 seconds but the fade lasts 0.5, so EndSynchronized runs before the fade
		// finishes.
		yield return new WaitForSeconds (0.3f);
		EndSynchronized ();
	}
	
	IEnumerator CloseMotion ()
	{
		
		isShow = false;

		
		// With startPos.y at 0, the block opens from y 465 and closes toward -465.
		_Datas [0].rectTransform.DOAnchorPosY(_Datas [0].startPos.y - 465, 0.2f).SetEase (Ease.InQuint);
		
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
