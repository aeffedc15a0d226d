/*
 * Plays a splash animation on Start that moves the camera back along z while an image fades
 * between opaque black and transparent, then calls RootManager.OnReturnTitle. A click kills the
 * running sequence and jumps straight to that same call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using RootManagers;   

public class SplashControl : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// カメラのTransform
    /// </summary>
    [SerializeField]
    private Transform m_Camera;

    /// <summary>
    /// Imageの参照
    /// </summary>
    [SerializeField]
    private Image m_Image;

    public bool IsShow = false;

    private Sequence m_Sequence;

    void Start() {
        Show();
    }

    void Update() {
    }

    public void Show()
    {
        // Resets the camera and image so every run starts from the same state, with the image
        // fully covering the view.
        m_Camera.localPosition = new Vector3(0.0f, 0.0f, -5f);
        m_Image.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        // DoTween
        Sequence seq = DOTween.Sequence();
        // Kept so OnPointerClick can stop the sequence early.
        m_Sequence = seq;

        // 文字が出てくる
        seq.Append(m_Camera.DOLocalMove(new Vector3(0.0f, 0.0f, -17f), 2.0f).SetDelay(1.0f).SetEase(Ease.OutCubic));
        seq.Join(m_Image.DOFade(0.0f, 0.5f).SetDelay(1.0f).SetEase(Ease.Linear));
        seq.AppendInterval(3.0f);

        // 文字がもどる
        seq.Append(m_Camera.transform.DOLocalMove(new Vector3(0.0f, 0.0f, -30.4f), 1.0f).SetEase(Ease.InQuart));
        seq.Join(m_Image.DOFade(1.0f, 1.0f).SetEase(Ease.Linear).SetEase(Ease.Linear));
        seq.Append(m_Camera.transform.DOLocalMove(new Vector3(0.0f, 0.0f, -43.4f), 1.0f).SetEase(Ease.OutQuart));
        seq.Join(m_Image.DOFade(0.0f, 1.0f).SetEase(Ease.Linear).SetEase(Ease.Linear));
        seq.AppendInterval(3.0f);

        // 文字を消す
        seq.Append(m_Camera.transform.DOLocalMove(new Vector3(0.0f, 0.0f, -200.0f), 2.0f).SetEase(Ease.InQuart));
        seq.Join(m_Image.DOFade(1.0f, 1.0f).SetDelay(0.5f).SetEase(Ease.Linear));
        seq.AppendCallback(ShowEnd);
        seq.Play();
    }

    /// <summary>
    /// シーン切り替えを呼び出す
    /// </summary>
    public void ShowEnd()
    {
        RootManager.OnReturnTitle();
    }
    


    /// <summary>
    /// Skipping kills the running sequence, so ShowEnd fires only once.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks after the sequence has finished or been skipped do nothing.
        if (m_Sequence == null || !m_Sequence.IsActive()) return;
        m_Sequence.Kill();
        m_Sequence = null;
        ShowEnd();
    }
}
