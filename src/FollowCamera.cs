/*
 * Moves the camera with a chosen target and keeps the offset measured when setTarget ran. An
 * out-of-range index clears the target and stops following.
 */
using UnityEngine;

/// <summary>
/// カメラを対象に追従させる。setTarget で m_Targets の番号を指定(範囲外は追従しない)。
/// </summary>
public class FollowCamera : MonoBehaviour {
	[SerializeField]
	private Transform[] m_Targets = new Transform[0];

	private Transform m_target;
	private Vector3 m_offset;

	public void setTarget(int n) {
		m_target = (n >= 0 && n < m_Targets.Length) ? m_Targets[n] : null;
		if (m_target != null) {
			// 指定時の位置関係を保つ
			m_offset = transform.position - m_target.position;
		}
	}

	void LateUpdate() {
		if (m_target != null) {
			// Runs after every Update, so the target has already moved this frame.
			transform.position = m_target.position + m_offset;
		}
	}
}
