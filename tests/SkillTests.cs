using System;
using System.Collections.Generic;
using System.Linq;
using Conditions;
using CoreSystem;
using DataSet;
using SkillConfig;
using UnityEngine;
using Xunit;

/// <summary>The skill registry, a unit's skill list, skill effects at battle timings,
/// unit status, mission unlocking and item use.</summary>
public class SkillTests
{
	static string Ids(IEnumerable<SkillBase> skills)
	{
		return string.Join(",", skills.Select(s => s.id));
	}

	static GameDatas NewGame()
	{
		Host.Reset();
		return Scene.NewGame();
	}

	/// <summary>A new game's player divisions 0 and 1 as the two sides (dominions 0 and 1).</summary>
	static void Sides(out DivisionData a, out DivisionData b)
	{
		GameDatas gd = NewGame();
		a = gd.userData.Divisions.player[0];
		b = gd.userData.Divisions.player[1];
		a.dominions = 0;
		b.dominions = 1;
	}

	[Fact]
	public void RegistryFindsEverySkillClassAndMakesOneByTypeIdAndName()
	{
		Host.Reset();
		SkillListControl list = new SkillListControl();

		Assert.Equal(304, list.listCount);
		// Every sample was made through the constructor, which ran the class's setInfo.
		Assert.All(list.getClassAllInstance(), s => Assert.False(string.IsNullOrEmpty(s.id)));

		SkillBase z = list.getClassFindType("SkillConfig.Skill_Z001");
		Assert.IsType<Skill_Z001>(z);
		Assert.Equal("Z001", z.id);
		Assert.Equal(SkillBase.SkillTiming.ラウンド, z.timing);
		Assert.Equal(SkillBase.SkillHierarchy.Passive9, z.hierarchy);
		Assert.Equal(SkillBase.MAXCOUNT, z.count);
		Assert.DoesNotContain(z, list.getClassAllInstance());

		SkillBase poison = list.getClassFindId("H103");
		Assert.IsType<Skill_H103>(poison);
		Assert.Equal("毒化攻撃", poison.name);
		Assert.Equal(SkillBase.SkillHierarchy.Passive2, poison.hierarchy);

		SkillBase buff = list.getClassFindName("攻撃強化");
		Assert.Equal("TCS090", buff.id);
		Assert.Equal(SkillBase.SkillTiming.チャージ後即発動, buff.timing);

		DivisionData from = new DivisionData();
		SkillBase barrier = list.getClassFindId("E005", from, new DivisionData(), null, null, 3, 40);
		Assert.Equal(3, barrier.count);
		Assert.Equal(40, barrier.power);
		Assert.Same(from, barrier.divFrom);

		Assert.Null(list.getClassFindId("X999"));
		Assert.Null(list.getClassFindName("no such skill"));
	}

	[Fact]
	public void UnitSkillsAddDeleteSortAndIntegrate()
	{
		GameDatas gd = NewGame();
		UnitData ud = gd.userData.UnitData.player[0];
		UnitSkills us = ud.skills;
		Assert.Equal("Z001", Ids(us.skills.skill));

		us.AddSkillsId("H103", 30);
		SkillBase e005 = us.AddSkillsId("E005", 20, ud.location, 0);
		us.AddSkillsName("戦術補助", 5, ud.location, 0);
		us.AddSkillsId("O002", 7, ud.location, 0);
		us.AddSkillsId("E005", -25, ud.location, 0);
		us.AddSkillsId("R007", 5, ud.location, 0, -1, (int)SkillBase.SkillMode.Item);
		us.AddSkillsId("R007", 3, ud.location, 0, -1, (int)SkillBase.SkillMode.Item);
		Assert.Null(us.AddSkillsId("X999", 1));
		Assert.Equal(8, us.skills.SkillCount);
		Assert.Equal(20, e005.power);
		Assert.Equal(ud.location, e005.index);
		Assert.Equal(0, e005.dominion);

		us.skills.Sort();
		List<int> tiers = us.skills.skill.ConvertAll(s => (int)s.hierarchy);
		Assert.Equal(tiers.OrderBy(t => t), tiers);
		Assert.Equal("Z001", us.skills.skill.Last().id);

		us.skills.Integrate();
		Assert.Equal("O002,R007,E005,H103,Z001", Ids(us.skills.skill));
		// Passive duplicates add up, others keep the larger magnitude, item duplicates keep the first.
		Assert.Equal(12, us.skills.GetSkillIdActive("O002").power);
		Assert.Equal(-25, us.skills.GetSkillIdActive("E005").power);
		Assert.Equal(5, us.skills.GetSkillIdActive("R007").power);

		Assert.True(us.skills.Del("H103"));
		Assert.False(us.skills.Del("H103"));
		Assert.True(us.skills.Del("E005", 0));
		Assert.Equal("O002,R007,Z001", Ids(us.skills.skill));
	}

	[Fact]
	public void SavedSkillsRestoreThroughLoadSet()
	{
		GameDatas gd = NewGame();
		SkillsControl sc = gd.userData.UnitData.player[0].skills.skills;
		gd.userData.UnitData.player[0].skills.AddSkillsId("H103", 30, 4, 1, 3);
		gd.userData.UnitData.player[0].skills.AddSkillsId("TCS090", 10, 0, 0);

		// As a save file keeps them: the type names and the skills, through BinaryFormatter.
		List<string> types = CloneObj.CloneObject(sc.GetSkillType());
		List<SkillSaveData> saved = CloneObj.CloneObject(sc.GetSkillBase());

		SkillsControl back = new SkillsControl();
		for (int i = 0; i < types.Count; i++)
		{
			back.AddSkill(gd.userData.skillList.getClassFindType(types[i]));
			back.LoadSet(i, saved[i]);
		}

		Assert.Equal("Z001,H103,TCS090", Ids(back.skill));
		Assert.Equal(sc.skill.Select(s => (s.power, s.count, s.index, s.dominion)), back.skill.Select(s => (s.power, s.count, s.index, s.dominion)));
		Assert.Equal("毒化攻撃", back.skill[1].name);
	}

	[Fact]
	public void RoundEndCountsDownAndDropsExpiredSkills()
	{
		GameDatas gd = NewGame();
		UnitData ud = gd.userData.UnitData.player[0];
		ud.skills.AddSkillsId("H103", 30, -1, 1, 2);
		ud.skills.AddSkillsId("H104", 1);

		ud.skills.skills.RoundEnd(ud);
		Assert.Equal("Z001,H103,H104", Ids(ud.skills.skills.skill));
		Assert.Equal(1, ud.skills.skills.GetSkillIdActive("H103").count);
		// Permanent skills count down below CHECKCOUNT's band and are put back to MAXCOUNT.
		Assert.Equal(SkillBase.MAXCOUNT, ud.skills.skills.GetSkillIdActive("Z001").count);
		Assert.Equal(SkillBase.MAXCOUNT, ud.skills.skills.GetSkillIdActive("H104").count);

		ud.skills.skills.RoundEnd(ud);
		Assert.Equal("Z001,H104", Ids(ud.skills.skills.skill));

		// Two charms (H106) on one unit both expire at once, and their power leaves CalcH106.
		ud.skills.AddSkillsId("H106", 10);
		ud.skills.AddSkillsId("H106", 15);
		ud.battle.CalcH106 = 25;
		ud.skills.skills.RoundEnd(ud);
		Assert.Equal("Z001,H104", Ids(ud.skills.skills.skill));
		Assert.Equal(0, ud.battle.CalcH106);
	}

	[Fact]
	public void SkillsChangeTheirValuesAtTheirBattleTimings()
	{
		Sides(out DivisionData a, out DivisionData b);
		UnitData holder = a.unit[2];
		UnitData victim = b.unit[0];

		// Opening buff E005 (Passive1): the runners pass no acting unit, so setBase finds the holder
		// in the division from the skill's index (its location).
		holder.skills.AddSkillsId("E005", 20, holder.location, 0);
		holder.skills.skills.BattleStartSkillExecCalc0(a, b);
		Assert.Equal(0, holder.battle.CalcE005);
		holder.skills.skills.BattleStartSkillExecCalc1(a, b);
		Assert.Equal(20, holder.battle.CalcE005);
		Assert.Equal(0, a.unit[0].battle.CalcE005);

		// Round start: tactics support O002 adds to the division.
		holder.skills.AddSkillsId("O002", 15, holder.location, 0);
		holder.skills.skills.BattleRoundStartSkillExecCalc(a, b);
		Assert.Equal(15, a.battle.CalcO002);

		// Ailment: poison H103 put on the victim as BattleCalc does, run at the continue step.
		victim.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[1], new int[] { 30 });
		victim.skills.skills.BattleRoundContinueSkillExecCalc2(b, a, victim);
		Assert.Equal(30, victim.battle.CalcH103);
		Assert.Equal(1, victim.skills.skills.GetAilment()[1]);

		// Tactics: TA01 gives its user TCS090, fired after the charge.
		a.SetTacticsData(0, 0, HDDataSetDef.ENUMTACTICSDATASETTIMING.チャージ後即発動, false, b);
		Assert.Equal(new List<string> { "Status" }, a.unit[0].skills.skills.BattleRoundChargedSkillExecCalc(a, b));
		Assert.Equal(10, a.battle.tacticsStatusPlus[0]);

		// Last stand M050 (three or fewer alive): nothing with four of the division alive, its power
		// with three.
		holder.skills.AddSkillsId("M050", 25, holder.location, 0);
		foreach (UnitData u in a.unit.Where(u => u != null && u != holder).Skip(3)) u.hp.now = 0;
		Assert.Equal(4, a.CheckAlive());
		a.AllTimingSkillExecCalc(b);
		Assert.Equal(0, holder.battle.CalcM050);
		a.unit.First(u => u != null && u != holder && !u.DEATH).hp.now = 0;
		a.AllTimingSkillExecCalc(b);
		Assert.Equal(25, holder.battle.CalcM050);
	}

	[Fact]
	public void NormalAttackZ001HitsTheTargetThroughTheLiveBattleCalc()
	{
		Sides(out DivisionData a, out DivisionData b);
		// The battle scene's calculator, found by the skill through GetBattleCalcObj.
		GameObject go = new GameObject("BattleSystem");
		go.AddComponent<BattleSystem.BattleView>();
		BattleSystem.BattleCalc calc = go.AddComponent<BattleSystem.BattleCalc>();
		Host.Frame();
		calc.battleDivision = new List<DivisionData> { a, b };
		calc.StatusDivisionAll();
		UnitData target = b.unit[0];
		int hp = target.hp.now;

		List<string> tags = a.unit[0].skills.skills.BattleUnitSkillExecCalc(a, b, a.unit[0]);

		Assert.True(target.battle.BattleDamages > 0);
		Assert.Equal(hp - target.battle.BattleDamages, target.hp.now);
		Assert.Contains(tags, t => t.StartsWith("attack unit=00"));
		Assert.Contains(tags, t => t.StartsWith("defend unit=10") && t.Contains("damage=" + target.battle.BattleDamages));
	}

	[Fact]
	public void StatusComesFromBaseValuesTitlesAndItems()
	{
		GameDatas gd = NewGame();
		UnitData ud = gd.userData.UnitData.player[0];
		ud.rank = 1;
		ud.SetSkillTitleSkill(0, 0, gd.userData.titelData[0]);
		ud.SetEquip(0, 0);
		ud.SetEquip(1, 1);
		ud.SetBaseSkill(ud.unitDatas, -1);

		ud.skills.skills.StatusExecCalc(ud);

		// Base 20/15/10/10; title R007 +5 pow; loyalty 50 at cost 100 gives -1 to pow/def/spd;
		// sword R007 +5 pow, armour R008 +5 def; rank 1 limit bonus (int)(50 / 10.5) = 4 to pow/def.
		Assert.Equal(new List<int> { 33, 23, 9, 10 }, ud.GetStatusReturn());
		Assert.Equal(new List<int> { 33, 23, 9, 10 }, ud.battle.baseStatus);
	}

	static ConditionsBase Missions(GameDatas gd)
	{
		return (ConditionsBase)Activator.CreateInstance(typeof(ConditionsBase).Assembly.GetType("Conditions.MissionConditions"), gd);
	}

	[Fact]
	public void MissionsOpenFromFlagsScenesAndClears()
	{
		GameDatas gd = NewGame();
		ConditionsBase mc = Missions(gd);
		int[] flags = gd.userData.Flags;

		Assert.True(mc.GetConditions(0));
		Assert.False(mc.GetConditions(-1));

		Assert.False(mc.GetConditions(3));
		flags[80] = 2;
		Assert.True(mc.GetConditions(3));

		// With charachip 3, event 1 plays before mission 14, which waits for its scene S_v001.
		flags[80] = 4;
		flags[84] = 3;
		Assert.True(mc.GetConditions(1));
		Assert.False(mc.GetConditions(14));
		gd.avgDataUser.SetSceneLog("S_v001");
		Assert.False(mc.GetConditions(1));
		Assert.True(mc.GetConditions(14));

		flags[41] = 1;
		flags[21] = 1;
		gd.userData.gameData.missionClear = 1;
		Assert.False(mc.GetConditions(44));
		gd.userData.gameData.missionClear = 2;
		Assert.True(mc.GetConditions(44));

		// The third step of the chain counted in Flags[91] opens once the counter reaches 2.
		flags[84] = 4;
		flags[91] = 2;
		Assert.True(mc.GetConditions(200));
	}

	[Fact]
	public void MissionFlag146OpensAllButTurnOverflowClosesTheStory()
	{
		GameDatas gd = NewGame();
		ConditionsBase mc = Missions(gd);

		gd.userData.Flags[146] = 1;
		Assert.True(mc.GetConditions(-1));
		Assert.True(mc.GetConditions(240));

		gd.userData.gameData.turn = 1001;
		Assert.False(mc.GetConditions(0));
		Assert.False(mc.GetConditions(214));
		Assert.True(mc.GetConditions(215));
	}

	static void UseItem(string id, int count)
	{
		ItemDataSet item = GameDatas.Instance.userData.itemDatas.Find(a => a.id == id);
		object functions = Activator.CreateInstance(typeof(ConditionsBase).Assembly.GetType("Conditions.ItemUseFunctions"), true);
		functions.GetType().GetMethod("OnExecUsed").Invoke(functions, new object[] { item, count, count });
	}

	[Fact]
	public void ItemsRestoreHpAndAddResources()
	{
		Host.Reset();
		TextResource.Initialize("jp");
		GameDatas gd = Scene.NewGame();
		List<ItemDataSet> items = gd.userData.itemDatas;
		UnitData inDivision = gd.userData.UnitData.player[0];
		UnitData inBarrack = gd.userData.UnitData.player[39];
		int hp = inDivision.hp.now;
		int hpBarrack = inBarrack.hp.now;
		int food = gd.userData.forceData.resource[0].now;

		UseItem("E12-03", 1);
		Assert.Equal(hp + 100, inDivision.hp.now);
		Assert.Equal(hpBarrack, inBarrack.hp.now);
		Assert.Equal(2, items.Find(a => a.id == "E12-03").max);

		UseItem("E12-13", 2);
		Assert.Equal(food + 10000, gd.userData.forceData.resource[0].now);
		Assert.Equal(1, items.Find(a => a.id == "E12-13").max);

		Assert.Equal(new[] { "HPが100回復しました,0.75,E12-03,se/SE0222_battlefield", "食料を10000得ました,0.75,E12-13,se/SE0222_battlefield" },
			gd.userData.DialogQueue.Select(q => q.text));
	}
}
