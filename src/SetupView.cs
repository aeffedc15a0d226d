/*
 * Plays the setup screen's open and close motions from cues. Opening starts the background music
 * and fades the front overlay out. It then polls each frame until isStart is set elsewhere, and
 * after that slides the main panel to y 0. Closing slides the panel back to 720, fades the overlay
 * in and stops the music. Both motions call EndSynchronized after their final wait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;

public class SetupView : ViewStandardBase
{
	[HideInInspector]
	public bool isStart;

	[SerializeField]
	GameObject _mainPanel;

	void Aweke()
	{
	}

	void Start ()
	{
	}
	
	private IEnumerator ShowMotion() {
		Debug.Log("表示");
		isShow = true;
		SoundManager5.Instance.PlayBgm("bgm/td13_bgm02");
		_Front.DOFade(0, 0.5f).SetEase(Ease.Linear);

		// Until isStart becomes true, the open coroutine stays here and EndSynchronized is not
		// reached.
		while (!isStart) 

		{
			yield return 0;
		}

		yield return new WaitForSeconds (0.5f);
		_mainPanel.GetComponent<RectTransform> ().DOAnchorPosY (0, 1.5f).SetEase (Ease.OutExpo);

		yield return new WaitForSeconds (1);
		isShow = false;
		EndSynchronized ();
	}
	private IEnumerator CloseMotion() {
		Debug.Log("非表示");
		isShow = true;
		_mainPanel.GetComponent<RectTransform> ().DOAnchorPosY (720, 1f).SetEase (Ease.InExpo);
		yield return new WaitForSeconds (1);
		_Front.DOFade(1, 0.3f).SetEase(Ease.Linear);

		yield return new WaitForSeconds(0.5f);
		SoundManager5.Instance.StopBgm ();
		isShow = false;
		EndSynchronized();
	}

	//キューターゲット
	public override void OnExecCue(string[] tag){
		switch(tag[0]) {
		case "open":
			StartCoroutine(ShowMotion());
			break;
		case "close":
			StartCoroutine(CloseMotion());
			break;
		default:
			break;
		}
	}

	//初期配置
	//イベント呼び出しにより値変更
	public override void SetInitialize(object obj){

	}

	//更新があった場合のみ、Updateにて呼び出し
	public override void DrawUpdate(){

	}
}
