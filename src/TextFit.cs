/*
 * Wraps uiText so that setting text resizes the target RectTransform to the text's preferred width
 * and/or height, depending on the two fit flags; setting color passes straight through without
 * resizing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CoreSystem;

public class TextFit : ComponentsBase
{
	[SerializeField]private bool HorizontalFit;
	[SerializeField]private bool VerticalFit;
	[SerializeField]private RectTransform target;
	public string text{
		get{
			return uiText.text;
		}
		set{
			uiText.text = value;
			SetFit();
		}
	}
	public Color color{
		get{
			return uiText.color;
		}
		set{
			uiText.color = value;
		}
	}
	void Start()
	{
	}
	void Update()
	{
	}
	/// <summary>
	/// An axis whose flag is off keeps its current sizeDelta component.
	/// </summary>
	public void SetFit()
	{
		Vector2 rect = target.sizeDelta;
		target.sizeDelta = new Vector2(HorizontalFit?uiText.preferredWidth:rect.x,
		                               VerticalFit?uiText.preferredHeight:rect.y);
	}
}
