/*
 * Shows a colored name and value beside an icon; by text mode it displays the name (jp, cn) or the
 * icon (us), leaving other modes unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeographicControl : MonoBehaviour {

	public Image image;
	public Text text;
	public Text value;

	// Use this for initialization
	void Start () {
	
	}

	public void Set( Sprite icon, string name, int val, string color) {
		image.sprite = icon;
		text.text = string.Format("<color={0}>{1}</color>",color, name );
		value.text = string.Format("<color={0}>{1}</color>",color, val.ToString() );
	}

	public void View() {
		switch(CoreSystem.TextResource.mode) {
		case "jp":
		case "cn":
			image.enabled = false;
			text.enabled = true;
			break;
		case "us":
			image.enabled = true;
			text.enabled = false;
			break;
		}
	}

}
