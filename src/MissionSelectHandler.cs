/*
 * Shows one selectable entry. DrawList loads a sprite from a Resources path into the image and
 * puts the caption into the text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;

//----------------------------------------------------------------------------------------------
// サブウィンドウのハンドラ
//----------------------------------------------------------------------------------------------
public class MissionSelectHandler : ComponentsBase 
{
	[SerializeField] Image m_image;
	[SerializeField] Text m_text;
	//----------------------------------------------------------------------------------------------
	void Start(){
	}

	//----------------------------------------------------------------------------------------------
	public void DrawList(string s,string t){
		// Resources.Load returns null for a path it cannot find.
		m_image.sprite = Resources.Load<Sprite>(s);
		m_text.text = t;
	}
}
