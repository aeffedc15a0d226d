/*
 * Starts a mission straight from the scene. When IsStart is set and the root manager has not
 * started, Start fills the game data from the inspector fields through SetData and then goes to
 * root node _number with _file. Update copies the enemy division and unit lists into the inspector
 * fields while updates is true.
 */
using UnityEngine;
using System.Collections.Generic;
using DataSet;

public class TestMapLOader : MonoBehaviour {
	
	public string mission;
	public int select;
	[SerializeField] private int _number;
	[SerializeField] private string _file;

    [SerializeField] bool IsStart = false;
   
	void Start(){
        if (IsStart && !RootManagers.RootManager.isStart) {
            SetData();
            RootManagers.RootManager.GoToRootNode(_number, _file);
        }
	}
	
	public string mapname;
	public string missionset;
	public bool missionenable = true;
	public int  difficulty = 1;
	
    public List<UnitData> uenemy;
    public List<DivisionData> denemy;
    public bool updates= true;
    void Update() {
        if (updates) {
            denemy = GameDatas.Instance.userData.Divisions.enemy;
            uenemy = GameDatas.Instance.userData.UnitData.enemy;
        }
    }

	/// <summary>
	/// The mission has to be set before missionData is read, and the map base has to be built
	/// before the enemy units are created from the enemy divisions.
	/// </summary>
	public void SetData() {
		GameDatas.Instance.userData.fieldMap.selectID = select;
		GameDatas.Instance.userData.gameData.difficulty = difficulty;
        Debug.Log( "----->gameData.mission = " + mission );
        GameDatas.Instance.userData.gameData.SetMissionDataSet(mission);
        Debug.Log( "----->fieldMap.missionData = " + GameDatas.Instance.userData.gameData.missionData.name );
        string md= GameDatas.Instance.userData.gameData.missionData.mapdataset;
		Debug.Log( "fieldMap.SetMapBase = " + GameDatas.Instance.userData.gameData.missionData.mapdataset );
		GameDatas.Instance.userData.fieldMap.SetMapBase( GameDatas.Instance.userData.gameData.missionData.mapdataset , GameDatas.Instance.userData.gameData.difficulty ,string.Empty, GameDatas.Instance.userData.Divisions.enemy   );
		GameDatas.Instance.userData.Divisions.CreateEnemyUnits( GameDatas.Instance.userData.Divisions.enemy, GameDatas.Instance.userData.UnitData.enemy );
    }
}
