using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ObjectRectActive(Expander) の持ち主: n 番目の配置位置、描画、ナビゲーション設定を行う。
/// </summary>
public interface IObjectRectActive {
	Vector2 GetMatrixVector(RectTransform prefab, int n);
	void SetDrawData(GameObject g, int n);
	void SetNavigation(List<GameObject> list);
}
