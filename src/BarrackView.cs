/*
 * Animates the barrack view for the cue system. "open" offsets the first element left and the next
 * two right by 100 and eases them back along x while the front overlay fades out over 0.2 s.
 * "close" fades the overlay in. Each coroutine calls EndSynchronized after its wait so the cue
 * queue can continue.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BarrackView : ViewStandardBase 
{
	private IEnumerator ShowMotion()
	{
		isShow = true;
		SetAnchoredPositionZero();
		
		_Datas[0].SetAnchoredPosition(-100f, 0f);
		_Datas[1].SetAnchoredPosition( 100f, 0f);
		_Datas[2].SetAnchoredPosition( 100f, 0f);
		
		DOAnchorPosXViewObject(0.3f,0f);
		
		_Front.DOFade(0.0f, 0.2f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.3f);
		EndSynchronized();
		yield break;
	}
	private IEnumerator CloseMotion()
	{
		isShow = false;
		
		_Front.DOFade(1.0f, 0.2f).SetEase(Ease.Linear);
		
		yield return new WaitForSeconds (0.2f);
		EndSynchronized();
		yield break;
	}
	public override void OnExecCue (string[] tag)
	{
		switch(tag[0])
		{
		case "open":
			StartCoroutine(ShowMotion());
			break;
		case "close":
			StartCoroutine(CloseMotion());
			break;
		}
	}
	public override void SetInitialize (object obj)
	{
	}
	public override void DrawUpdate ()
	{
	}
}
