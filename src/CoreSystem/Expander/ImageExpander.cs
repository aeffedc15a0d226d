/*
 * On start, replaces this object's Image sprite with the _Image entry indexed by
 * TextResource.IndexMode, but only when at least three sprites are assigned and an Image component
 * is present.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	[AddComponentMenu("Core/Expander/ImageExpander")]
	[DisallowMultipleComponent]
	public class ImageExpander : MonoBehaviour
	{
		[SerializeField]
		Sprite[] _Image;

		// Use this for initialization
		void Start ()
		{
			// インデックスが3以上ある場合
			if (_Image.Length >= 3) {
				
				// 取得出来た場合
				Image ImgSpr = GetComponent<Image> ();
				if (ImgSpr) {
					ImgSpr.sprite = _Image [TextResource.IndexMode];
				}
			}
		}
	}
}
