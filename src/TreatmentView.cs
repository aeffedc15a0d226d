/*
 * Plays the treatment screen's open and close animations for the "open" and "close" cue tags. Each
 * one ends with EndSynchronized so the controller's cue sequence can continue.
 */
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TreatmentView : ViewStandardBase{

	//-----------------------------------------------------
	IEnumerator ShowMotion(){
		isShow = true;
		SetAnchoredPositionZero();
		
		// The first two objects start 100 units left and the next two 100 units right, then slide
		// over 0.3 seconds. _Datas needs at least four entries.
		_Datas[0].SetAnchoredPosition(-100,0);
		_Datas[1].SetAnchoredPosition(-100,0);
		_Datas[2].SetAnchoredPosition(100,0);
		_Datas[3].SetAnchoredPosition(100,0);
		
		DOAnchorPosXViewObject(0.3f,0);
		_Front.DOFade(0, 0.2f).SetEase(Ease.Linear);
		
		// The wait covers the 0.3 second slide, which outlasts the 0.2 second front fade.
		yield return new WaitForSeconds(0.3f);
		EndSynchronized();
	}
	//-----------------------------------------------------
	IEnumerator CloseMotion(){
		isShow = false;
		_Front.DOFade(1, 0.2f).SetEase(Ease.Linear);
		
		// The wait matches the 0.2 second fade of the front overlay.
		yield return new WaitForSeconds(0.2f);
		EndSynchronized();
	}
	
	//-----------------------------------------------------
	public override void OnExecCue(string[] tag){
		switch(tag[0]){
			case "open":StartCoroutine(ShowMotion());break;
			case "close":StartCoroutine(CloseMotion());break;
		}
	}
	//-----------------------------------------------------
	public override void SetInitialize(object obj){
	}
	public override void DrawUpdate(){}
}
