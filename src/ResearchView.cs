/*
 * Plays the research view's open and close animations in answer to cues. Opening shows the view,
 * offsets the first two view objects sideways, runs the 0.3 s horizontal move and fades the front
 * cover out. Closing fades the cover back in and deactivates the view. Each animation calls
 * EndSynchronized once its wait is over.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using AvgSystem;
using System.Collections.Generic;
using UnityEngine.Events;

public class ResearchView : ViewStandardBase{
    public override void OnExecCue(string[] tag)
    {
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
    private IEnumerator ShowMotion()
    {
        isShow = true; //演出中　表示開始
        SetTargetPositionZero();

        // The first two objects start offset 100 units to either side.
        _Datas[0].SetAnchoredPosition(-100, 0);
        _Datas[1].SetAnchoredPosition(100, 0);
        
        DOAnchorPosXViewObject(0.3f, 0);
        _Front.DOFade(0, 0.2f).SetEase(Ease.Linear);

        // The wait matches the 0.3 s motion, so the cue sequence resumes only after it ends.
        yield return new WaitForSeconds(0.3f);
        EndSynchronized();
    }

    private IEnumerator CloseMotion()
    {
        isShow = false;

        _Front.DOFade(1, 0.2f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.2f);
        // Synchronisation is released before deactivation, so the caller's sequence still
        // completes.
        EndSynchronized();
        SetActive(false);
    }

    public override void SetInitialize(object obj)
    {
    }

    public override void DrawUpdate()
    {
    }
}
