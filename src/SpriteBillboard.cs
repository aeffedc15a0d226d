/*
 * Each LateUpdate copies the main camera's rotation onto this object, when a main camera exists.
 */
using UnityEngine;

/// <summary>
/// スプライトを常にカメラの方へ向ける(enabled で切り替え)。
/// </summary>
public class SpriteBillboard : MonoBehaviour {
	void LateUpdate() {
		Camera cam = Camera.main;
		if (cam != null) {
			transform.rotation = cam.transform.rotation;
		}
	}
}
