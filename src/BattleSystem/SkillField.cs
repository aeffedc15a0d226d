/*
 * Keeps one row of effect icons for each side, 0 and 1, in the icon array that Start builds, so
 * Start must run before any other call. CreateIcon adds an icon, or only replaces the text of an
 * icon that already shows the same sprite. Delete and AllClear call Death on icons and drop them
 * from the lists. Delete also slides the remaining icons so the row stays packed.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem
{
    public class SkillField : MonoBehaviour
    {
        public GameObject playerField;

        public GameObject enemyField;

        public GameObject iconPrefab;

        private class Icons
        {
            public List<GameObject> skillIcon;

            public Icons()
            {
                this.skillIcon = new List<GameObject>();
            }
        }

        private Icons[] icon;

        private int px;

        /// <summary>
        /// Side 0 starts at px, which is never assigned and so stays 0, and steps right by sx. Side
        /// 1 starts at ex and steps left, so its k-th icon sits at 390 - 32k.
        /// </summary>
        private int ex = 390;

        private int sx = 32;

        void Start()
        {
            icon = new[]
            {
                new Icons(),
                new Icons()
            };
        }

        public bool CreateIcon(int d, Sprite sprite, string value)
        {
            Debug.Log($"現在の効果数(勢力："+d+") = "+ icon[d].skillIcon.Count +" アイコン名："+ sprite.name + " 内容："+ value);

			// Matches by sprite reference, whereas GetIcons matches by sprite name.
			int index = icon[d].skillIcon.FindIndex(a => a.GetComponent<Image>().sprite == sprite);

			//12個あったら
			if (icon[d].skillIcon.Count == 12 && index == -1)
			{
       			Debug.Log("###古い効果表示を消去###");
				// A new sprite arriving when the row already holds 12 first removes the oldest
				// icon, index 0, so each row holds at most 12.
				Delete(d, icon[d].skillIcon, 0);
			}

			//表示数による計算
			int px = d == 0 ? this.px : this.ex;
			int sx = d == 0 ? this.sx : -this.sx;
			// The slot is the count after any removal; side 0 with 3 icons gives 0 + 3*32 = 96.
			px = px + icon[d].skillIcon.Count * sx;

			// A sprite already shown only gets its text replaced, and the method returns false
			// without moving the icon.
			if (index != -1)
			{
				icon[d].skillIcon[index].GetComponent<FieldIconControl>().text.text = value;
				return false;
			}

            
            icon[d].skillIcon.Add(Instantiate(iconPrefab));

			icon[d].skillIcon.Last().transform.SetParent(d == 0 ? playerField.transform : enemyField.transform);
			// The icon stays hidden while its sprite, text and position are set.
			icon[d].skillIcon.Last().SetActive(false);
            icon[d].skillIcon.Last().GetComponent<Image>().sprite = sprite;
            icon[d].skillIcon.Last().GetComponent<FieldIconControl>().text.text = value;

			icon[d].skillIcon.Last().transform.localPosition = Vector3.zero;
			icon[d].skillIcon.Last().transform.localScale = Vector3.one;
			icon[d].skillIcon.Last().GetComponent<RectTransform>().anchoredPosition = new Vector3(px, 40, 0);

			icon[d].skillIcon.Last().SetActive(true);

			// From() makes the fade start at alpha 1 and end at the image's current alpha, while
			// the icon drops from y=40 to y=0.
			icon[d].skillIcon.Last().GetComponent<Image>().DOFade(1, 0.5f).SetEase(Ease.OutExpo).From();
			icon[d].skillIcon.Last().GetComponent<RectTransform>().DOAnchorPosY(0, 0.5f).SetEase(Ease.OutExpo);

			return true;
        }

		/// <summary>
		/// 引数情報を元に登録中のスキルアイコンのインデックス番号を返す
		/// </summary>
		/// <param name="d">勢力番号</param>
		/// <param name="fn">登録中のスキル名</param>
		/// <returns></returns>
		public int GetIcons(int d, string fn)
        {
			// Returns -1 when no icon has that sprite name.
			var index = icon[d].skillIcon.FindIndex(a => a.GetComponent<Image>().sprite.name == fn);
			Debug.Log($"登録中効果チェック　[勢力：{d}] 名前：{fn}  所在番号：{index}");
			return index;
        }


		/// <summary>
		/// 現在設置中の効果アイコンをすべて削除する
		/// </summary>
        public void AllClear()
        {
			Debug.Log("###効果全消去###");

			// Death is called on each icon and the lists are then emptied.
			for (int i = 0; i < icon.Length; i++)
            {
				for (int j = 0; j < icon[i].skillIcon.Count; j++)
				{
					icon[i].skillIcon[j].GetComponent<FieldIconControl>().Death();
				}
				icon[i].skillIcon.Clear();
			}
		}

		/// <summary>
        /// 登録されている効果アイコンを削除します。
		/// 削除の対象は勢力番号と登録番号
        /// </summary>
        /// <param name="d">勢力番号</param>
        /// <param name="id">登録番号</param>
        public void DelIcons(int d, int id)
        {
			Debug.Log($"アイコン削除準備[勢力：{d}] [登録番号：{id}] [数：{icon[d].skillIcon.Count}]");
			Delete(d, icon[d].skillIcon,id);
		}

		public void Delete(int d, List<GameObject> icon, int id )
        {

          	// An id at or past the count only logs and returns, leaving the list unchanged.
          	if(icon.Count > id )
            {
                icon[id].GetComponent<FieldIconControl>().Death();
				Debug.Log($"効果アイコンを削除しました。[勢力：{d}] [登録番号：{id}]");
			}
          	else
            {
                Debug.Log($"効果アイコンが存在しません。[勢力：{d}] [({icon.Count})登録番号：{id}]");
                return;
            }

          icon.RemoveAt(id);

          //表示数による計算
          int px = d == 0 ? this.px : this.ex;
          int sx = d == 0 ? this.sx : -this.sx;

          // Removing index 1 of three icons on side 0 slides the other two to x 0 and x 32.
          for (int i = 0; i < icon.Count; i++)
          {
              icon[i].GetComponent<RectTransform>().DOAnchorPosX(px + i * sx, 0.5f);
          }

		  Debug.Log($"残りの効果アイコン[勢力：{d}] [数：{ icon.Count}]");
        }
    }
}
