// Stand-in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects): camera
// components that keep their settings; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour { }

	public class Grayscale : MonoBehaviour { }

	public class SepiaTone : MonoBehaviour { }

	public class Bloom : MonoBehaviour { }

	public class BloomOptimized : MonoBehaviour
	{
		public float intensity;
	}

	public class SunShafts : MonoBehaviour { }

	public class VignetteAndChromaticAberration : MonoBehaviour
	{
		public float intensity;
		public float blur;
	}
}
