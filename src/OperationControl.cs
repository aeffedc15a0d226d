/*
 * Controls the unit-orders modal. It registers with the modal manager, forwards the chosen
 * division to OperationHander and runs open and close cues on its view. Closing commits the
 * handler's choices to the division before the modal is restored.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DG.Tweening;
using DataSet;

public class OperationControl : ControlBaseT < OperationView > {
    [SerializeField][SetComponent("Panel/Panel")] OperationHander  _OperationHander;

	DivisionData _data;

	[SerializeField] AudioClip _soundCancel;

	void Start () {
		CoreModalControl.Instance.addModal(gameObject);
	}
	void Update(){
	}
	/// <summary> OperationControl OnOpen
	/// </summary>
	public override void OnOpen(){
		// When already open, this only unlocks input. Otherwise it redraws the handler first,
		// plays the open and wait cues, and unlocks input when they finish.
		if(isShow){
			OnUnlockInput();
			EndModelEvent();
		}else{
			_OperationHander.SetDraw();
			isShow = true;
			m_ViewBase.ResetCue();
			m_ViewBase.AddCue("open");
			m_ViewBase.AddCue("wait");
			m_ViewBase.ExecCue(()=>{
				OnUnlockInputFirst();
				EndModelEvent();
			});
		}
	}
	/// <summary> OperationControl OnClose
	/// </summary>
	public override void OnClose(){
		isShow = false;
		// Input is locked before the close cues start.
		OnlockInput();
		m_ViewBase.ResetCue();
		m_ViewBase.AddCue("close");
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(()=>{
			EndModelEvent();
		});
	}
	/// <summary> OnKeyUpdate
	/// </summary>
	public override void OnKeyUpdate(){}
	/// <summary> 右クリック（メインウィンドウから使われる）
	/// </summary>
	public override void OnRightClick(){
		OnCloseClick();
	}
	/// <summary> OnClick
	/// </summary>
	public override void OnClick(){}
	/// <summary> 画面上に他のモデルが追加される時に呼び出される
	/// </summary>
	public override void OnAddModal(){}
	/// <summary> 画面を閉じる際に呼びだす
	/// </summary>
	public void OnCloseClick(){
		// Writes the selector and skill choices into the division before the modal is restored.
		_OperationHander.SetupData();
		SoundManager5.Instance.PlaySystem(_soundCancel);
		CoreModalControl.Instance.restorModal(gameObject);
	}

	/// <summary> 表示用のデータ取得
	/// </summary>
	public void SetDraw(DivisionData dv){
		// The handler keeps this division and draws from it, so this should run before OnOpen.
		_data = dv;
		_OperationHander.SetInit(_data);
	}
}
