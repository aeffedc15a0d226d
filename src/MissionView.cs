/*
 * Animates a mission screen in response to cue tags. "open" slides two panels in from opposite
 * sides and fades the front cover out; "close" fades the cover back in. Each coroutine ends with
 * EndSynchronized after its wait, as the base's contract requires. SelectData is a plain
 * image/text pair for handing a selection over.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DataSet;

//----------------------------------------------------------------------------------------------
// クラス
//----------------------------------------------------------------------------------------------
public class MissionView : ViewStandardBase
{
	//----------------------------------------------------------------------------------------------
	void Aweke(){
	}
	//----------------------------------------------------------------------------------------------
	void Start(){
	}
	/// <summary> MissionView -> [=open]
	/// 遷移後に呼び出される開閉用の関数
	/// ★アニメーションなどに使われるコルーチンです
	/// 一番大枠の親オブジェクトをKillさせる場合は必ず、「EndSynchronized」か、「DestroyImmediate」する必要があります
	/// </summary>
	IEnumerator ShowMotion(){
		isShow = true;
		SetAnchoredPositionZero();

		// The two panels start 100 units to either side and tween their X back to startPos.x over
		// one second with OutQuint easing.
		_Datas[0].SetAnchoredPosition(-100,0);

		_Datas[1].SetAnchoredPosition(100,0);

		_Datas[0].rectTransform.DOAnchorPosX (
			(_Datas[0].startPos.x)
			, 1f
		).SetEase(Ease.OutQuint);

		_Datas[1].rectTransform.DOAnchorPosX (
			(_Datas[1].startPos.x)
			, 1f
		).SetEase(Ease.OutQuint);

		// The cover fade finishes in 0.3 s, well before the 1 s wait ends the motion.
		_Front.DOFade(0, 0.3f).SetEase(Ease.Linear) ;

		yield return new WaitForSeconds(1f);
		EndSynchronized();
	}
	/// <summary> MissionView -> [=close]
	/// 遷移後に呼び出される開閉用の関数
	/// ★アニメーションなどに使われるコルーチンです
	/// 一番大枠の親オブジェクトをKillさせる場合は必ず、「EndSynchronized」か、「DestroyImmediate」する必要があります
	/// </summary>
	IEnumerator CloseMotion(){
		isShow = true;

		// A 0.3 s fade to opaque inside a 0.5 s wait.
		_Front.DOFade(1, 0.3f).SetEase(Ease.Linear) ;

		yield return new WaitForSeconds(0.5f);
		EndSynchronized();
	}
	//----------------------------------------------------------------------------------------------
	/// <summary>[=cue:!tag0+tag1+tag2]
	/// cueが起動したときに呼び出される
	/// <para> tag0[tag.open = 開く][tag.close = 閉じる]</para>
	/// </summary>
	public override void OnExecCue(string[] tag){
		// Only tag[0] is inspected, and an unknown tag starts nothing.
		switch(tag[0]){
		case "open": StartCoroutine(ShowMotion()); break;
		case "close": StartCoroutine(CloseMotion()); break;
		}
	}
	//----------------------------------------------------------------------------------------------
	/// <summary> MissionView -> [=open]
	/// 画面が開かれたときの初期処理で呼び出されてます
	/// </summary>
	public override void SetInitialize(object obj){
	}
	/// <summary> MissionView -> [Show = true]
	/// 表示ONになったときに呼び出されてます
	/// </summary>
	public override void DrawUpdate(){
	}
	//----------------------------------------------------------------------------------------------
	/// <summary>
	/// 情報引き継ぎ用
	/// </summary>
	public class SelectData{
		/// <summary>
		/// Defaults to empty strings, and the constructor overwrites both.
		/// </summary>
		public string image = string.Empty;
		public string text = string.Empty;
		public SelectData(string i,string t){
			image = i;
			text = t;
		}
	}
}
