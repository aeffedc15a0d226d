/*
 * Starts the map flow. Start initialises the view and activates this control as a modal. The first
 * OnOpen plays the "open" cue and then loads MapScene. A repeat OnOpen only unlocks input and ends
 * the model event. Setting isShow to true before the cue runs is what separates the two paths.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using CoreSystem;
using DataSet;
using Conditions;

public class MapStartControl : ControlBase
{
	/*--------------------------------------------------------------------------------
	 定義
	//--------------------------------------------------------------------------------*/
	//マップベースの情報アイテム
	[SerializeField] private
	MapView			m_ViewBase;

	/*--------------------------------------------------------------------------------
	 プロパティ設定
	//--------------------------------------------------------------------------------*/
	public
	override void ResetControlComponents()
	{
		// Refreshes the components by delegating to SetControlComponents, which does nothing.
		SetControlComponents();
	}

	/*--------------------------------------------------------------------------------
	 再構築コールバック
	//--------------------------------------------------------------------------------*/
	public
	override void SetControlComponents()
	{
	}

	/*--------------------------------------------------------------------------------
	 初期化
	//--------------------------------------------------------------------------------*/
	void Start()
	{
		//ビュー初期化
		m_ViewBase.SetInitialize();

		//スクリーン起動
		CoreModalControl.Instance.activeModal(gameObject);
	}

	/*--------------------------------------------------------------------------------
	 キー入力更新
	//--------------------------------------------------------------------------------*/
	void Update()
	{
		
	}

	/*--------------------------------------------------------------------------------
	 開く
	//--------------------------------------------------------------------------------*/
	public override void OnOpen()
	{
		//初回
		if(isShow)
		{
			// Repeat opens skip the animation and the scene load.
			OnUnlockInput();
			EndModelEvent();
		}
		//演出終わり
		else
		{
			// Set first, so an OnOpen during the cue takes the repeat branch.
			isShow = true;
			m_ViewBase.ResetCue();
			m_ViewBase.AddCue("open");
			m_ViewBase.AddCue("wait");
			m_ViewBase.ExecCue(()=>{
				onOnOpenCallback();
				EndModelEvent();
			});
		}
	}

	public
	void onOnOpenCallback()
	{
		// Replaces the current scene with the map scene once the open animation ends.
		SceneManager.LoadScene("MapScene");
	}

	/*--------------------------------------------------------------------------------
	 スクリーン閉じる(演出付き)
	//--------------------------------------------------------------------------------*/
	public override void OnClose()
	{
		//消す
		isShow = false;
	}

	/*--------------------------------------------------------------------------------
	 キーアップデート
	//--------------------------------------------------------------------------------*/
	public override void OnKeyUpdate(){}
	public override void OnRightClick(){}
	public override void OnClick(){}
	/// <summary>
	/// Input and modal hooks are deliberately empty for this screen.
	/// </summary>
	public override void OnAddModal(){}
}
