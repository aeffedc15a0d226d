/*
 * Animates a map selection panel in and out in response to "open" and "close" cues, together with
 * the main camera's vignette effect. OnExecCue starts ShowMotion or CloseMotion as a coroutine.
 * ShowMotion stores the look target's position in the game data and remembers the panel's layout
 * position. It then slides and fades the player, enemy and command parts in while raising blur and
 * intensity. CloseMotion reverses this, tweens the look target back to the stored position and
 * restores the panel. Start must have found "lookObject" before any cue runs, and both motions
 * call EndSynchronized once their waits end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreSystem;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;

public class MapSelectorView : ViewBase {
    /// <summary>
    /// Looks the component up on Camera.main on every access, so each blurCorner or intensity read
    /// or write repeats the lookup and needs the main camera to carry the effect.
    /// </summary>
    public VignetteAndChromaticAberration Vaca {
        get {
            return Camera.main.GetComponent<VignetteAndChromaticAberration> ();
        }
    }
    /// <summary>
    /// Wrapped as a property so DOTween can animate the effect's blur through getter and setter
    /// lambdas.
    /// </summary>
    public float blurCorner {
        get {
            return Vaca.blur;
        }
        set {
            Vaca.blur = value;
        }
    }
    public float intensity {
        get {
            return Vaca.intensity;
        }
        set {
            Vaca.intensity = value;
        }
    }
    [SerializeField, SetComponent ("Panel")]
    private RectTransform m_Panel;
    [SerializeField, SetComponent ("Panel/InfoUnitMini")]
    private RectTransform m_Info;
    [SerializeField, SetComponent ("Panel/Enemy")]
    private RectTransform m_Enemy;
    [SerializeField, SetComponent ("Panel/Player")]
    private RectTransform m_Player;
    [SerializeField, SetComponent ("Panel/Command")]
    private RectTransform m_Command;
    [SerializeField, SetComponent ("Panel/BaseInfo")]
    private RectTransform m_BaseInfo;
    public GameObject LookTarget;

    // Use this for initialization
    void Start () {
        m_Panel.gameObject.SetActive (false);
        m_Info.gameObject.SetActive (false);

        // Found once by name; both motions use LookTarget without a null check.
        LookTarget = GameObject.Find ("lookObject");
    }

    // Update is called once per frame
    void Update () {

    }
    IEnumerator ShowMotion () {
        isShow = true;

        // Paired with GetMapViewPosision in CloseMotion, which tweens the look target back to this
        // position.
        _userData.gameData.SetMapViewPosision (LookTarget.transform.localPosition);

        m_Panel.gameObject.SetActive (true);
        m_Info.gameObject.SetActive (false);
        // The panel is centred at zero while shown; storPosition lets CloseMotion put it back
        // where the layout had it.
        storPosition = m_Panel.anchoredPosition;
        m_Panel.anchoredPosition = Vector2.zero;
        // Player starts 100 to the right and enemy 100 to the left, so the tweens below slide both
        // toward x = 0.
        m_Player.anchoredPosition = new Vector2 (100, 0);
        m_Player.GetComponent<CanvasGroup> ().alpha = 0.0f;
        m_Enemy.anchoredPosition = new Vector2 (-100, 0);
        m_Enemy.GetComponent<CanvasGroup> ().alpha = 0.0f;
        m_Command.GetComponent<CanvasGroup> ().alpha = 0.0f;
        m_Info.GetComponent<CanvasGroup> ().alpha = 1.0f;

        // Start values are set before the short wait, so the tweens run blur 0.3 to 0.6 and
        // intensity 0.1 to 0.3.
        blurCorner = 0.3f;
        intensity = 0.1f;

        var vaca = Camera.main.GetComponent<VignetteAndChromaticAberration> ();
        var wait = new WaitForSeconds (0.1f);

        yield return wait;

        DOTween.To (() => blurCorner, x => blurCorner = x, 0.6f, 0.5f);
        DOTween.To (() => intensity, x => intensity = x, 0.3f, 0.5f);
        m_Player.DOAnchorPosX (0, 0.5f).SetEase (Ease.OutQuint);
        m_Player.GetComponent<CanvasGroup> ().DOFade (1.0f, 0.3f).SetEase (Ease.Linear);
        m_Enemy.DOAnchorPosX (0, 0.5f).SetEase (Ease.OutQuint);
        m_Enemy.GetComponent<CanvasGroup> ().DOFade (1.0f, 0.3f).SetEase (Ease.Linear);
        m_Command.GetComponent<CanvasGroup> ().DOFade (1.0f, 0.3f).SetEase (Ease.Linear);

        // Half a second matches the longest show tween, so EndSynchronized runs once the animation
        // has finished.
        wait = new WaitForSeconds (0.5f);

        yield return wait;
        EndSynchronized ();

    }
    IEnumerator CloseMotion () {
        isShow = false;

        // Snaps to the shown positions in case the show tweens are still running.
        m_Player.anchoredPosition = Vector2.zero;
        m_Enemy.anchoredPosition = Vector2.zero;

        blurCorner = 0.6f;
        intensity = 0.3f;

        // Tweens last 0.2 or 0.3 seconds, and the 0.3 second wait below covers the longest of
        // them.
        DOTween.To (() => blurCorner, x => blurCorner = x, 0.3f, 0.2f);
        DOTween.To (() => intensity, x => intensity = x, 0.1f, 0.2f);
        m_Player.DOAnchorPosX (100, 0.2f).SetEase (Ease.Linear);
        m_Player.GetComponent<CanvasGroup> ().DOFade (0.0f, 0.3f).SetEase (Ease.Linear);
        m_Enemy.DOAnchorPosX (-100, 0.2f).SetEase (Ease.Linear);
        m_Enemy.GetComponent<CanvasGroup> ().DOFade (0.0f, 0.3f).SetEase (Ease.Linear);
        m_Info.GetComponent<CanvasGroup> ().DOFade (0.0f, 0.3f).SetEase (Ease.Linear);
        m_Command.GetComponent<CanvasGroup> ().DOFade (0.0f, 0.3f).SetEase (Ease.Linear);

        LookTarget.transform.DOLocalMove (_userData.gameData.GetMapViewPosision (), 0.3f).SetEase (Ease.OutCubic);
        LookTarget.transform.DOLocalRotate (new Vector3 (65.0f, 0, 0), 0.3f).SetEase (Ease.OutCubic);

        var wait = new WaitForSeconds (0.3f);

        yield return wait;
        // The panel's position is restored only after the fade-out, so it does not jump while
        // visible.
        m_Panel.anchoredPosition = storPosition;
        m_Panel.gameObject.SetActive (false);
        m_Info.gameObject.SetActive (false);
        EndSynchronized ();

    }
    public override void OnExecCue (string[] tag) {
        // Only the first tag is read and unknown tags are ignored; an empty array throws.
        switch (tag[0]) {
            case "open":
                StartCoroutine (ShowMotion ());
                break;
            case "close":
                StartCoroutine (CloseMotion ());
                break;
        }
    }
    public override void SetInitialize (object obj) {
    }
    public override void DrawUpdate () {
    }
}
