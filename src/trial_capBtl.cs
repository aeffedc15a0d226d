using CoreSystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using RootManagers;

/// <summary>
/// スプラッシュ　制御系
/// </summary>
public class trial_capBtl : ComponentsBase, IPointerClickHandler
{
    public Image TrialImage;

    [SerializeField]
    private Image m_Image;

    /// <summary>
    /// 再生用DOTween
    /// </summary>
    private Sequence seq;

    /// <summary>
    /// 階層下の部品取得処理
    /// </summary>
    public override void ResetControlComponents()
    {
        m_Image = null;
        SetControlComponents();
    }

    /// <summary>
    /// 階層下の部品取得
    /// </summary>
    public override void SetControlComponents()
    {
        // "Panel" is the cover that fades to black when a click skips the screen.
        m_Image = CheckComponents<Image>(m_Image, "Panel");
    }

    // Use this for initialization
    void Start()
    {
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
        // The trial image starts transparent, fades in for 1s, holds for 3s and fades out for 1s,
        // so it closes itself after 5s.
        TrialImage.color = new Color(1, 1, 1, 0);

        seq = DOTween.Sequence();
        seq.Append(TrialImage.DOFade(1f, 1.0f).SetEase(Ease.Linear));
        seq.AppendInterval(3.0f);
        seq.Append(TrialImage.DOFade(0, 1.0f).SetEase(Ease.Linear));
        seq.AppendCallback(ShowEnd);
        seq.Play();
    }

    /// <summary>
    /// スプラッシュ終了
    /// </summary>
    protected void ShowEnd()
    {
        isShow = false;

        RootManager.GoRootNode();
    }

    /// <summary>
    /// ポインタークリック時
    /// </summary>
    /// <param name="eventData">eventdata</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        seq.Kill();
        // A click cuts the sequence short, covers the screen over 0.3s + 0.5s, and then leaves the
        // screen.
        m_Image.DOFade(1, 0.5f).SetDelay(0.3f).SetEase(Ease.Linear)
            .OnComplete(ShowEnd);
    }
}
