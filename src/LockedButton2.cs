/*
 * Shows the current tab by making its button non-interactive, and tints the button's graphic gray
 * or white to show whether the tab set is locked.
 */
using UnityEngine;
using CoreSystem;

/// <summary>
/// タブ用のボタン。buttonEnabled が true のものが現在のタブで、押せなくなる。
/// SetColorLock はタブ全体のロックを色で示す。
/// </summary>
public class LockedButton2 : coreButtonExpander {
	[SerializeField]
	private Color m_LockColor = Color.gray;

	public bool buttonEnabled {
		set { ButtonTarget.interactable = !value; }
	}

	public void SetColorLock(bool b) {
		ButtonTarget.targetGraphic.color = b ? m_LockColor : Color.white;
	}
}
