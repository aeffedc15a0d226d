/*
 * Holds serializable system-wide settings and flags. The constructor sizes the flag and
 * achievement arrays, and after deserialization a missing screen-flag set is recreated.
 */
using UnityEngine;
using AvgSystem;

[System.Serializable]
public class systemDataSet
{
	public bool fullScreen = false;
	public int currentUserNo = 1;
	public string currentUserName = string.Empty;
	public int newUserNo = -1;
	public int currentUserPage = 0;
	public avgDataControlSystem avgDataControl = new avgDataControlSystem();
	public int[] Flags;
	public byte[] Flags8;
	
	public int debugLevel = 0;
	public string systemInfo = string.Empty;
	public string systemInfo2 = string.Empty;
	public DefaultScreenSet defaultScreenSet = new DefaultScreenSet();

	public byte[] achievements;
	
	public systemDataSet(){
		Flags = new int[100];
		Flags8 = new byte[256];
		defaultScreenSet = new DefaultScreenSet();
		systemInfo = string.Empty;
		systemInfo2 = string.Empty;
		achievements = new byte[32];
	}
	[System.Runtime.Serialization.OnDeserializedAttribute]
	internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
	{
		defaultScreenSet = defaultScreenSet ?? new DefaultScreenSet();
	}
	/// <summary>
	/// Maps the current user onto save slots 1..n cyclically, with 0 when there is no user; e.g.
	/// user 5 with n = 3 gives ((5-1) % 3) + 1 = 2.
	/// </summary>
	public int GetSaveTarget(int n){
		if(currentUserNo <= 0){
			return 0;
		}else{
			return ( (currentUserNo-1) % n ) + 1;
		}
	}
	public void SetSystemInfo(){
		Resolution res = Screen.currentResolution;
		systemInfo2 = string.Format("Version {0} {1} {2} {3}/{4}MB {5}x{6}@{7}Hz",GameDatas.Instance.systemVersion, SystemInfo.operatingSystem, SystemInfo.graphicsDeviceType , SystemInfo.graphicsDeviceName, SystemInfo.graphicsMemorySize,
			res.width, res.height, res.refreshRate);
		// systemInfo keeps the first recorded description, while systemInfo2 is rebuilt on every
		// call.
		if(string.IsNullOrEmpty(systemInfo)){
			systemInfo = systemInfo2;
		}
	}
}
