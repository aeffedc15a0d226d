/*
 * Animates the main screen. On open, the menu panel slides from y -5 to 25 and the info panel
 * slides in from x 350. A front overlay showing MapView.shot fades from opaque to half alpha.
 * Close reverses these moves and fades the overlay back to opaque. Each coroutine calls
 * OnSubCounter after a fixed wait of 1 s on open and 0.5 s on close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;

using DataSet;

using RootManagers;

public class MainView : ViewBase {
	[SerializeField]
	MenuHandler				m_menuPanel;

	[SerializeField]
	ViewInfoHandler				m_viewInfoHandler;
	[SerializeField]
	StatusHandler				m_statusHandler;

	[SerializeField]
	RawImage				m_Front;

	public override void ResetControlComponents() {
		SetControlComponents ();
	}
	public override void SetControlComponents() {
	}


	void Start() { }

	void Update () { }

	// motion
	IEnumerator ShowMotion() {
		isShow = true;

		float start = -5.0f;
		float end =  25.0f;
		m_menuPanel.rectTransform.anchoredPosition = new Vector2 (0,start);
		m_menuPanel.rectTransform.DOAnchorPos (new Vector2 (0,end), 1.0f).SetEase (Ease.OutQuint);
		m_viewInfoHandler.rectTransform.anchoredPosition = new Vector2 (350, 0);
		m_viewInfoHandler.rectTransform.DOAnchorPos (new Vector2 (0,0), 1.0f).SetEase (Ease.OutQuint);
		m_Front.texture = MapView.shot;
		m_Front.color = new Color (1,1,1,1);
		m_Front.DOFade (0.5f, 0.5f).SetEase (Ease.Linear);

		yield return new WaitForSeconds (1.0f);
		OnSubCounter ();
	}

	// motion
	IEnumerator CloseMotion() {
		isShow = false;
		float start =  25.0f;
		float end =  -5.0f;
		m_menuPanel.rectTransform.anchoredPosition = new Vector2 (0,start);
		m_menuPanel.rectTransform.DOAnchorPos (new Vector2 (0,end), 0.5f).SetEase (Ease.OutQuint);
		m_viewInfoHandler.rectTransform.anchoredPosition = new Vector2 (0, 0);
		m_viewInfoHandler.rectTransform.DOAnchorPos (new Vector2 (350,0), 1.0f).SetEase (Ease.OutQuint);

		m_Front.texture = MapView.shot;
		m_Front.color = new Color (1,1,1,0.5f);
		// A 0.2 s delay plus a 0.3 s fade ends the overlay fade just as the 0.5 s wait finishes.
		m_Front.DOFade (1.0f, 0.3f).SetDelay(0.2f).SetEase (Ease.Linear);

		yield return new WaitForSeconds (0.5f);
		OnSubCounter ();
	}

	//キューターゲット
	public override void OnExecCue(string[] tag){
		// Only the first tag element is read.
		switch (tag [0]) {
		case "open":
			StartCoroutine (ShowMotion());
			break;
		case "close":
			StartCoroutine (CloseMotion());
			break;
		default:
			break;
		}
	}

	//初期配置
	//イベント呼び出しにより値変更
	public override void SetInitialize(object obj){}

	//更新があった場合のみ、Updateにて呼び出し
	public override void DrawUpdate(){}
}
