/*
 * Plays the camera and fade motions for the map selection screen's cues. `OnExecCue` starts one
 * coroutine per tag, and each coroutine sets `isShow` and calls `EndSynchronized` once its wait
 * has elapsed. The helper methods compute camera offsets and angles and load the background
 * sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataSet;
using CoreSystem;
using DG.Tweening;

/*
 * マップ選択画面
 */
public class EventBattleView : ViewBase {

	[SerializeField]
	[SetComponent("./backSprite")]
	SpriteRenderer _backSprite;

	[SerializeField]
	MapMenuHandler m_menuPanel;

	[SerializeField]
	UnityEngine.UI.Image _Front;

	public override void ResetControlComponents() {
		SetControlComponents();
	}

	public override void SetControlComponents() {

	}
    private void Awake() {
        
    }

    // Use this for initialization
    void Start () {		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator ShowMotion() {
		Debug.Log("------------------------>ShowMotion");
		isShow = true;

        // cameraMove
        Camera.main.transform.localPosition = new Vector3(0f, 0f, 1f);
		Camera.main.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1f, false).SetEase(Ease.OutQuint);
		_Front.DOFade(0f, 0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(1f);
        EndSynchronized();
    }

	IEnumerator CloseMotion() {
		isShow = false;
		Camera.main.transform.DOLocalMove(new Vector3(0f, 0f, 0.5f), 0.5f, false).SetEase(Ease.InQuint);
		// The fade-in starts after 0.2 seconds and lasts 0.3 seconds, so it ends at 0.5 seconds,
		// together with the camera move and the wait.
		_Front.DOFade(1f, 0.3f).SetDelay(0.2f).SetEase(Ease.Linear);
		yield return new WaitForSeconds(0.5f);
		EndSynchronized();
	}

	IEnumerator CloseMenuMotion() {
		isShow = false;
		EndSynchronized();
		yield break;
	}

	public override void OnExecCue(string[] tag) {
		// Only the first tag is read; unknown tags start nothing.
		switch(tag[0]) {
			case "open":
			StartCoroutine(ShowMotion());
			break;
			case "close":
			StartCoroutine(CloseMotion());
			break;
			case "closemenu":
			StartCoroutine(CloseMenuMotion());
			break;
		}
	}

	public override void SetInitialize(object obj) {

	}

	public override void DrawUpdate() {

    }

    public Vector3 SetCameraPotion(Vector3 v, float p) {
		// The z offset shrinks linearly from 100 at p=0 to 0 at p=1; for example, p=0.5 returns
		// `v` moved 50 back along z.
		float f = Mathf.Lerp(100f, 0f, p);
		return new Vector3(v.x, v.y, v.z - f);
	}

	public Vector3 SetAnglePar(float p) {
		// The x angle runs from 50 at p=0 to 55 at p=1; y and z stay 0.
		float n = Mathf.Lerp(50f, 55f, p);
		return new Vector3(n, 0f, 0f);
	}

	public void SetBackImage(string s) {
		// The sprite is loaded from the "advBgs/" folder by the given name.
		_backSprite.sprite = BinaryLoad.LoadSprite("advBgs/" + s, 0.5f, 0.5f, BinaryLoad.LoadType.Auto, 100);
	}


}
