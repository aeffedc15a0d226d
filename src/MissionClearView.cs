/*
 * Plays the mission-clear screen's animations when the control's cues run. "open" fades the front
 * cover out, waits for isStart and slides the main panel to y = 0. "close" slides the panel up to
 * y = 720, fades the cover back in and stops the BGM.
 */
using System.Collections;
using CoreSystem;
using DG.Tweening;
using UnityEngine;

// ミッションクリア用ビュー
public class MissionClearView : ViewStandardBase
{
    [HideInInspector]
    public bool isStart;

    [SerializeField]
    private GameObject _mainPanel;

    private void Aweke()
    {
    }

    private void Start()
    {
    }

    //=============================================
    // 演出
    //=============================================
    private IEnumerator ShowMotion()
    {
        isShow = true;
        _Front.DOFade(0, 0.5f).SetEase(Ease.Linear); // フロント表示

        while (!isStart) yield return 0; // リスト情報セット完了待ち

        yield return new WaitForSeconds(0.5f);

        // The slide runs for 1.5 s but the coroutine ends after 1 s, so EndSynchronized is called
        // while the ease-out is still settling.
        _mainPanel.GetComponent<RectTransform>().DOAnchorPosY(0, 1.5f, false).SetEase(Ease.OutExpo);
        yield return new WaitForSeconds(1.0f);
        isShow = false;
        EndSynchronized();
    }

    private IEnumerator CloseMotion()
    {
        isShow = true;
        _mainPanel.GetComponent<RectTransform>().DOAnchorPosY(720, 1f, false).SetEase(Ease.InExpo);
        yield return new WaitForSeconds(1f);

        _Front.DOFade(1, 0.3f).SetEase(Ease.Linear); // フロント表示
        yield return new WaitForSeconds(0.5f);

        SoundManager5.Instance.StopBgm();

        isShow = false;
        EndSynchronized();
    }

    //=============================================
    // キューイベント
    //=============================================
    public override void OnExecCue(string[] tag)
    {
        // Only the first tag is read; other tags, such as wait, do nothing here.
        switch (tag[0])
        {
            case "open":
                StartCoroutine(ShowMotion());
                break;
            case "close":
                StartCoroutine(CloseMotion());
                break;
        }
    }

    public override void SetInitialize(object obj)
    {
    }

    public override void DrawUpdate()
    {
    }
}
