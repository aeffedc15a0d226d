/*
 * Holds per-save player data: flags, game and force state, units, divisions, map and items, plus
 * master tables marked NonSerialized and read from binary data instead. A new game needs
 * OnExternalLoad before OnInitialization, since the latter reads UnitDataSet. OnInitialization
 * builds the player units, then OnPostInitialization restores derived state; OnRestor runs that
 * restore for a loaded save. After deserialization, dropped objects are rebuilt, items are merged
 * with the master list and resource and script-event lists are padded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataSet;
using AvgSystem;

[System.Serializable]
public class userDataSet
{
	public int[] Flags;
	public byte[] Flags8;
	public int debugLevel = 0;
	public int r18mode = 0;
	public ActiveLogControl activeLogControl = new ActiveLogControl();
	public Queue<InformationCutinControl.CutinQueueData> DialogQueue = new Queue<InformationCutinControl.CutinQueueData>();
	public DataSet.GameData gameData = new DataSet.GameData();
	public DataSet.ForceData forceData = new DataSet.ForceData();
	/// <summary>
	/// NonSerialized fields are absent after loading a save; OnDeserializingMethod and
	/// OnExternalLoad refill them.
	/// </summary>
	[System.NonSerialized]
	public SkillConfig.SkillListControl skillList = new SkillConfig.SkillListControl();
	public UnitDataControl UnitData = new UnitDataControl();
	[System.NonSerialized]
	public List<UnitDataSet> UnitDataSet;
	public DivisionDataControl Divisions = new DivisionDataControl();
	public FieldMapSaveSet fieldMap = new FieldMapSaveSet();
	[System.NonSerialized]
	public List<TacticsDataSet> tacticsDatas;
	
	public List<ItemDataSet> itemDatas;
	[System.NonSerialized]
	public List<TitleDataSet> titelData;
	public bool unitDataRead = false;
	
	[System.NonSerialized]
	public List<ResearchMatrixSet> ResearchMatrixData;
	[System.NonSerialized]
	public List<MedalDataSet> medalData;

	public DefaultScreenSet defaultScreenSet = new DefaultScreenSet();

	public userDataSet(){
		debugLevel = 0;
		Flags = new int[200];
		Flags8 = new byte[512];
		r18mode = 0;
		activeLogControl = new ActiveLogControl();
		DialogQueue = new Queue<InformationCutinControl.CutinQueueData>();
		gameData = new DataSet.GameData();
		forceData = new DataSet.ForceData();
		skillList = new SkillConfig.SkillListControl();
		UnitData = new UnitDataControl();
		Divisions = new DivisionDataControl();
		fieldMap = new FieldMapSaveSet();
		// itemDatas has no initializer and is still null here, so construction always reads the
		// item master list.
		itemDatas = itemDatas ?? BinaryLoad.ReadDataSet<ItemDataSet>();
		defaultScreenSet = new DefaultScreenSet();
	}

	public List<ItemDataSet> resourceType
	{
		// Resource items are those whose equip type id is 11; a null list yields an empty list,
		// not null.
		get { return itemDatas == null ? new List<ItemDataSet>() : itemDatas.FindAll(a => a.equipType.id == 11); }
	}
	
	public void OnInitialization ()
	{
		Debug.Log("userDataSet.OnInit");
		fieldMap.InitRead();
		
		// Each master unit becomes a player unit with division -1 and standby -1, added in master
		// order.
		for (int i = 0; i < UnitDataSet.Count; i++) {
			UnitData d = new UnitData(UnitDataSet[i]);
			d.division = -1;
			d.GetMaxLevel();
			d.standby = -1;
			UnitData.player.Add(d);
		}
		
		Debug.Log("userDataSet.end");
		
		// data read
		unitDataRead = true;
		
		//デバック用 
		CreatePlayerDivisionTest();
		for(int i = 0; i < itemDatas.Count; i++){
			ItemDataSet des = itemDatas[i];
			if(des.rare <= 2){
				des.max = 0;
			}
		}
	}

	public void OnExternalLoad(GameDatas gamedatas)
	{
		UnitDataSet        = UnitDataSet        ?? BinaryLoad.ReadDataSet<UnitDataSet>();
		tacticsDatas       = tacticsDatas       ?? BinaryLoad.ReadDataSet<TacticsDataSet>();
		titelData          = titelData          ?? BinaryLoad.ReadDataSet<TitleDataSet>();
		ResearchMatrixData = ResearchMatrixData ?? BinaryLoad.ReadDataSet<ResearchMatrixSet>();
		// Every matrix is given forceData on each call, including when the list was already
		// loaded.
		foreach (var matrix in ResearchMatrixData)
		{
			matrix.SetInstance(forceData);
		}
		medalData          = medalData          ?? BinaryLoad.ReadDataSet<MedalDataSet>();
	}

	public void OnPostInitialization(){
		fieldMap.RestorData();
		UnitData.UpdateSet();
		UnitData.RestoreSkills();
		Divisions.RestoreSkills();
		UnitData.InitBattleHP();
	}
	void DebugProc(){
		foreach(UnitData unit in UnitData.player){
			unit.valor = HDDataSetDef.MAXVALOR;
		}
		
		for(int i = 0; i < forceData.medals.Count; i ++){
			forceData.medals[i] = HDDataSetDef.MAXMEDALS;
		}
		
		foreach(ResourceData rd in forceData.resource){
			rd.now = 10000000;
		}
	}
	public void OnRestor ()
	{
		OnPostInitialization();
	}
	[System.Runtime.Serialization.OnDeserializedAttribute]
	internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
	{
		// skillList is NonSerialized, so it is recreated here rather than restored.
		skillList = new SkillConfig.SkillListControl();
		activeLogControl = activeLogControl ?? new ActiveLogControl();
		DialogQueue = DialogQueue ?? new Queue<InformationCutinControl.CutinQueueData>();
		defaultScreenSet = defaultScreenSet ?? new DefaultScreenSet();
		List<ItemDataSet> readItemDatas = BinaryLoad.ReadDataSet<ItemDataSet>();
		// Refreshes saved items from the master data by index; master entries missing from the
		// save are appended.
		for (int i = 0; i < readItemDatas.Count; i++) {
			// E.g. a save with 40 items and a master list of 45 updates items 0-39 in place and
			// appends items 40-44.
			if (i < itemDatas.Count) {
				itemDatas[i].UpdateSet(readItemDatas[i]);
			} else {
				itemDatas.Add(readItemDatas[i]);
			}
		}
		// Pads the resources up to ForceData_RESOURCE, covering saves made with fewer entries.
		forceData.resource.AddRange(HDDataSetDef.SetInitialize<ResourceData>(HDDataSetDef.ForceData_RESOURCE - forceData.resource.Count));
		forceData.resource[3].MaxLimit();
		UnitDataSet = UnitDataSet ?? BinaryLoad.ReadDataSet<UnitDataSet>();
		// Script events are padded by GAMEDATA_SCRIPTEVENTS minus the saved count; e.g. 90 saved
		// against 100 adds 10.
		gameData.scriptEvents.AddRange(HDDataSetDef.SetInitialize(HDDataSetDef.GAMEDATA_SCRIPTEVENTS - gameData.scriptEvents.Count, false));
	}

	/// <summary>
	///  //デバック用
	/// </summary>
	void CreatePlayerDivisionTest(){
		Debug.Log("Divisions.player." + GameDatas.Instance.userData.Divisions.player.Count);
		Debug.Log("Unit.player." + GameDatas.Instance.userData.UnitData.player.Count);

		// The first ten division slots are replaced by fresh DivisionData before six of them are
		// filled.
		for (int i = 0 ; i < 10 ; i++) 
		{
			GameDatas.Instance.userData.Divisions.player[i] = new DivisionData();
			GameDatas.Instance.userData.Divisions.player[i].index = i;
		}

		for (int i = 0; i < 6; i ++) {
			DataSet.DivisionData dd = GameDatas.Instance.userData.Divisions.player[i];
			dd.index = i;
			dd.unique = "第" + i.ToString("000") + "てすと師団";
			dd.leader = 0;
			dd.dominion = 1;
			for (int j = 0; j < 6; j++) {
				// Division i takes player units i*6 to i*6+5, so 36 units are needed; e.g.
				// division 2 gets units 12-17, each marked standby 0.
				dd.SetUnit(j, GameDatas.Instance.userData.UnitData.player[i*6+j]);
				GameDatas.Instance.userData.UnitData.player[i*6+j].standby = 0;
			}
			// The division's trick is taken from its leader, unit slot 0.
			dd.trick = dd.unit[dd.leader].trick;
			dd.force = 0;
			dd.barrier = 0;
			dd.wall = 0;
			GameDatas.Instance.userData.Divisions.player[i] = dd;
		}
		Debug.Log("テスト用プレイヤー師団作成 終了---");
	}

	/// <summary>
	///  //デバック用
	/// </summary>
	void CreatePlayerDivisionTest2(){
		Debug.Log("Divisions.players." + GameDatas.Instance.userData.Divisions.players.Count);
		

		for (int i = 0; i < 10; i ++) 
		{
			DataSet.DivisionData dd = new DivisionData();
			dd.index = i;
			dd.unique = "第" + i.ToString("000") + "テスト師団Sub";
			dd.leader = 0;
			dd.dominion = 1;
			for (int j = 0; j < 6; j ++) {
				// Unit i*6+j gets division i and location j; e.g. i = 1, j = 2 puts unit 8 in
				// division 1 at location 2.
				GameDatas.Instance.userData.UnitData.player[i*6+j].division = i;
				GameDatas.Instance.userData.UnitData.player[i*6+j].location = j;
				dd.divs[j] = GameDatas.Instance.userData.UnitData.player[i*6+j].index;
			}
			dd.trick = dd.unit[dd.leader].trick;
		}
		Debug.Log("テスト用プレイヤー師団作成2 終了---");

	}

	public void OnDataReset(){
	}

	public void OnDataResetData(List<bool> b){
		GameDatas.Instance.avgDataUser.scenarioLog.Clear();
	}

	public void OnCreateData(){
	}

	public void OnReturnTitle(){
		// Returning to title zeroes every int and byte flag in place without reallocating the
		// arrays.
		for(int i=0;i<Flags.Length;i++){
			Flags[i] = 0;
		}
		for(int i=0;i<Flags8.Length;i++){
			Flags8[i] = 0;
		}
	}
}
