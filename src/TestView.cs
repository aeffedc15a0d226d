/*
 * Interprets cue tags for the test panel. "open" slides the panel down from y 720 to 0. "test"
 * moves a named block horizontally, and "testend" completes a block's tweens. "testtime" and
 * "testtime2" start endless counters that write to the panel text, and "init" stops every running
 * coroutine. Each motion calls EndSynchronized when its part is done. The counters write to tm and
 * tm2, which each new start resets.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using AvgSystem;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;


public class TestView : ViewBase
{
    [SerializeField,CheckComponent("Panel")]
    private GameObject m_Panel = null;
    [SerializeField, CheckComponent("Panel/Text")]
    private Text m_Text = null;
    [SerializeField, CheckComponent("Panel/Block1")]
    private GameObject m_Block1 = null;

    [SerializeField, CheckComponent("Panel/Block2")]
    private GameObject m_Block2 = null;
    [SerializeField, CheckComponent("Panel/Block3")]
    private GameObject m_Block3 = null;

    /// <summary>
    /// tm counts frames for the testtime cue, and tm2 counts seconds for the testtime2 cue.
    /// </summary>
    private int tm = 0;
    private float tm2 = 0;

    void Start ()
    {
    }
	
	void Update ()
    {
       
    }

    private IEnumerator ShowMotion()
    {
        isShow = true;

        Vector2 pos = m_Panel.GetComponent<RectTransform>().localPosition;

        // The panel is placed 720 above its rest position before easing down to y 0 over 1 s.
        pos.y = 720;
        m_Panel.GetComponent<RectTransform>().localPosition = pos;

        m_Panel.GetComponent<RectTransform>().DOAnchorPosY(0,1).SetEase(Ease.OutQuint);


        yield return new WaitForSeconds(1);
        EndSynchronized();
    }

    private IEnumerator TestMotion(string s,int p,float tm)
    {
        GameObject obj = null;
        switch (s)
        {
            case "block1":
                obj = m_Block1;
                break;
            case "block2":
                obj = m_Block2;
                break;
            case "block3":
                obj = m_Block3;
                break;
        }

        // Linear tween of the block's anchored x to p over tm seconds. The tm parameter hides the
        // field of the same name.
        obj.GetComponent<RectTransform>().DOAnchorPosX(p, tm).SetEase(Ease.Linear);

        // The wait matches the tween length before the cue is released.
        yield return new WaitForSeconds(tm);
        EndSynchronized();
    }

    private IEnumerator TestEndMotion(string s)
    {
        GameObject obj = null;
        switch (s)
        {
            case "block1":
                obj = m_Block1;
                break;
            case "block2":
                obj = m_Block2;
                break;
            case "block3":
                obj = m_Block3;
                break;
        }

        // DOComplete jumps every tween on this RectTransform to its end value at once, so
        // synchronisation ends without waiting.
        obj.GetComponent<RectTransform>().DOComplete();
        EndSynchronized();
        yield break;
    }

    private IEnumerator TestTimeMotion(int n)
    {
        tm = n;

        // Endless loop that advances once per frame. It runs until something stops the coroutine,
        // such as the init cue's StopAllCoroutines.
        while (true)
        {
            tm++;
            m_Text.text = tm.ToString();
            yield return 0;
        }
    }
    private IEnumerator TestTime2Motion()
    {
        tm2 = 0;
        while (true)
        {
            tm2 += Time.deltaTime;
            // Shows minutes and seconds. For tm2 = 125.4, (int)(125.4/60) = 2 and (int)(125.4%60)
            // = 5, giving "時間 02:05".
            m_Text.text = string.Format("時間 {0:00}:{1:00}", (int)(tm2 / 60), (int)(tm2 % 60));
            yield return 0;
        }
    }

    private IEnumerator CloseMotion()
    {
        EndSynchronized();
        yield break;
    }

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
            case "init":
                // Clears the coroutine list and stops all running motions, counters included, then
                // releases the cue at once.
                ResetCoroutineList();
                StopAllCoroutines();
                EndSynchronized();
                break;
            case "test":
                // Queued through AddCoroutineList rather than started here. tag[2] is parsed as
                // the integer target x and tag[3] as the duration in seconds.
                AddCoroutineList(TestMotion(tag[1],int.Parse(tag[2]), float.Parse(tag[3])));
                break;
            case "testend":
                StartCoroutine(TestEndMotion(tag[1]));
                break;
            case "testtime":
                // Releases the cue right after starting the counter, so the counter keeps running
                // alongside later cues.
                StartCoroutine(TestTimeMotion(int.Parse(tag[1])));
                EndSynchronized();
                break;
            case "testtime2":
                AddCoroutineList(TestTime2Motion());
                EndSynchronized();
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
