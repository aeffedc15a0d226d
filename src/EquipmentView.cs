/*
 * Plays the equipment screen's open and close animations for the cues the controller sends. On
 * open, it shifts five child elements sideways and fades the front layer to transparent. On close,
 * it fades the front layer back in. Each motion then calls EndSynchronized.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/***********************************************
 * 装備画面
 **********************************************/
public class EquipmentView : ViewStandardBase
{
    public  EquipmentView() { }

    IEnumerator ShowMotion()
    {
        isShow = true;
        SetAnchoredPositionZero();
        // Elements 0 to 2 and 4 start 100 units to one side and element 3 the other way, before
        // the 0.3-second move.
        _Datas[0].SetAnchoredPosition(100, 0);
        _Datas[1].SetAnchoredPosition(100, 0);
        _Datas[2].SetAnchoredPosition(100, 0);
        _Datas[3].SetAnchoredPosition(-100, 0);
        _Datas[4].SetAnchoredPosition(100, 0);
        DOAnchorPosXViewObject(0.3f, 0);

        _Front.DOFade(0, 0.2f).SetEase(Ease.Linear);
        // The wait is 0.3 seconds, matching the move, which is longer than the 0.2-second fade.
        yield return new WaitForSeconds(0.3f);
        EndSynchronized();
        yield break;
    }

    IEnumerator CloseMotion()
    {
        isShow = false;
        _Front.DOFade(1, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.2f);
        EndSynchronized();
        yield break;
    }

    public override void OnExecCue(string[] tag)
    {
        // Only "open" and "close" start a motion; the controller's "wait" cue matches neither case
        // here.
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
