/*
 * Stores game progress for saving: the current mission and its turn counter, difficulty and route
 * counters, battle flags and the list of battle settings. The first battle setting is exposed
 * through the battling, result, battleField and baseName shortcut properties. These properties
 * need at least one entry in battleSettingData. SetMissionDataSet starts a mission at turn 1,
 * AddTurnMissions moves its turns into the running total when it ends, and CheckTurnOverFlow
 * compares the turn counter with the mission's provision.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DataSet
{
	/// <summary>
	/// ゲーム進行データ
	/// </summary>
	[Serializable]
	public class GameData
	{
		/// <summary>
		/// 戦闘設定（MapSelectorControl が作り、BattleCalc が読む）
		/// </summary>
		[Serializable]
		public class BattleSettingData
		{
			// [0] 自軍師団 index, [1] 敵師団 listIndex
			public List<int> battling = new List<int>() { -1, -1 };
			// [0] 結果, [1] 0 = 通常戦 / 1 = 突撃
			public List<int> result = new List<int>() { 0, 0 };
			// [0] 自軍側の壁, [1] 敵側の壁
			public List<int> wall = new List<int>() { 0, 0 };
			public string baseName = string.Empty;
			public int battleField;
			public int mapBase = -1;
		}

		/// <summary>
		/// フェイズ
		/// </summary>
		[Serializable]
		public class PhaseData
		{
			public int now;
		}

		// ミッション
		public string mission = string.Empty;
		public MissionDataSet missionData;
		// ミッション内のターン（1 から。ターン終了で進む）
		public int missions;
		// ミッションクリア数
		public int missionClear;
		// 終了したミッションのターン合計
		public int turn;
		public int chapter;
		// 行動値（ミッションを始めると減る。新しいゲームは満タン）
		public int moved = HDDataSetDef.MAXMOVED;
		public int difficulty;
		public int difficulty2;
		public int clear;
		public int advance;
		public int route;
		public int law;
		public int chaos;
		public int ruin;
		public int gameMode;
		public int transfers;
		public bool atheist;
		public bool winSkip;
		public bool eventBattle;
		public bool debugBattle;
		// 残りラウンド数
		public int battleRound;
		/// <summary>
		/// Starts with one entry so the shortcut properties work on a new game. After the list is
		/// cleared, they index an empty list until an entry is added again.
		/// </summary>
		public List<BattleSettingData> battleSettingData = new List<BattleSettingData>() { new BattleSettingData() };
		// 戦闘結果の記録（敵師団, 結果）
		public List<int> resultBattle = new List<int>();
		public List<bool> unitmasks = HDDataSetDef.SetInitialize(20, false);
		/// <summary>
		/// One flag for each script event, indexed by ScriptEventData.id.
		/// </summary>
		public List<bool> scriptEvents = HDDataSetDef.SetInitialize(HDDataSetDef.GAMEDATA_SCRIPTEVENTS, false);
		public WeekTime weekTime = new WeekTime();
		public PhaseData phase = new PhaseData();
		// 地図の注視点 (x, y, z)
		public float[] mapViewPosision = new float[3];

		/// <summary>
		/// 昼なら true
		/// </summary>
		public bool Day
		{
			// Daytime is time slot 0; every other value is treated as night.
			get { return weekTime.time == 0; }
		}

		// 戦闘設定の先頭をそのまま見せる
		public List<int> battling
		{
			// The setter replaces the whole list in the first battle setting rather than copying
			// values into it.
			get { return battleSettingData[0].battling; }
			set { battleSettingData[0].battling = value; }
		}

		public List<int> result
		{
			get { return battleSettingData[0].result; }
			set { battleSettingData[0].result = value; }
		}

		public int battleField
		{
			get { return battleSettingData[0].battleField; }
			set { battleSettingData[0].battleField = value; }
		}

		public string baseName
		{
			get { return battleSettingData[0].baseName; }
			set { battleSettingData[0].baseName = value; }
		}

		/// <summary>
		/// ミッションの期限を越えたか
		/// </summary>
		public bool CheckTurnOverFlow
		{
			// A provision of 0 or less means no limit. With provision 10, turn 11 is the first one
			// over.
			get { return missionData != null && missionData.provision > 0 && missions > missionData.provision; }
		}

		/// <summary>
		/// ミッションを始める（ターン 1 から）
		/// </summary>
		public void SetMissionDataSet(MissionDataSet m)
		{
			missionData = m;
			mission = m.mission;
			// Every new mission restarts the turn counter at 1.
			missions = 1;
		}

		public void SetMissionDataSet(string m)
		{
			// The key must exist in MissionDataSet: Find returns null for an unknown key, and the
			// call then fails when reading m.mission.
			SetMissionDataSet(BinaryLoad.ReadDataSet<MissionDataSet>("MissionDataSet").Find(a => a.mission == m));
		}

		/// <summary>
		/// ミッションで使ったターン数を通算ターンへ移す（クリア時の missions は最後のターンの次）
		/// </summary>
		public void AddTurnMissions()
		{
			// Example: a mission cleared when missions is 6 used turns 1–5, so 5 is added to turn.
			turn += missions - 1;
			missions = 0;
		}

		public void AddSubBattleRound(int n)
		{
			battleRound += n;
		}

		public void SetWinSkip()
		{
			winSkip = true;
		}

		public void ResetWinSkip()
		{
			winSkip = false;
		}

		/// <summary>
		/// 最終結果表示用の戦闘記録を消す
		/// </summary>
		public void ClearFinalViewData()
		{
			resultBattle.Clear();
		}

		public void SetMapViewPosision(Vector3 v)
		{
			// Replaces the array on every call so it always holds exactly x, y and z.
			mapViewPosision = new float[] { v.x, v.y, v.z };
		}

		public Vector3 GetMapViewPosision()
		{
			// Expects the saved array to have three elements.
			return new Vector3(mapViewPosision[0], mapViewPosision[1], mapViewPosision[2]);
		}
	}
}
