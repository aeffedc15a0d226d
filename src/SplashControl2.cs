/*
 * Shows a modal splash made of a black cover, a logo and a warning panel whose title and body text
 * are chosen by the text mode. Start fills the warning texts from a CSV resource. OnOpen builds
 * one DOTween sequence that runs the whole splash and ends by calling OnPointerClick, which asks
 * CoreModalControl to restore this modal. OnClose kills that sequence and starts HideMotion, which
 * unlocks the modal, fades the cover back to black and then returns to the title. isShow is the
 * shared flag that keeps a late sequence callback from acting after close has begun.
 */
using CoreSystem;
using DG.Tweening;
using RootManagers;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スプラッシュ　制御系
/// </summary>
public class SplashControl2 : ControlBase
{
    //============================================================
    //【SerializeField】

    [SerializeField]
    private Image m_Image;
    [SerializeField]
    private Image m_Logo;
    [SerializeField]
    private Image m_Warning;
    [SerializeField]
    private Text Warning_title;
    [SerializeField]
    private Text Warning_text;

    //============================================================
    //【private】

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
        // Only delegates; SetControlComponents is empty because every part comes from serialized
        // fields.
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
        //注意書きの初期処理
        string nm = string.Empty;
        // "us" and "cn" get their own files; any other mode value falls through to the Japanese
        // file.
        if (CoreSystem.TextResource.mode == "us")
        {
            nm = "boot_attention_us";
        }
        else if (CoreSystem.TextResource.mode == "cn")
        {
            nm = "boot_attention_cn";
        }
        else
        {
            nm = "boot_attention_jp";
        }
        // The callback gets the row's fields: index 0 is the title, index 1 the body, where each
        // ';' becomes a line break, so "A;B" shows as two lines.
        BinaryLoad.LoadCsv(nm, delegate (string[] dat)
        {
            Warning_title.text = dat[0];
            Warning_text.text = dat[1].Replace(";", "\n");
        });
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
        // Without this check the timed callback at the end of the sequence could request a restore
        // after OnClose already set isShow to false.
        if (isShow) { CoreModalControl.Instance.restorModal(gameObject); }
    }

    /// <summary>
    /// 再生命令
    /// </summary>
    public override void OnOpen()
    {
        // Set before the sequence is built so the callback at its end sees true.
        isShow = true;

        // Start state: cover opaque black, logo fully visible at 80% scale, warning transparent.
        m_Image.color = new Color(0, 0, 0, 1);
        m_Logo.color = new Color(1, 1, 1, 1);
        m_Logo.rectTransform.localScale = new Vector3(0.8f, 0.8f, 1);
        m_Warning.color = new Color(1, 1, 1, 0);

        // Join starts the logo scale together with the cover fade, so this first segment lasts 2 s
        // (the longer tween), followed by a 3 s hold.
        seq = DOTween.Sequence();
        seq.Append(m_Image.DOFade(0, 1.0f).SetEase(Ease.Linear));
        seq.Join(m_Logo.rectTransform.DOScale(1.0f, 2.0f).SetEase(Ease.OutQuart));
        seq.AppendInterval(3.0f);
        // Warning and logo fades each carry a 0.5 s delay, then a 4 s hold, then the callback that
        // ends the splash.
        seq.Append(m_Warning.DOFade(1, 0.1f).SetDelay(.5f).SetEase(Ease.Linear));
        seq.Append(m_Logo.DOFade(0, 0.5f).SetDelay(.5f).SetEase(Ease.Linear));
        seq.AppendInterval(4.0f);
        seq.AppendCallback(OnPointerClick);
        seq.Play();

        // Passes firstSelected into the modal lock; HideMotion releases it with setLock(false).
        CoreModalControl.Instance.setLock(true, firstSelected);

        // Called last in both OnOpen and OnClose, after the sequence and lock are in place.
        EndModelEvent();
    }

    /// <summary>
    /// 終了命令
    /// </summary>
    public override void OnClose()
    {
        // isShow is cleared and the sequence killed before the coroutine starts, so its pending
        // callback can no longer fire.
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
        CoreModalControl.Instance.setLock(false);
        CoreModalControl.Instance.ResetFocus();
        seq.Kill();
        // The cover returns to opaque black over 0.5 s, and the wait below matches it, so the
        // title return happens on a black screen.
        m_Image.DOFade(1, 0.5f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.5f);

        // Runs only after the fade wait, once input is unlocked and focus reset.
        RootManager.OnReturnTitle();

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
        // Registers this object as the active modal with the shared modal controller.
        CoreModalControl.Instance.activeModal(gameObject);
    }
}
