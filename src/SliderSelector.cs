using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スライダーの値を (オブジェクト名, 値) で通知する。OnChanged をスライダーの onValueChanged に繋ぐ。
/// </summary>
public class SliderSelector : MonoBehaviour {
	[SerializeField]
	private Slider _slider;

	[SerializeField]
	private ButtonSelectorEvent _OnChanged = new ButtonSelectorEvent();

	public void SetSelect(float v) {
		_slider.value = v;
	}

	public void OnChanged(float v) {
		_OnChanged.Invoke(gameObject.name, v);
	}
}
