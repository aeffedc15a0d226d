/*
 * Shakes this object's position with DOTween for 0.75 seconds as soon as it starts.
 */
using UnityEngine;
using DG.Tweening;

public class PanelTween : MonoBehaviour {
	private void Start () {
		transform.DOShakePosition (0.75f, new Vector3(3,3,1), 60, 60, false, true);
	}
}
