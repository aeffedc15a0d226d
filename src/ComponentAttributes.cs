using System;

/// <summary>
/// 部品の取得先を示す属性。"this" は自分自身、"./A/B" はシーンのルートからのパス、それ以外は子のパス。
/// (string format, int count) は配列用で、format の {0} に 0..count-1 が入る。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class SetComponentAttribute : Attribute {
	public readonly string path;
	public readonly int count;

	public SetComponentAttribute(string path) {
		this.path = path;
		this.count = 0;
	}

	public SetComponentAttribute(string format, int count) {
		this.path = format;
		this.count = count;
	}
}

/// <summary>
/// 未設定の時だけ子の path から取得する部品を示す属性。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CheckComponentAttribute : Attribute {
	public readonly string path;

	public CheckComponentAttribute(string path) {
		this.path = path;
	}
}

/// <summary>
/// プレハブ(Resources)またはシーンのオブジェクトの参照を示す属性。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class CheckPrefabAttribute : Attribute {
	public readonly string name;

	public CheckPrefabAttribute(string name) {
		this.name = name;
	}
}
