/*
 * Steps a select index left or right through _TextSelect and shows the chosen text. On a button
 * press it raises _OnChanged with the object name and the index. Bool options map to 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 左右ボタンで選択肢を切り替える(bool は 0=false, 1=true)。変更は (オブジェクト名, 番号) で通知する。
/// SetSelect は表示だけを変え、通知しない。
/// </summary>
public class SideSelector : MonoBehaviour {
	public int select;

	[SerializeField]
	private string[] _TextSelect = new string[0];

	[SerializeField]
	private Text _Text;

	[SerializeField]
	private ButtonSelectorEvent _OnChanged = new ButtonSelectorEvent();

	public void SetSelect(int n) {
		select = n;
		// An out-of-range n still sets select, but the label keeps its old text.
		if (_Text && n >= 0 && n < _TextSelect.Length) {
			_Text.text = _TextSelect[n];
		}
	}

	public void SetSelect(bool b) {
		SetSelect(b ? 1 : 0);
	}

	public bool GetSelectBool() {
		return select > 0;
	}

	// 左ボタン
	public void OnLeft() {
		if (select > 0) {
			SetSelect(select - 1);
			SetChanged();
		}
	}

	// 右ボタン
	public void OnRight() {
		// Stops at either end without wrapping. With an empty list, OnRight does nothing.
		if (select < _TextSelect.Length - 1) {
			SetSelect(select + 1);
			SetChanged();
		}
	}

	public void SetChanged() {
		_OnChanged.Invoke(gameObject.name, select);
	}
}
