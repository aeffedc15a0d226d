/*
 * Computes mission-clear rewards from the current save. Turns left against the goal are ranked
 * through threshold tables and drive stone amounts, the medal count and a material multiplier.
 * Kill and territory counts give bonus flags. Every property reads live game data on each access,
 * so its result follows the save.
 */
using UnityEngine;
using DataSet;
using System;
using System.Collections.Generic;

//----------------------------------------------------------------------------------------------
// 報酬計算クラス
//----------------------------------------------------------------------------------------------
public class MissionReward : MonoBehaviour
{
	//----------------------------------------------------------------------------------------------
	GameData     gamedata{
		get{return GameDatas.Instance.userData.gameData;}
	}
	ForceData    force{
		get{return GameDatas.Instance.userData.forceData;}
	}
	FieldMapSaveSet field{
		get{return GameDatas.Instance.userData.fieldMap;}
	}
	//----------------------------------------------------------------------------------------------
	// 目標ターンとの差
	public int DiffTurn {
		// The goal minus the turns already used; a goal of 10 with a mission count of 4 gives 7.
		get { return gamedata.missionData.goal - (gamedata.missions - 1); } // 残りターン
	}
	// 評価値
	public int EvaluateTurn {
		get {
			int i = 0;
			// Returns the first index whose threshold is at most DiffTurn, or the last index when
			// none qualifies.
			for (; i < HDDataSetDef.REMBORDER.Count - 1; i++) {
				if (HDDataSetDef.REMBORDER [i] <= DiffTurn) {
					break;
				}
			}
			return i;
		}
	}
	// 攻撃情勢
	public int AddKilling {
		get {
			if (gamedata.missionData.attacks <= force.killing) {
				return 1;
			} else {
				return 0;
			}
		}
	}
	// 評価地獲得ボーナス
	public int AddField {
		get {
			int x = force.domestic.mapOverrideCount [0] ; // 青
			int y = force.domestic.mapOverrideCount [3]; // 黄緑
			Debug.Log ("x=" + x + " y=" + y);
			return x == y ? 1 : 0;
		}
	}
	// 達成評価地数比率
	public double RateField {
		get {
			double x = force.domestic.mapOverrideCount [0] ; // 青
			double y = force.domestic.mapOverrideCount [3]; // 黄緑
			// A yellow-green count of zero gives a ratio of 0 for
			// RewardMedallion.
			return y == 0d ? 0d : x / y;
		}
	}
	//----------------------------------------------------------------------------------------------
	public List<int> GetStone(){
		List<int> ret = HDDataSetDef.SetInitialize<int> (HDDataSetDef.REMGETMATERIAL.Count, 0);
		for (int i = 0; i < HDDataSetDef.REMGETMATERIAL.Count; i++) {
			// Each entry is clamped into 0..10; a REMSTONE value of 5, difficulty 3 and a material
			// offset of 1 give 5.
			ret [i] =  HDDataSetDef.REMSTONE [EvaluateTurn] + gamedata.difficulty - 2 - HDDataSetDef.REMGETMATERIAL [i];
			ret [i] = ret [i] > 10 ? 10 : ret [i] < 0 ? 0 : ret [i];
		}
		return ret;
	}
	// 国家メダル報酬
	public int RewardMedallion{
		get{
			// Only sqrt(RateField) is halved; a point value of 16 and a ratio of 1 give 4 + 0.5,
			// truncated to 4.
			return (int)(Math.Sqrt(HDDataSetDef.REMPOINT [EvaluateTurn]) + Math.Sqrt(RateField) / 2d);
		}
	}
	//----------------------------------------------------------------------------------------------
	// 材料報酬倍率
	public int RateMaterialEvaluate{
		get{
			// DiffTurn + 1, clamped between MINMEDALLIONREWARD and MAXMEDALLIONREWARD.
			int ret = DiffTurn + 1 > HDDataSetDef.MAXMEDALLIONREWARD ? HDDataSetDef.MAXMEDALLIONREWARD : DiffTurn + 1 < HDDataSetDef.MINMEDALLIONREWARD ? HDDataSetDef.MINMEDALLIONREWARD :DiffTurn + 1;
			Debug.Log ("倍率：" + ret + " ClearTurn：" + DiffTurn);
			return ret;
		}
	}
	// 材料報酬
	public List<int> GetRewardMaterial(){
		List<int> ret = field.GetMapBaseOverrideMaterial(); // 評価地での獲得数
		for (int i = 0; i < ret.Count; i++) {
			Debug.Log ("retlst["+i+"]=" + ret[i] + " force.domestic.city["+i+"].adds=" + force.domestic.city[i].adds + " RateMaterialEvaluate=" + RateMaterialEvaluate);
			// force.domestic.city needs at least as many entries as the base list.
			ret [i] = ( ret [i] + force.domestic.city [i].adds )* RateMaterialEvaluate;
		}
		return ret;
	}
	//----------------------------------------------------------------------------------------------
	//　攻略スコアレート
	public double ScoreRate{
		get{
			// The score divided twice by n, with n = turn + missions + 1, then scaled by
			// difficulty / (difficulty2 + 1). Score 400, n 10, difficulty 2 and difficulty2 1 give
			// 4.
			return (double)force.result[gamedata.chapter].score / (double)(gamedata.turn + gamedata.missions + 1) /
				(double)(gamedata.turn + gamedata.missions + 1) * (double)gamedata.difficulty * 100d / (double)((gamedata.difficulty2 + 1)*100);
		}
	}
	// 攻略スコア評価
	public int EvaluateScoreRate{
		get{
			int i = 0;
			// The same scan as EvaluateTurn: the first threshold the rate reaches, otherwise the
			// last index.
			for (; i < HDDataSetDef.REMSCORERATE.Count - 1; i++) {
				if (ScoreRate >= (double)HDDataSetDef.REMSCORERATE [i]) {
					break;
				}
			}
			return i;
		}
	}
}
