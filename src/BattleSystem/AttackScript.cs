/*
 * Shows a unit's speech bubble: Init ties the panel to a camera and places it over a target with
 * an offset, View fills in the name and line and plays a pop-in, and Hide closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace BattleSystem
{
	/// <summary>
	/// ユニットの上に出すセリフの吹き出し。script は [0] 名前、[1] セリフ（';' で改行）。
	/// </summary>
	public class AttackScript : PanelViewBase
	{
		public Text nameText;
		public Text lineText;

		//パネル初期化
		public void Init(Camera cam, GameObject obj, Transform target, Vector2 offset)
		{
			SetCamera(cam, obj);
			OnConvert(target, offset);
		}

		public IEnumerator View(List<string> script)
		{
			OnView();
			nameText.text = script[0];
			lineText.text = script[1].Replace(";", "\n");
			// From() tweens the height from 0 up to its current scale over 0.2 seconds, and the
			// coroutine ends only when that tween completes.
			yield return this.GetComponent<RectTransform>().DOScaleY(0f, 0.2f).From().WaitForCompletion();
		}

		public void Hide()
		{
			OnClose();
		}
	}
}
