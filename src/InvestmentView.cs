/*
 * Maps cue tags to the shared slide animations: "open" and "close" start the standard show or
 * close coroutines, and other tags do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

using DataSet;

using CoreSystem;
public class InvestmentView : ViewStandardBase {
	// Use this for initialization
	void Start () {
	}

	//キューターゲット
	public override void OnExecCue(string[] tag){
		switch (tag [0]) {
		case "open":
			StartCoroutine ( ShowSlideMotionStandard());
			break;
		case "close":
			StartCoroutine( CloseSlideMotionStandard());
			break;
		default:
			break;
		}
	}

}
