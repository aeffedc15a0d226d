/*
 * Shows a single modal splash image behind a black cover, then leaves either to a named scene or
 * to the title. OnOpen fades the cover out over 1 s, holds for m_intervalTime and calls
 * OnPointerClick, which asks CoreModalControl to restore this modal while isShow is true. OnClose
 * kills the sequence and runs HideMotion, which unlocks the modal, fades the cover back to black
 * over 0.5 s and then picks the destination from m_startTitle.
 */
using CoreSystem;
using DG.Tweening;
using RootManagers;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// スプラッシュ　制御系
/// </summary>
public class SplashSingleControl : ControlBase
{
    //============================================================
    //【SerializeField】

    [SerializeField]
    private Image m_Image;
    /// <summary>
    /// The image shown under the cover; this class never changes it.
    /// </summary>
    [SerializeField]
    private Image m_MainImage;

    //============================================================
    //【private】

    [SerializeField]
    private String m_startTitle = string.Empty;
    /// <summary>
    /// Hold after the 1 s cover fade; with 0 the callback runs right after the fade.
    /// </summary>
    [SerializeField]
    private float m_intervalTime;

    /// <summary>
    /// 再生用DOTween
    /// </summary>
    private Sequence seq;

    //============================================+================
    // 共通関数

    /// <summary>
    /// 階層下の部品取得処理
    /// </summary>
    public override void ResetControlComponents()
    {
        SetControlComponents();
    }

    /// <summary>
    /// 階層下の部品取得
    /// </summary>
    public override void SetControlComponents()
    {
    }

    //============================================+================
    // 固有処理

    /// <summary>
    /// スタート
    /// </summary>
    void Awake()
    {
        // Enabled in Awake so the cover exists before OnOpen sets its color.
        m_Image.enabled = true;

    }

    /// <summary>
    /// スタート
    /// </summary>
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 停止OnPointerClickが発生
    /// </summary>
    public void OnPointerClick()
    {
        // isShow stops the timed callback after close has begun.
        if (isShow) { CoreModalControl.Instance.restorModal(gameObject); }
    }


    /// <summary>
    /// 再生命令
    /// </summary>
    public override void OnOpen()
    {
        isShow = true;
        // The cover starts opaque and then fades out to reveal m_MainImage.
        m_Image.color = new Color(0, 0, 0, 1);

        seq = DOTween.Sequence();
        // Example: m_intervalTime 2 calls OnPointerClick 3 s after opening.
        seq.Append(m_Image.DOFade(0, 1.0f).SetEase(Ease.Linear));
        seq.AppendInterval(m_intervalTime);
        seq.AppendCallback(OnPointerClick);
        seq.Play();

        // Released again by setLock(false) in HideMotion.
        CoreModalControl.Instance.setLock(true, firstSelected);

        EndModelEvent();
    }

    /// <summary>
    /// 終了命令
    /// </summary>
    public override void OnClose()
    {
        isShow = false;
        // Cleared and killed before the coroutine so the callback cannot run a second time.
        seq.Kill();
        StartCoroutine(HideMotion());
        EndModelEvent();
    }


    /// <summary>
    /// 終了アニメーション
    /// </summary>
    private IEnumerator HideMotion()
    {
        isShow = false;
        CoreModalControl.Instance.setLock(false);
        CoreModalControl.Instance.ResetFocus();
        seq.Kill();
        // The cover fades back in over 0.5 s, matching the wait below.
        m_Image.DOFade(1, 0.5f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.5f);

        // A non-empty scene name loads that scene directly; otherwise control returns to the title
        // through RootManager.
        if (!string.IsNullOrEmpty(m_startTitle)) {
            SceneManager.LoadScene(m_startTitle);
        }else{
            RootManager.OnReturnTitle();
        }

        yield return null;
    }

    /// <summary>
    /// キー監視処理
    /// </summary>
    public override void OnKeyUpdate()
    {
    }

    /// <summary>
    /// OnPointerDown発生
    /// </summary>
    public override void OnRightClick()
    {
    }

    /// <summary>
    /// クリック処理
    /// </summary>
    public override void OnClick()
    {
    }

    /// <summary>
    /// モーダル追加処理
    /// </summary>
    public override void OnAddModal()
    {
        // Registers this object as the active modal.
        CoreModalControl.Instance.activeModal(gameObject);
    }
}
