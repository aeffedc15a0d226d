// Stand-in for DOTween's plugin options (DG.Tweening.Plugins.Options): here the snapping of a
// vector or float tween to whole values, as the shortcuts' snapping argument asks.
using System;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	struct VectorOptions
	{
		public bool snapping;

		public VectorOptions(bool snapping) { this.snapping = snapping; }

		public float Snap(float v) { return snapping ? (float)Math.Round(v) : v; }
		public Vector2 Snap(Vector2 v) { return snapping ? new Vector2(Snap(v.x), Snap(v.y)) : v; }
		public Vector3 Snap(Vector3 v) { return snapping ? new Vector3(Snap(v.x), Snap(v.y), Snap(v.z)) : v; }
	}
}
