/*
 * Shows only as many pooled UI items as fall inside a view rectangle, for a list whose layout
 * positions come from the parent set by SetParent. CreatBuff must run first: it builds the item
 * pool and a hidden probe rect. SetDataCount sizes the list content. DrawData then moves the probe
 * to each index's position and tests it against the view. Each visible index is bound to the next
 * free pooled item, and the remaining items are hidden. SetScreenFoucas scrolls the list to bring
 * a chosen item into view and remembers its name so DrawData can select it when it is bound again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class ObjectRectActiveExpander : MonoBehaviour, IObjectRectActiveReciever {
	[Serializable]
	public class _OnActiveUpdateEvent : UnityEvent<List<bool>>{ }

	[SerializeField] private RectTransform _targetRect;

	[SerializeField] private RectTransform _targetList;
	
	/// <summary>
	/// Supplies item positions through GetMatrixVector and fills item content through SetDrawData;
	/// DrawData does nothing until this is set.
	/// </summary>
	private IObjectRectActive _IObjectRect;
	[SerializeField] private bool _DoubleSize;
	[SerializeField] private Vector2 _RectSize;

	/// <summary>
	/// Pool of reusable item instances; a pooled item's name is "list{i}" while it shows index i.
	/// </summary>
	private List<GameObject> _buff;
	[SerializeField] private GameObject _Prefb;
	/// <summary>
	/// Invisible probe rect used only to test whether an index position would be on screen.
	/// </summary>
	private GameObject _TestGameObject;

	[SerializeField] private UnityEvent _OnActiveUpdate;
	public int maxCount;

	public Vector2 lise0;
	/// <summary>
	/// Name of the item last passed to SetScreenFoucas; DrawData selects the pooled item bound
	/// under this name.
	/// </summary>
	string bk = string.Empty;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		lise0 = _targetList.gameObject.transform.position;
	}

	public void SetParent(IObjectRectActive o)
	{
        _IObjectRect = o;
	}

	/// <summary>
	/// Each instance is parented to the list, reset to unit scale and given a receiver pointing
	/// back here, then starts inactive.
	/// </summary>
	public void CreatBuff(int n)
	{
		_buff = new List<GameObject>();
		for (int i = 0; i < n; i++) {
			GameObject g = (GameObject)Instantiate(_Prefb); 
			g.transform.SetParent(_targetList);
			RectTransform r = g.GetComponent<RectTransform> ();
			r.localScale = Vector3.one;
			ObjectRectActiveReciever or= g.AddComponent<ObjectRectActiveReciever> ();
			or.Set (this);
			g.SetActive (false);
			_buff.Add (g);
		}

		CreatTestGameObject ();
	}

	/// <summary>
	/// Copies the prefab's anchors, pivot and size so that, at a given anchoredPosition, the
	/// probe's world corners match where a real item would sit.
	/// </summary>
	public void CreatTestGameObject()
	{
		_TestGameObject = new GameObject();
		_TestGameObject.transform.SetParent(_targetList);
		RectTransform ov = _Prefb.GetComponent<RectTransform> ();
		RectTransform r = _TestGameObject.AddComponent<RectTransform> ();
		r.anchorMin = ov.anchorMin;
		r.anchorMax = ov.anchorMax;
		r.pivot = ov.pivot;
		r.sizeDelta = ov.sizeDelta;
		r.localScale = Vector3.one;
		_TestGameObject.SetActive (false);
	}

	/// <summary>
	/// Renaming to "none" makes every name differ from any "list{i}", so the next DrawData rebinds
	/// every visible index.
	/// </summary>
	public void ResetBuff()
	{
		foreach(GameObject g in _buff)
		{
			g.name =  "none";
			g.SetActive(false);
		}
	}

	public void SetListData()
	{
		
	}

	/// <summary>
	/// Resizes the content height only when the count changes; the cast truncates the item height
	/// before multiplying. Example: height 100 and m = 15 gives 100 * (15 / 7 + 1) = 300.
	/// </summary>
	public void SetDataCount(int m)
	{
		if (maxCount != m)
		{
			maxCount = m;
			RectTransform r = _Prefb.GetComponent<RectTransform>();
            Vector2 v = _targetList.sizeDelta;
			v.y = (int)r.sizeDelta.y * ((maxCount/7) + 1) ;
            _targetList.sizeDelta = v;
		}
	}

	/// <summary>
	/// Pooled items are handed out in order, so j counts bound items, and the pool must hold at
	/// least as many items as there are visible indices. When the item at j already carries this
	/// index's name, it is only reactivated, skipping repositioning and the data callback.
	/// </summary>
	public void DrawData()
	{
        if (_IObjectRect == null)
        {
            return;
		}
		int j = 0;
		for (int i = 0; i < maxCount; i++) 
		{
			string s = "list" + i.ToString();
			if (i == 0)
			{
				Debug.Log("DrawData= " + GetTestPosition(i));
				Debug.Log("DrawData= " + (_buff[j].name != s));
			}
            if (GetTestPosition(i) && _buff[j].name != s)
            {
                _buff[j].name = "list" + i.ToString();
                RectTransform r = _buff[j].GetComponent<RectTransform>();
				r.anchoredPosition = _IObjectRect.GetMatrixVector(_Prefb.GetComponent<RectTransform>(), i);
				_IObjectRect.SetDrawData(_buff[j], i);
				_buff[j].SetActive(true);
				if(bk == _buff[j].name)
				{
					CoreModalControl.Instance.SetSelect(_buff[j]);
				}
				j++;

				if( i == 0 )
				{
					Debug.Log("DrawData= " + _buff[j].activeSelf);
				}
			}
			else if (GetTestPosition(i))
			{
				_buff[j].SetActive(true);
				j++;
			}
		}

		// Every pool item past the last one bound is hidden.
		for (int i = j; i < _buff.Count; i++) 
		{
			_buff [i].SetActive (false);
		}

		NavigationSetters.Setter(_buff.ToArray(), 7);
	}

	public void UpdatePositionActive(Vector2 v)
	{
		UpdatePosition ();
	}

	public void UpdatePosition()
	{
		DrawData();
	}

	/// <summary>
	/// Leaves the probe at index i's position and tests overlap with the view, widened by _RectSize
	/// and, if _DoubleSize is set, also by one item's size.
	/// </summary>
	public bool GetTestPosition(int i)
	{
		RectTransform r = _TestGameObject.GetComponent<RectTransform>();
		Vector2 v = _IObjectRect.GetMatrixVector(_Prefb.GetComponent<RectTransform>(), i);
		r.anchoredPosition = v;
		return InRectTarget (r, _RectSize, true, _DoubleSize);
	}

	/// <summary>
	/// With f set, the test passes on any overlap between target and the view widened by c on every
	/// side; without it, the target must lie wholly inside. Example: view x from 0 to 100, c.x 10,
	/// target x from 105 to 130 passes with f but fails without.
	/// </summary>
	public bool InRectTarget(RectTransform target,Vector2 c,bool f,bool db)
	{
		bool ret = false;
		if (_targetRect != null) {
			Vector3[] targetCorners = new Vector3[4];
			target.GetWorldCorners(targetCorners);
			// Widens the margin by the target's own world width and height.
			if (db) {
				c.x += targetCorners[2].x - targetCorners[0].x;
                c.y += targetCorners[2].y - targetCorners[0].y;
			}
			Vector3[] viewCorners = new Vector3[4];
			_targetRect.GetWorldCorners(viewCorners);
			if (f) {
				ret = (targetCorners[2].x >= (viewCorners[0].x - c.x))
				&& (targetCorners[0].x <= (viewCorners[2].x + c.x))
				&& (targetCorners[2].y >= (viewCorners[0].y - c.y))
				&& (targetCorners[0].y <= (viewCorners[2].y + c.y));
			} else {
				ret = (targetCorners[0].x >= (viewCorners[0].x - c.x))
				&& (targetCorners[2].x <= (viewCorners[2].x + c.x))
				&& (targetCorners[0].y >= (viewCorners[0].y - c.y))
				&& (targetCorners[2].y <= (viewCorners[2].y + c.y));
			}
		}
		return ret;
	}

	/// <summary>
	/// Moves the list by exactly the distance the target sticks out past each view edge, so a
	/// target already inside leaves the position unchanged.
	/// </summary>
	public void SetScreenFoucas(RectTransform target)
	{
		if (target != null && _targetList != null && _targetRect != null) {
			bk = target.gameObject.name;
			Vector3[] targetCorners = new Vector3[4];
			target.GetWorldCorners(targetCorners);
			Vector3[] viewCorners = new Vector3[4];
			_targetRect.GetWorldCorners(viewCorners);
			Vector3 v = _targetList.transform.position;
			v.x = (targetCorners [2].x > viewCorners [2].x) ? v.x - (targetCorners [2].x - viewCorners [2].x) : v.x;
			v.x = (targetCorners [0].x < viewCorners [0].x) ? v.x + (viewCorners [0].x - targetCorners [0].x) : v.x;
			v.y = (targetCorners [2].y > viewCorners [2].y) ? v.y - (targetCorners [2].y - viewCorners [2].y) : v.y;
			v.y = (targetCorners [0].y < viewCorners [0].y) ? v.y + (viewCorners [0].y - targetCorners [0].y) : v.y;
			_targetList.transform.position = v;
		}
	}

}
