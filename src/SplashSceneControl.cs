/*
 * Shows a modal splash image with an optional sound, driven by three static settings that SetData
 * writes before the splash opens. OnOpen loads the image texture, preferring a variant for the
 * current text mode, fades a black cover out over 1 s, holds for duration and then calls
 * OnPointerClick, which asks CoreModalControl to restore this modal. OnClose kills the sequence
 * and runs HideMotion, which unlocks the modal, fades the cover to black, stops the BGM and goes
 * to the root node after 0.5 s.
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
public class SplashSceneControl : ControlBase
{
    /// <summary>
    /// Static, so every instance shares it and it keeps its value between openings until SetData
    /// changes it.
    /// </summary>
    public static float duration = 3.0f;

    /// <summary>
    /// Empty means no texture is loaded and m_MainImage keeps the sprite it already has.
    /// </summary>
    public static string imageFile = string.Empty;

    /// <summary>
    /// Empty means no sound is played.
    /// </summary>
    public static string soundFile = string.Empty;

    //============================================================
    //【SerializeField】

    [SerializeField]
    [SetComponent("Image")]
    private Image m_Image;

    /// <summary>
    /// Receives the loaded sprite; m_Image is the black cover over it.
    /// </summary>
    [SerializeField]
    [SetComponent("MainImage")]
    private Image m_MainImage;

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
        // isShow stops the timed callback once OnClose has started.
        if (isShow) { CoreModalControl.Instance.restorModal(gameObject); }
    }


    /// <summary>
    /// 再生命令
    /// </summary>
    public override void OnOpen()
    {
        isShow = true;

        if (!string.IsNullOrEmpty(imageFile))
        {
            // Example: imageFile "logo" with mode "us" tries "logo_us" first, then "logo". One of
            // them has to load, because tex.width is read next.
            var tex = BinaryLoad.LoadResources<Texture2D>(imageFile + "_" + TextResource.mode);
            if (tex == null)
            {
                tex = BinaryLoad.LoadResources<Texture2D>(imageFile);
            }
            // The sprite spans the whole texture and uses Vector2.zero as its pivot, the
            // bottom-left corner.
            m_MainImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        }

        m_Image.color = new Color(0, 0, 0, 1);

        seq = DOTween.Sequence();
        // Total time to the callback is 1 s plus duration, so 4 s with the default 3.
        seq.Append(m_Image.DOFade(0, 1.0f).SetEase(Ease.Linear));
        seq.AppendInterval(duration);
        seq.AppendCallback(OnPointerClick);
        seq.Play();

        // The sound starts after the sequence is set up and runs independently of it.
        if (!string.IsNullOrEmpty(soundFile)) {
            CoreSystem.SoundManager5.Instance.PlaySystem(soundFile);
        }

        // Released again by setLock(false) in HideMotion.
        CoreModalControl.Instance.setLock(true, firstSelected);

        EndModelEvent();
    }

    /// <summary>
    /// 終了命令
    /// </summary>
    public override void OnClose()
    {
        // Cleared before the coroutine so the sequence callback has no effect.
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
        // The cover and the BGM both fade over 0.5 s, the same as the wait below.
        m_Image.DOFade(1, 0.5f).SetEase(Ease.Linear);
        CoreSystem.SoundManager5.Instance.StopBgmFadeCut(0.5f);

        yield return new WaitForSeconds(0.5f);

        // Reached only after the 0.5 s wait.
        RootManager.GoRootNode();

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

    /// <summary>
    /// データセット
    /// </summary>
    public void SetData(string nm, string sn,float tm)
    {
        // Only writes the statics; they take effect when OnOpen next reads them.
        imageFile = nm;
        soundFile = sn;
        duration = tm;
    }


}
