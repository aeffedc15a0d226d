/*
 * Shows one battle dialogue line at a time. Init clears both portraits, the name and the text,
 * then activates the panel. ViewScript aligns the name by speaker side, slides in that speaker's
 * portrait, waits, plays the voice and runs a typing animation until it ends or a key skips it.
 * HideScript hands the panel back to the modal controller and hides it. Modal focus changes toggle
 * isShow.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataSet;
using DG.Tweening;
using CoreSystem;

namespace BattleSystem
{
	public class ScriptControl : ControlBase
	{
		[SerializeField]
		public bool clickWait { get; private set; }

		[SerializeField]
		BattleView m_ViewBase;

		public List<GameObject> image;
		public Text namePlate;
		public GameObject lines;


		private GameData gamedata
		{
			get { return GameDatas.Instance.userData.gameData; }
		}

		public override void ResetControlComponents()
		{
			SetControlComponents();
		}

		public override void SetControlComponents()
		{

		}


		void Awake()
		{

		}

		public void Init()
		{
			Debug.Log("戦闘会話開始");
			image[0].GetComponent<Image>().sprite = null;
			image[1].GetComponent<Image>().sprite = null;
			image[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			image[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			namePlate.text = string.Empty;
			lines.GetComponent<Text>().text = string.Empty;
			this.gameObject.SetActive(true);
		}

		/// <summary>
		/// Side 0 right-aligns the name and slides image[0] in from x 540. Side 1 left-aligns and
		/// uses image[1] from -540. Side 2 centers the name and shows no portrait.
		/// </summary>
		public IEnumerator ViewScript(ScriptCode SC)
		{
			Init();
			//名前を先に表示する。
			switch(SC.side)
			{
				case 0:
					namePlate.alignment = TextAnchor.UpperRight;
					break;
				case 1:
					namePlate.alignment = TextAnchor.UpperLeft;
					break;
				case 2:
					namePlate.alignment = TextAnchor.UpperCenter;
					break;
			}
			namePlate.text = SC.name;
			//キャラを表示する
			if(SC.side != 2)
			{
				image[SC.side].GetComponent<Image>().sprite = BinaryLoad.LoadSprite("unit/" + SC.image);
				image[SC.side].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				image[SC.side].GetComponent<RectTransform>().DOAnchorPosX((SC.side == 0) ? 540 : -540, m_ViewBase.SetWait(0.5f)).From();
			}

			yield return new WaitForSeconds(m_ViewBase.SetWait(0.5f));
			if(SC.voice != null && SC.voice != "none") SoundManager5.Instance.PlaySound(string.Empty, SC.voice);
			// The typing time is the character count, semicolons included, times the per-character
			// time from SetMove(0.075f, false).
			lines.GetComponent<TypefaceAnimator>().duration = SC.lines.Length * m_ViewBase.SetMove(0.075f, false);

			lines.GetComponent<Text>().text = SC.lines.Replace(";", "\n");
			lines.GetComponent<TypefaceAnimator>().Play();

			// Checks once per frame. Any key sets progress to 1 so the full line shows, then stops
			// the animation. The loop also ends when the animation finishes by itself.
			while(true)
			{
				//アニメーション中
				if(lines.GetComponent<TypefaceAnimator>().isPlaying)
				{
					if(Input.anyKeyDown)//skip
					{
						lines.GetComponent<TypefaceAnimator>().progress = 1.0f;
						lines.GetComponent<TypefaceAnimator>().Stop();
						break;
					}

					yield return null;
				}
				else break;
			}

		}

		public void HideScript()
		{
			Debug.Log("戦闘会話終了");
			CoreModalControl.Instance.restorModal(this.gameObject);
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// モーダルなら前面になる時
		/// </summary>
		public override void OnOpen()//UIの前面になったとき
		{
			if(isShow)
			{
				OnUnlockInput();
				EndModelEvent();
			}
			else
			{
				isShow = true;

				m_ViewBase.SetInitialize();
				Init();
				EndModelEvent();
			}
		}

		//モーダルなら背面になる時
		public override void OnClose()
		{
			isShow = false;
		}


		public override void OnKeyUpdate()
		{

		}

		public override void OnRightClick()
		{

		}

		public override void OnClick()
		{
		}

		public override void OnAddModal()
		{
		}


		/// <summary>
		/// Releases the wait that m_ViewBase is holding.
		/// </summary>
		public void OnNext()
		{
			m_ViewBase.WaitReleaser();
		}
	}
}
