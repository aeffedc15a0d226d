using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;

namespace BattleSystem
{
	/// <summary>
	/// ユニット 1 枠のステータス表示（名前、HP、攻防速知、加護、リーダー・標的・カーソル）。
	/// 枠番号は "statusNN" の名前で引かれる（BattleView.Makes）。
	/// </summary>
	public class StatusControl : MonoBehaviour
	{
		public GameObject button;			// 選択ボタン（空き枠では非表示）
		public Text nameText;
		public Text hpText;
		public Image hpGauge;
		public List<Text> param;			// 攻撃・防御・速度・知力
		public Image rank;
		public Image face;
		public Image job;
		public List<Image> divine;
		public GameObject leaderMark;
		public GameObject targetMark;
		public GameObject deathMark;
		public List<GameObject> cursor;		// [0] 攻撃側、[1] 防御側

		bool isUnit;
		int hp;
		int maxHp;

		/// <summary>
		/// make タグから作る。status は [戦時最大HP, 攻撃, 防御, 速度, 知力]。file "none" は空き枠。
		/// </summary>
		public void Init(MakeCode m, Vector3 pos)
		{
			this.GetComponent<RectTransform>().anchoredPosition = pos;
			isUnit = m.file != "none";
			button.SetActive(isUnit);
			if (!isUnit) return;

			nameText.text = m.name;
			hp = maxHp = m.status[0];
			for (int i = 0; i < param.Count; i++)
			{
				param[i].text = m.status[i + 1].ToString();
			}
			rank.sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/" + m.rank);
			face.sprite = Resources.Load<Sprite>(m.image);
			job.sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/job0" + m.job);
			for (int i = 0; i < divine.Count; i++)
			{
				divine[i].gameObject.SetActive(i < m.divine.Count);
				if (i < m.divine.Count) divine[i].sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/divine0" + m.divine[i]);
			}
			leaderMark.SetActive(m.leader);
			targetMark.SetActive(m.target);
			deathMark.SetActive(false);
			SetBattleCursor(-1);
			DrawHp();
		}

		//空き枠は出さない
		public void Show()
		{
			gameObject.SetActive(isUnit);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void ButtonInteractive(bool sw)
		{
			button.GetComponent<Button>().interactable = sw;
		}

		public void OnTarget()
		{
			targetMark.SetActive(true);
		}

		public void OffTarget()
		{
			targetMark.SetActive(false);
		}

		/// <summary>
		/// -1 で消す、0 攻撃側、1 防御側。
		/// </summary>
		public void SetBattleCursor(int c)
		{
			for (int i = 0; i < cursor.Count; i++)
			{
				cursor[i].SetActive(i == c);
			}
		}

		/// <summary>
		/// status は [前HP, 最大HP, 攻撃, 防御, 速度, 知力]。HP は前HP から
		/// (ダメージ合計 - バリア吸収量) を引いた値へ動く（負のダメージは回復）。
		/// </summary>
		public void Anims(List<int> status, List<int> dmg, int barrier)
		{
			int loss = dmg == null ? 0 : dmg.Sum() - barrier;
			SetStatus(status, status[0] - loss);
		}

		public void Death()
		{
			hp = 0;
			DrawHp();
			deathMark.SetActive(true);
		}

		public void Revive()
		{
			deathMark.SetActive(false);
		}

		/// <summary>
		/// 再生：s は [前HP, 最大HP, 攻撃, 防御, 速度, 知力]、HP は heal まで戻る。
		/// </summary>
		public void Recovery(List<int> s, int heal)
		{
			Revive();
			SetStatus(s, heal);
		}

		/// <summary>
		/// s の最大HP と能力値を表示し、HP を to（0～最大HP）へ動かす。
		/// </summary>
		void SetStatus(List<int> s, int to)
		{
			maxHp = s[1];
			for (int i = 0; i < param.Count; i++)
			{
				param[i].text = s[i + 2].ToString();
			}
			DOTween.To(() => hp, v => { hp = v; DrawHp(); }, Mathf.Clamp(to, 0, maxHp), 0.5f).SetEase(Ease.OutCubic);
		}

		void DrawHp()
		{
			hpText.text = hp.ToString();
			hpGauge.fillAmount = maxHp > 0 ? (float)hp / maxHp : 0f;
		}
	}
}
