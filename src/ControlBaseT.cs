/*
 * Adds an inspector-assigned view of type T to the modal screen base.
 */
using UnityEngine;

/// <summary>
/// ビュー(T)を持つモーダル画面の基底クラス。
/// </summary>
public abstract class ControlBaseT<T> : ControlBase where T : ViewBase {
	[SerializeField]
	protected T m_ViewBase = null;
}
