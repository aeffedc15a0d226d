/*
 * Holds the map state that is saved with the game and the turn logic that changes it: the list of
 * bases, the selected base, the attack flag for this turn and the player bases that border others.
 * Master terrain and the scene handlers are not serialized, so RestorData must run after a load to
 * rebuild them. SetMapBase reads a mission's bases and creates the enemy divisions standing on
 * them. SetBattleResult then applies one finished battle, and TurnEnd applies any result still
 * pending, moves enemies, returns off-map divisions and runs income. Neighbour lookups merge each
 * base's link array with the targets of the registered scene handlers.
 */
using System;
using System.Collections.Generic;
using CoreSystem;

namespace DataSet
{
	/// <summary>
	/// 地図の状態
	/// </summary>
	[Serializable]
	public class FieldMapSaveSet
	{
		// 選択中の拠点 (-1 = 無し)
		public int selectID = -1;
		public string selectBgm = string.Empty;
		// 現在の地図の拠点
		public List<MapBaseDataSet> mapBase = new List<MapBaseDataSet>();
		// このターンに攻撃・占領をした（MapView は自軍の攻撃線を引き直さない）。ターン終了で下ろす
		public bool IsAttackMap;
		// 敵拠点に接する自軍拠点
		public List<int> playerConnectsMap = new List<int>();

		// 地形のマスターデータ
		[NonSerialized]
		public List<GeographDataSet> geographData;

		// シーン上の拠点ハンドラ（拠点のつながりを持つ）
		[NonSerialized]
		private Dictionary<int, MapBaseHandler> mapBaseCashe;

		/// <summary>
		/// Starts an empty map: terrain master is read fresh, and bases, handler cache, border list
		/// and selection are all cleared.
		/// </summary>
		public void InitRead()
		{
			geographData = BinaryLoad.ReadDataSet<GeographDataSet>();
			mapBase = new List<MapBaseDataSet>();
			mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			playerConnectsMap = new List<int>();
			selectID = -1;
			selectBgm = string.Empty;
		}

		/// <summary>
		/// ロード後に保存しないデータを戻す
		/// </summary>
		public void RestorData()
		{
			// Keeps an already loaded terrain list and only reads the master when the field is
			// null after deserialization.
			geographData = geographData ?? BinaryLoad.ReadDataSet<GeographDataSet>();
			// Handlers are scene objects and are never saved, so the cache starts empty; each
			// handler must register again through SetMapBaseCashe before GetMapHandleTartget can
			// see its targets.
			mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			SetGeograph();
		}

		private void SetGeograph()
		{
			foreach (var b in mapBase)
			{
				// A terrain number outside the list leaves geographDataSet null, so
				// GetGeographData can return null for a valid base.
				b.geographDataSet = b.geograph >= 0 && b.geograph < geographData.Count ? geographData[b.geograph] : null;
			}
		}

		/// <summary>
		/// ミッションの拠点データを読む (dataset + override が名前)。
		/// 拠点の divisions のうち difficulty 以下のものを敵師団 enemy に作り、拠点の corps に置く
		/// （ユニットは DivisionDataControl.CreateEnemyUnits が divs のマスター番号から作る）
		/// </summary>
		public void SetMapBase(string dataset, int difficulty, string over, List<DivisionData> enemy)
		{
			// The data set name is the two strings joined as given, and this replaces every base
			// from the previous mission.
			mapBase = BinaryLoad.ReadDataSet<MapBaseDataSet>(dataset + over);
			// Runs after the read so the new bases get their terrain objects and the handler cache
			// is emptied.
			RestorData();
			playerConnectsMap = new List<int>();
			IsAttackMap = false;

			// 前の戦闘設定は新しい敵師団を指さないので消す
			GameDatas.Instance.userData.gameData.battleSettingData.Clear();
			List<UnitDataSet> master = GameDatas.Instance.userData.UnitDataSet;
			enemy.Clear();
			foreach (var b in mapBase)
			{
				foreach (var s in b.divisions)
				{
					// Divisions whose difficulty is above the game difficulty are skipped, so a
					// higher difficulty only adds divisions.
					if (s.difficulty > difficulty) continue;
					var d = new DivisionData();
					// index and listIndex both equal the division's position in enemy, which lets
					// corps entries and battling[1] index the enemy list directly.
					d.index = enemy.Count;
					d.listIndex = enemy.Count;
					d.unique = s.name;
					d.dominion = b.dominion;
					d.dominions = 1;
					// Unit ids past UNITMAX are dropped, and slots with no id keep whatever divs
					// already holds.
					for (int i = 0; i < s.units.Length && i < DivisionData.UNITMAX; i++)
					{
						// An id missing from the unit master gives -1 from FindIndex.
						d.divs[i] = master.FindIndex(a => a.id == s.units[i]);
					}
					enemy.Add(d);
					AddCorps(b, d);
				}
			}
		}

		/// <summary>
		/// 拠点 b の空いた枠に敵師団 d を置く（空きが無ければ地図の外 position -1）
		/// </summary>
		private void AddCorps(MapBaseDataSet b, DivisionData d)
		{
			// Takes the first free corps slot; corps holds ten slots, so an eleventh division at
			// one base finds none.
			int n = Array.IndexOf(b.corps, -1);
			if (n != -1)
			{
				b.corps[n] = d.index;
			}
			// A division with no free slot gets position -1, and TurnEnd later tries to bring it
			// back to a base of its own dominion.
			d.position = n != -1 ? b.id : -1;
		}

		/// <summary>
		/// 敵師団 d を拠点から外し、地図の外 (position -1) に出す
		/// </summary>
		private void RemoveCorps(DivisionData d)
		{
			foreach (var b in mapBase)
			{
				// Searches every base, so a division listed in more than one base is cleared from
				// all of them.
				int n = Array.IndexOf(b.corps, d.index);
				if (n != -1) b.corps[n] = -1;
			}
			d.position = -1;
		}

		/// <summary>
		/// 勝った戦闘で拠点 b を占領できる：自軍拠点でなく、負けた敵師団 enemy の他に守備が残らない
		/// </summary>
		public bool CanOccupy(MapBaseDataSet b, int enemy)
		{
			// Example: corps {3, -1, -1, ...} with enemy 3 gives true, but corps {3, 5, -1, ...}
			// gives false because division 5 still defends.
			return b.dominion != 1 && Array.TrueForAll(b.corps, a => a == -1 || a == enemy);
		}

		/// <summary>
		/// True when at least one corps slot is -1.
		/// </summary>
		private bool IsCorpsFree(MapBaseDataSet b)
		{
			return Array.IndexOf(b.corps, -1) != -1;
		}

		public List<MapBaseDataSet> GetActiveMapBase()
		{
			return mapBase;
		}

		public MapBaseDataSet GetMapBase(int id)
		{
			return mapBase.Find(a => a.id == id);
		}

		public GeographDataSet GetGeographData(int id)
		{
			var b = GetMapBase(id);
			return b != null ? b.geographDataSet : null;
		}

		/// <summary>
		/// シーンの拠点ハンドラを登録し、その拠点のデータを返す
		/// </summary>
		public MapBaseDataSet SetMapBaseCashe(int id, MapBaseHandler h)
		{
			if (mapBaseCashe == null)
			{
				mapBaseCashe = new Dictionary<int, MapBaseHandler>();
			}
			mapBaseCashe[id] = h;
			return GetMapBase(id);
		}

		/// <summary>
		/// つながっている拠点の id
		/// </summary>
		public List<int> GetMapHandleTartget(int id)
		{
			// Neighbours from base links are matched in both directions: the base's own link list,
			// plus every base that lists this id. ret is kept free of duplicates throughout.
			var ret = new List<int>();
			// 拠点データの link（両向き）
			foreach (var b in mapBase)
			{
				if (b.id == id)
				{
					foreach (int t in b.link)
					{
						if (!ret.Contains(t)) ret.Add(t);
					}
				}
				else if (Array.IndexOf(b.link, id) != -1 && !ret.Contains(b.id))
				{
					ret.Add(b.id);
				}
			}
			// Before any handler registers, only the saved link data is used.
			if (mapBaseCashe == null)
			{
				return ret;
			}
			// シーンの拠点ハンドラの target
			MapBaseHandler h;
			// Adds the targets this base's own scene handler points to.
			if (mapBaseCashe.TryGetValue(id, out h))
			{
				foreach (var t in h.target)
				{
					if (t != null && !ret.Contains(t.id)) ret.Add(t.id);
				}
			}
			// Reverse direction: any registered handler that targets this id makes its key a
			// neighbour too.
			foreach (var kv in mapBaseCashe)
			{
				if (kv.Value != null && kv.Value.target.Exists(t => t != null && t.id == id) && !ret.Contains(kv.Key))
				{
					ret.Add(kv.Key);
				}
			}
			return ret;
		}

		/// <summary>
		/// 自軍が攻撃できる拠点か（自軍拠点に接する他勢力の拠点、または攻められている自軍拠点）
		/// </summary>
		public bool IsPlayerAttack(MapBaseDataSet b)
		{
			// A null base, such as the result of GetMapBase for an unknown id, cannot be attacked.
			if (b == null)
			{
				return false;
			}
			// A player base can only be fought over while enemy divisions stand on it.
			if (b.dominion == 1)
			{
				return b.IsDominionPlayerToEnamy();
			}
			// A neutral or enemy base counts when any neighbour is a player base.
			foreach (int n in GetMapHandleTartget(b.id))
			{
				var t = GetMapBase(n);
				if (t != null && t.dominion == 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 反撃できる（敵に攻められている）自軍拠点
		/// </summary>
		public List<MapBaseDataSet> GetPlayerToEnemyBaseAttackMap()
		{
			return mapBase.FindAll(a => a.IsDominionPlayerToEnamy());
		}

		/// <summary>
		/// 自軍拠点を攻めている敵師団
		/// </summary>
		public List<DivisionData> GetEnamyToBaseDivisionAtack(List<DivisionData> enemy)
		{
			var ret = new List<DivisionData>();
			foreach (var b in GetPlayerToEnemyBaseAttackMap())
			{
				foreach (int c in b.corps)
				{
					var d = enemy.Find(a => a.index == c);
					if (d != null && !ret.Contains(d)) ret.Add(d);
				}
			}
			return ret;
		}

		/// <summary>
		/// 敵の本拠（国土 head の拠点）をすべて自軍が取った＝作戦目標の達成
		/// </summary>
		public bool IsEnamyToBaseHq()
		{
			// Exists is needed because TrueForAll over a map with no head bases would return true
			// and end the mission at once.
			return mapBase.Exists(a => a.head) && mapBase.TrueForAll(a => !a.head || a.dominion == 1);
		}

		/// <summary>
		/// 他勢力の拠点に接する自軍拠点を記録する
		/// </summary>
		public void TurninPlayerToBase()
		{
			// Rebuilt from scratch on every call, so bases lost since the last call drop out.
			playerConnectsMap = new List<int>();
			foreach (var b in mapBase)
			{
				if (b.dominion != 1) continue;
				foreach (int n in GetMapHandleTartget(b.id))
				{
					var t = GetMapBase(n);
					if (t != null && t.dominion != 1)
					{
						playerConnectsMap.Add(b.id);
						// break keeps each player base in the list once, however many foreign
						// neighbours it has.
						break;
					}
				}
			}
		}

		/// <summary>
		/// 守備のいない拠点 b を自軍師団 d で占領する（d は今のターンは出撃済み）
		/// </summary>
		public void SetOccupation(MapBaseDataSet b, DivisionData d)
		{
			// Taken without a battle, so no division is removed and no battle result is counted.
			b.dominion = 1;
			AddLog("log002", b.name);
			// Marks the occupying division as having acted this turn.
			d.SetStandby();
			IsAttackMap = true;
		}

		/// <summary>
		/// 終わった戦闘（battleSettingData[0]）の結果を地図に反映する。反映したら result[0] を 0 に戻す。
		/// 負けた・全滅した敵師団は地図の外へ（全滅は撃破数に数える）。
		/// 自軍拠点で負ければ陥落、他の拠点で勝って守備が残らなければ占領。
		/// </summary>
		public void SetBattleResult()
		{
			userDataSet u = GameDatas.Instance.userData;
			// With no battle setting, or during a scripted event battle, the map is left
			// unchanged.
			if (u.gameData.battleSettingData.Count == 0 || u.gameData.eventBattle) return;
			GameData.BattleSettingData bs = u.gameData.battleSettingData[0];
			if (bs.result[0] == 0) return;

			// A negative result counts as a player win; any positive one is a loss.
			bool win = bs.result[0] < 0;
			// battling[1] is used as an index into the enemy list, which SetMapBase keeps equal to
			// listIndex.
			DivisionData e = u.Divisions.enemy[bs.battling[1]];
			AddLog("log001", bs.baseName, u.Divisions.player[bs.battling[0]].unique, e.unique,
				TextResource.Get("scene_battle", BattleSystem.BattleCalc.ResultText(bs.result[0])));
			// resultNow[0] counts wins and resultNow[1] losses.
			u.forceData.resultNow[win ? 0 : 1]++;
			// The enemy leaves the map when it lost, and also when the player lost but the enemy
			// division was wiped out anyway.
			if (win || e.CheckAllDeath())
			{
				// Only a wiped-out division adds to the kill count; one that merely lost does not.
				if (e.CheckAllDeath()) u.forceData.killing++;
				RemoveCorps(e);
			}
			MapBaseDataSet b = GetMapBase(bs.mapBase);
			if (b != null)
			{
				// Losing at a player base hands it to the enemy division's own dominion.
				if (b.dominion == 1 && !win)
				{
					b.dominion = e.dominion;
					AddLog("log003", b.name);
				}
				else if (win && CanOccupy(b, e.index))
				{
					b.dominion = 1;
					AddLog("log002", b.name);
				}
			}
			// Set even after a loss, so MapView treats the map as changed this turn.
			IsAttackMap = true;
			bs.result[0] = 0;
		}

		/// <summary>
		/// ターン終了：残った戦果の反映、敵に居座られた自軍拠点の陥落、敵の進攻（2 師団以上いる敵拠点から
		/// 1 師団が隣の自軍拠点へ）、地図の外の敵師団の復帰（待機が明けたもの、全快して自勢力の拠点へ）、
		/// 待機（standby）を 0 に戻す、ターン数を進める、拠点数を数え直して資源の収入（ForceData.TurnEnd）
		/// </summary>
		public void TurnEnd()
		{
			userDataSet u = GameDatas.Instance.userData;
			// Applies any battle result still pending before the map moves on.
			SetBattleResult();

			// Player bases that still hold enemy corps after the battles fall to the dominion of
			// the first enemy found there.
			foreach (var b in GetPlayerToEnemyBaseAttackMap())
			{
				b.dominion = u.Divisions.GetEnemys(b.corps)[0].dominion;
				AddLog("log003", b.name);
			}

			foreach (var b in mapBase)
			{
				// Only enemy-held bases can launch an advance; neutral (0) and player (1) bases
				// are skipped.
				if (b.dominion == 0 || b.dominion == 1) continue;
				List<DivisionData> ds = u.Divisions.GetEnemys(b.corps);
				// At least two divisions are required, so the origin base always keeps one
				// defender.
				if (ds.Count < 2) continue;
				foreach (int n in GetMapHandleTartget(b.id))
				{
					var t = GetMapBase(n);
					if (t != null && t.dominion == 1 && IsCorpsFree(t))
					{
						// The last division in the list moves to the first neighbouring player
						// base that has a free slot.
						RemoveCorps(ds[ds.Count - 1]);
						AddCorps(t, ds[ds.Count - 1]);
						// At most one division advances from each base per turn.
						break;
					}
				}
			}

			foreach (var d in u.Divisions.enemy)
			{
				// Only divisions off the map (position -1) that are not on standby return.
				if (d.position != -1 || d.IsStandby()) continue;
				// A head base of the same dominion is preferred, and any base of that dominion
				// with a free slot is the fallback; with neither, the division stays off the map.
				var b = mapBase.Find(a => a.head && a.dominion == d.dominion && IsCorpsFree(a))
					?? mapBase.Find(a => a.dominion == d.dominion && IsCorpsFree(a));
				if (b == null) continue;
				foreach (var ud in d.unit)
				{
					// Returning divisions come back with every unit at full HP.
					if (ud != null) ud.hp.now = ud.hp.max;
				}
				AddCorps(b, d);
			}

			foreach (var ud in u.UnitData.player)
			{
				// Only positive standby values are reset; -1 is left as it is.
				if (ud.standby > 0) ud.standby = 0;
			}
			foreach (var ud in u.UnitData.enemy)
			{
				if (ud.standby > 0) ud.standby = 0;
			}

			// Advances the turn counter within the mission.
			u.gameData.missions++;
			IsAttackMap = false;
			// Base counts are refreshed first so the income in ForceData.TurnEnd uses the new
			// ownership.
			u.forceData.domestic.UpdateDatas(this);
			u.forceData.TurnEnd();
		}

		/// <summary>
		/// 行動ログ（情報画面のログ）に文字表 scene_mapselector の key の行を書く
		/// </summary>
		private void AddLog(string key, params object[] args)
		{
			// The text table entry is a format string, and args fill its placeholders in order.
			GameDatas.Instance.userData.activeLogControl.AddActiveLog(string.Format(TextResource.Get("scene_mapselector", key), args));
		}

		/// <summary>
		/// 自軍拠点の資源の合計（難易度の係数を掛ける）
		/// </summary>
		public List<int> GetMapBaseOverrideMaterial()
		{
			// One total per resource, four in all, starting at 0.
			var ret = HDDataSetDef.SetInitialize(4, 0);
			int difficulty = GameDatas.Instance.userData.gameData.difficulty;
			foreach (var b in mapBase)
			{
				if (b.dominion != 1) continue;
				for (int i = 0; i < 4; i++)
				{
					// The coefficient table has six entries per difficulty, with resources at
					// offsets 0–3. For example, difficulty 2 and resource 1 read index 13, and a
					// material of 50 with a coefficient of 1.5 adds 75.
					ret[i] += (int)(b.material[i] * HDDataSetDef.DIFFICULTYCOEFF[difficulty * 6 + i]);
				}
			}
			return ret;
		}
	}
}
