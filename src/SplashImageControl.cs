/*
 * Shows a set of images as a modal splash and fades them out one by one, with optional BGM. OnOpen
 * makes every image opaque, then builds a sequence that fades element 0 first and each later
 * element after a hold of m_timeOut; at the end it calls OnPointerClick, which asks
 * CoreModalControl to restore this modal while isShow is true. OnClose kills the sequence and runs
 * HideMotion, which stops the BGM, unlocks the modal, fades the first image back in and goes to
 * the root node.
 */
using CoreSystem;
using DG.Tweening;
using RootManagers;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スプラッシュ　制御系
/// </summary>
public class SplashImageControl : ControlBase
{
    //============================================================
    //【SerializeField】

    /// <summary>
    /// 表示イメージ
    /// </summary>
    [SerializeField]
    private Image[] m_Image;

    /// <summary>
    /// BGM
    /// </summary>
    [SerializeField]
    private AudioClip m_bgm;


    //============================================================
    //【private】
    [SerializeField]
    private float m_fadein = 1.0f;

    /// <summary>
    /// Hold in seconds before each image after the first starts fading.
    /// </summary>
    [SerializeField]
    private float m_timeOut = 5.0f;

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
        // Guarded by isShow so the sequence's final callback does nothing once closing has begun.
        if (isShow) { CoreModalControl.Instance.restorModal(gameObject); }
    }

    /// <summary>
    /// 再生命令
    /// </summary>
    public override void OnOpen()
    {
        isShow = true;
        // BGM is optional; HideMotion stops it only under the same check.
        if (m_bgm != null)
        {
            SoundManager5.Instance.PlayBgm(m_bgm);
        }

        // Every image starts opaque so each fade-out can reveal what lies behind it.
        foreach (var itm in m_Image)
        {
            itm.color = new Color(1, 1, 1, 1);
        }

        seq = DOTween.Sequence();

        // Requires at least one image, since element 0 is used unconditionally. Example: 3 images
        // with m_timeOut 5 fade at 0–1 s, 6–7 s and 12–13 s, then the callback runs at 13 s.
        seq.Append(m_Image[0].DOFade(0, 1.0f).SetEase(Ease.Linear));
        for (int i = 1; i < m_Image.Length; i++)
        {
            seq.AppendInterval(m_timeOut);
            seq.Append(m_Image[i].DOFade(0, 1.0f).SetEase(Ease.Linear));
        }
        // Ends the splash by reusing the click path.
        seq.AppendCallback(OnPointerClick);
        seq.Play();

        // Paired with setLock(false) in HideMotion.
        CoreModalControl.Instance.setLock(true, firstSelected);

        EndModelEvent();
    }

    /// <summary>
    /// 終了命令
    /// </summary>
    public override void OnClose()
    {
        // Cleared before the coroutine so the sequence callback cannot request another restore.
        isShow = false;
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
        if (m_bgm != null)
        {
            // The BGM fades out over 0.5 s, the same length as the image fade below.
            SoundManager5.Instance.StopBgmFadeCut(0.5f);
        }
        CoreModalControl.Instance.setLock(false);
        CoreModalControl.Instance.ResetFocus();
        seq.Kill();
        // Brings the first image back to opaque over 0.5 s, and the wait that follows lasts just
        // as long before leaving.
        m_Image[0].DOFade(1, 0.5f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.5f);

        // Leaves for the root node once the fade and BGM stop have had their 0.5 s.
        RootManager.GoRootNode();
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
