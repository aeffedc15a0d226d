// Replacement for the TypefaceAnimator asset-store script: plays a text's letter animation over
// `duration` seconds after `delay`, with `progress` running from 0 to 1. Nothing is drawn.
using UnityEngine;

public class TypefaceAnimator : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public float progress;
	float m_Elapsed;

	public bool isPlaying { get; private set; }

	public void Play()
	{
		m_Elapsed = 0f;
		progress = 0f;
		isPlaying = true;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	void Update()
	{
		if (!isPlaying) return;
		m_Elapsed += Time.deltaTime;
		progress = duration > 0f ? Mathf.Clamp01((m_Elapsed - delay) / duration) : 1f;
		if (m_Elapsed >= delay + duration)
		{
			progress = 1f;
			isPlaying = false;
		}
	}
}
