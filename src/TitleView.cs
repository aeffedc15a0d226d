/*
 * Drives the title screen's animations and info text. OnExecCue maps "open", "close" and "start"
 * to coroutines that fade the front overlay and music, and animate the camera, bloom, logo and
 * panels. Each coroutine calls EndSynchronized after a fixed wait. "openstop" kills all tweens and
 * snaps every element to its finished layout. SetControlComponents must have found the main camera
 * before ShowMotion runs, because ShowMotion moves it and reads its bloom component. SetInitialize
 * writes the version and system text, then restarts the title music.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class TitleView : ViewBase {
	[SerializeField, CheckComponent("Front")] private ViewObjectData _Front;
	[SerializeField, CheckComponent("Back")] private RectTransform m_Back;
	[SerializeField, CheckComponent("Title_Panel/Char")] private RectTransform m_Char;
	[SerializeField, CheckComponent("Title_Panel/Logo")] private RectTransform m_Logo;
	[SerializeField, CheckComponent("Title_Panel/Logo/Image")] private RectTransform m_flash;
	[SerializeField, CheckComponent("Title_Panel")] private CanvasGroup m_Title_Panel;
	[SerializeField, CheckComponent("Title_Panel/Panel")] private RectTransform m_Panel;
	[SerializeField, CheckComponent("UiPanel")] private RectTransform m_UiPanel;
	[SerializeField, CheckComponent("UiPanel/GameText")] private Text m_GameText;
	[SerializeField, CheckComponent("UiPanel/SystemText")] private Text m_SystemText;
	[SerializeField] private GameObject m_MainCamera;
	[SerializeField] private AudioClip m_opneSound;
	[SerializeField] private AudioClip StartMusic;
	//-----------------------------------------------------
	public override void ResetControlComponents() {
		// Clearing the field and then repeating the lookup leaves it holding whatever
		// GameObject.Find returns now, which can be null if no object named "MainCamera" exists.
		m_MainCamera = null;
		SetControlComponents();
	}
	public override void SetControlComponents() {
		m_MainCamera = GameObject.Find("MainCamera");
	}
	//-----------------------------------------------------
	private void Awake(){
		_Front.SetAnchoredPositionZero();
	}
	// Start is called before the first frame update
	private void Start () {
		
	}
	// Update is called once per frame
	private void Update () {
		
	}
	//-----------------------------------------------------
	IEnumerator CloseMotion(){
		_Front.FrontFadeOut(0.3f);
		CoreSystem.SoundManager5.Instance.SetFadeOutPlayBgm(0.3f);
		// The wait matches the 0.3 second overlay and music fades, so EndSynchronized fires only
		// once both have finished.
		yield return new WaitForSeconds(0.3f);
		EndSynchronized();
	}
	//-----------------------------------------------------
	IEnumerator StartMotion(){
		CoreSystem.SoundManager5.Instance.SetFadeOutPlayBgm(1f);
		if(m_opneSound!=null){CoreSystem.SoundManager5.Instance.PlaySystem(string.Empty,m_opneSound);}
		_Front.FrontFadeOut(1,1);
		// EndSynchronized runs 2 seconds after the cue, a full second after the 1 second music
		// fade has ended.
		yield return new WaitForSeconds(2f);
		EndSynchronized();
	}
	//-----------------------------------------------------
	IEnumerator ShowMotion(){
		isShow = true;
		_Front.FrontFadeIn(1,1);
		
		// The camera starts 1.5 units forward on local z and eases back to the origin over 3
		// seconds. If no camera was found, m_MainCamera is null and this line throws.
		m_MainCamera.transform.localPosition = new Vector3(0,0,1.5f);
		m_MainCamera.transform.DOLocalMove(Vector3.zero,3).SetEase(Ease.OutQuint);
		// The camera must carry BloomOptimized, or bm is null and the next line throws. Intensity
		// jumps to 2.5, waits 1 second, then eases to 0.1 over 3 seconds. That tween ends at 4
		// seconds, one second after EndSynchronized.
		var bm = m_MainCamera.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
		bm.intensity = 2.5f;
		DOTween.To(
			()=>bm.intensity,
			x=>bm.intensity=x
			,0.1f,3).SetDelay(1).SetEase(Ease.OutQuint);
		
		m_Logo.localScale = new Vector3(0.8f,0.8f,0.8f);
		m_Logo.DOScale(new Vector3(1f,1f,1f),1.5f).SetDelay(1).SetEase(Ease.OutCubic);
		
		m_Title_Panel.alpha = 0;
		m_Title_Panel.DOFade(1,1).SetDelay(1).SetEase(Ease.Linear);
		
		// The panel starts 20 units higher, at y -180. From 2 seconds to 3 seconds it slides down
		// to -200 while its CanvasGroup fades in, so it settles exactly when the coroutine's 3
		// second wait ends.
		m_Panel.anchoredPosition = new Vector2(0,-180);
		m_Panel.DOAnchorPos(new Vector2(0,-200),1f).SetDelay(2).SetEase(Ease.OutCubic);
		m_Panel.GetComponent<CanvasGroup>().alpha = 0;
		m_Panel.GetComponent<CanvasGroup>().DOFade(1,1).SetDelay(2).SetEase(Ease.Linear);
		
		m_UiPanel.anchoredPosition = new Vector2(0,0);
		m_UiPanel.DOAnchorPos(new Vector2(0,60),1f).SetDelay(2).SetEase(Ease.OutCubic);
		
		yield return new WaitForSeconds(3);
		EndSynchronized();
	}
	
	void StopMotion(){
		// KillAll stops every running DOTween tween, not only this view's, so nothing in flight
		// can overwrite the values snapped below.
		DOTween.KillAll();
		_Front.alpha = 0;
		// These values match where ShowMotion leaves things: logo scale 1, panel at y -200 with
		// alpha 1, UI panel at y 60. The back scale and the character and logo positions are set
		// here only.
		m_Back.localScale = new Vector3(1.5f,1.5f,1f);
		
		m_Char.anchoredPosition = new Vector2(400,0);
		m_Logo.anchoredPosition = new Vector2(0,170);
		m_Logo.localScale = new Vector3(1f,1f,1f);
		m_Title_Panel.alpha = 1;
		
		m_Panel.anchoredPosition = new Vector2(0,-200);
		m_Panel.GetComponent<CanvasGroup>().alpha = 1;
		m_UiPanel.anchoredPosition = new Vector2(0,60);
	}
	//-----------------------------------------------------
	public override void OnExecCue(string[] tag){
		// Only tag[0] is read, and an empty array throws. "stop" and any unknown tag do nothing.
		switch(tag[0]){
			case "open":StartCoroutine(ShowMotion());break;
			case "close":StartCoroutine(CloseMotion());break;
			case "start":StartCoroutine(StartMotion());break;
			case "openstop":StopMotion();break;
			case "stop":break;
		}
	}
	//-----------------------------------------------------
	public override void SetInitialize(object obj)
	{
		UnityEngine.Rendering.GraphicsDeviceType backend = SystemInfo.graphicsDeviceType;
		m_GameText.text = "Game Version " + GameDatas.Instance.gameVersion;
		Resolution nowReso = Screen.currentResolution;
		// Fills eight placeholders, ending with the screen size and refresh rate, for example
		// "1920x1080@60Hz". The {3}/{4}MB pair shows the GPU name followed by its memory size.
		m_SystemText.text = string.Format("System Version {0} {1} {2} {3}/{4}MB {5}x{6}@{7}Hz",
			GameDatas.Instance.systemVersion,
			SystemInfo.operatingSystem,
			SystemInfo.graphicsDeviceType ,
			SystemInfo.graphicsDeviceName,
			SystemInfo.graphicsMemorySize,
			nowReso.width,
			nowReso.height,
			nowReso.refreshRate
		);
		
		// Everything is stopped before the title track starts, so no earlier sound continues. If
		// StartMusic is unassigned, the screen stays silent.
		soundManager.StopAll();
		if(StartMusic!=null){
			soundManager.PlayBgm(StartMusic);
		}
	}
	public override void DrawUpdate(){}
}
