/*
 * Shows one battle plate: SetPlate picks its sprite and caption, then Play runs one of several
 * DOTween animations chosen by mode. The animations place the RectTransform by side (divi) and by
 * stacking index (count), so several plates can line up and move in a staggered order. Division
 * and round plates delete themselves when their tween ends, and Delete starts a fade-out sequence
 * that ends in the base OnClose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
namespace BattleSystem{
	public class PlateView: PanelViewBase{
		private int _target = 0;	//ターゲット方向
		public Text txt;

		//パネル初期化
		public void Init(Camera cam, GameObject obj, Transform target ,Vector2 offset) {
			SetCamera(cam, obj);
			OnConvert(target, offset);
		}

		public void SetPlate(string fn){
			// The text before the first semicolon names the sprite and the text after it becomes
			// the caption, so "guard;Hold" loads the sprite at mode + "/plate/guard" and shows
			// "Hold"; with no semicolon the caption is empty.
			string[] FileName = fn.Split (';');
			this.GetComponent<Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode+"/plate/" + FileName[0]);
			txt.text = (FileName.Length > 1) ? FileName[1] : "";
		}

		//各プレートの演出----------------------------------
		//防御
		private IEnumerator DefensePlate(float wait,int divi, int unit, int count) {
			txt.color = new Color32(0xF0, 0xDC, 0x14, 0xff);
			Debug.Log ("　⇨[" + divi + "組" + unit + "番]防御パネル:"+txt.color);
			// Side 0 slides left by 125 and any other side slides right.
			int vec = (divi == 0)?-125:125;
			OnView ();
			// From() makes the plate grow from zero height back to its current scale.
			this.GetComponent<RectTransform> ().DOScaleY (0, BV.SetMove (0.5f, true)).From ();
			RectTransform RT = this.GetComponent<RectTransform>();
			// Each later plate sits 26 units higher on top of a 25-unit base lift, so count 2 is
			// raised by 77.
			RT.anchoredPosition = new Vector2 (RT.anchoredPosition.x , 25+RT.anchoredPosition.y + count * 26);
			// Because the move is relative, the plate shifts by (vec, 0) from the stacked spot,
			// and the count-based delay staggers the plates.
			RT.DOAnchorPos (new Vector2 (vec, 0), BV.SetMove(0.25f, true)).SetDelay (count * BV.SetMove(0.1f, false)).SetRelative ();
			yield return new WaitForSeconds (BV.SetWait(1f,false));
		}
		//攻撃
		private IEnumerator OffensePlate(float wait,int divi, int unit, int count) {
			txt.color = new Color32(0xF0, 0x20, 0x20, 0xff);
			Debug.Log ("　⇨[" + divi + "組" + unit + "番]攻撃パネル:"+txt.color);
			int vec1 = (divi == 0)?550:-550;
			int vec2 = (divi == 0)?715:-715;
			OnView ();
			RectTransform RT = this.GetComponent<RectTransform>();

			// The plate starts at ±715 and slides to ±550, and each count lowers the row by 30, so
			// count 3 sits at y 310.
			RT.anchoredPosition = new Vector2 (vec2, 340 - (count * 30));
			RT.DOAnchorPos (new Vector2 (vec1, 340 - (count * 30)), BV.SetMove(0.25f, true)).SetDelay (count * BV.SetWait (0.1f,false));
			this.GetComponent<RectTransform> ().DOScaleY (0, BV.SetMove (0.5f, true)).SetDelay (count * BV.SetWait (0.1f,false)).From ();
			yield return new WaitForSeconds (BV.SetWait(1f,false));
		}			
		//環境効果
		private IEnumerator FieldPlate(float wait,int divi, int unit, int count) {
			txt.color = new Color32(0xF0, 0x20, 0x20, 0xff);
			Debug.Log ("　⇨[" + divi + "組" + unit + "番]環境パネル:"+txt.color);
			int vec = (divi == 0)?25:-25;
			OnView ();
			this.GetComponent<RectTransform> ().DOScaleY (0, BV.SetMove (0.5f, true)).From ();
			RectTransform RT = this.GetComponent<RectTransform>();
			RT.anchoredPosition = new Vector2 (RT.anchoredPosition.x , RT.anchoredPosition.y + count * 24);
			// With vec + 5 the relative shift is (30, 60) for side 0 and (-20, 60) otherwise.
			RT.DOAnchorPos (new Vector2 (vec +5, 60), BV.SetMove(0.25f, true)).SetDelay (count * BV.SetMove(0.1f, false)).SetRelative ();
			yield return new WaitForSeconds (BV.SetWait(1f,false));
		}
		//防御師団
		private IEnumerator DivisionPlate(float wait,int d, int mode, int i) {
			// Mode 3 raises the plate by 22 and mode 4 lowers it by 22.
			int x = (mode == 3)? 22:-22;
			txt.color = new Color32(0xF0, 0x20, 0x20, 0xff);
			Debug.Log ("　⇨[" + d + "組]師団パネル:"+txt.color);
			RectTransform RT = this.GetComponent<RectTransform>();
			RT.anchoredPosition = new Vector2 (d==0?200:-200, RT.anchoredPosition.y + x);
			OnView ();
			// From(60) starts the plate stretched 60 times in height and shrinks it back with an
			// ease-out.
			this.GetComponent<RectTransform>().DOScaleY (60, BV.SetMove (0.75f, true)).From ().SetEase (Ease.OutCubic);
			RT.DOAnchorPosY (25, BV.SetMove( 1.5f, true),false).SetDelay (BV.SetMove(1.0f, true)).SetRelative ().SetEase (Ease.OutCubic).OnComplete (() => {
				Delete(i);
			});
			yield break;
		}
		//師団反撃
		private IEnumerator RoundPlate(float wait,int d, int mode, int i) {
			txt.color = new Color32(0xFF, 0xFF, 0xFF, 0xff);
			Debug.Log ("　⇨[" + d + "組]師団パネル:"+txt.color);
			RectTransform RT = this.GetComponent<RectTransform>();
			RT.anchoredPosition = new Vector2 (RT.anchoredPosition.x , RT.anchoredPosition.y + 80);
			OnView ();
			// The plate is first raised 80, then drifts up 20 more over the given wait and deletes
			// itself.
			RT.DOAnchorPosY (20, BV.SetMove(wait, true),false).SetDelay (BV.SetMove(0.5f, true)).SetRelative ().SetEase (Ease.OutCubic).OnComplete (() => {
				Delete(i);
			});
			yield break;
		}

		//パネル削除
		public void Delete(int count){
			OnDelete (count);
		}

		//各プレートの演出識別
		public void Play(float wait,int divi, int unit, int count,int mode) {
			// Modes 3 and 4 share DivisionPlate and receive mode in place of unit; any other mode
			// starts nothing.
			switch (mode) {
			case 0: StartCoroutine (DefensePlate (wait,divi,unit,count)); break;
			case 1: StartCoroutine (OffensePlate (wait,divi,unit,count)); break;
			case 2: StartCoroutine (FieldPlate (wait,divi,unit,count)); break;
			case 3: StartCoroutine (DivisionPlate (wait,divi,mode,count)); break;
			case 4: StartCoroutine (DivisionPlate (wait,divi,mode,count)); break;
			case 5: StartCoroutine (RoundPlate (wait,divi,mode,count)); break;
			}
		}
		public void OnView() {
			base.OnView ();
			this.gameObject.SetActive (true);
		}

		//パネル消去------------------------------------------
		private void OnDelete(int count){
			Debug.Log("PanelView.消去("+count+")");
			base.OnDelete (count);
			RectTransform RT = this.GetComponent<RectTransform>();
			// The sequence pauses, then drops the plate 25 while shrinking and fading it, then
			// calls OnClose; the count-based delay makes stacked plates leave in turn.
			Sequence sequence = DOTween.Sequence ();
			sequence
			.AppendInterval (BV.SetMove(0.5f, true))
			.Append (RT.DOAnchorPosY (-25, BV.SetMove(0.75f, true),false).SetRelative ())
			.Join (this.GetComponent<RectTransform> ().DOScaleY (0, BV.SetMove(0.5f, true)).SetDelay (BV.SetMove(0.5f, false)))
			.Join (this.GetComponent<Image> ().DOFade (0, BV.SetMove(0.5f, true)).SetDelay (BV.SetMove(0.5f, false)))
			.AppendCallback (OnClose)
			.SetDelay (count * BV.SetMove(0.1f,true));
			Debug.Log("BV.SetMove(0.5f, true)="+BV.SetMove(0.5f, true));
		}
		public void OnClose(){base.OnClose();}
	}

}
