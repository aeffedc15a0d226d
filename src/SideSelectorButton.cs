/*
 * Moves a select index forward through _TextSelect on each click, wrapping back to 0 after the
 * last choice. Each click updates the label and raises _OnChanged with the object name and the
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 押すたびに選択肢を順に切り替えるボタン。変更は (オブジェクト名, 番号) で通知する。
/// SetSelect は表示だけを変え、通知しない。
/// </summary>
public class SideSelectorButton : MonoBehaviour {
	[SerializeField]
	private int _select;

	[SerializeField]
	private string[] _TextSelect = new string[0];

	[SerializeField]
	private Text _Text;

	[SerializeField]
	private ButtonSelectorEvent _OnChanged = new ButtonSelectorEvent();

	public int select {
		get { return _select; }
		set { SetSelect(value); }
	}

	public void SetSelect(int n) {
		_select = n;
		if (_Text && n >= 0 && n < _TextSelect.Length) {
			_Text.text = _TextSelect[n];
		}
	}

	public void SetSelect(bool b) {
		SetSelect(b ? 1 : 0);
	}

	// 選択肢の表示文字列
	public void SetTextSelect(string[] s) {
		_TextSelect = s;
		// Re-applies the current index so the label matches the new strings.
		SetSelect(_select);
	}

	// 次の選択肢へ
	public void OnClick() {
		// An empty list returns early, which also avoids a modulo by zero on the next line.
		if (_TextSelect.Length == 0) return;
		// With three choices, index 2 goes to 0.
		SetSelect((_select + 1) % _TextSelect.Length);
		_OnChanged.Invoke(gameObject.name, _select);
	}
}
