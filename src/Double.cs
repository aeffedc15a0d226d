/// <summary>
/// 平方根 (Sqrt) を持つ double の包み。double と相互に暗黙変換できるので、四則や比較は double のまま。
/// </summary>
[System.Serializable]
public struct Double
{
	double value;

	public Double(double v)
	{
		value = v;
	}

	public double Sqrt
	{
		get { return System.Math.Sqrt(value); }
	}

	public static implicit operator double(Double d)
	{
		return d.value;
	}

	public static implicit operator Double(double v)
	{
		return new Double(v);
	}

	public override string ToString()
	{
		return value.ToString();
	}
}

/// <summary>
/// 平方根 (Sqrt) を持つ float の包み。
/// </summary>
[System.Serializable]
public struct Float
{
	float value;

	public Float(float v)
	{
		value = v;
	}

	public float Sqrt
	{
		get { return (float)System.Math.Sqrt(value); }
	}

	public static implicit operator float(Float f)
	{
		return f.value;
	}

	public static explicit operator Float(float v)
	{
		return new Float(v);
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
