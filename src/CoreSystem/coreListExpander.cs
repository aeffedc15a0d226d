/*
 * Recycles a fixed set of row items for a scrolling list. SetInit must come first so the buffer
 * exists and the owner is known; SetDataCount then sizes the list and draws it. Each frame, Update
 * works out the top visible row from the scroll position and redraws only when that row changes.
 * It places the items by index and asks the owner to fill them and link navigation. When a
 * selection moves past an edge, SetDataUpperEvent scrolls one row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// 使い回しのスクロールリスト。
	/// 表示枠に入る行数+1行分のアイテムだけを作り、見えている行のデータを持ち主(ICoreListExpander)に描かせる。
	/// データ番号 i はいつもアイテム buff[i % buff.Count] に描かれる。
	/// </summary>
	[AddComponentMenu("Core/Expander/coreListExpander")]
	[DisallowMultipleComponent]
	public class coreListExpander : coreSelectedEventExpander
	{
		public enum SelectDirect {
			none,
			up,
			down,
			left,
			right,
		}

		// 表示枠
		[SerializeField] RectTransform _targetRect;
		// スクロールするリスト(上端基準)
		[SerializeField] RectTransform _targetList;
		[SerializeField] GameObject _Prefb;
		// 1行の列数
		[SerializeField] int _columnCount = 1;

		ICoreListExpander _owner;
		List<GameObject> _buff = new List<GameObject>();
		int _dataCount;
		int _topRow;

		public List<GameObject> buff { get { return _buff; } }

		/// <summary>
		/// 一番下まで表示している
		/// </summary>
		public bool IsDownerExtend {
			get { return _targetList.anchoredPosition.y >= GetScrollMax(); }
		}

		private Vector2 cellSize { get { return _Prefb.GetComponent<RectTransform>().sizeDelta; } }

		public void SetInit(ICoreListExpander owner)
		{
			_owner = owner;
			if(_buff.Count == 0)
				CreatBuff();
		}

		/// <summary>
		/// 表示枠に入る行数+1行分のアイテムを作る
		/// </summary>
		private void CreatBuff()
		{
			// For example, a 300-high view with 100-high cells gives 3 + 1 = 4 rows, and with 2
			// columns that makes 8 items. The extra row covers a row that is partly visible at
			// each edge.
			int rows = Mathf.CeilToInt(_targetRect.rect.height / cellSize.y) + 1;
			for(int i = 0; i < rows * _columnCount; i++)
			{
				GameObject g = GameObject.Instantiate(_Prefb) as GameObject;
				g.transform.SetParent(_targetList);
				g.GetComponent<RectTransform>().localScale = Vector3.one;
				g.AddComponent<coreListExpanderReciever>().Set(this);
				_buff.Add(g);
			}
		}

		/// <summary>
		/// データ数を決め、リストの高さを合わせて全部描き直す
		/// </summary>
		public void SetDataCount(int n)
		{
			_dataCount = n;
			if(_owner == null)
				return;

			Vector2 v = _targetList.sizeDelta;
			// Rows are rounded up: 7 items in 2 columns need 4 rows, so the list is 4 cells tall.
			v.y = cellSize.y * ((n + _columnCount - 1) / _columnCount);
			_targetList.sizeDelta = v;

			_topRow = GetTopRow();
			DrawData(true);
		}

		/// <summary>
		/// 先頭へ戻す(描き直しは次の Update)
		/// </summary>
		public void ResetListPosition()
		{
			_targetList.anchoredPosition = new Vector2(_targetList.anchoredPosition.x, 0f);
		}

		/// <summary>
		/// 端を越えた選択で1行スクロールする
		/// </summary>
		public void SetDataUpperEvent(SelectDirect d)
		{
			Vector2 p = _targetList.anchoredPosition;
			switch(d)
			{
			case SelectDirect.up:
				// Scrolling stops at 0 at the top and at GetScrollMax at the bottom.
				p.y = Mathf.Max(p.y - cellSize.y, 0f);
				break;
			case SelectDirect.down:
				p.y = Mathf.Min(p.y + cellSize.y, GetScrollMax());
				break;
			default:
				return;
			}
			_targetList.anchoredPosition = p;
			UpdateRow();
		}

		private void Update()
		{
			UpdateRow();
		}

		/// <summary>
		/// 先頭の行が変わったときだけ描き直す
		/// </summary>
		private void UpdateRow()
		{
			if(_owner == null)
				return;
			int r = GetTopRow();
			if(r != _topRow)
			{
				_topRow = r;
				DrawData(false);
			}
		}

		/// <summary>
		/// 見えている行を描く。データの無い枠は -1。
		/// </summary>
		private void DrawData(bool force)
		{
			int first = _topRow * _columnCount;
			GameObject[] shown = new GameObject[_buff.Count];
			for(int k = 0; k < _buff.Count; k++)
			{
				// Data index i always lands on item i % count, so an item keeps its data index
				// while it stays visible. With 8 items, 2 columns and top row 1, i runs from 2 to
				// 9, and i 8 and 9 reuse items 0 and 1.
				int i = first + k;
				GameObject g = _buff[i % _buff.Count];
				// Slots past the end of the data get -1 so the owner hides them.
				int n = i < _dataCount ? i : -1;
				g.GetComponent<RectTransform>().anchoredPosition = GetMatrixVector(i);
				g.GetComponent<coreListExpanderReciever>().listIndex = n;
				_owner.OnSetDrawData(g, n, force);
				shown[k] = g;
			}
			_owner.OnSetNavigation(shown);
		}

		private int GetTopRow()
		{
			// For example, a scroll of 250 with 100-high cells gives row 2, and a negative
			// overscroll gives 0.
			return Mathf.Max(0, Mathf.FloorToInt(_targetList.anchoredPosition.y / cellSize.y));
		}

		private float GetScrollMax()
		{
			// This is 0 when the list fits inside the view, so the list cannot scroll.
			return Mathf.Max(0f, _targetList.sizeDelta.y - _targetRect.rect.height);
		}

		private Vector2 GetMatrixVector(int n)
		{
			// Items fill left to right and then downward, with y negative because the list is
			// anchored at its top. Index 5 in 2 columns sits in column 1, row 2.
			return new Vector2(cellSize.x * (n % _columnCount), -cellSize.y * (n / _columnCount));
		}
	}
}
