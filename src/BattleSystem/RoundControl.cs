/*
 * Shows the round number and the week and time-of-day icons, and spawns name plates that each
 * track a scene object. Plates are kept in a list and referred to by index so DelPlate can remove
 * them later. RoundInit creates that list, so it must run before ViewPlate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CoreSystem;
using DataSet;

namespace BattleSystem
{
	public class RoundControl : MonoBehaviour
	{
		public Text text;
		public Image week;
		public Image time;
		public BattleView BV;

		public GameObject platePrefab;
		public GameObject guideBeacon;
		List<GameObject> plates;
		RoundCode roundCode;

		public void RoundInit(RoundCode _rd)
		{
			roundCode = _rd;
			text.text = roundCode.value.ToString();
			week.sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/divine0" + roundCode.week);
			time.sprite = Resources.Load<Sprite>(TextResource.mode + "/battles/day" + roundCode.time);
			plates = new List<GameObject>();
		}

		/// <summary>
		/// The plate is configured while inactive and activated before Play. The returned index is
		/// its position in plates; it is also passed to Play and used by DelPlate.
		/// </summary>
		public int ViewPlate(string plate, Camera cam, GameObject obj, int viewMode, int side)
		{
			GameObject tmp = Instantiate(platePrefab);
			tmp.gameObject.SetActive(false);
			PlateView plateview = tmp.GetComponent<PlateView>();
			plateview.transform.Find("Text").GetComponent<RectTransform>().anchoredPosition = new Vector2(105f, -3f);
			plateview.Init(cam, obj, guideBeacon.transform, Vector2.zero);
			plateview.name = string.Format("type:{0}", viewMode);
			plateview.SetPlate(plate);
			tmp.gameObject.SetActive(true);
			int index = plates.Count;
			plateview.Play(BV.SetMove(5.0f,true),side,-1, index, viewMode);

			plates.Add(tmp);
			return index;
	}

		public void DelPlate(int i)
		{
			// Does nothing before RoundInit. Deleted plates stay in the list, so later plates keep
			// getting higher indexes.
			if(plates == null) return;
				plates [i].GetComponent<PlateView> ().Delete (i);
		}

		void Start()
		{
		}

		void Update()
		{

		}
	}
}
