/*
 * Base class for modal screens that CoreModalControl drives. It declares the open, close and
 * per-frame key hooks that the controller calls, and wraps the controller's lock, select and queue
 * calls. Each step should end with EndModelEvent so the modal queue moves on. DialogFunction
 * routes either an error or a yes/no question through the shared Dialog modal before it runs an
 * action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CoreModalControl が登録・オープン・クローズするモーダル画面の基底クラス。
/// 各処理の最後に EndModelEvent を呼んで CoreModalControl のキューを進める。
/// </summary>
public abstract class ControlBase : ComponentsBase {
	// オープン時にフォーカスをバックアップから戻すか
	public bool focusActive = true;
	// 操作ロック解除時に最初に選択するオブジェクト
	public GameObject firstSelected;

	// ダイアログ
	public DialogControl dialogcontrol {
		get {
			// The dialog is looked up by name on every access, and the property gives null when no
			// modal named Dialog is registered.
			GameObject g = CoreModalControl.Instance.GetModal("Dialog");
			return (g != null) ? g.GetComponent<DialogControl>() : null;
		}
	}

	//-------------------------------
	// CoreModalControl から呼ばれる

	// 登録時
	public virtual void OnAddModal() {
	}
	public abstract void OnOpen();
	public abstract void OnClose();
	// 毎フレームのキー入力
	public abstract void OnKeyUpdate();
	public virtual void OnClick() {
	}
	public virtual void OnRightClick() {
	}

	// 最初の選択対象が未設定なら、階層下の最初のSelectableにする
	public void findSelectable() {
		if (firstSelected == null) {
			Selectable s = GetComponentInChildren<Selectable>();
			if (s != null) firstSelected = s.gameObject;
		}
	}

	// 階層下のICallUpdareDrawを再描画する
	public void CallUpdateDrawEvent() {
		foreach (ICallUpdareDraw d in GetComponentsInChildren<ICallUpdareDraw>()) {
			d.OnCallUpdareDraw();
		}
	}

	//-------------------------------

	// モーダル処理の終了(キューを進める)
	public void EndModelEvent() {
		CoreModalControl.Instance.SetStandby();
	}

	// 操作ロック
	public void OnlockInput() {
		// The flags are inverted: locking passes false to setLock, and unlocking passes true.
		CoreModalControl.Instance.setLock(false);
	}

	// 操作ロック解除
	public void OnUnlockInput() {
		CoreModalControl.Instance.setLock(true);
	}

	// 操作ロック解除して最初の対象を選択
	public void OnUnlockInputFirst() {
		CoreModalControl.Instance.setLock(true, firstSelected);
	}

	public void OnUnlockInputFirst(GameObject focus) {
		CoreModalControl.Instance.setLock(true, focus);
	}

	// ロックはそのままで最初の対象を選択
	public void OnSetInputFirst() {
		CoreModalControl.Instance.SetSelect(firstSelected);
	}

	//-------------------------------
	// ダイアログ: err があればそれを表示、無ければ msg で確認し、yes なら exec(data)
	// msg が無い(または ask が false)なら聞かずに exec(data) し、caller を開き直す

	public void DialogFunction(string err, object data, Action<object> exec, string msg = "", bool ask = true, ControlBase caller = null) {
		// A non-empty error shows only a check dialog and returns, so exec does not run on that
		// path.
		if (!string.IsNullOrEmpty(err)) {
			dialogcontrol.QueueDialog(err, null, DialogControl.Mode.Check);
			return;
		}
		// exec receives the captured data only when the callback gets true. The switch argument is
		// true only when ask is set and msg is non-empty.
		dialogcontrol.QueueDialogSwitch(msg, (b) => {
			if (b) exec(data);
		}, DialogControl.Mode.YesNo, ask && !string.IsNullOrEmpty(msg), caller);
	}

	/// <summary>
	/// This shorthand has an empty message, so the switch argument passed on is always false.
	/// </summary>
	public void DialogFunction(string err, object data, Action<object> exec, ControlBase caller) {
		DialogFunction(err, data, exec, string.Empty, true, caller);
	}
}
