using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using RootManagers;
using AvgSystem;

/// <summary>
/// ゲームデータ
/// User data, system data and options, with the system file and the save slots kept under
/// Application.persistentDataPath as GameDatasData containers.
/// </summary>
public class GameDatas
{
	/// <summary>
	/// Slot summary and snapshot PNG shown by the save/load screen.
	/// </summary>
	[System.Serializable]
	public class SaveLoadAttach
	{
		public userSavedataAttach datas;
		public byte[] image;
	}

	// 0 = quick save, 1..110 = 11 pages of 10 slots
	public const int SAVEDATA_MAX = 111;

	/// <summary>
	/// Window sizes as width, height pairs, indexed by defaultOption.windowSize.
	/// </summary>
	public static int[] ScreenSizeValue = { 1280, 720, 1600, 900, 1920, 1080 };

	static GameDatas m_instance = null;
	public static GameDatas Instance { get { return m_instance; } }

	/// <summary>
	/// True while a loaded save is being resumed.
	/// </summary>
	public static bool isLoaded = false;
	public static int debugLevel = 0;

	public userDataSet userData;
	public systemDataSet systemData;
	public RootManagerSaveSet rootManagerSave;
	public avgDataControlUser avgDataUser;
	public OptionInformation optionData;
	public SaveLoadAttach[] savedataList;

	public string gameVersion = string.Empty;
	public string systemVersion = "1.00";
	public DateTime startPlayTimes;
	// play time of the loaded save, in ticks
	public long gamePlayTimes;

	static string SystemPath { get { return Application.persistentDataPath + "/system.dat"; } }
	static string InitPath { get { return Application.persistentDataPath + "/saveinit.dat"; } }
	static string UserPath(int n) { return string.Format("{0}/save{1:000}.dat", Application.persistentDataPath, n); }

	GameDatas() {
		userData = new userDataSet();
		systemData = new systemDataSet();
		rootManagerSave = new RootManagerSaveSet();
		avgDataUser = new avgDataControlUser();
		optionData = new OptionInformation();
		savedataList = new SaveLoadAttach[SAVEDATA_MAX];
		startPlayTimes = DateTime.Now;
		gamePlayTimes = 0;
	}

	/// <summary>
	/// Creates the instance once, reads the system file (defaults when there is none), the user
	/// data's master lists (a scene started without the node graph reads them) and the slot
	/// summaries.
	/// </summary>
	public static void GetInstance() {
		if (m_instance != null) return;

		m_instance = new GameDatas();
		if (File.Exists(SystemPath)) {
			GameDatasData gd = new GameDatasData();
			gd.loadData(SystemPath);
			m_instance.systemData = gd.GetData<systemDataSet>();
			m_instance.optionData = gd.GetData<OptionInformation>();
			Screen.fullScreen = m_instance.systemData.fullScreen;
		}
		m_instance.systemData.SetSystemInfo();
		m_instance.userData.OnExternalLoad(m_instance);
		m_instance.saveloadUserCheckAll();
	}

	/// <summary>
	/// Keeps the full-screen state in the system data and, in a window, applies the window size.
	/// </summary>
	public static void FullScreenCheck() {
		m_instance.systemData.fullScreen = Screen.fullScreen;
		if (Screen.fullScreen) return;

		int size = m_instance.optionData.defaultOption.windowSize;
		int w = ScreenSizeValue[size * 2];
		int h = ScreenSizeValue[size * 2 + 1];
		if (Screen.width != w || Screen.height != h) {
			Screen.SetResolution(w, h, false);
		}
	}

	/// <summary>
	/// True when the display is smaller than the smallest window size.
	/// </summary>
	public static bool IsFullScreenCheckMinSize() {
		Resolution res = Screen.currentResolution;
		return res.width < ScreenSizeValue[0] || res.height < ScreenSizeValue[1];
	}

	/// <summary>
	/// System data and options.
	/// </summary>
	public void saveSystemDatas() {
		GameDatasData gd = new GameDatasData();
		gd.SetData(systemData);
		gd.SetData(optionData);
		gd.saveData(SystemPath);
	}

	public void saveUserDatas(int n, Texture2D shot) {
		saveUser(UserPath(n), shot, false);
	}

	/// <summary>
	/// The current user data as the "init" preset, with zero play time.
	/// </summary>
	public void saveInitUserDatas() {
		saveUser(InitPath, null, true);
	}

	void saveUser(string path, Texture2D shot, bool pt) {
		GameDatasData gd = new GameDatasData();
		gd.SetData(userData);
		gd.SetData(avgDataUser);
		gd.SetData(rootManagerSave);
		if (shot != null) {
			gd.image = shot.EncodeToPNG();
		}
		userSavedataAttach attache = new userSavedataAttach();
		attache.setData(this, pt);
		gd.SetAttache(attache);
		gd.saveData(path);
	}

	/// <summary>
	/// Re-reads slot n after a save and marks it as the newest.
	/// </summary>
	public void saveloadUserCheckAdd(int n) {
		savedataList[n] = loadAttach(UserPath(n));
		systemData.newUserNo = n;
		systemData.currentUserNo = n;
	}

	public void saveloadUserCheckAll() {
		for (int i = 0; i < SAVEDATA_MAX; i++) {
			savedataList[i] = loadAttach(UserPath(i));
		}
	}

	SaveLoadAttach loadAttach(string path) {
		if (!File.Exists(path)) return null;

		GameDatasData gd = new GameDatasData();
		gd.loadData(path);
		SaveLoadAttach sa = new SaveLoadAttach();
		sa.datas = gd.GetAttache<userSavedataAttach>();
		sa.image = gd.image;
		return sa;
	}

	public void deleteSaveUserDatas(int n) {
		string path = UserPath(n);
		if (File.Exists(path)) {
			File.Delete(path);
		}
		savedataList[n] = null;
	}

	/// <summary>
	/// Restores slot n (user data, node position, novel position, play time) and resumes it at
	/// its node.
	/// </summary>
	public void loadProcess(int n) {
		string path = UserPath(n);
		if (!File.Exists(path)) {
			Debug.Log("loadProcess: no save " + path);
			return;
		}

		GameDatasData gd = new GameDatasData();
		gd.loadData(path);
		userData = gd.GetData<userDataSet>();
		avgDataUser = gd.GetData<avgDataControlUser>();
		rootManagerSave = gd.GetData<RootManagerSaveSet>();
		userData.OnExternalLoad(this);
		userData.OnRestor();

		gamePlayTimes = gd.GetAttache<userSavedataAttach>().playTime;
		startPlayTimes = DateTime.Now;

		isLoaded = true;
		SceneManager.LoadScene("RootManagerStart");
	}

	/// <summary>
	/// New game: fresh user data and positions, then node 0 of the start file ends through its
	/// "start" branch.
	/// </summary>
	public void loadProcessStart() {
		HDDataSetDef.OnEventViewShowInit(this);

		rootManagerSave = new RootManagerSaveSet();
		rootManagerSave.currentNode.Set(0, RootManager.nodesystemdatas.startNode);
		rootManagerSave.nextNode.file = rootManagerSave.currentNode.file;

		startPlayTimes = DateTime.Now;
		gamePlayTimes = 0;

		RootManager.GoRootNode("start");
	}
}
