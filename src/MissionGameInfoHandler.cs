/*
 * Fills a mission-result panel from the user's save data when the component starts. It shows
 * action points against their cap, law, chaos, the ruin value, the gate flag and nine unit slots.
 * DrawList passes each slot's mask flag to DrawUnit, which reads life, two values and an icon
 * variant from the shared Flags array. Slots 5 to 7 receive -1, so their icon is never switched.
 */
using UnityEngine;
using CoreSystem;
using DataSet;

//----------------------------------------------------------------------------------------------
// 任務成功報酬のハンドラ
//----------------------------------------------------------------------------------------------
public class MissionGameInfoHandler : ComponentsBase
{
	[SerializeField][SetComponent("moved")]     valueControl _moved;
	[SerializeField][SetComponent("law")]       valueControl _law;
	[SerializeField][SetComponent("chaos")]     valueControl _chaos;
	[SerializeField][SetComponent("ruin")]      valueControl _ruin;
	[SerializeField][SetComponent("gate")]      valueControl _gate;
	/// <summary>
	/// Nine entries, indexed 0 to 8 to match DrawUnit's ix; slot 8 reads its flags at different
	/// offsets.
	/// </summary>
	[SerializeField][SetComponent("unit{0}", 9)]	GameObject[] _unit;
	[SerializeField][SetComponent("unit{0}/Value0", 9)]	valueControl[] _value0;
	[SerializeField][SetComponent("unit{0}/Value1", 9)]	valueControl[] _value1;
	//----------------------------------------------------------------------------------------------
	void Start(){
		DrawList();
	}
	//----------------------------------------------------------------------------------------------
	public void DrawList(){
		// 行動力
		_moved.value1 = _userData.gameData.moved;
		_moved.max1   = HDDataSetDef.MAXMOVED;

		// 法
		_law.value1 = _userData.gameData.law;
		//混沌
		_chaos.value1 = _userData.gameData.chaos;
		// 破壊
		if (_ruin != null)
		{
			// The ruin row is hidden when its value is zero. Like the gate row, it is skipped
			// entirely when it is not wired into the layout.
			_ruin.gameObject.SetActive(_userData.gameData.ruin != 0);
			_ruin.value1 = _userData.gameData.ruin;
		}
		// 門
		if (_gate != null)
		{
			_gate.gameObject.SetActive(_userData.Flags[(int)HDDataSetFlagDef.FLAG.GATE] != 0);
			_gate.value1 = _userData.Flags[(int)HDDataSetFlagDef.FLAG.GATE];
		}

		DrawUnit(0, _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT0UNITMASK]);
		DrawUnit(1, _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT1UNITMASK]);
		DrawUnit(2, _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT2UNITMASK]);
		DrawUnit(3, _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT3UNITMASK]);
		DrawUnit(4, _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT4UNITMASK]);
		// -1 matches none of DrawUnit's icon cases, so these slots keep whatever image they
		// already show.
		DrawUnit(5, -1);
		DrawUnit(6, -1);
		DrawUnit(7, -1);
		DrawUnit(8, _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNITLEUNITMASK]);
	}
	//----------------------------------------------------------------------------------------------
	public void DrawUnit(int ix, int b){
		if(ix != 8){

			// A positive max-life flag marks the slot as occupied; for ix 3 this reads
			// UNIT0MAXLIFEP + 4.
			if (_userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT0MAXLIFEP + ix + 1] > 0)
			{
				_unit[ix].SetActive(true);
				_value0[ix].value1 = _userData.Flags[ix + 1];
				_value1[ix].value1 = _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT0R1 + ix + 1];
				switch(b){
				// The mask value picks prefix a, b or c with the slot number appended, so b 1 at
				// ix 2 loads mis_ic_b2; any other value leaves the icon as it was.
				case 0: _value0[ix].SetImage("mis_ic_a" + ix); break;
				case 1: _value0[ix].SetImage("mis_ic_b" + ix); break;
				case 2: _value0[ix].SetImage("mis_ic_c" + ix); break;
				}
			}
			else
			{
				_unit[ix].SetActive(false);
			}
		}else{
			// For ix 8 this reads UNIT0MAXLIFEP + 19, and the first value below reads Flags[19].
			if (_userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT0MAXLIFEP + ix + 11] > 0)
			{
				_unit[ix].SetActive(true);
				_value0[ix].value1 = _userData.Flags[ix + 11];
				_value1[ix].value1 = _userData.Flags[(int)HDDataSetFlagDef.FLAG.UNIT0R1 + ix + 1];
				switch(b){
				case 0: _value0[ix].SetImage("mis_ic_a" + ix); break;
				case 1: _value0[ix].SetImage("mis_ic_b" + ix); break;
				case 2: _value0[ix].SetImage("mis_ic_c" + ix); break;
				}
			}
			else
			{
				_unit[ix].SetActive(false);
			}
		}
	}
}
