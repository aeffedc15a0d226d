/*
 * Holds two inspector references, an event target and a number Text, and defines no behaviour of
 * its own.
 */
namespace CoreSystem
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ボタン用リセットなど
	/// </summary>
	[AddComponentMenu("Core/Value/valueButtonIndexControl")]
	[DisallowMultipleComponent]
	public class valueButtonIndexControl : MonoBehaviour {			
		[SerializeField]private coreExpanderEventBase _Tartget;
		[SerializeField]private Text _Number;
		
	}
}
