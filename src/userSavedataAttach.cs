/*
 * Summarizes a save slot: name, save time, play time and 20 boxed values. setData fills slots 0-17
 * from game data: mission and turn counts, day, clear state, difficulties, four resources, law,
 * chaos, ruin, mission texts, week, first unit mask and r18mode.
 */
using UnityEngine;
using RootManagers;
using System;

[System.Serializable]
public class userSavedataAttach
{
	public string name = "title";
	public long playTime = 0;
	public string saveTime = "2015/01/01 01:01:01";
	public object[] values = new object[20];

	public void setData(GameDatas gd,bool pt){
		DateTime dt = System.DateTime.Now;
		saveTime = dt.ToString("yyyy/MM/dd HH:mm:ss");
		if(pt){
			playTime = 0;
		}else{
			// Play time in ticks is this session's elapsed time plus the stored total; passing
			// true resets it to 0 instead.
			playTime = dt.Ticks - gd.startPlayTimes.Ticks + gd.gamePlayTimes;
		}
		name = gd.rootManagerSave.SaveName + " " + gd.rootManagerSave.SaveSubName;
		values[0] = gd.userData.gameData.missionClear;
		values[1] = gd.userData.gameData.turn + gd.userData.gameData.missions;
		values[2] = gd.userData.gameData.Day;
		values[3] = gd.userData.gameData.clear;
		values[4] = HDDataSetDef.STRDIFFICULTY[gd.userData.gameData.difficulty];
		values[5] = gd.userData.gameData.difficulty2;
		values[6] = gd.userData.forceData.resource[0].now;
		values[7] = gd.userData.forceData.resource[1].now;
		values[8] = gd.userData.forceData.resource[2].now;
		values[9] = gd.userData.forceData.resource[3].now;
		values[10] = gd.userData.gameData.law;
		values[11] = gd.userData.gameData.chaos;
		values[12] = gd.userData.gameData.ruin;
		if(gd.userData.gameData.missionData != null){
			values[13] = gd.userData.gameData.missionData.name;
			values[14] = gd.userData.gameData.missionData.comment;
		}else{
			values[13] = string.Empty;
			values[14] = string.Empty;
		}
		values[15] = gd.userData.gameData.weekTime.week;
		values[16] = 0;
		// values[16] becomes one plus the index of the first true unit mask, or stays 0 when none
		// is set; e.g. masks [false, true] give 2.
		for(int i=0;i<gd.userData.gameData.unitmasks.Count;i++){
			if(gd.userData.gameData.unitmasks[i]){
				values[16] = i+1;
				break;
			}
		}
		values[17] = gd.userData.r18mode;
	}
}
