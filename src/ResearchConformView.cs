/*
 * Plays the slide-in animation for the cue tag "open" and the slide-out for "close", each as a
 * coroutine. This override ignores any other tag, such as "wait".
 */
using UnityEngine;
using UnityEngine.UI;


public class ResearchConformView : ViewStandardBase
{


    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
    }

    public override void OnExecCue(string[] tag)
    {
        switch (tag[0])
        {
            case "open":
                StartCoroutine(ShowSlideMotionStandard());

                break;
            case "close":
                StartCoroutine(CloseSlideMotionStandard());

                break;
        }
    }


}
