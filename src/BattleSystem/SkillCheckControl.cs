/*
 * Fills and animates a modal panel that shows terrain entries plus skill icons and skill text for
 * two division groups. Init must be given the data before ShowMotion slides the panel in.
 * HideMotion saves system data, slides the panel out and passes the object back to
 * CoreModalControl. The isShow flag is set by the motions and by OnOpen and OnClose, and it
 * decides whether OnOpen only unlocks input or initialises the view.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using System;


namespace BattleSystem
{
    public class SkillCheckControl : ControlBase
    {
        [SerializeField]
        private BattleView m_ViewBase;

        public GameObject plate;


		public List<GameObject> _div0;

		public List<GameObject> _div1;

		public List<Text> _txt0;

		public List<Text> _txt1;

        public List<GeographicControl> geographic;

        public List<Sprite> tribeIconsList;

		public SkillCheckControl()
		{
		}

        public override void ResetControlComponents()
        {
            this.SetControlComponents();
        }

		public override void OnAddModal()
		{
		}

		private void Start()
		{
		}

		/// <summary>
		/// Every text is cleared and every terrain entry hidden first, so nothing from an earlier
		/// call remains. Icon sprites are not reset.
		/// </summary>
		public void Init(List<DiviSionInfoCode> _div, GeographicCode _geo)
		{
			foreach (var _t0 in _txt0)
			{
				_t0.text = string.Empty;
			}
			foreach (var _t1 in _txt1)
			{
				_t1.text = string.Empty;
			}
			foreach (var _g in geographic)
			{
				_g.gameObject.SetActive(false);
			}

			//地形判定
			for (int i = 0; i < _geo.name.Count; i++)
			{
				// Negative values get one colour, and zero or positive values get cyan. The value
				// list must run parallel to the name list.
				string _color = _geo.value[i] < 0 ? "#ffc0cb" : "cyan";

				// The name is parsed as an HDDataSetDef.ENUMTRIBE member, and its integer value
				// indexes tribeIconsList. A name that is not a member makes Enum.Parse throw.
				Sprite sprite = tribeIconsList[(int)Enum.Parse(typeof(HDDataSetDef.ENUMTRIBE), _geo.name[i])];

				geographic[i].gameObject.SetActive(true);
                geographic[i].Set(sprite, _geo.name[i], _geo.value[i], _color);
				geographic[i].View();
			}


			// A division with powerd 0 fills _div0 and _txt0, and any other value fills _div1 and
			// _txt1. A later division with the same powerd overwrites the icons and appends its
			// text.
			foreach (DiviSionInfoCode d in _div)
			{
				for (int i = 0; i < 6; i++)
				{
					// An empty path skips the slot, so the slot keeps its previous sprite.
					if (d.icon[i] == string.Empty)
					{
						continue;
					}
					Image im;
					if (d.powerd == 0)
					{
						im = _div0[i].GetComponent<Image>();
					}
					else
					{
						im = _div1[i].GetComponent<Image>();
					}
					im.sprite = Resources.Load<Sprite>(d.icon[i]);
				}

				List<Text> t = new List<Text>();
				for (int i = 0; i < 2; i++)
				{
					if (d.powerd == 0)
					{
						t.Add(_txt0[i]);
					}
					else
					{
						t.Add(_txt1[i]);
					}
				}

				// With 20 skills, indices 0 to 15 go to the first text and 16 to 19 go to the
				// second.
				for (int i = 0; i < d.skills.Count; i++)
				{
					string _txt = d.skills[i].SetText() + "\n";
					if (i < 16)
					{
						t[0].text += _txt;
					}
					else
					{
						t[1].text += _txt;
					}
				}
			}


		}

        public void onTestCallback()
        {
            this.OnUnlockInput();
        }

        public IEnumerator ShowMotion()
        {
            isShow = true;
            gameObject.SetActive(true);
            // Pixel-perfect rendering stays off during the tweens. The 0.5 s wait matches the
            // slide to y=100.
            GetComponent<Canvas>().pixelPerfect = false;
            canvasGroup.alpha = 0.0f;

            plate.GetComponent<RectTransform>().DOAnchorPosY(100.0f, 0.5f).SetEase(Ease.OutBounce);
            canvasGroup.DOFade(1, 0.2f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.5f);
            GetComponent<Canvas>().pixelPerfect = true;
            CoreModalControl.Instance.setLock(true);

			Debug.Log("師団情報表示終了");
		}

        public IEnumerator HideMotion()
        {
			// Data is saved before the exit tween starts, and the 1 s wait matches the slide to
			// y=620.
			GameDatas.Instance.saveSystemDatas();
            GetComponent<Canvas>().pixelPerfect = false;
            plate.GetComponent<RectTransform>().DOAnchorPosY(620, 1).SetEase(Ease.OutCubic);
            canvasGroup.DOFade(0, 0.2f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(1);
            GetComponent<Canvas>().pixelPerfect = true;
            isShow = false;
            CoreModalControl.Instance.restorModal(gameObject);

            Debug.Log("師団情報消去終了");
		}

        public override void OnOpen()
        {
            // When the panel is already shown, only input is unlocked; otherwise the view is
            // initialised. EndModelEvent runs in both cases.
            if (this.isShow)
            {
                this.OnUnlockInput();
            }
            else
            {
                this.isShow = true;
                this.m_ViewBase.SetInitialize();
            }
            this.EndModelEvent();
        }

        public override void OnClose()
        {
            this.isShow = false;
            this.EndModelEvent();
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
    }
}
