/*
 * Base for UI panels that either follow a point in the 3D scene or sit at a fixed spot on a HUD
 * canvas. Awake clears both flags and looks up the BattleView on the object named "CanvasUi".
 * Subclasses must call SetCamera before OnConvert, which relies on the stored camera and HUD.
 * OnClose raises the destroy flag, and Update removes the panel's GameObject on the next frame.
 */
using UnityEngine;

namespace BattleSystem
{
	public abstract class PanelViewBase : MonoBehaviour
	{
		protected bool isDestroy {
			get {
				return _isDestroy;
			}
			private set {
				_isDestroy = value;
			}
		}

		protected bool isShow {
			get {
				return _isShow;
			}

			private set {
				_isShow = value;
			}
		}

		private Camera _viweCamera;
		private GameObject _HUD;
		private bool _isShow;
		private bool _isDestroy;

		protected BattleView BV;

		void Awake () {
			isDestroy = false;
			isShow = false;
			this.BV = GameObject.Find ("CanvasUi").GetComponent<BattleView> ();
		}

		protected void SetCamera(Camera c, GameObject obj) {
			_viweCamera = c;
			_HUD = obj;

			//スケール等をそろえ
			transform.SetParent (_HUD.transform);
		}

		/// <summary>
		/// Viewport coordinates run 0 to 1, so this maps them onto a HUD centered on zero; with a
		/// width of 800 and x 0.75, x is 600 - 400 = 200, plus offset.
		/// </summary>
		protected void OnConvert(Transform target, Vector2 offset) {
			//3D空間→ビューポート変換
			Vector2 viewportPos = _viweCamera.WorldToViewportPoint (target.position);

			//キャンバスのRectTransformを取得
			RectTransform hud = _HUD.GetComponent<RectTransform> ();

			//ビューポート座標に上記サイズを掛けて調整して、更にオフセット値を加算
			Vector2 pos= new Vector2 (
				viewportPos.x * hud.sizeDelta.x - hud.sizeDelta.x * 0.5f + offset.x,
				viewportPos.y * hud.sizeDelta.y - hud.sizeDelta.y * 0.5f + offset.y
			);

			//さっきのピンの位置
			RectTransform pin = this.GetComponent<RectTransform> ();
			pin.anchoredPosition = pos;
		}

		protected void FixedCoordinate(int side) {
			//さっきのピンの位置
			RectTransform pin = this.GetComponent<RectTransform> ();

			// Side 0 puts the panel at x 160, any other side at x -160, both at y -85.
			int x = side == 0 ? 160 : -160;
			pin.anchoredPosition = new Vector2(x, -85);
		}

		protected void OnView() {
			isShow = true;

		}

		protected void OnDelete(int count) {
		}

		protected void OnClose() {
			isShow = false;
			isDestroy = true;
		}

		void OnDestroy() {
			if( isDestroy ){
				// The flag is cleared before Destroy, so when Unity calls this method during
				// destruction it does nothing more.
				isDestroy = false;
				Destroy (this.gameObject);
			}
		}

		void Update() {
			OnDestroy ();
		}
	}
}
