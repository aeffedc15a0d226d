/*
 * Runs the end-of-battle result screen. Init resets the flags, picks the background music from the
 * result code and stores that code in result. ShowResult then slides both panels in with a DOTween
 * sequence whose completion callback starts the counter tweens, the item list and the unit
 * portrait. Each V property setter writes its value into _values and into the matching paramTexts
 * label, so tweening a property also updates its text. HideResult slides the panels out and sets
 * isHide, which mutes the result sound. While isClick is true, the waits are skipped and every
 * tween is jumped to its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using DataSet;
using CoreSystem;

namespace BattleSystem
{
	public class ResultControl : MonoBehaviour
	{
		/// <summary>
		/// Set true by Init and cleared at the end of ShowResult, once the sequence is queued and
		/// before any of it has played.
		/// </summary>
		public bool isShow = true;

		public GameObject paramPanel;
		public GameObject unitPanel;

		public GameObject parentItems;
		public GameObject resultImage;

		public List<GameObject> parameters;
		public List<Text> paramTexts;
		public GameObject loyaltyText;
		public GameObject viewItemPrefab;

		public GameObject unitImage;
		public GameObject scriptText;
		public GameObject scriptTitle;
		public GameObject scriptName;


		List<GameObject> getItems;
		bool isClick;
		bool isHide;
		/// <summary>
		/// The view code stored by Init. PlaySound reads it when the result image finishes fading
		/// in, so Init must receive the same code as ShowResult.
		/// </summary>
		int result = 0;

		/// <summary>
		/// Holds the thirteen counters V0–V12, indexed like paramTexts and like the array from
		/// MakeParams. paramTexts needs at least 13 entries or the setters throw.
		/// </summary>
		private int[] _values = new int[13];
		public int V0
		{
			set { _values[0] = value; paramTexts[0].text = _values[0].ToString(); }
			get { return _values[0]; }
		}
		public int V1
		{
			set { _values[1] = value; paramTexts[1].text = _values[1].ToString(); }
			get { return _values[1]; }
		}
		public int V2
		{
			set { _values[2] = value; paramTexts[2].text = _values[2].ToString(); }
			get { return _values[2]; }
		}
		public int V3
		{
			// Clamps at 99999, so setting 123456 stores and shows 99999.
			set { _values[3] = (value > 99999) ? 99999 : value; paramTexts[3].text = _values[3].ToString(); }
			get { return _values[3]; }
		}
		public int V4
		{
			// Zero shows as blank; any other value uses the "(+#)" format, so 25 shows as "(+25)".
			set { _values[4] = value; paramTexts[4].text = (_values[4] == 0) ? string.Empty : _values[4].ToString("(+#)"); }
			get { return _values[4]; }
		}
		public int V5
		{
			set { _values[5] = value; paramTexts[5].text = _values[5].ToString(); }
			get { return _values[5]; }
		}
		public int V6
		{
			set { _values[6] = value; paramTexts[6].text = _values[6].ToString(); }
			get { return _values[6]; }
		}
		public int V7
		{
			set { _values[7] = value; paramTexts[7].text = _values[7].ToString(); }
			get { return _values[7]; }
		}
		public int V8
		{
			set { _values[8] = value; paramTexts[8].text = _values[8].ToString(); }
			get { return _values[8]; }
		}
		public int V9
		{
			set { _values[9] = value; paramTexts[9].text = _values[9].ToString(); }
			get { return _values[9]; }
		}
		public int V10
		{
			set { _values[10] = value; paramTexts[10].text = _values[10].ToString(); }
			get { return _values[10]; }
		}
		public int V11
		{
			set { _values[11] = value; paramTexts[11].text = _values[11].ToString(); }
			get { return _values[11]; }
		}
		public int V12
		{
			// Same display rule as V4: blank for zero, otherwise wrapped as "(+n)".
			set { _values[12] = value; paramTexts[12].text = (_values[12] == 0) ? string.Empty : _values[12].ToString("(+#)"); }
			get { return _values[12]; }
		}


		/// <summary>
		/// getItems is created here, so GetItemView must not run before Start.
		/// </summary>
		void Start()
		{
			getItems = new List<GameObject>();
		}

		/// <summary>
		/// Any positive view plays the second track. ShowResult pairs those values with the lose
		/// sprites.
		/// </summary>
		public void Init(ResultCode _res, GetItemCode _get, ViewUnitOfBattleEnd _uni)
		{
			isClick = false;
			isShow = true;
			isHide = false;

			string bn = "bgm/td13_bgm18";
			if(_res.view > 0)
			{
				bn = "bgm/td13_bgm19";
			}
			SoundManager5.Instance.PlayBgm(bn);
			result = _res.view;

		}

		/// <summary>
		/// isHide is set before the slide so that a pending fade callback in PlaySound stays
		/// silent. The panels move offscreen to x -865 and 880 over 0.5 s.
		/// </summary>
		public IEnumerator HideResult()
		{
			isHide = true;

			Sequence seq = DOTween.Sequence();
			yield return seq.Append(paramPanel.GetComponent<RectTransform>().DOAnchorPosX(-865f, 0.5f).SetEase(Ease.OutQuint))
				.Join(unitPanel.GetComponent<RectTransform>().DOAnchorPosX(880f, 0.5f).SetEase(Ease.OutQuint));
		}

		public IEnumerator ShowResult(ResultCode _res, GetItemCode _get, ViewUnitOfBattleEnd _uni)
		{

			Debug.Log("戦果表示");
			// Only the labels are reset: 4 and 12 go blank to match the V4 and V12 zero display,
			// the rest show "0". _values keeps its earlier numbers, and the tweens in
			// ViewParameter start from those.
			for(int idx = 0; idx < paramTexts.Count; idx++)
			{
				if(idx == 4 || idx == 12) paramTexts[idx].text = string.Empty;
				else paramTexts[idx].text = "0";
			}
			this.gameObject.SetActive(true);

			string name;
			// -1 maps to win1, -2 to win0, 1 to lose1, and every other value (0, 2, -3 and so on)
			// to lose0.
			switch(_res.view)
			{
				case -1:
					name = "result_win1";
					break;
				case -2:
					name = "result_win0";
					break;
				case 1:
					name = "result_lose1";
					break;
				default:
					name= "result_lose0";
					break;
			}
			// The folder is prefixed by TextResource.mode, so each language mode loads its own
			// sprite.
			resultImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/" + name);

			Sequence seq = DOTween.Sequence();

			// The panels slide in over 1.5 s and the counters, items and unit start when unitPanel
			// arrives. After a 0.5 s pause the result image fades in while a punch scale plays
			// from an enlarged size, and the result sound fires when the fade ends.
			seq.Append(paramPanel.GetComponent<RectTransform>().DOAnchorPosX(-225f, 1.5f).SetEase(Ease.OutQuint))
				.Join(unitPanel.GetComponent<RectTransform>().DOAnchorPosX(240f, 1.5f).SetEase(Ease.OutQuint).OnComplete(() => {
					ViewParameter(MakeParams(_res));
					StartCoroutine(GetItemView(_get));
					StartCoroutine(ViewUnit(_uni));
				}))
				.AppendInterval(0.5f)
				.Append(resultImage.GetComponent<Image>().DOFade(1f, 0.5f).OnComplete(() =>
				{
					PlaySound(result);
				}))
				.Join(resultImage.GetComponent<RectTransform>().DOPunchScale(new Vector3(1.2f, 1.2f, 1f), 1f, 10, 1f).From());
			// Positive views drop the image to y -20 with a bounce and tilt it -9 degrees. Other
			// views start an endless wobble.
			if(_res.view > 0)
				seq.Append(resultImage.GetComponent<RectTransform>().DOAnchorPosY(-20f, 0.5f).SetEase(Ease.OutBounce))
					.Append(resultImage.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0f,0f,-9f), 0.1f));
			else
				seq.AppendCallback(LoopRotateCallback);
			
			// No yield comes before this point, so the flag clears as soon as the sequence is
			// built, not when it finishes.
			isShow = false;
			Debug.Log("click受付開始");
			yield break;
		}

		/// <summary>
		/// Rocks the image to 16, 0, -16 and back to 0 degrees, one second per leg, repeating every
		/// 4 s with no end.
		/// </summary>
		void LoopRotateCallback()
		{
			Sequence seq = DOTween.Sequence();
			seq.Append(resultImage.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0f, 0f, 16f), 1f).SetEase(Ease.Linear))
				.Append(resultImage.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.Linear))
				.Append(resultImage.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0f, 0f, -16f), 1f).SetEase(Ease.Linear))
				.Append(resultImage.GetComponent<RectTransform>().DOLocalRotate(new Vector3(0f, 0f, 0f), 1f).SetEase(Ease.Linear))
				.SetLoops(-1, LoopType.Restart);
		}

		/// <summary>
		/// Waits 0.5 s, then adds one row every 0.1 s; with isClick set, there is no wait and no
		/// delay. Rows are placed 30 units apart starting at y -40, so row 2 sits at -100. An empty
		/// key ends the list.
		/// </summary>
		IEnumerator GetItemView(GetItemCode _get)
		{
			getItems.Clear();
			int i = 0;
			float time = .1f;
			Debug.Log("GetItemView.isClick=" + isClick);
			if(isClick) time = 0f;
			else yield return new WaitForSeconds(0.5f);
			foreach(KeyValuePair<string, int> pair in _get.gets)
			{
				Debug.Log("Key=" + pair.Key + " val=" + pair.Value);
				if(pair.Key == string.Empty) break;
				getItems.Add(Instantiate(viewItemPrefab));
				getItems[i].transform.SetParent(parentItems.transform);
				getItems[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				getItems[i].GetComponent<RectTransform>().localPosition = new Vector3(-180f, -40 + i * -30f, 0f);
				// The first two characters of the key choose the icon, so each key needs at least
				// two characters.
				getItems[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/ui_icon_item" + pair.Key.Substring(0, 2));
				// The rest of the key is the item id: "13E12-09" gives icon "13" and id "E12-09".
				ItemDataSet item = GameDatas.Instance.userData.itemDatas.Find(a => { return a.id == pair.Key.Substring(2); });
				string itemName = item.name;
				if(item.id == "E12-09" || item.id == "E12-10")
				{
					itemName = string.Format("<color=#ffd700>{0}</color>", item.name);
				}
				string medals;
				// In us mode, category "13" gets the medallion text plus " of " before the name.
				// In cn and jp it gets "の" plus that text after the name. Any other mode leaves
				// the prefab's Name label unchanged.
				switch(TextResource.mode)
				{
					case "us":
						medals = (pair.Key.Substring(0, 2) == "13") ? TextResource.Get("scene_battle", "メダリオン") : string.Empty;
						medals = (medals != string.Empty) ? medals + " of " : string.Empty;
						getItems[i].transform.Find("Name").GetComponent<Text>().text = medals + itemName;
						break;
					case "cn":
					case "jp":
						medals = (pair.Key.Substring(0, 2) == "13") ? TextResource.Get("scene_battle", "メダリオン") : string.Empty;
						medals = (medals != string.Empty) ? ("の" + medals) : string.Empty;
						getItems[i].transform.Find("Name").GetComponent<Text>().text = itemName + medals;
						break;
				}
				// A count of 1 hides the quantity, and 3 shows "x3".
				getItems[i].transform.Find("valueText").GetComponent<Text>().text = (pair.Value == 1) ? string.Empty : "x" + pair.Value.ToString(); ;
				getItems[i].SetActive(true);
				yield return new WaitForSeconds(time);
				i++;
			}
		}

		/// <summary>
		/// Waits 1 s unless isClick is set, then drops the portrait in from y 600. It shows name[1]
		/// as the title, name[0] in brackets, and the script with each ";" turned into a line
		/// break.
		/// </summary>
		IEnumerator ViewUnit(ViewUnitOfBattleEnd _uni)
		{
			Debug.Log("ViewUnit.isClick=" + isClick);
			if(!isClick) yield return new WaitForSeconds(1f);
			unitImage.GetComponent<Image>().sprite = BinaryLoad.LoadSprite("unit/" + _uni.file);
			unitImage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			unitImage.GetComponent<RectTransform>().DOAnchorPosY(600f, 1.0f).SetEase(Ease.OutExpo).From().SetEase(Ease.OutBounce);

			scriptTitle.GetComponent<Text>().text = _uni.name[1];
			scriptName.GetComponent<Text>().text = string.Format("【{0}】", _uni.name[0]);
			scriptText.GetComponent<Text>().text = _uni.script.Replace(";", "\n");
			// Jumps every running tween to its end, including the counters and the panel slides.
			if(isClick) DOTween.CompleteAll();

		}

		/// <summary>
		/// -3 to -1 play the comedy effect and 1 to 3 the bell. Every other value, including 0,
		/// plays nothing.
		/// </summary>
		void PlaySound(int res)
		{
			if(isHide || isClick ) return;
			switch(res)
			{
				case -3:
				case -2:
				case -1:
					SoundManager5.Instance.PlaySound(string.Empty, "se/SE0812_comedy.16");
					break;
				case 1:
				case 2:
				case 3:
					SoundManager5.Instance.PlaySound(string.Empty, "se/SE1000_bell05");
					break;
			}
		}

		/// <summary>
		/// Sets up endless yoyo loops of a slight scale and a 0.2 upward move of the portrait, each
		/// lasting 3 s.
		/// </summary>
		void IdleCallback()
		{
			unitImage.GetComponent<RectTransform>().DOScale(new Vector2(1.01f, 1.02f), 3f).SetLoops(-1, LoopType.Yoyo);
			unitImage.GetComponent<RectTransform>().DOMoveY(0.2f, 3f).SetRelative().SetLoops(-1, LoopType.Yoyo);

		}

		/// <summary>
		/// Index 5 is the sum of the two scores: 100 and 20 give 120. damages and score need at
		/// least two entries and reward at least four.
		/// </summary>
		int[] MakeParams(ResultCode _res)
		{
			return new int[]{
				_res.damages[0],
				_res.damages[1],
				_res.exp,
				_res.gold,
				_res.score[0],
				_res.score[0] + _res.score[1],
				_res.reward[0],
				_res.reward[1],
				_res.reward[2],
				_res.reward[3],
				_res.valor,
				_res.loyalty,
				_res.sale
			};
		}

		/// <summary>
		/// Each counter tweens over 1 s from its current value, with starts staggered 0.1 s apart.
		/// The order V0–V3, V10, V4–V9, V12, V11 sets when each label starts counting, not which
		/// index it shows.
		/// </summary>
		public void ViewParameter(int[] _p)
		{
			Debug.Log("ViewParameter.isClick=" + isClick);
			DOTween.To(() => V0, n => V0 = n, _p[0], 1f).SetEase(Ease.OutExpo).SetDelay(0f);
			DOTween.To(() => V1, n => V1 = n, _p[1], 1f).SetEase(Ease.OutExpo).SetDelay(0.1f);
			DOTween.To(() => V2, n => V2 = n, _p[2], 1f).SetEase(Ease.OutExpo).SetDelay(0.2f);
			DOTween.To(() => V3, n => V3 = n, _p[3], 1f).SetEase(Ease.OutExpo).SetDelay(0.3f);
			DOTween.To(() => V10, n => V10 = n, _p[10], 1f).SetEase(Ease.OutExpo).SetDelay(0.4f);
			DOTween.To(() => V4, n => V4 = n, _p[4], 1f).SetEase(Ease.OutExpo).SetDelay(0.5f);
			DOTween.To(() => V5, n => V5 = n, _p[5], 1f).SetEase(Ease.OutExpo).SetDelay(0.6f);
			DOTween.To(() => V6, n => V6 = n, _p[6], 1f).SetEase(Ease.OutExpo).SetDelay(0.7f);
			DOTween.To(() => V7, n => V7 = n, _p[7], 1f).SetEase(Ease.OutExpo).SetDelay(0.8f);
			DOTween.To(() => V8, n => V8 = n, _p[8], 1f).SetEase(Ease.OutExpo).SetDelay(0.9f);
			DOTween.To(() => V9, n => V9 = n, _p[9], 1f).SetEase(Ease.OutExpo).SetDelay(1.0f);
			DOTween.To(() => V12, n => V12 = n, _p[12], 1f).SetEase(Ease.OutExpo).SetDelay(1.1f);
			DOTween.To(() => V11, n => V11 = n, _p[11], 1f).SetEase(Ease.OutExpo).SetDelay(1.2f);

			if(isClick) DOTween.CompleteAll();
		}
	}
}
