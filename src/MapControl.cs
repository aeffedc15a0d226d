/*
 * Drives the field-map screen. Start sets up the mission conditions and the view, applies battle
 * results to the map, and loads the mission's map scene additively. OnOpen and OnClose queue view
 * "cues" and run them, then call EndModelEvent or unlock input when the queue finishes. The static
 * menumode decides which open or close animation plays. selectData.selectID is the selected base
 * shared with the view. OnTarget moves the target mark and refreshes the info float for it. The
 * static mapBaseData passes the chosen base on to MapSelectorControl. The click handlers implement
 * a two-click rule for opening the base selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using CoreSystem;
using DataSet;
using Conditions;


/// <summary>
/// Each cue command is built as a string and run in order by the view; ExecCue's callback fires
/// when the queue finishes.
/// </summary>
public class MapControl : ControlBaseT<MapView>
{
	/*--------------------------------------------------------------------------------
	 定義
	//--------------------------------------------------------------------------------*/

	//マップベースのテスト用アイテム
	[SerializeField][SetComponent("MovePanel")] private
	MapMoveHandler	m_MapMoveHandler;

	//マップベースの情報アイテム
	[SerializeField][SetComponent("BaseInfoPrefab")] private
	MapBaseInfoHandler m_MapBaseInfoHandler;

	//ポインター
	[SerializeField][SetComponent("Pointers")] private
	coreSelectedEventExpander _Pointers;

	//マップ表示オブジェクト
	[SerializeField][SetComponent("RawImage")] private
	RawImage		_RawImage;

	[SerializeField] private
	AudioClip		_soundOpen;
	[SerializeField] private
	AudioClip		_soundSelect;

	/// <summary>
	/// Static: a snapshot of the map image taken in OnClose, so it outlives this screen.
	/// </summary>
	static public
	RenderTexture	backImage;

	[SerializeField] private
	string			m_LoadMap;


	//●シーン遷移前ステータス受付
	private
	MissionDataSet	missionData;
	/// <summary>
	/// Static: the base last targeted by OnTarget; it is also copied to MapSelectorControl.
	/// </summary>
	static public
	MapBaseDataSet	mapBaseData;

	/// <summary>
	/// Static: chooses the open and close animation. 0 means just moved to a base, 1 means
	/// returning from the menu, and 2 means after a battle or after a save load.
	/// </summary>
	static public
	int				menumode;


	//-追加
	private
	MissionConditions	_MissionConditions;

	/// <summary>
	/// Static flag checked on a repeat open; while it is true, input stays locked. The first-open
	/// branch resets it.
	/// </summary>
	static public
	bool			GoAttack		= false;


	/*--------------------------------------------------------------------------------
	 プロパティ
	//--------------------------------------------------------------------------------*/
	private
	FieldMapSaveSet	selectData
	{
		// Reads through to the live save data, so selectID changes here persist in userData.
		get{ return GameDatas.Instance.userData.fieldMap;}
	}

	//-追加
	static
	public
	int				startID = -1;
	/// <summary>
	/// Button index of the last click, used to detect a second click on the same base. It starts at
	/// 0.
	/// </summary>
	private
	int				_SelectClick = 0;

	/*--------------------------------------------------------------------------------
	 初期化
	//--------------------------------------------------------------------------------*/
	void Start()
	{
		//追加's
		_MissionConditions	= (new Conditions.MissionConditions(GameDatas.Instance));

		//テスト用データローダー
		TestMapLOader	tester = FindObjectOfType<TestMapLOader>();
		// The test loader's data is applied only when one exists in the scene.
		if(tester != null)
		{
			tester.SetData();
		}

		// マップウィンドウオープン無指定は新規ゲーム時
		MapSelectorControl.battleMode = false;

		//インフォメーションダイアログOFF
		InformationCutinControl.isDialog = false;

		//ビュー初期化
		m_ViewBase.SetInitialize(this);

		//マップベース情報を黙らせる
		m_MapBaseInfoHandler.gameObject.SetActive(false);

		//セーブ後のロード時
		if(GameDatas.isLoaded)
		{
			// After a save load, the first open plays the post-battle "openbattle" sequence.
			menumode = 2;
		}

		missionData = GameDatas.Instance.userData.gameData.missionData;

		//戦闘の結果を地図に反映
		selectData.SetBattleResult();

		// The map scene is added on top of this one rather than replacing it.
		SceneManager.LoadScene(missionData.mapdata,LoadSceneMode.Additive);		//フィールド移動
	}

	void OnEnable()
	{
	}

	/*--------------------------------------------------------------------------------
	 閉じる
	//--------------------------------------------------------------------------------*/
	public
	void onMenuDone(coreButtonEventData b)
	{
		// Clears any pending cues so the close sequence runs alone; when it finishes, the home
		// scene loads.
		m_ViewBase.ResetCue();
		m_ViewBase.AddCue("closeloop");
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(onMenuDoneCallback);
	}

	public
	void onMenuDoneCallback()
	{
		//ホーム画面へ戻る
		SceneManager.LoadScene("MainScene");
	}

	/*--------------------------------------------------------------------------------
	 キー入力更新
	//--------------------------------------------------------------------------------*/
	void Update()
	{

	}

	/*--------------------------------------------------------------------------------
	 スクリーン開く(演出付き)
	//--------------------------------------------------------------------------------*/
	public override void OnOpen()
	{
		//音楽再生
		_MissionConditions.OnStartMissionBgm(_userData.gameData.mission);

		//初回
		if(isShow)
		{
			//地図を更新
			_userData.forceData.domestic.UpdateDatas(_userData.fieldMap);

			//テキスト更新
			OnDrawMemText();

			// Re-targets the stored selection so the mark and the info float match the refreshed
			// map.
			OnTarget(selectData.selectID);
			_Pointers.SetSelect(m_ViewBase.GetButtonPointer(selectData.selectID));

			// 入力タイミングは、会話終了後に訂正
			if(!GoAttack)
			{
				// When GoAttack is set, input stays locked here and is unlocked later.
				OnUnlockInput();
			}
			EndModelEvent();

			// Set directly because there is no animation to wait for.
			InformationCutinControl.isDialog = true;
		}
		//演出終わり
		else
		{
			//地図を更新
			_userData.forceData.domestic.UpdateDatas(_userData.fieldMap);

			//テキスト更新
			OnDrawMemText();

			Debug.Log("ShowMotion");

			// The first-open path clears GoAttack.
			GoAttack = false;

			//ターゲットへ移動な
			OnTarget(selectData.selectID);

			// Set before the cues run, so any later OnOpen takes the refresh branch.
			isShow = true;

			m_ViewBase.ResetCue();
			switch(menumode)
			{
			//基地に移った直後
			case 0:
				CoreSystem.SoundManager5.Instance.PlaySystem(_soundOpen);
				// Passes startID to the open cue, then resets it to -1 so it applies to a single
				// open only.
				m_ViewBase.AddCue("open " + startID);
				startID = -1;
				break;

			//メニューに戻る時
			case 1:
				m_ViewBase.AddCue("openmenu");
				break;

			//戦闘後の隊情報画面から戻る時
			case 2:
				CoreSystem.SoundManager5.Instance.PlaySystem(_soundOpen);
				m_ViewBase.AddCue("openbattle");
				break;
			}
			// Reset so the next open defaults to case 0 unless something sets menumode again.
			menumode = 0;

			m_ViewBase.AddCue("wait");
			m_ViewBase.ExecCue(()=>{
				_Pointers.SetSelect(m_ViewBase.GetButtonPointer(selectData.selectID));
				// Runs after the open animation, which is why the pointer selection and input
				// unlock sit in the callback.
				OnUnlockInputFirst();
				EndModelEvent();

				//インフォメーションダイアログON
				if(!_systemData.defaultScreenSet.IsScreenFlag(gameObject.name))
				{
					// On the first visit to this screen, the screen name is recorded and the help
					// button is clicked automatically; later visits only re-enable info dialogs.
					_systemData.defaultScreenSet.AddScreenFlag(gameObject.name);
					CoreModalControl.ExecuteEventClick("FieldMap/MenuPanelPrefab/uiInfo_bt_que");
				}
				else
				{
					InformationCutinControl.isDialog = true;
				}

			});
		}
	}

	/*--------------------------------------------------------------------------------
	 フォーカス指定クリック
	//--------------------------------------------------------------------------------*/
	public
	void OnSetSelectClick(coreButtonEventData e)
	{
		//二度クリックで選択画面に移動
		if(_SelectClick == e.buttonIndex)
		{
			// The second click on the same index opens the selector. Because _SelectClick starts
			// at 0, a first click on button 0 already counts.
			CoreSystem.SoundManager5.Instance.PlaySystem(_soundSelect);

			//フォーカス
			OnFocus(selectData.selectID);

			//マップベースに飛ぶ
			CoreModalControl.Instance.activeModal("MapSelector");
		}
		else
		{
			// The first click on a new index only records it.
			_SelectClick = e.buttonIndex;
		}
	}
	public
	void OnSetSelect(coreButtonEventData e)
	{
		//二度クリックで選択画面に移動
		if(selectData.selectID == e.buttonIndex)
		{
			//フォーカス
			OnFocus(selectData.selectID);

			//マップベースに飛ぶ
			CoreModalControl.Instance.activeModal("MapSelector");
		}
	}

	/*--------------------------------------------------------------------------------
	 ステータステキスト
	//--------------------------------------------------------------------------------*/
	public
	void OnDrawMemText()
	{
		// Bases where the player can counter-attack.
		List<MapBaseDataSet>	counterAttacked		= _userData.fieldMap.GetPlayerToEnemyBaseAttackMap();		//カウンターできる
		// Enemy divisions able to attack bases.
		List<DivisionData>		attackAble			= _userData.fieldMap.GetEnamyToBaseDivisionAtack(_userData.Divisions.enemy);//攻撃できる隊がいる
		// Player divisions with a leader and in standby.
		List<DivisionData>		attackStandby		= _userData.Divisions.player.FindAll(a => a.leader != -1 && a.GetStandby(0));	//出撃可能な隊

		//拠点攻撃限界数
		string output = string.Format(TextResource.Get("scene_mapselector","help01"),_userData.gameData.missions);

		//出撃可能な基地
		output += counterAttacked.Count > 0 ? string.Format(TextResource.Get("scene_mapselector","help02"),counterAttacked.Count) : TextResource.Get("scene_mapselector","help03");

		//攻撃できる隊がいる
		if(attackStandby.Count > 0)
		{
			// Added only when the count is non-zero; each part formats a count into a localized
			// template.
			output += string.Format(TextResource.Get("scene_mapselector","help04"),attackStandby.Count);	//待機隊が<color=#00ff34>${0}</color>あります。
		}

		//基地襲撃発生
		if(attackAble.Count > 0)
		{
			output += string.Format(TextResource.Get("scene_mapselector","help05"),attackAble.Count);	//基地を襲撃している敵部隊が<color=#ff0000>${0}</color>隊います。
		}

		//ステータスメモに反映
		StatusHandler.memoText = output;
	}

	/*--------------------------------------------------------------------------------
	 フォーカス指定クリック
	//--------------------------------------------------------------------------------*/
	public
	void OnFocusClick(coreButtonEventData e)
	{
		// Records the index so a following OnSetSelectClick on the same button opens the selector.
		_SelectClick = e.buttonIndex;
	}

	/*--------------------------------------------------------------------------------
	 フォーカス指定
	//--------------------------------------------------------------------------------*/
	public
	void OnFocus(coreButtonEventData e)
	{
		// Both records the click and moves the shared selection, then retargets.
		int index = e.buttonIndex;
		_SelectClick = e.buttonIndex;

		//ポインターを乗っ取る
		selectData.selectID = index;
		OnTarget(selectData.selectID);
	}

	public
	void OnTarget(int n)
	{
		// -1 means nothing selected, so there is nothing to do.
		if(n == -1) return;

		Transform pointer = m_ViewBase.mainMapBase.GetPointer(n);

		if(pointer != null)
		{
			//領地をさす注視点
			m_ViewBase.SetTargetMark(pointer.position);

			//対象情報の表示(後で変更)
			MapBaseHandler mapBase = pointer.GetComponent<MapBaseHandler>();

			//記録
			mapBaseData = mapBase.data;
			// Copied into MapSelectorControl so the selector opens on this base.
			MapSelectorControl.mapBaseData = mapBaseData;

			//フロート表示更新
			m_MapBaseInfoHandler.SetData(mapBaseData);
			// The info float is hidden in Start and first shown on a successful target.
			m_MapBaseInfoHandler.gameObject.SetActive(true);
		}
	}

	//指定場所がカメラ注視点
	public
	void OnFocus(int n)
	{
		///結果出力用コール
		Transform	pointer = m_ViewBase.mainMapBase.GetPointer(n);
		// Passes x, z, y in that order, so the focus command receives the ground coordinates first
		// and the height last.
		OnFocus(new Vector3(pointer.position.x,pointer.position.z,pointer.position.y));
	}

	//指定場所がカメラ注視点
	public
	void OnFocus(Vector3 xyz)
	{
		//入力を動作不能
		OnlockInput();
		// For example, (10, 20, 5) becomes "focus 10 20 5 40"; input is unlocked when the cue
		// ends.
		string	command	= string.Format("focus {0} {1} {2} 40",xyz.x,xyz.y,xyz.z);

		m_ViewBase.ResetCue();
		m_ViewBase.AddCue(command);
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(OnUnlockInput);
	}

	//カメラズーム調整
	//xz座標はカーソルのwindow座標
	public
	void SetFocus(Vector3 xyz)
	{
		//入力を動作不能
		OnlockInput();

		string	command;
		// Zooms out when GetCameraY reports true; otherwise zooms in at the cursor's x and y.
		if(m_ViewBase.GetCameraY())
		{
			command	= "zoomout";
		}
		else
		{
			command	= string.Format("zoomin {0} {1}",xyz.x,xyz.y);
		}

		//演算
		m_ViewBase.ResetCue();
		m_ViewBase.AddCue(command);
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(OnUnlockInput);
	}

	//カメラ位置指定
	public
	void SetViewPosiotion(Vector3 xyz)
	{
		m_ViewBase.SetViewPosiotion(xyz);
	}

	/*--------------------------------------------------------------------------------
	 スクリーン閉じる(演出付き)
	//--------------------------------------------------------------------------------*/
	public override void OnClose()
	{
		//バックイメージ確保
		backImage = new RenderTexture(1280,720,0,RenderTextureFormat.ARGB32);
		// Copies the current map image so it can be shown after this screen closes.
		Graphics.Blit(_RawImage.texture,backImage);

		//消す
		isShow = false;

		m_ViewBase.ResetCue();
		switch(menumode)
		{
		//マップを選択した後
		case 0:
		// Menu modes 0 and 1 share the plain close animation; mode 2 uses the battle close.
		case 1:	//メニュー経由どちらも
			m_ViewBase.AddCue("close");
			break;

		//戦闘に向かう時
		case 2:
			m_ViewBase.AddCue("closebattle");
			break;
		}
		m_ViewBase.AddCue("wait");
		m_ViewBase.ExecCue(()=>{
			EndModelEvent();
		});

	}

	/*--------------------------------------------------------------------------------
	 キーアップデート
	//--------------------------------------------------------------------------------*/
	public override void OnKeyUpdate()
	{

		//メニュー操作
		if(UnityEngine.Input.GetButtonDown("HelpMode"))				//ヘルプ
		{
			// Each branch simulates a click on a named menu button; the else-if chain allows at
			// most one per frame.
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_que");
		}
		else
		if(UnityEngine.Input.GetButtonDown("SaveMode"))				//セーブ
		{
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_save");
		}
		else
		if(UnityEngine.Input.GetButtonDown("LoadMode"))				//ロード
		{
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_load");
		}
		else
		if(UnityEngine.Input.GetButtonDown("QuickSaveMode"))		//クイックセーブ
		{
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_saveQ");
		}
		else
		if(UnityEngine.Input.GetButtonDown("QuickLoadMode"))		//オートセーブ
		{
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_loadQ");
		}
		else
		if(UnityEngine.Input.GetButtonDown("ConfigMode"))			//オプション
		{
			CoreModalControl.ExecuteEventClick("MenuPanelPrefab/uiInfo_bt_opt");
		}
		else
		if(UnityEngine.Input.GetButtonDown("HomeMode"))				//ログ
		{
			CoreModalControl.ExecuteEventClick("ButtomStatusPrefab/LogButton");
		}
		else
		if(UnityEngine.Input.GetButtonDown("Task"))					//メニュー
		{
			//ビューを強制的に立ち上げる
			GameObject	tm = GameObject.Find("MenuPanelPrefab");
			// Only opens the menu when the menu panel exists in the scene.
			if(tm != null)
			{
				tm.GetComponent<MenuHandler>().CallMainMenu();
			}
		}
		else
		{
			//ホイールズーム
			m_MapMoveHandler.OnWheelScroll();

			//スクロール
			m_MapMoveHandler.OnKeyUpdate();
		}

		//カメラ値を記録
		m_ViewBase.StorViewPosision();
	}

	public override void OnRightClick(){}
	public override void OnClick(){}
	public override void OnAddModal()
	{
		// Registers this screen with the modal controller.
		CoreModalControl.Instance.activeModal(gameObject);
	}

	/*--------------------------------------------------------------------------------
	 情報一覧開く
	//--------------------------------------------------------------------------------*/
	public
	void OnViewInfo(coreButtonEventData e)
	{
		// Opens the information sub-screen.
		CoreModalControl.Instance.activeModal("InfoSub");
	}

	public
	void testmove()
	{
		// Queues a fixed cut-in message with fixed parameters.
		InformationCutinControl.QueueInfo("何とかに信仰されました,1,bf0021,","何とかに信仰されました","cut3");
	}
}
