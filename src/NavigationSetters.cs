/*
 * Wires Unity UI navigation between Selectable components by writing explicit up, down, left and
 * right targets into each one's Navigation struct. Lists are linked as chains, and flat arrays are
 * treated as row-major grids xx columns wide whose rows and columns become chains. Edge items of a
 * grid can also be pointed at an outside target. GameObject and List overloads resolve Selectables
 * and forward to the Selectable overloads, which do the writing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class NavigationSetters{

	/// <summary>
	/// Maps each GameObject to its Selectable by index, so the result keeps the input length and
	/// holds null where an object has none. Empty input gives null rather than an empty array, so
	/// callers check Length first.
	/// </summary>
	static Selectable[] ToSelectable(GameObject[] sel){
		if(sel.Length == 0) return null;
		Selectable[] res = new Selectable[sel.Length];
		
		for(int i = 0; i < sel.Length; i ++){
			res[i] = sel[i].GetComponent<Selectable>();
		}
		
		return res;
	}

	public static void ResetNavigation(GameObject obj){
		ResetNavigation(obj.GetComponent<Selectable>());
	}
	
	/// <summary>
	/// Navigation is a struct, so the copy is edited and assigned back. A null Selectable,
	/// including a GameObject without one, is ignored.
	/// </summary>
	public static void ResetNavigation(Selectable obj){
		if(obj != null){
			var nav = obj.navigation;
			nav.selectOnUp = null;
			nav.selectOnDown = null;
			nav.selectOnLeft = null;
			nav.selectOnRight = null;
			obj.navigation = nav;
		}
	}

	public static void VerticalSetter(List<GameObject> sel){
		VerticalSetter(sel.ToArray());
	}

	/// <summary>
	/// Without explicit ends the chain wraps: for [A, B, C], A goes up to C and C goes down to A.
	/// </summary>
	public static void VerticalSetter(GameObject[] sel){
		if(sel.Length == 0) return;
		VerticalSetter(sel, sel[sel.Length - 1], sel[0]);
	}

	public static void VerticalSetter(GameObject[] sel, GameObject up, GameObject down){
		if(sel.Length == 0) return;
		VerticalSetter(ToSelectable(sel), up != null ? up.GetComponent<Selectable>() : null, down != null ? down.GetComponent<Selectable>() : null);
	}

	/// <summary>
	/// Links items in array order: each points up to the previous entry and down to the next, the
	/// first takes up and the last takes down, and either end may be null. Null or inactive entries
	/// keep their old navigation, but neighbours are still picked by index, so an item can point at
	/// a skipped entry.
	/// </summary>
	public static void VerticalSetter(Selectable[] sel, Selectable up, Selectable down){
		if(sel.Length == 0) return;
		int sl = sel.Length - 1;
		
		if(sel.Length > 1){
			for(int i = 0; i < sel.Length; i ++){
				if(sel[i] == null || !sel[i].gameObject.activeSelf) continue;
				
				var nav = sel[i].navigation;
				if(i == 0){
					nav.selectOnUp = up;
					nav.selectOnDown = sel[i + 1];
				}else if(i == sl){
					nav.selectOnUp = sel[i - 1];
					nav.selectOnDown = down;
				}else{
					nav.selectOnUp = sel[i - 1];
					nav.selectOnDown = sel[i + 1];
				}
				sel[i].navigation = nav;
			}
		}else{
			// A lone item has no neighbours and gets only the outer targets; through the wrapping
			// overload it points to itself both ways.
			var nav = sel[0].navigation;
			nav.selectOnUp = up;
			nav.selectOnDown = down;
			sel[0].navigation = nav;
		}
	}
	
	public static void HorizontalSetter(List<GameObject> sel){
		HorizontalSetter(sel.ToArray());
	}

	public static void HorizontalSetter(GameObject[] sel){
		if(sel.Length == 0) return;
		HorizontalSetter(sel, sel[sel.Length - 1], sel[0]);
	}

	public static void HorizontalSetter(GameObject[] sel, GameObject up, GameObject down){
		if(sel.Length == 0) return;
		HorizontalSetter(ToSelectable(sel), up != null ? up.GetComponent<Selectable>() : null, down != null ? down.GetComponent<Selectable>() : null);
	}

	/// <summary>
	/// Same chain as VerticalSetter on the horizontal axis: up becomes the first item's left target
	/// and down the last item's right target.
	/// </summary>
	public static void HorizontalSetter(Selectable[] sel, Selectable up, Selectable down){
		if(sel.Length == 0) return;
		int sl = sel.Length - 1;
		
		if(sel.Length > 1){
			for(int i = 0; i < sel.Length; i ++){
				if(sel[i] == null || !sel[i].gameObject.activeSelf) continue;
				
				var nav = sel[i].navigation;
				if(i == 0){
					nav.selectOnLeft = up;
					nav.selectOnRight = sel[i + 1];
				}else if(i == sel.Length - 1){
					nav.selectOnLeft = sel[i - 1];
					nav.selectOnRight = down;
				}else{
					nav.selectOnLeft = sel[i - 1];
					nav.selectOnRight = sel[i + 1];
				}
				sel[i].navigation = nav;
			}
		}else{
			var nav = sel[0].navigation;
			nav.selectOnLeft = up;
			nav.selectOnRight = down;
			sel[0].navigation = nav;
		}
	}
	
	public static void Setter(GameObject[] sel, int xx){
		Setter(sel, xx, false);
	}

	/// <summary>
	/// Treats sel as a row-major grid, chaining each row and then each column with null ends, so
	/// edges do not wrap. yy is sel.Length / xx, so only whole rows count: 7 items with xx = 3 give
	/// rows {0,1,2} and {3,4,5}, columns {0,3}, {1,4}, {2,5}, and item 6 is left as it was. An xx
	/// of 0 throws. Unless ac is true, inactive objects are left out of each line, so their
	/// neighbours link across the gap.
	/// </summary>
	public static void Setter(GameObject[] sel, int xx, bool ac){
		var list = new List<Selectable>();
		int yy = sel.Length / xx;
		
		/*水平方向*/
		for(int y = 0; y < yy; y ++){
			list.Clear();
			for(int x = 0; x < xx; x ++){
				int n = y * xx + x;
				if(n < sel.Length && sel[n] != null){
					if(sel[n].activeSelf || ac) list.Add(sel[n].GetComponent<Selectable>());
				}
			}
			HorizontalSetter(list.ToArray(), null, null);
		}

		/*垂直方向*/
		for(int x = 0; x < xx; x ++){
			list.Clear();
			for(int y = 0; y < yy; y ++){
				int n = y * xx + x;
				if(n < sel.Length && sel[n] != null){
					if(sel[n].activeSelf || ac) list.Add(sel[n].GetComponent<Selectable>());
				}
			}
			VerticalSetter(list.ToArray(), null, null);
		}
		
	}
	
	/// <summary>
	/// Same grid linking as Setter for resolved Selectables. Null slots are dropped from each line;
	/// inactive ones stay in it and only their own links are skipped.
	/// </summary>
	public static void SetterSelectable(Selectable[] sel, int xx){
		var list = new List<Selectable>();
		int yy = sel.Length / xx;
		
		/*水平方向*/
		for(int y = 0; y < yy; y ++){
			list.Clear();
			for(int x = 0; x < xx; x ++){
				int n = y * xx + x;
				if(n < sel.Length && sel[n] != null){
					list.Add(sel[n]);
				}
			}
			HorizontalSetter(list.ToArray(), null, null);
		}

		/*垂直方向*/
		for(int x = 0; x < xx; x ++){
			list.Clear();
			for(int y = 0; y < yy; y ++){
				int n = y * xx + x;
				if(n < sel.Length && sel[n] != null){
					list.Add(sel[n]);
				}
				
			}
			VerticalSetter(list.ToArray(), null, null);
		}
	}
	
	public static void SideSetter<T>(T[] obj, GameObject target, PositionSide sp, int xx) where T : MonoBehaviour{
		SideSetter(GetConvertList<T>(obj), target, sp, xx);
	}
	
	public static void SideSetter<T>(List<T> obj, GameObject target, PositionSide sp, int xx) where T : MonoBehaviour{
		SideSetter(GetConvertList<T>(obj), target, sp, xx);
	}
	
	public static void SideSetter(List<GameObject> obj, GameObject target, PositionSide sp, int xx){
		SideSetter(obj.ToArray(), target, sp, xx);
	}
	
	/// <summary>
	/// Points only the edge items on side sp at target, one way; the target's navigation is
	/// unchanged and target must not be null. Here yy rounds up to count a partial last row: 7
	/// items with xx = 3 give yy = 3, so Down visits index 6 and stops at 7, and Right visits 2 and
	/// 5 and stops at 8.
	/// </summary>
	public static void SideSetter(GameObject[] obj, GameObject target, PositionSide sp, int xx){
		if(obj.Length == 0) return;
		var list = ToSelectable(obj);
		var tar = target.GetComponent<Selectable>();
		int yy = list.Length / xx;
		yy += list.Length % xx != 0 ? 1 : 0;
		
		switch(sp) {
			case PositionSide.Up :
				for(int x = 0; x < xx; x ++){
					int n = (0) * xx + x;
					if(n >= list.Length) break;
					SideSelectableSetter(list[n], tar, sp);
				}
				break;
			
			case PositionSide.Down :
				for(int x = 0; x < xx; x ++){
					int n = (yy - 1) * xx + x;
					if(n >= list.Length) break;
					SideSelectableSetter(list[n], tar, sp);
				}
				break;
				
			case PositionSide.Left :
				for(int y = 0; y < yy; y ++){
					int n = (y) * xx + (0);
					if(n >= list.Length) break;
					SideSelectableSetter(list[n], tar, sp);
				}
				break;
				
			case PositionSide.Right :
				for(int y = 0; y < yy; y ++){
					int n = (y) * xx + (xx - 1);
					if(n >= list.Length) break;
					SideSelectableSetter(list[n], tar, sp);
				}
				break;
		}
	}
	
	/*一次配列からのスキャン*/
	static Selectable GetMatrixPosition(Selectable[] obj, int xx, int x, int y){
		// Item (x, y) sits at xx * y + x, so column 1 of row 2 in a 3-wide grid is index 7.
		return obj[xx * y + x];
	}
	
	/*横ライン*/
	static Selectable[] GetMatrixPositionW(Selectable[] obj, int xx, int n){
		var res = new Selectable[xx];
		for(int x = 0; x < xx; x ++){
			res[x] = obj[xx * n + x];
		}
		return res;
	}
	
	/*縦ライン*/
	static Selectable[] GetMatrixPositionH(Selectable[] obj, int xx, int n){
		// The column holds obj.Length / xx entries, so a partial last row is not included.
		var yy = obj.Length / xx;
		var res = new Selectable[yy];
		for(int y = 0; y < yy; y ++){
			res[y] = obj[xx * y + n];
		}
		return res;
	}

	/// <summary>
	/// Fills each null slot of obj from the same slot of dest and returns obj, changed in place;
	/// filled slots are kept, so the first line merged wins.
	/// </summary>
	static Selectable[] ScanSideSetterSetter(Selectable[] obj, Selectable[] dest){
		for(int i = 0; i < obj.Length; i ++){
			if(obj[i] == null && dest[i] != null){
				obj[i] = dest[i];
			}
		}
		return obj;
	}
	
	/// <summary>
	/// Merges rows or columns in scan order to get the outermost non-null item per column (Up,
	/// Down) or row (Left, Right); for Up, a column whose top cell is null takes the one below.
	/// Other sides give null.
	/// </summary>
	static Selectable[] ScanSideSetter(Selectable[] obj, PositionSide sp, int xx){
		var yy = obj.Length / xx;
		switch(sp) {
			case PositionSide.Up :
				var list = new Selectable[xx];
				for(int y = 0; y < yy; y ++){
					list = ScanSideSetterSetter(list, GetMatrixPositionW(obj, xx, y));
				}
				return list;
			case PositionSide.Down :
				list = new Selectable[xx];
				for(int y = yy - 1; y >= 0; y --){
					list = ScanSideSetterSetter(list, GetMatrixPositionW(obj, xx, y));
				}
				return list;
			case PositionSide.Left :
				list = new Selectable[yy];
				for(int x = 0; x < xx; x ++){
					list = ScanSideSetterSetter(list, GetMatrixPositionH(obj, xx, x));
				}
				return list;
			case PositionSide.Right :
				list = new Selectable[yy];
				for(int x = xx - 1; x >= 0; x --){
					list = ScanSideSetterSetter(list, GetMatrixPositionH(obj, xx, x));
				}
				return list;
		}
		
		return null;
	}
	
	/// <summary>
	/// Sets the sp-side link of each non-null item to target, but only where that link is still
	/// null unless b is true.
	/// </summary>
	public static void SideSetterSelectable(Selectable[] obj, Selectable target, PositionSide sp, int xx){
		SideSetterSelectable(obj, target, sp, xx, false);
	}

	public static void SideSetterSelectable(Selectable[] obj, Selectable target, PositionSide sp, int xx, bool b){
		switch(sp) {
			case PositionSide.Up :
				foreach(var o in obj){
					if(o == null) continue;
					if(o.navigation.selectOnUp == null || b){
						SideSelectableSetter(o, target, sp);
					}
				}
				break;
			case PositionSide.Down :
				foreach(var o in obj){
					if(o == null) continue;
					if(o.navigation.selectOnDown == null || b){
						SideSelectableSetter(o, target, sp);
					}
				}
				break;
			case PositionSide.Left :
				foreach(var o in obj){
					if(o == null) continue;
					if(o.navigation.selectOnLeft == null || b){
						SideSelectableSetter(o, target, sp);
					}
				}
				break;
			case PositionSide.Right :
				foreach(var o in obj){
					if(o == null) continue;
					if(o.navigation.selectOnRight == null || b){
						SideSelectableSetter(o, target, sp);
					}
				}
				break;
		}
	}

	public static void SideSetterSelectable(Selectable[] obj, Navigation target){
		SideSetterSelectable(obj, target, false);
	}

	/// <summary>
	/// Each side is checked on its own, so with b false only the sides still unset are taken from
	/// target.
	/// </summary>
	public static void SideSetterSelectable(Selectable[] obj, Navigation target, bool b){
		foreach(var o in obj){
			if(o == null) continue;
			if(o.navigation.selectOnUp == null || b){
				SideSelectableSetter(o, target.selectOnUp, PositionSide.Up);
			}
		}
		foreach(var o in obj){
			if(o == null) continue;
			if(o.navigation.selectOnDown == null || b){
				SideSelectableSetter(o, target.selectOnDown, PositionSide.Down);
			}
		}
		foreach(var o in obj){
			if(o == null) continue;
			if(o.navigation.selectOnLeft == null || b){
				SideSelectableSetter(o, target.selectOnLeft, PositionSide.Left);
			}
		}
		foreach(var o in obj){
			if(o == null) continue;
			if(o.navigation.selectOnRight == null || b){
				SideSelectableSetter(o, target.selectOnRight, PositionSide.Right);
			}
		}
	}

	public static void SideSelectableSetter(GameObject obj, GameObject target, PositionSide sp){
		SideSelectableSetter(obj.GetComponent<Selectable>(), target.GetComponent<Selectable>(), sp);
	}
	
	static void SideSelectableSetter(Selectable obj, Selectable target, PositionSide sp){
		if(obj == null) return;
		
		// The edited copy only takes effect once assigned back at the end.
		Navigation nav = obj.navigation;
		
		switch(sp) {
			case PositionSide.Up : nav.selectOnUp = target;break;
			case PositionSide.Down : nav.selectOnDown = target;break;
			case PositionSide.Left : nav.selectOnLeft = target;break;
			case PositionSide.Right : nav.selectOnRight = target;break;
		}
		obj.navigation = nav;
	}
	
	public static List<GameObject> GetConvertList<T>(List<T> obj) where T : MonoBehaviour{
		return GetConvertList<T>(obj.ToArray());
	}
	
	/// <summary>
	/// Returns each component's GameObject in order; a null element throws.
	/// </summary>
	public static List<GameObject> GetConvertList<T>(T[] obj) where T : MonoBehaviour{
		var list = new List<GameObject>();
		foreach(T t in obj){
			list.Add(t.gameObject);
		}
		return list;
	}
	
	/// <summary>
	/// Objects without a Selectable are dropped, so the result can be shorter than obj and indexes
	/// no longer line up with it.
	/// </summary>
	public static Selectable[] ConvertList(GameObject[] obj){
		var list = new List<Selectable>();
		foreach(GameObject t in obj){
			Selectable s = t.GetComponent<Selectable>();
			if(s != null) list.Add(s);
		}
		return list.ToArray();
	}
	
	public static T1[] ConvertList<T1, T2>(List<T2> obj) where T2 : MonoBehaviour{
		var list = new List<T1>();
		foreach(T2 t in obj){
			T1 s = t.GetComponent<T1>();
			if(s != null) list.Add(s);
		}
		return list.ToArray();
	}
	
	/// <summary>
	/// ac takes no argument and is called once per found component; a false result stores
	/// default(T1) in that slot instead, while objects lacking T1 are still dropped.
	/// </summary>
	public static T1[] ConvertList<T1, T2>(List<T2> obj, Func<bool> ac) where T2 : MonoBehaviour{
		var list = new List<T1>();
		foreach(T2 t in obj){
			T1 s = t.GetComponent<T1>();
			if(s != null){
				if(ac()) {
					list.Add(s);
				}else{
					list.Add(default(T1));
				}
			}
		}
		return list.ToArray();
	}
	
	public static Selectable[] ConvertArray(GameObject[] obj){
		var list = new List<Selectable>();
		foreach(GameObject t in obj){
			Selectable s = t.GetComponent<Selectable>();
			if(s != null) list.Add(s);
		}
		return list.ToArray();
	}
	
	public static Selectable[] ConvertArray<T2>(T2[] obj) where T2 : MonoBehaviour{
		return ConvertArray<Selectable, T2>(obj);
	}
	
	public static T1[] ConvertArray<T1, T2>(T2[] obj) where T2 : MonoBehaviour{
		var list = new List<T1>();
		foreach(T2 t in obj){
			T1 s = t.GetComponent<T1>();
			if(s != null) list.Add(s);
		}
		return list.ToArray();
	}

	public static Selectable[] ConvertArray<T2>(T2[] obj, Func<bool> ac) where T2 : MonoBehaviour{
		return ConvertArray<Selectable, T2>(obj, ac);
	}
	
	public static T1[] ConvertArray<T1, T2>(T2[] obj, Func<bool> ac) where T2 : MonoBehaviour{
		var list = new List<T1>();
		foreach(T2 t in obj){
			T1 s = t.GetComponent<T1>();
			if(s != null){
				if(ac()) {
					list.Add(s);
				}else{
					list.Add(default(T1));
				}
			}
		}
		return list.ToArray();
	}
	
}
