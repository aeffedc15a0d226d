/*
 * Plain serializable copies of Vector3, Vector2, Color and local Transform values. toVector3 and
 * toColor turn them back into Unity types. TransformSerializer stores rotation as Euler angles,
 * not as a quaternion.
 */
using UnityEngine;

/// <summary>
/// BinaryFormatterで保存できるVector3。
/// </summary>
[System.Serializable]
public class Vector3Serializer {
	public float x;
	public float y;
	public float z;

	public Vector3Serializer() {
	}

	/// <summary>
	/// The components are copied when the constructor runs, so later changes to the source vector
	/// do not reach this object.
	/// </summary>
	public Vector3Serializer(Vector3 v) {
		x = v.x;
		y = v.y;
		z = v.z;
	}

	public Vector3Serializer(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public Vector3 toVector3() {
		return new Vector3(x, y, z);
	}
}

/// <summary>
/// BinaryFormatterで保存できるVector2。
/// </summary>
[System.Serializable]
public class Vector2Serializer {
	public float x;
	public float y;

	/// <summary>
	/// Unlike Vector3Serializer, this class has no constructor that takes a vector and no
	/// conversion method.
	/// </summary>
	public Vector2Serializer() {
	}
}

/// <summary>
/// BinaryFormatterで保存できるColor。既定は白。
/// </summary>
[System.Serializable]
public class ColorSerializer {
	/// <summary>
	/// The fields default to 1, so the parameterless constructor gives opaque white.
	/// </summary>
	public float r = 1f;
	public float g = 1f;
	public float b = 1f;
	public float a = 1f;

	public ColorSerializer() {
	}

	public ColorSerializer(Color c) {
		r = c.r;
		g = c.g;
		b = c.b;
		a = c.a;
	}

	public ColorSerializer(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public Color toColor() {
		return new Color(r, g, b, a);
	}
}

/// <summary>
/// BinaryFormatterで保存できるTransform(ローカルの位置・回転・スケール)。既定は原点・回転なし・等倍。
/// </summary>
[System.Serializable]
public class TransformSerializer {
	public Vector3Serializer position = new Vector3Serializer();
	public Vector3Serializer rotation = new Vector3Serializer();
	/// <summary>
	/// Scale defaults to (1,1,1), while position and rotation start at zero.
	/// </summary>
	public Vector3Serializer scale = new Vector3Serializer(1f, 1f, 1f);

	public TransformSerializer() {
	}

	public TransformSerializer(Transform t) {
		position = new Vector3Serializer(t.localPosition);
		// localEulerAngles reports angles from 0 to 360, so a rotation of -90 is stored as 270.
		rotation = new Vector3Serializer(t.localEulerAngles);
		scale = new Vector3Serializer(t.localScale);
	}
}
