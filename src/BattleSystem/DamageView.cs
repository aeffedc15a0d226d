using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BattleSystem
{
	/// <summary>
	/// ユニットや陣営の上に浮かぶダメージ・回復の数値。
	/// </summary>
	public class DamageView : PanelViewBase
	{
		public Text txt;

		//パネル初期化
		public void Init(Camera cam, GameObject obj, Transform target, Vector2 offset)
		{
			SetCamera(cam, obj);
			OnConvert(target, offset);
		}

		/// <summary>
		/// Resources/Fonts の数字フォント（damage, damage72, recovery, counter）。
		/// </summary>
		public void SetFont(string fn)
		{
			txt.font = Resources.Load<Font>("Fonts/" + fn);
		}

		/// <summary>
		/// 回復は負の値で来るので、符号を外して出す。
		/// </summary>
		public void SetDamage(int value)
		{
			txt.text = Mathf.Abs(value).ToString();
		}

		/// <summary>
		/// c 件目ぶん遅らせて、陣営の外側へ少し流しながら上（down なら下）へ wait 秒かけて動く。
		/// </summary>
		public void Play(float wait, bool down, int c, int side)
		{
			OnView();
			RectTransform RT = this.GetComponent<RectTransform>();
			RT.DOAnchorPos(new Vector2(side == 0 ? 10f : -10f, down ? -20f : 20f), wait).SetRelative().SetDelay(c * 0.1f).SetEase(Ease.OutCubic);
		}

		//消去：フェードして自分を消す
		public void Delete()
		{
			txt.DOFade(0f, 0.25f).OnComplete(OnClose);
		}
	}
}
