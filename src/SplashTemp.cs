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
public class SplashTemp : ComponentsBase, IPointerClickHandler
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
        // Finds the child named "Panel", which is used as the black cover on click.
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

        seq = DOTween.Sequence();

        // The sequence has no tweens, so it hands over to the root node right away; a click only
        // adds the 0.8s cover fade before ShowEnd.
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
        m_Image.DOFade(1, 0.5f).SetDelay(0.3f).SetEase(Ease.Linear)
            .OnComplete(ShowEnd);
    }
}
