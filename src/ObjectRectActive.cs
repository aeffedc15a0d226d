/*
 * Keeps a pool of prefab instances inside a scrolling list and shows only those near a viewport
 * rect. An owner implementing `IObjectRectActive` supplies each item's position, draw data and
 * navigation. `SetInit` sets that owner and then builds the pool, and `SetDataCount` lays out and
 * activates the first n items. Slider moves call `UpdatePositionActive` to re-test visibility, and
 * `SetScreenFoucas` shifts the list so a selected item sits inside the viewport.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public interface IObjectRectActiveReciever : IEventSystemHandler
{
    void UpdatePositionActive(Vector2 p);
    void SetScreenFoucas(RectTransform target);
}

public class ObjectRectActive : MonoBehaviour, IObjectRectActiveReciever {

	[Serializable]public class _OnActiveUpdateEvent : UnityEvent<List<bool>>{

	}

	[Serializable]public class _OnActiveSelectEvent : UnityEvent<GameObject>{

	}

	// targetRect;
	[SerializeField]RectTransform _targetRect;
	[SerializeField]RectTransform _targetList;
	[SerializeField]bool DoubleSize;
	[SerializeField]Vector2 RectSize;

	// buffList
	List<GameObject> _buff;
	[SerializeField]GameObject _Prefb;

	// Event
	[SerializeField]UnityEvent _OnActiveUpdate;
	[SerializeField]_OnActiveSelectEvent _OnSelect;

	IObjectRectActive _IObjectRect;

	public Vector2 lise0;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Records the list's world position every frame in a public field.
		lise0 = _targetList.gameObject.transform.position;
	}

	public void SetInit(IObjectRectActive o, int n)
	{
		SetParent(o);
		CreatBuff(n);
	}

	public void SetParent(IObjectRectActive o)
	{
		_IObjectRect = o;
	}


    public void CreatBuff(int n)
	{
        // Without an owner nothing is built, so `SetParent` or `SetInit` must come first.
        if (_IObjectRect == null)
        {
            return;
        }


        ResetBuff();
		for(int ix = 0;ix < n;ix++)
		{

            GameObject buff = GameObject.Instantiate(_Prefb) as GameObject;
            buff.transform.SetParent(_targetList);
            RectTransform rect = buff.GetComponent<RectTransform>();
            rect.localScale = Vector3.one;

			
			// Each instance gets a receiver pointing back here and starts inactive until
			// `SetDataCount` enables it.
			ObjectRectActiveReciever ex = buff.AddComponent<ObjectRectActiveReciever>();
			ex.Set(this);
			buff.SetActive(false);
			_buff.Add(buff);
		}
	}

	IEnumerator CreatBuffAsync(int s, int n)
	{
		for(int i = s;i < s + n;i++){

			GameObject buff = GameObject.Instantiate(_Prefb) as GameObject;
			buff.transform.SetParent(_targetList);
			RectTransform rect = buff.GetComponent<RectTransform>();
			rect.localScale = Vector3.one;

			ObjectRectActiveReciever ex = buff.AddComponent<ObjectRectActiveReciever>();
			ex.Set(this);
			buff.SetActive(false);
			_buff.Add(buff);

			// Yields one frame after indices that are multiples of 10; starting from s = 0 that is
			// after items 0, 10, 20 and so on.
			if(i % 10 == 0)
			{
				// 1フレームの描画を行った後 1フレーム開ける
				yield return 0;
			}
		}
		yield break;
	}


	public void ResetBuff()
	{
		// The list is created on first use, so `ResetBuff` works before `CreatBuff` has ever run.
		_buff = _buff ?? new List<GameObject>();
		int n = _buff.Count;
		for(int i = 0;i < n;i++){
			Destroy(_buff[i]);
		}
		_buff.Clear();
	}

	public void SetListData(List<GameObject> v)
	{
		if(v == null)
			return;

		ResetBuff();
		// The passed list replaces the pool itself after the old instances are destroyed.
		_buff = v;
	}


	public void SetDataCount(int n)
	{
        if (_IObjectRect == null)
        {
            return;
        }

        RectTransform r = _Prefb.GetComponent<RectTransform>();
        Vector2 v = _targetList.sizeDelta;
        // Height is the prefab height times (n / 7 + 1) with integer division. With a height of
        // 100, n = 15 gives 3 rows and 300; n = 14 also gives 300, and n = 0 gives 100.
        v.y = (int)r.sizeDelta.y * (n / 7 + 1);
        _targetList.sizeDelta = v;

        for (int i = 0;i < _buff.Count;i++){
			// Unused items get an empty name, which is how `UpdatePosition` skips them.
			_buff[i].name = string.Empty;
			_buff[i].SetActive(false);
			if(i < n){
				_buff[i].name = "list" + i;
				RectTransform rect = _buff[i].GetComponent<RectTransform>();
                rect.anchoredPosition = _IObjectRect.GetMatrixVector(_Prefb.GetComponent<RectTransform>(), i);
				_IObjectRect.SetDrawData(_buff[i], i);
				_buff[i].SetActive(true);
			}
		}
        _IObjectRect.SetNavigation(_buff);
	}

	public GameObject GetBuff(int n)
	{
		if(n < _buff.Count)
		{
			return _buff[n];
		}

		return null;
	}



	// Call From Slider
	public void UpdatePositionActive(Vector2 v)
	{
		UpdatePosition();
	}

	public void UpdatePosition()
	{
		if(_targetRect != null)
		{
			foreach(GameObject g in _buff)
			{
				if(g.name != string.Empty)
				{ 
					// Only named (in-use) items are shown or hidden, using the overlap test with
					// the `RectSize` margin.
					g.SetActive(InRectTarget(g.GetComponent<RectTransform>(), RectSize, true, DoubleSize));
				}
			}
		}
	}

	public bool InRectTarget(RectTransform target, Vector2 c, bool f, bool db)
	{
		bool ret = false;
		if(target != null && _targetRect != null)
		{
			// 判定
			Vector3[] p_rt_t = new Vector3[4];
			target.GetWorldCorners(p_rt_t);

			if(db)
			{
				// The margin grows by the item's own world width and height, so items up to one
				// item-size outside the viewport still count.
				c.x += p_rt_t[2].x - p_rt_t[0].x;
				c.y += p_rt_t[2].y - p_rt_t[0].y;
			}

			Vector3[] p_rt = new Vector3[4];
			_targetRect.GetWorldCorners(p_rt);

			if(f)
			{
				// Overlap test: true when any part of the item lies within the viewport widened by
				// the margin `c`.
				ret = p_rt_t[2].x >= p_rt[0].x - c.x && p_rt_t[0].x <= p_rt[2].x + c.x && p_rt_t[2].y >= p_rt[0].y - c.y && p_rt_t[0].y <= p_rt[2].y + c.y;
			}
			else
			{
				// Containment test: true only when the whole item lies within the widened
				// viewport.
				ret = p_rt_t[0].x >= p_rt[0].x - c.x && p_rt_t[2].x <= p_rt[2].x + c.x && p_rt_t[0].y >= p_rt[0].y - c.y && p_rt_t[2].y <= p_rt[2].y + c.y;
			}
		}
		return ret;
	}


	public void SetScreenFoucas(RectTransform target)
	{
		if(target != null && _targetList != null && _targetRect != null)
		{
			// 判定
			Vector3[] p_rt_t = new Vector3[4];
			target.GetWorldCorners(p_rt_t);

			Vector3[] p_rt = new Vector3[4];
			_targetRect.GetWorldCorners(p_rt);

			Vector3 t = _targetList.transform.position;

			// The list moves by the amount the item overflows an edge. If the item is larger than
			// the viewport, the left and bottom corrections run last and win.
			t.x = p_rt_t[2].x > p_rt[2].x ? t.x - (p_rt_t[2].x - p_rt[2].x) : t.x;
			t.x = p_rt_t[0].x < p_rt[0].x ? t.x + (p_rt[0].x - p_rt_t[0].x) : t.x;

			t.y = p_rt_t[2].y > p_rt[2].y ? t.y - (p_rt_t[2].y - p_rt[2].y) : t.y;
			t.y = p_rt_t[0].y < p_rt[0].y ? t.y + (p_rt[0].y - p_rt_t[0].y) : t.y;

			_targetList.transform.position = t;
		}
		_OnSelect.Invoke(target.gameObject);
	}


	public Vector2 GetMatrixVector(RectTransform g, int n, int z = 1)
	{
		// `z` is the column count. With `z` = 3 and n = 7, x = 1 and y = 2, giving (width, -2 ×
		// height); with `z` <= 1 every item stacks in one column.
		int x = z <= 1 ? 0 : n % z;
		int y = z <= 1 ? n : n / z; 
		return new Vector2(g.sizeDelta.x * x, -g.sizeDelta.y * y);
	}

}
