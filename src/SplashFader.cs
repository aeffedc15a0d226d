/*
 * Plays a list of splash images one after another, starting in Start, each with its own fade times
 * and zoom mode, then moves on to the root node. Start first hides the click panel and calls
 * StartReset on every entry, so each image starts transparent and zoom entries start at 80% scale;
 * Show then appends each entry's steps to one sequence in array order. After the last image an
 * optional hold is added, and unless clickWait is set the sequence ends by calling ShowEnd. A
 * click kills the sequence, fades the black panel in and calls ShowEnd when that fade completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using CoreSystem;
using RootManagers;

/// <summary>
/// スプラッシュ　制御系
/// </summary>
public class SplashFader : ComponentsBase, IPointerClickHandler
{
    /// <summary>
    /// 表示モード
    /// </summary>
    public enum FadeMode
    {
        /// <summary>
        /// Fade in, hold, fade out, with no scaling.
        /// </summary>
        Fade = 0,
        /// <summary>
        /// Zooms from 0.8 to 1 while fading in.
        /// </summary>
        ZInFade = 1,
        /// <summary>
        /// Like ZInFade, and also zooms from 1 to 1.2 while fading out.
        /// </summary>
        ZInOutFade = 2,
    }

    /// <summary>
    /// Serializable so the entries can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    public class SplashFaderData
    {
        /// <summary>
        /// Must be assigned: StartReset and Show use it without a null check.
        /// </summary>
        public Image Images;
        /// <summary>
        /// 再生時間（FadeIn/FadeOut)
        /// </summary>
        public float FadeTimeIn;
        /// <summary>
        /// 再生時間（表示固定時間)
        /// </summary>
        public float ImageInterval;
        /// <summary>
        /// 再生時間（FadeIn/FadeOut)
        /// </summary>
        public float FadeTimeOut;
        /// <summary>
        /// Chooses which branch StartReset and Show take for this entry.
        /// </summary>
        public FadeMode fadeMode;

        /// <summary>
        /// デフォルト初期化
        /// </summary>
        public SplashFaderData()
        {
            // With these defaults a Fade entry takes 3 s: 1 s in, 1 s hold, 1 s out.
            FadeTimeIn = 1.0f;
            ImageInterval = 1.0f;
            FadeTimeOut = 1.0f;
            fadeMode = FadeMode.Fade;
        }

        /// <summary>
        /// Needs to run before Show, because the zoom tweens scale to 1 from whatever scale the
        /// image has.
        /// </summary>
        public void StartReset()
        {
            Images.color = new Color(1, 1, 1, 0);
            // Both zoom modes share this case; Fade entries keep their current scale.
            switch (fadeMode)
            {
                case FadeMode.ZInFade:
                case FadeMode.ZInOutFade:
                    Images.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    break;
            }
        }

    }

    /// <summary>
    /// 表示の色情層
    /// </summary>
    public SplashFaderData[] ImageDatas = new SplashFaderData[1];

    /// <summary>
    /// Starts transparent; it is the black cover faded in on a click.
    /// </summary>
    [SerializeField]
    private Image m_Panel;
    /// <summary>
    /// Extra hold after the last image; 0 or less adds none.
    /// </summary>
    public float clickTimeout;
    /// <summary>
    /// When true, ShowEnd is not appended, so only a click ends the splash.
    /// </summary>
    public bool clickWait;

    /// <summary>
    /// スプラッシッュ音声
    /// </summary>
    public AudioClip AudioDatas;

    /// <summary>
    /// 再生用DOTween
    /// </summary>
    private Sequence seq;

    /// <summary>
    /// 階層下の部品取得処理
    /// </summary>
    public override void ResetControlComponents()
    {
        // Cleared first so SetControlComponents sets it again rather than keeping the old
        // reference.
        m_Panel = null;
        SetControlComponents();
    }

    /// <summary>
    /// 階層下の部品取得
    /// </summary>
    public override void SetControlComponents()
    {
        // Set from CheckComponents with the name "Panel".
        m_Panel = CheckComponents<Image>(m_Panel, "Panel");
    }

    // Use this for initialization
    void Start()
    {
        // Panel fully transparent so the images are visible until a click fades it in.
        m_Panel.color = new Color(0, 0, 0, 0);
        foreach (var itm in ImageDatas)
        {
            itm.StartReset();
        }
        Show();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// スプラッシュ開始
    /// </summary>
    public void Show()
    {
        isShow = true;

        // No Play call: the sequence plays through DOTween's default auto-play.
        seq = DOTween.Sequence();
        foreach (var itm in ImageDatas)
        {
            switch (itm.fadeMode)
            {
                case FadeMode.Fade:
                    // Example: FadeTimeIn 1, ImageInterval 2, FadeTimeOut 1 gives 4 s for this
                    // entry.
                    seq.Append(itm.Images.DOFade(1, itm.FadeTimeIn).SetEase(Ease.Linear));
                    seq.AppendInterval(itm.ImageInterval);
                    seq.Append(itm.Images.DOFade(0, itm.FadeTimeOut).SetEase(Ease.Linear));
                    break;
                case FadeMode.ZInFade:
                    seq.Append(itm.Images.DOFade(1, itm.FadeTimeIn).SetEase(Ease.Linear));
                    // Join runs the scale alongside the fade-in for the same duration, with
                    // OutQuad easing.
                    seq.Join(itm.Images.transform.DOScale(1, itm.FadeTimeIn).SetEase(Ease.OutQuad));
                    seq.AppendInterval(itm.ImageInterval);
                    seq.Append(itm.Images.DOFade(0, itm.FadeTimeOut).SetEase(Ease.Linear));
                    break;
                case FadeMode.ZInOutFade:
                    seq.Append(itm.Images.DOFade(1, itm.FadeTimeIn).SetEase(Ease.Linear));
                    seq.Join(itm.Images.transform.DOScale(1, itm.FadeTimeIn).SetEase(Ease.OutQuad));
                    seq.AppendInterval(itm.ImageInterval);
                    seq.Append(itm.Images.DOFade(0, itm.FadeTimeOut).SetEase(Ease.Linear));
                    // The scale to 1.2 is joined to the fade-out, so both end together.
                    seq.Join(itm.Images.transform.DOScale(1.2f, itm.FadeTimeOut).SetEase(Ease.InQuad));
                    break;
            }
        }
        // Example: clickTimeout 2 keeps the last frame 2 s longer before ShowEnd.
        if (clickTimeout > 0) 
        {
            seq.AppendInterval(clickTimeout);
        }
        if (!clickWait) {
            seq.AppendCallback(ShowEnd);
        }

        // The clip starts at once, alongside the sequence, not tied to any one image.
        if (AudioDatas != null)
        {
            soundManager.PlaySystem(string.Empty, AudioDatas);
        }

    }

    /// <summary>
    /// スプラッシュ終了
    /// </summary>
    protected void ShowEnd()
    {
        // Sends the flow to the root node; reached either from the sequence or from a click.
        isShow = false;

        RootManager.GoRootNode();
    }

    /// <summary>
    /// ポインタークリック時
    /// </summary>
    /// <param name="eventData">eventdata</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Killing stops the sequence's own ShowEnd; the panel then waits 0.3 s and fades for 0.5
        // s, so ShowEnd runs about 0.8 s after the click.
        seq.Kill();
        m_Panel.DOFade(1, 0.5f).SetDelay(0.3f).SetEase(Ease.Linear)
            .OnComplete(ShowEnd);
    }
}
