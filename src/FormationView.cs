/*
 * Plays the formation screen's open and close animations for cue tags from `FormationControl`.
 * "open" slides the panels in and fades out the front cover, while "close" fades the cover back
 * in. Each motion calls `EndSynchronized` once its wait has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DataSet;
using CoreSystem;

public class FormationView : ViewStandardBase
{

    IEnumerator ShowMotion()
    {
        isShow = true;
        SetAnchoredPositionZero();
        // The first two panels start 100 units to the left and the next two 100 units to the
        // right, then all tween to x = 0 over 0.30 s.
        _Datas[0].SetAnchoredPosition(-100, 0);
        _Datas[1].SetAnchoredPosition(-100, 0);

        _Datas[2].SetAnchoredPosition(100, 0);
        _Datas[3].SetAnchoredPosition(100, 0);


        DOAnchorPosXViewObject(0.30f, 0);
        _Front.DOFade(0, 0.2f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.30f);

        EndSynchronized();
        yield break;
    }

    IEnumerator CloseMotion()
    {
        isShow = false;
        _Front.DOFade(1, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.20f);

        EndSynchronized();
        yield break;
    }


    public override void OnExecCue(string[] tag)
    {
        // Only the first tag is read, and unknown tags such as "wait" start nothing.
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
