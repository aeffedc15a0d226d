// Replacement for uTools' uTweenPosition: moves a GameObject's local position from one point to
// another over a duration, on the frame loop.
using UnityEngine;

namespace uTools
{
	public class uTweenPosition : MonoBehaviour
	{
		Vector3 m_From;
		Vector3 m_To;
		float m_Duration;
		float m_Elapsed;

		public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration)
		{
			uTweenPosition tw = go.GetComponent<uTweenPosition>() ?? go.AddComponent<uTweenPosition>();
			tw.m_From = from;
			tw.m_To = to;
			tw.m_Duration = duration;
			tw.m_Elapsed = 0f;
			tw.enabled = true;
			go.transform.localPosition = from;
			return tw;
		}

		void Update()
		{
			m_Elapsed += Time.deltaTime;
			float t = m_Duration > 0f ? Mathf.Clamp01(m_Elapsed / m_Duration) : 1f;
			transform.localPosition = Vector3.Lerp(m_From, m_To, t);
			if (t >= 1f) enabled = false;
		}
	}
}
