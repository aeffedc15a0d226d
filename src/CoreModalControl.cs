/*
 * Runs the UI modal system for canvases. At startup it creates the dialog and help screens,
 * gathers every ControlBase object into a control list with its GraphicRaycaster disabled, loads
 * extra scenes additively and queues a start modal. Open, close and switch requests do not run at
 * once: each becomes a coroutine on a queue, and LateUpdate starts one only while the state is
 * Standby. Each step sets the state to Open or Close, so the next step waits until SetStandby is
 * called. One stack holds the open modals, and a second stack of the same depth holds the object
 * to select again when each modal closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CoreSystem;

/// <summary>
/// Canvasで使用可能なインターフェース
/// </summary>
[AddComponentMenu("Core/CoreModalControl")]
public class CoreModalControl : MonoBehaviour {
	/// <summary>
	/// Only Start, Setting, Standby, Open and Close are assigned in this class; ModalUpdater and
	/// IsStandby test for Standby.
	/// </summary>
	public enum State {
		Start,
		Setting,
		Standby,
		modeling,
		Open,
		Close,
		OpenClose,
	}
	State m_State;
	
	//--------------------------------------------------
	// UnityInspector
	[SerializeField]
	EventSystem		m_EventSystemTarget = default;
	/// <summary>
	/// The modal whose ControlBase receives the click, right-click and key callbacks from Update;
	/// it is set when a queued open, reopen or close step runs, and cleared by resetModal.
	/// </summary>
	public GameObject avtiveGameObject;
	public string startGameObject;					// オープンに設定するFindオブジェクト名
	// 起動時に設定するObjectのFindオブジェクト名
	public string[] addSceneList;
	
	/// <summary>
	/// Every object that may be opened as a modal. activeModal and switchModal ignore objects
	/// outside it, and restorModal ignores them unless it is passed null.
	/// </summary>
	HashSet<GameObject>		m_controlList = new HashSet<GameObject>();
	/// <summary>
	/// Open modals, with the active one on top; an object is pushed when its queued open step runs,
	/// but restorModal and switchModal pop it as soon as they are called.
	/// </summary>
	Stack<GameObject>		m_modalStack = new Stack<GameObject>();
	/// <summary>
	/// For each open modal, the object to select when that modal closes and the one beneath is
	/// reopened: the robj given to activeModal, or else the backup selection at open time.
	/// </summary>
	Stack<GameObject>		m_modalButton = new Stack<GameObject>();
	
	/// <summary>
	/// インスペクターに過ってDestroyする子もDestroyできず登録
	/// </summary>
	[NonSerialized]
	public	List<GameObject>	destroyPrefab = new List<GameObject>();

	// キュー用オブジェクト
	public	class CueModals {
		/// <summary>
		/// Set to a new GUID when none is given; close steps use the fixed id "restorModal", which
		/// the duplicate check in activeModal skips.
		/// </summary>
		public	string				id;
		/// <summary>
		/// The modal the step acts on; it is null for a step that only runs an Action.
		/// </summary>
		public	GameObject			obj = default;
		public	IEnumerator			action;
    public CueModals(GameObject o,IEnumerator a, string i) {
			obj = o;
			action = a;
			if(String.IsNullOrEmpty(i)) {
				id = System.Guid.NewGuid().ToString();
			} else {
				id = i;
			}
		}
	}
	/// <summary>
	/// Pending open, close and reopen steps in request order; ModalUpdater starts them one at a
	/// time.
	/// </summary>
	private Queue<CueModals> m_modalCue = new Queue<CueModals> ();
	
	// オープン時のGraphicRacycaster有効用
	UnityEngine.UI.GraphicRaycaster m_graphicRaycaster;
	
	// インスタンス用
	private static CoreModalControl m_instance;
	
	// 入力管理
	public 	bool startLockInput = true;		// 起動時に操作ロック解除
	/// <summary>
	/// Only stored and returned by setMasterLock and getMasterLock.
	/// </summary>
	bool 	_masterLockInput = default;
	/// <summary>
	/// True means input is accepted: setLock copies it to the active GraphicRaycaster and to
	/// EventSystem navigation, and Update handles input only while it is true.
	/// </summary>
	bool	m_LockInput;
	/// <summary>
	/// One-shot flag: while it is set, the next setLock(true) call is dropped and clears it;
	/// setLock(false) goes through and leaves it set.
	/// </summary>
	private bool _UnLockInputCancel;			// セレクト初期化キャンセル
	
	/// <summary>
	/// A pending selection; SetFocusActive moves it into the core backup selection and sets
	/// focusActiveSelect, so the next frame selects it.
	/// </summary>
	public static GameObject StackSelectTarget;
	static bool focusActiveSelect;	// 初期化の時、強制的にFocus初期化を行う
	public static void SetfocusActiveSelect() { focusActiveSelect = true; }
	public static void SetfocusActiveSelect(string g) {
		GameObject o = GameObject.Find(g);
		if(o != null) SetfocusActiveSelect(o);
	}
	public static void SetfocusActiveSelect(GameObject g) { StackSelectTarget = g; }
public bool focusActive = true;			// バックアップ用SELECT_TARGETに設定しない事があるのか
												// Debug用　アクティブ状態によってフォーカスか設定できなくなる場合がある
	
	public static GameObject prevSelectTarget { get; set; }
	
	public static int touchCount = 0;		// 呪いのコード
	public static int touchCountStack = 1;	// 呪いのコード
	public CoreModalControl.State ModalState { get { return m_State; } }
	
	public UnityEngine.EventSystems.EventSystem EventSystemTarget { 
		get { return m_EventSystemTarget; }
	}
	
	// 物理状態の要素群
	public GameObject[] controlList { get { return m_controlList.ToArray() ; } }
	/// <summary>
	/// Snapshots made with ToArray, so changing an array does not change the collection; the stack
	/// arrays list the top item first.
	/// </summary>
	public GameObject[] modalStack { get { return m_modalStack.ToArray() ; } }
	public GameObject[] modalButton { get { return m_modalButton.ToArray() ; } }
	public CueModals[] modalCue { get { return m_modalCue.ToArray() ; } }

	//--------------------------------------------------
	// 処理部分
	public static CoreModalControl Instance { get { return m_instance; } }
	
	// 操作ロック状態
	public bool isLockInput { get { return m_LockInput; } }

	// コアシステムでのオブジェクトから取得
	public GameObject backupSelectTarget {
		// The static backup selection kept by coreExpanderEventBase, which SetFocusActive restores
		// and overwrites.
		get { return CoreSystem.coreExpanderEventBase.backupSelectTarget; }
	}

	/// <summary>
	/// Compares the EventSystem's current selection with each Selectable's GameObject; an empty
	/// array gives false.
	/// </summary>
	public static bool IsCheckSelect(Selectable[] b) {
		GameObject g = EventSystem.current.currentSelectedGameObject;
		foreach(Selectable s in b) {
			if (g == s.gameObject) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True on every frame a touch is on the screen, not only the first one, so Update calls
	/// callClick on each of those frames.
	/// </summary>
	public static bool IsTouch {
		get {
			return (Input.touchCount > 0);
		}
	}

	public static void SetTouch() {
	}

	[SerializeField]
	Vector2 m_ScreenSize = new Vector2(1280,720);
	/// <summary>
	/// Sets every active CanvasScaler to scale with the screen size against m_ScreenSize (1280x720
	/// unless changed in the Inspector), with Expand matching.
	/// </summary>
	void SetCanvasScaler() {
		CanvasScaler[] canvas = GameObject.FindObjectsOfType<CanvasScaler>();
		foreach(CanvasScaler scaler in canvas) {
				scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
				scaler.referenceResolution = m_ScreenSize;
				scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
		}
	}
	
	/// <summary>
	/// Sets the singleton and the starting input flag, then creates the Dialog and HelpScene
	/// objects from Resources before it searches for ControlBase objects.
	/// </summary>
	void Awake() {
		m_State = State.Start;
		Debug.Log("--------------------->State.Start");
		TextResource.Initialize("jp");
		
		m_instance = this;
		GameDatas.GetInstance();// データベースの初期化

		m_graphicRaycaster = null;
		m_LockInput = startLockInput;	// ロックの解除
		m_modalStack.Clear();

		// ダイアログを登録する
		GameObject prefab;
		prefab = (GameObject)Resources.Load("DefaultDialogPrefab");
		GameObject dialog = GameObject.Instantiate (prefab) as GameObject;
		dialog.name = "Dialog";

		// HelpScreenを登録する
		prefab = (GameObject)Resources.Load("DefaultHelpPrefab");
		GameObject helpscreen = GameObject.Instantiate (prefab) as GameObject;
		helpscreen.name = "HelpScene";

		// 子供を洗い出しのモーダルへ登録する、最初は非アクティブへ
		ControlBase[] list = FindObjectsOfType<ControlBase>();
		m_controlList.Clear();
		// findSelectable runs on each control before it is registered. Each must carry a
		// GraphicRaycaster, which is turned off so no modal takes pointer input until it is
		// opened.
		foreach(ControlBase c in list) {
			c.findSelectable();
			m_controlList.Add(c.gameObject);
			UnityEngine.UI.GraphicRaycaster graphicRaycaster = c.GetComponent<UnityEngine.UI.GraphicRaycaster>();
			graphicRaycaster.enabled = false;
		}
	
		//アプリがDebugBuildの時だけDebugBuild用のシーンを読み込む
		if (UnityEngine.Debug.isDebugBuild) {
			GameObject prefabForDebug;
			prefabForDebug = (GameObject)Resources.Load("DebugCanvasScenePrefab");
			var debugCanvasScene = GameObject.Instantiate(prefabForDebug) as GameObject;
		}

		// Keyboard and gamepad navigation stay off until setLock(true) turns them on.
		EventSystemTarget.sendNavigationEvents = false;
	}

	/// <summary>
	/// Compares names with the scenes already loaded, so a scene in addSceneList that is already
	/// open is not loaded again.
	/// </summary>
	private bool ContainsScene(string sceneName) {
		for (int i = 0; i < UnityEngine.SceneManagement.SceneManager.sceneCount; i++) {
			if (UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name == sceneName)
				return true;
		}
		return false;
	}

	void Start() {
		StartCoroutine( LoadSceneTimeOut(5.0f) );
	}
	
	float m_sceneLoadWait = 0;
	
	/// <summary>
	/// Loads each scene in addSceneList and waits up to `to` seconds for it. The countdown drops by
	/// Time.deltaTime each frame, and addModal sets it to zero when the scene registers a modal.
	/// With to = 5 at 60 frames per second, a scene that registers nothing holds the loop for about
	/// 300 frames.
	/// </summary>
	IEnumerator LoadSceneTimeOut(float to) {
		m_State = State.Setting;
		Debug.Log("--------------------->State.Setting");
		
		// Sceneの追加
		foreach(string s in addSceneList) {
			m_sceneLoadWait = to;
			if(!ContainsScene(s)) {
				UnityEngine.SceneManagement.SceneManager.LoadScene(s,UnityEngine.SceneManagement.LoadSceneMode.Additive);
			} else {
				m_sceneLoadWait = 0;
			}
			Debug.Log("LoadSceneTimeOut.load= "+s);
			// At least one frame passes for each scene, even one that was already loaded.
			yield return null;
			while(m_sceneLoadWait > 0.0f) {
				m_sceneLoadWait -= Time.deltaTime;
				yield return null;
			}
			Debug.Log("LoadSceneTimeOut.load.end");
		}

		// After all scenes are in, every registered control gets OnAddModal before the start modal
		// is queued.
		foreach(GameObject o in m_controlList) {
			Debug.Log("OnAddModal= "+o);
			o.GetComponent<ControlBase>().OnAddModal();
		}
		if(!string.IsNullOrEmpty(startGameObject))
		{
			Debug.Log("activeModal= "+startGameObject);
			// This only queues the open; it runs after the state below becomes Standby.
			activeModal(startGameObject);
		}
		m_State = State.Standby;
		Debug.Log("--------------------->State.Stanby");
	}
	
	//------------------------------------------------
	
	// menu loadする
	public void ModalUpdater() {
		// Starts at most one queued step per LateUpdate, and only in Standby. Because each step
		// changes the state, the rest wait for SetStandby.
		if(m_modalCue.Count > 0 && m_State == State.Standby) {
			StartCoroutine(m_modalCue.Dequeue().action);
		}
	}
	
	//----------------------------------------------
	
	// 特定インターフェースをはらわれるゲームオブジェクトの配列を返す（非アクティブは無視)
	public T[]FindObjectOfInterfaces<T>() where T:class {
		// FindObjectsOfType skips inactive objects; each component that implements T is returned
		// once, in the order found.
		List<T> list = new List<T>();
		foreach(var c in GameObject.FindObjectsOfType<UnityEngine.Component>()) {
			if(c as T != null) {
				list.Add(c as T);
			}
		}
		T[] tlist = new T[list.Count];
		int count = 0;
		foreach(T t in list) {
			tlist[count] = t;
			count ++;
		}
		return tlist;
	}

	// マウス左クリック情報の送信
	public static UnityEngine.EventSystems.PointerEventData GetPointerEventData() {
		return GetPointerEventData(-1);
	}
	public static UnityEngine.EventSystems.PointerEventData GetPointerEventData(int n) {
		UnityEngine.EventSystems.PointerEventData ret = new UnityEngine.EventSystems.PointerEventData(EventSystem.current);
		// 0, 1 and 2 map to the left, right and middle buttons; any other value, such as the -1
		// used above, keeps the button the new PointerEventData starts with.
		switch(n) {
		case 0:
			ret.button = PointerEventData.InputButton.Left;
			break;
		case 1:
			ret.button = PointerEventData.InputButton.Right;
			break;
		case 2:
			ret.button = PointerEventData.InputButton.Middle;
			break;
		}
		return ret;
	}
	
	public static UnityEngine.EventSystems.PointerEventData GetPointerEventDataLeft() {
		return new UnityEngine.EventSystems.PointerEventData(EventSystem.current)
          { button =  PointerEventData.InputButton.Left };
	}

	// 決定用のイベントだけは分けて実行する
	public void ExecuteClick(GameObject o) { ExecuteEventClick(o); }
	public void ExecuteEnter(GameObject o) { ExecuteEventEnter(o); }
	public void EventSubmit(GameObject o) { ExecuteEventSubmit(o); }
	
	public static bool ExecuteEventClick(string s) { return ExecuteEventClick(GameObject.Find (s),0); }
	public static bool ExecuteEventClick(string s,int n) { return ExecuteEventClick(GameObject.Find (s),n); }
	public static bool ExecuteEventClick(GameObject s) { return ExecuteEventClick(s,0); }

	/// <summary>
	/// Returns false for a null object; otherwise it returns the result of ExecuteEvents.Execute
	/// for the click handler.
	/// </summary>
	public static bool ExecuteEventClick(GameObject g, int n) {
		bool b = false;
		if(g != null) {
			b = ExecuteEvents.Execute(g,GetPointerEventData(n),ExecuteEvents.pointerClickHandler);
		}
		return b;
	}

	public static bool ExecuteEventEnter(GameObject g) {
		bool b = false;
		if(g != null) {
			b = ExecuteEvents.Execute(g,GetPointerEventData(0),ExecuteEvents.pointerEnterHandler);
		}
		return b;
	}
	
	public static bool ExecuteEventSubmit(GameObject g) {
		bool b = false;
		if(g != null) {
			// Submit handlers receive null event data.
			b = ExecuteEvents.Execute(g,null,ExecuteEvents.submitHandler);
		}
		return b;
	}

	// のモーダル上での選択項目を変える
	public void SetSelectFind(string s) {
		GameObject g = GameObject.Find(s);
		if(g) {
			SetSelect(g);
		}
	}
	// のモーダル上での選択項目を解除する
	public void ClearSelect() {
		// SetSelect ignores null, so the selection is cleared through this method.
		m_EventSystemTarget.SetSelectedGameObject(null,null);
	}
	// のモーダル上での選択項目を変える
	public void SetSelect(GameObject obj) {
		if(obj) {
			m_EventSystemTarget.SetSelectedGameObject(obj);
		}
	}
	// のモーダル上での選択項目を変える
	public GameObject GetSelect() {
		return m_EventSystemTarget.currentSelectedGameObject;
	}

	// のモーダル上での選択項目を検証する
	public bool GetSelect(GameObject g) {
		return (m_EventSystemTarget.currentSelectedGameObject == g);
	}

	public GameObject SelectedGameObject {
			get {
				return m_EventSystemTarget.currentSelectedGameObject;
			}
	}
	
	/// <summary>
	/// Runs every frame from Update. If the flag is on and nothing active is selected, or a
	/// reselect is forced, it selects the backup target. A pending StackSelectTarget then becomes
	/// the backup and forces a reselect. For example, after SetfocusActiveSelect(g) in frame N, g
	/// becomes the backup in frame N and is selected in frame N+1.
	/// </summary>
	public void SetFocusActive(bool b) {
		focusActive = b;
		if(focusActive) {
			if(!SelectedGameObject || 
				!SelectedGameObject.activeSelf ||
				focusActiveSelect) {
				if(CoreSystem.coreExpanderEventBase.backupSelectTarget) {
					focusActiveSelect = false;
					SetSelect(CoreSystem.coreExpanderEventBase.backupSelectTarget);
				}
			} 
		} 
		if(StackSelectTarget != null) {
			focusActiveSelect = true;
			CoreSystem.coreExpanderEventBase.backupSelectTarget = StackSelectTarget;
			StackSelectTarget = null;
		}
	}
	
	public void TestFocusActive() {
	}
	
	public void ResetFocus() {
		SetSelect(null);
	}

	/// <summary>
	/// Lets the quit through only after DialogControl.Quiting is set, saving system data first;
	/// otherwise it opens the quit dialog on the registered Dialog modal and cancels this quit.
	/// </summary>
	void OnApplicationQuit() {
		// ダイアログ起動
		if(DialogControl.Quiting == true) {
			// ダイアログを消して終了させる
			GameDatas.Instance.saveSystemDatas();
			Application.Quit();
		} else {
			GameObject g = GetModal ("Dialog");
			if(g != null) {
				// ダイアログを起動する
				DialogControl script = g.GetComponent<DialogControl>();
				script.quitDialog();
			}
			Application.CancelQuit();
		}
	}
	
	/// <summary>
	/// Fullscreen check, focus upkeep and the Quit button run every frame; modal input is handled
	/// only when input is accepted, the state is Standby and the application has focus.
	/// </summary>
	void Update() {
		GameDatas.FullScreenCheck();
		SetFocusActive(focusActive);

		// 強制処理QUIT
		if (Input.GetButtonDown ("Quit")) {
			Application.Quit ();
		}

		// Only one callback runs per frame, in this order: a right click alone, then Cancel with
		// no mouse button held and no InputField selected, then a left press or touch, and
		// otherwise key handling.
		if (isLockInput && m_State == State.Standby && _paused) {
			// ポーズ中でない場合のみ受け付ける
			if (!(Input.GetMouseButton(0)) && Input.GetMouseButtonDown(1) && !(Input.GetMouseButton(2)) ) {
				callRightClick();
			} else if(Input.GetButtonDown("Cancel") && !(Input.GetMouseButton(0)) && !(Input.GetMouseButton(1)) && !(Input.GetMouseButton(2))
				&& (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null
					|| UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() == null)) {	// Windows(ESC)	Android(android.key.backがTrue)
				callRightClick();
			} else if((Input.GetMouseButtonDown(0) || IsTouch) && !(Input.GetMouseButton(1)) && !(Input.GetMouseButton(2))) {
				SetTouch();
				callClick();
			} else {
				callKeyUpdate();
			}
		}
	}
	void LateUpdate() {
		ModalUpdater();
	}

	void FixedUpdate () {
	}
	// focusStatusは負荷判定
	bool _paused = true;
	/// <summary>
	/// _paused takes the focus status, so it is true while the application has focus.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		_paused = focusStatus;
	}
	//----------------------------------------------

	// GraphicraycasterをON/OFFする
	public void setGraphicRaycaster(UnityEngine.GameObject obj) {
		if(obj) {
			UnityEngine.UI.GraphicRaycaster g = obj.GetComponent<UnityEngine.UI.GraphicRaycaster>();
			if(g) {
				m_graphicRaycaster = g;
			}
		}
	}
	
	//---------------------------------------------------------------------
	
	// Raiscasterを操作する
	public void setLock(bool b) {
		if(_UnLockInputCancel && b) {
			_UnLockInputCancel = false;
			return;
		}
		m_LockInput = b;
		Debug.Log("setLock= "+m_LockInput);
		if(m_graphicRaycaster) {
			m_graphicRaycaster.enabled = m_LockInput;
		}
		EventSystemTarget.sendNavigationEvents = m_LockInput;
	}

	// Raiscasterを操作する
	public void setLock(bool b,GameObject obj) {
		if(_UnLockInputCancel && b) {
			_UnLockInputCancel = false;
			return;
		}
		if(obj != null) {
			SetSelect(obj);
		}
		setLock(b);
	}

	// Raiscasterを操作する
	public void setLock(bool b,string str) {
		if(_UnLockInputCancel && b) {
			_UnLockInputCancel = false;
			return;
		}
		setLock(b);
		if(!string.IsNullOrEmpty(str))
		{
			SetSelectFind(str);
		}
	}

	// 操作ロック状態の取得
	public bool getLock() {
		return m_LockInput;
	}

    // Raiscasterをロックを操作する
    public void setMasterLock(bool b) {
        _masterLockInput = b;
    }

    // Raiscasterのロック状態を返す
    public bool getMasterLock() {
        return _masterLockInput;
    }

	// SetLockのキャンセル
	public void SetUnLockInputCancel() {
		_UnLockInputCancel = true;
	}	
	
	//----------------------------------------------

	// 参照していたオブジェクトをオープンする
	public void activeModal(GameObject obj) {
		activeModal(obj,null);
	}

	// 参照していた名前オブジェクトをオープンする
	public void activeModal(string s) {
		activeModal(GetModal(s),null);
	}

	// 名前オブジェクトをオープンして、指定位置を保存する
	public void activeModal(string s,GameObject o) {
		activeModal(GetModal(s),o);
	}
	
	// ２つの名前オブジェクトをオープン、位置も名前オブジェクトで指定する
	public void activeModal(string s,string o) {
		activeModal(GetModal(s),GetModal(o));
	}
	
	// ２つのオブジェクトをオープン、位置もオブジェクトで指定する
	public void activeModal(GameObject obj,GameObject robj) {
		// Ignores a request for an object that is already waiting in the queue, except to close, so a
		// double press cannot queue the same open twice. Objects already on the stack are not checked.
		if(m_modalCue.Any(a => a.obj == obj && a.id != "restorModal")) {
			return;
		}
		
		// Turns input off at once and queues the open step; the modal is pushed onto the stack
		// only when that step runs.
		if(m_controlList.Contains(obj)) {
			setLock(false);
			m_modalCue.Enqueue(new CueModals(obj,activeModalExec(obj,robj),string.Empty));
			Debug.Log("activeModal.add= "+obj.name+"/"+robj+"= "+m_modalCue.Count);
		}
	}
	
	// 拡張されたモーダルを起動し、ロックする
	IEnumerator activeModalExec(GameObject obj,GameObject robj) {
		m_State = State.Open;
		Debug.Log("activeModal.start= "+m_modalStack.Count);
		if(robj != null) {
			m_modalButton.Push(robj);
		} else {
			m_modalButton.Push(CoreSystem.coreExpanderEventBase.backupSelectTarget);
		}
		m_modalStack.Push(avtiveGameObject = obj);
		Debug.Log("activeModalExec= "+obj+"/"+robj+"/"+SelectedGameObject);
		setGraphicRaycaster(avtiveGameObject);
		focusActive = avtiveGameObject.GetComponent<ControlBase>().focusActive;
		obj.GetComponent<ControlBase>().OnOpen();
		yield break;
	}
	
	// 拡張されたモーダルを破棄して以前の状態へ戻す
	public void restorModalEvent(Action ac) {
		restorModal(null,ac);
	}

	// 拡張されたモーダルを破棄して以前の状態へ戻す
	public void restorModal() {
		restorModal(avtiveGameObject);
	}

	// 拡張されたモーダルを破棄して以前の状態へ戻す(オブジェクト名指定)
	public void restorModal(string s) {
		UnityEngine.GameObject obj = UnityEngine.GameObject.Find(s);
		restorModal(obj);
	}
	
	// 拡張されたモーダルを破棄して以前の状態へ戻す(オブジェクト指定)
	public void restorModal(GameObject obj) {
		restorModal(obj,null);
	}
	
	// 拡張されたモーダルを破棄して以前の状態へ戻す(オブジェクト指定)
	public void restorModal(GameObject obj,bool b) {
		if(b) {
			SetUnLockInputCancel();
		}
		restorModal(obj,null);
	}
	
	// 拡張されたモーダルを破棄して以前の状態へ戻す(オブジェクト指定+メソッド実行)
	public void restorModal(GameObject obj,Action ac) {
		Debug.Log("restorModal= "+obj+"/"+ac);
		// Passing null closes the whole stack; an object that is not null must be both registered
		// and open.
		if((m_controlList.Contains(obj) && m_modalStack.Contains(obj)) || obj == null) {
			while(m_modalStack.Count > 0) {
				GameObject o = m_modalStack.Pop();
				m_modalCue.Enqueue(new CueModals(o,restorModalExec(o),"restorModal"));
				if(m_modalStack.Count > 0) {
					m_modalCue.Enqueue(new CueModals(m_modalStack.Peek(),reactiveModalExec(m_modalStack.Peek(),m_modalButton.Pop()),string.Empty));
					Debug.Log("restorModal.add= "+m_modalStack.Count);
				}
				if(o == obj) break;
			}
			if(m_modalStack.Count == 0) {
				resetModal();

				// The Action is queued only when the stack ends empty, after all the close steps.
				if(ac != null) {
					m_modalCue.Enqueue(new CueModals(null,NodeActionExec(ac),string.Empty));
				}
			}
			Debug.Log("m_modalCue.total= "+m_modalCue.Count);
		}
	}
	
	private IEnumerator LoadSceneExec(string scene)
	{
		Debug.Log("restorModalExec.LoadScene= "+m_modalStack.Count);
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		Debug.Log("restorModalExec.end");
		yield break;
	}
	private IEnumerator NodeActionExec(Action ac)
	{
		Debug.Log("restorModalEvent.NodeActionExec= "+m_modalStack.Count);
		ac();
		Debug.Log("restorModalEvent.end");
		yield break;
	}
	
	// 拡張されたモーダルを破棄してロックを無効
	IEnumerator restorModalExec(GameObject obj) {
		Debug.Log("restorModalExec.start= "+m_modalStack.Count);
		m_State = State.Close;
		avtiveGameObject = obj;
		setLock(false);
		if(avtiveGameObject) {
			avtiveGameObject.GetComponent<ControlBase>().OnClose();
		}
		if(m_modalStack.Count == 0) {
			avtiveGameObject = null;
		}
		Debug.Log("restorModalExec.end");
		yield break;
	}
	
	//---
	
	IEnumerator reactiveModalExec(GameObject obj,GameObject robj) {
		Debug.Log("reactiveModalExec.start= "+obj+"/"+robj+"= "+m_modalStack.Count);
		m_State = State.Open;
		avtiveGameObject = obj;

		setGraphicRaycaster(avtiveGameObject);
		focusActive = avtiveGameObject.GetComponent<ControlBase>().focusActive;
		avtiveGameObject.GetComponent<ControlBase>().OnOpen();

		SetSelect(robj);
		Debug.Log("reactiveModalExec.end= "+avtiveGameObject.name+" ="+m_modalStack.Count);
		yield break;
	}
	
	// アバフチブなオブジェクトを破棄して、新たにアクティブにする
	public void switchModal(string s) {
		UnityEngine.GameObject obj = UnityEngine.GameObject.Find(s);
		switchModal(obj,null);
	}
	/// <summary>
	/// Queues three steps in this order: close the top modal, reopen the one below it, then open
	/// obj. It needs at least two open modals, because Pop and Peek on an emptied Stack throw
	/// InvalidOperationException.
	/// </summary>
	public void switchModal(GameObject obj,GameObject robj) {
		if(m_controlList.Contains(obj)) {
			GameObject g;
			g = m_modalStack.Pop();
			m_modalCue.Enqueue(new CueModals(g,restorModalExec(g),"restorModal"));
			m_modalCue.Enqueue(new CueModals(m_modalStack.Peek(),reactiveModalExec(m_modalStack.Peek(),m_modalButton.Pop()),string.Empty));
			m_modalCue.Enqueue(new CueModals(obj,activeModalExec(obj,robj),string.Empty));
		}
	}
	
	//---
	
	// ステートをロック解除にする
	public void SetStandby() {
		m_State = State.Standby;
		Debug.Log("SendWaitUnlocked= " + m_State);
	}
	
	// ステートのスタンバイ解除判定
	public bool IsStandby { get { return (m_State == State.Standby); } }

	// アクティブなモーダルをクリアする
	public void resetModal() {
		m_modalStack.Clear();
		avtiveGameObject = null;
		Debug.Log("resetModal= "+m_modalStack.Count);
	}

	//----------------------------------------------

	// コントロールリストにオブジェクトを登録する
	public void addModal(GameObject obj) {
		if(!m_controlList.Contains(obj)) {
			m_controlList.Add(obj);
			UnityEngine.UI.GraphicRaycaster graphicRaycaster = obj.GetComponent<UnityEngine.UI.GraphicRaycaster>();
			graphicRaycaster.enabled = false;
			ControlBase script = obj.GetComponent<ControlBase>();
			script.OnAddModal();
			m_sceneLoadWait = 0.0f;

			Debug.Log("addModal("+obj+")= "+m_controlList.Count);
		}
	}
	
	// コントロールリストからオブジェクトを登録解除する
	public void delModal(GameObject obj) {
		if(m_controlList.Contains(obj)) {
			m_controlList.Remove(obj);

			Debug.Log("addModal("+obj+")= "+m_controlList.Count);
		}
	}
	
	// コントロールリストから名前でオブジェクトを検索する
	public GameObject GetModal(string str) {
		// Matches the exact name. If two registered objects share a name, which one HashSet
		// enumeration returns first is not defined.
		GameObject ret = m_controlList.FirstOrDefault(a => ( a.name.Equals(str)));
		Debug.Log("GetModal= "+str+"=>"+ret);
		return ret;
	}

	// コントロールリストから名前でオブジェクトを検索し、開く
	public void callOpen(string str) {
		GameObject ret = m_controlList.FirstOrDefault(a => ( a.name.Equals(str)));
		if(ret != null) {
			activeModal(ret);
			Debug.Log("callOpen= "+ret);
		}
	}

	// アクティブなモーダルのOnOpenを呼び出す
	public void OnCallOpen() {
		// Needs an active modal; avtiveGameObject is null before the first open and after
		// resetModal.
		avtiveGameObject.GetComponent<ControlBase>().OnOpen();
	}

	// コントロールリストから名前でオブジェクトを検索し、閉じる
	public void callClose(string str) {
		GameObject ret = m_controlList.FirstOrDefault(a => ( a.name.Equals(str)));
		if(ret != null) {
			restorModal(ret);
			Debug.Log("callClose= "+ret);
		}
	}

	// アクティブなモーダルのキーチェック
	void callKeyUpdate() {
		// This and the two callbacks below do nothing while no modal is active.
		if(avtiveGameObject) {
			avtiveGameObject.GetComponent<ControlBase>().OnKeyUpdate();
		}
	}

	// アクティブなモーダルのRightクリック判定
	void callRightClick() {
		if(avtiveGameObject) {
			avtiveGameObject.GetComponent<ControlBase>().OnRightClick();
		}
		Debug.Log("callRightClick= " + m_modalStack.Count);
	}

	// アクティブなモーダルのマウスクリック判定
	void callClick() {
		if(avtiveGameObject) {
			avtiveGameObject.GetComponent<ControlBase>().OnClick();
		}
	}

	// アクティブなモーダルを返す
	public ControlBase GetAvtiveControl() {
		// Returns null when no modal is active; CallUpdateDrawEvent relies on this to skip
		// drawing.
		if(avtiveGameObject == null) {
			return null;
		}
		return avtiveGameObject.GetComponent<ControlBase>();
	}

	// アクティブなモーダルの描画処理
	public void CallUpdateDrawEvent() {
		ControlBase control = GetAvtiveControl();
		if(control != null) {
			control.CallUpdateDrawEvent();
		}
	}
	
	//--------------------------------------------------
	
	public static void CheckPause() { CheckPause(string.Empty); }
	public static void CheckPause(string s) {
	}
}
