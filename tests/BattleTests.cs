using System.Collections.Generic;
using System.Linq;
using BattleSystem;
using DataSet;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>A new game, with one enemy division made from the unit master data (units 0 and 1)
	/// and the battle settings MapSelectorControl writes for player division 0 against it; then the
	/// battle scene loaded (after setup, if given).</summary>
	static userDataSet NewBattle(int charge, System.Action<userDataSet> setup = null)
	{
		Host.Reset();
		DOTween.KillAll();
		Scene.NewGame().optionData.battleOption.clickWait = false;
		userDataSet ud = GameDatas.Instance.userData;
		var enemy = new DivisionData { index = 0, unique = "敵師団" };
		enemy.divs[0] = 0;
		enemy.divs[1] = 1;
		ud.Divisions.enemy.Add(enemy);
		ud.Divisions.CreateEnemyUnits(ud.Divisions.enemy, ud.UnitData.enemy);
		ud.gameData.missionData = new MissionDataSet();
		ud.gameData.battleSettingData.Clear();
		var bsd = new GameData.BattleSettingData();
		bsd.battling[0] = 0;
		bsd.battling[1] = 0;
		bsd.baseName = "砦";
		bsd.battleField = 0;
		bsd.result[1] = charge;
		ud.gameData.battleSettingData.Add(bsd);
		setup?.Invoke(ud);
		BattleScene.Load();
		return ud;
	}

	static void WaitForCommand()
	{
		BattleScene.RunUntil(() => BattleScene.control.inputMode || BattleScene.rootNodeAsked);
	}

	/// <summary>NewBattle(0) at the player's first command.</summary>
	static BattleCalc AtFirstCommand()
	{
		NewBattle(0);
		WaitForCommand();
		return BattleScene.calc;
	}

	/// <summary>Runs to the end; the battle record is cleared when the final result closes, so it is
	/// taken as it is written.</summary>
	internal static List<int> RunToEnd(userDataSet ud, bool pressStart)
	{
		List<int> record = null;
		for (int i = 0; i < 20 && !BattleScene.rootNodeAsked; i++)
		{
			BattleScene.RunUntil(() => BattleScene.rootNodeAsked || BattleScene.control.inputMode || (record == null && ud.gameData.resultBattle.Count > 0));
			if (record == null && ud.gameData.resultBattle.Count > 0) record = ud.gameData.resultBattle.ToList();
			if (BattleScene.control.inputMode)
			{
				Assert.True(pressStart);
				BattleScene.ui.BattleStart(null);
			}
		}
		Assert.True(BattleScene.rootNodeAsked);
		return record;
	}

	[Fact]
	public void FightABattleToTheEnd()
	{
		userDataSet ud = NewBattle(0);
		ud.forceData.resource[0].now = 1000;
		DivisionData player = ud.Divisions.player[0];
		DivisionData enemy = ud.Divisions.enemy[0];
		int playerHp = player.HPALL;

		WaitForCommand();
		Assert.True(BattleScene.control.inputMode);
		List<int> record = RunToEnd(ud, true);

		// the enemy (2 units) falls to the player's 6: a perfect win, recorded and handed back
		Assert.True(enemy.CheckAllDeath());
		Assert.InRange(player.HPALL, 1, playerHp - 1);
		Assert.Equal(-1, ud.gameData.battleSettingData[0].result[0]);
		Assert.Equal(new List<int> { 0, -1 }, record);
		// upkeep: each of the 6 units costs 100 of its resource (food)
		Assert.Equal(1000 - 6 * 100, ud.forceData.resource[0].now);
		Assert.True(defaultNodeEventClass.EventBattleRes);
	}

	[Fact]
	public void ChargeResolvesWithoutCommands()
	{
		userDataSet ud = NewBattle(1);
		List<int> record = RunToEnd(ud, false);

		Assert.Equal(1, ud.gameData.battleSettingData[0].result[1]);
		Assert.Equal(-1, ud.gameData.battleSettingData[0].result[0]);
		Assert.Equal(new List<int> { 0, -1 }, record);
		Assert.True(ud.Divisions.enemy[0].CheckAllDeath());
	}

	/// <summary>Units come in with the encounter entry (a move of SetMove(1)) when the battle opens
	/// with an encounter, and with the normal one (SetMove(0.25)) otherwise.</summary>
	[Fact]
	public void UnitsEnterAsTheBattleOpens()
	{
		foreach (bool encounter in new[] { false, true })
		{
			NewBattle(encounter ? 1 : 0);
			UnitControl first = Scene.Get<List<GameObject>>(BattleScene.view, "m_sprite")[0].GetComponent<UnitControl>();
			BattleScene.RunUntil(() => first.isMove);
			int frames = 0;
			for (; first.isMove; frames++) Host.Frame();
			Assert.InRange(frames / 60f, BattleScene.view.SetMove(encounter ? 0.9f : 0.2f), BattleScene.view.SetMove(encounter ? 1.1f : 0.3f));
		}
	}

	/// <summary>A retreat after a round is a loss: each unit gains the battle's exp, no valor and no
	/// won battle; a skipped win counts one won battle for each unit.</summary>
	[Fact]
	public void RetreatAndWinSkipEndTheBattle()
	{
		userDataSet ud = NewBattle(0);
		UnitData[] units = ud.Divisions.player[0].unit;
		int[] exp = units.Select(x => x.exp).ToArray(), valor = units.Select(x => x.valor).ToArray();
		int[] won = units.Select(x => x.ranking.winner).ToArray();
		WaitForCommand();
		BattleScene.ui.BattleStart(null);
		Host.Frame();
		WaitForCommand();
		BattleScene.ui.Escape(null);
		Host.Frame();
		Assert.Equal(new List<int> { 0, 3 }, RunToEnd(ud, false));
		Assert.Equal(3, ud.gameData.battleSettingData[0].result[0]);
		Assert.False(ud.Divisions.enemy[0].CheckAllDeath());
		int a = BattleScene.calc.attack;
		Assert.True(a > 0);
		Assert.Equal(exp.Select(x => x + a), units.Select(x => x.exp));
		Assert.Equal(valor, units.Select(x => x.valor));
		Assert.Equal(won, units.Select(x => x.ranking.winner));

		ud = NewBattle(0);
		units = ud.Divisions.player[0].unit;
		won = units.Select(x => x.ranking.winner).ToArray();
		WaitForCommand();
		BattleScene.ui.WinSkip(null);
		Host.Frame();
		Assert.Equal(new List<int> { 0, -3 }, RunToEnd(ud, false));
		Assert.True(ud.gameData.winSkip);
		Assert.Equal(won.Select(x => x + 1), units.Select(x => x.ranking.winner));
		// a skipped win leaves every enemy at 1 HP
		Assert.All(ud.Divisions.enemy[0].unit.Where(u => u != null), u => Assert.Equal(1, u.hp.now));
	}

	[Fact]
	public void UnitsActInInitiativeOrder()
	{
		BattleCalc bc = AtFirstCommand();
		List<UnitData> units = bc.battleDivision.SelectMany(d => d.unit).Where(u => u != null).ToList();
		List<int> pow = units.Select(u => u.status.pow).ToList();
		bc.GetInitiative();
		var speeds = new List<int>();
		while (!bc.unitBattleEndFlg && !bc.CheckAllDeath())
		{
			bc.SetTarget();
			bc.SkillBattleUnit();
			speeds.Add(bc.att.status.spd);
		}
		Assert.True(speeds.Count > 1);
		Assert.Equal(speeds.OrderByDescending(s => s), speeds);
		// each action recomputes the stats from the same skills: they stay as they were
		Assert.Equal(pow, units.Select(u => u.status.pow));
	}

	[Fact]
	public void CheckResultBands()
	{
		BattleCalc bc = AtFirstCommand();
		DivisionData p = bc.battleDivision[0], e = bc.battleDivision[1];
		List<int> result = GameDatas.Instance.userData.gameData.battleSettingData[0].result;
		void Hp(DivisionData d, float rate) { foreach (UnitData u in d.unit.Where(u => u != null)) u.hp.now = (int)(u.hp.max * rate); }

		Hp(p, 0.5f); Hp(e, 0f);
		bc.CheckResult(HDDataSetDef.ENUMRESULT0.通常);
		Assert.Equal(-1, result[0]);
		Hp(p, 0.5f); Hp(e, 0.5f);
		bc.CheckResult(HDDataSetDef.ENUMRESULT0.通常);
		Assert.Equal(-2, result[0]);
		Assert.False(defaultNodeEventClass.EventBattleRes);
		Hp(p, 0.2f); Hp(e, 0.8f);
		bc.CheckResult(HDDataSetDef.ENUMRESULT0.通常);
		Assert.Equal(2, result[0]);
		Hp(p, 0f); Hp(e, 0.8f);
		bc.CheckResult(HDDataSetDef.ENUMRESULT0.通常);
		Assert.Equal(1, result[0]);
	}

	/// <summary>必殺増加 (I008) at 100 puts the critical chance past every roll: the first exchange's
	/// hit and counter are both critical, the hit half again as hard as the plain one.</summary>
	[Fact]
	public void ACertainCriticalHitsHalfAgainAsHard()
	{
		BattleCalc bc = AtFirstCommand();
		foreach (DivisionData d in bc.battleDivision)
			foreach (UnitData u in d.unit.Where(u => u != null)) u.skills.AddSkillsId("I008", 100, u.location, d.dominions);
		bc.GetInitiative();
		bc.SetTarget();
		List<string> tags = bc.SkillBattleUnit();

		var attack = new AttackCode();
		attack.Decode(tags.First(t => t.StartsWith("attack ")));
		var defend = new DefendCode();
		defend.Decode(tags.First(t => t.StartsWith("defend ")));
		DivisionData divFrom = bc.battleDivision[attack.unit[0]], divTo = bc.battleDivision[defend.unit[0]];
		UnitData att = divFrom.unit[divFrom.GetDivsIndex(attack.unit[1])];
		UnitData def = divTo.unit[divTo.GetDivsIndex(defend.unit[1])];
		Assert.Contains("V001", defend.panelDef);
		Assert.Contains("V007", attack.panelDef);
		var env = new List<string>();
		double plain = att.BTL_JobCorrect(def, att.BTL_GetAttackDamage(divTo, def), ref env);
		Assert.Equal((int)(plain * 1.5), defend.damage[0]);
		Assert.Equal(def.hp.max - defend.damage[0], def.hp.now);
	}

	/// <summary>TA01 (TCS090: 自軍全体, power 10) set on the player's division as the tactics command
	/// leaves it, with the force to pay for it, fires after the charge: its attack tag first, every
	/// unit's POW up to 10%, the cost paid and the one-shot tactic taken off. Wall building (TCS071)
	/// fired then adds its recovery to the wall; the field tag carries a division's special-attack
	/// bonuses.</summary>
	[Fact]
	public void ATacticFiresAfterTheCharge()
	{
		BattleCalc bc = AtFirstCommand();
		DivisionData p = bc.battleDivision[0];
		p.SetTacticsData(0, 0, HDDataSetDef.ENUMTACTICSDATASETTIMING.チャージ後即発動, false, bc.battleDivision[1]);
		bc.InitTactics();
		p.force = 100;
		List<UnitData> units = p.unit.Where(u => u != null).ToList();
		List<int> pow = units.Select(u => u.POW).ToList();

		List<string> tags = bc.SkillBattleTactics2();

		var attack = new AttackCode();
		attack.Decode(tags[0]);
		Assert.Equal(new List<int> { 0, p.unit[0].location }, attack.unit);
		Assert.Contains(tags, t => t.StartsWith("field powered=0 pow=110 "));
		Assert.True(units.Select(u => u.POW).Sum() > pow.Sum());
		Assert.All(units.Select((u, i) => (u.POW, pow[i])), x => Assert.InRange(x.Item1, x.Item2, (x.Item2 + 1) * 1.1));
		Assert.Equal(0, p.force);
		Assert.Equal("", p.tactics.id);
		Assert.Equal(0, p.unit[0].skills.skills.GetSkillIdActiveCount("TCS090"));

		// Wall building TCS071, fired after the charge, adds its recovery to the wall.
		p.wall = 500;
		p.unit[0].skills.AddSkillsId("TCS071", 0, p.unit[0].location, p.dominions);
		p.unit[0].skills.skills.BattleRoundChargedSkillExecCalc(p, bc.battleDivision[1]);
		Assert.Equal(500 + bc.GetTacticsRecovery(p.unit[0], p, null, 0), p.wall);

		// A field tag's special-attack slots (CalcK) of several digits read back slot by slot.
		List<int> sp = HDDataSetDef.SetInitialize<int>(21, 100);
		sp[1] = 150;
		sp[2] = 0;
		var field = new FieldCode();
		field.Decode(bc.TagField(0, 100, 100, 100, 100, 100, 100, false, sp, null, -1)[0].Split(' '));
		Assert.Equal(sp, field.sp);
	}

	/// <summary>Skill totals are summed afresh each time their skills run again: over two round
	/// ends poison (H103, 20, given as SetAilmentBefore gives it on a hit) takes 20% of what is left
	/// each time, from that unit only and told in its defend tag, and after two unit
	/// actions a calculation-time skill's total (I008, 100) and an always-on one's (M060, 10) are
	/// their powers, and so is a round-timing one's (I012, 10) after the same unit acted twice.</summary>
	[Fact]
	public void SkillTotalsAreSummedAfreshEachTime()
	{
		BattleCalc bc = AtFirstCommand();
		UnitData poisoned = bc.battleDivision[1].unit[0], other = bc.battleDivision[1].unit[1], critical = bc.battleDivision[0].unit[0];
		poisoned.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[1], 20);
		critical.skills.AddSkillsId("I008", 100, critical.location, 0);
		critical.skills.AddSkillsId("M060", 10, critical.location, 0);
		critical.skills.AddSkillsId("I012", 10, critical.location, 0);
		int hp = poisoned.hp.now, otherHp = other.hp.now;
		for (int i = 0; i < 2; i++)
		{
			int lost = hp * 20 / 100;
			hp -= lost;
			bc.SkillBattleTactics4();
			List<string> tags = bc.SkillBattleContinuation();
			Assert.Equal(hp, poisoned.hp.now);
			if (i > 0) continue;
			Assert.Equal(otherHp, other.hp.now);
			Assert.Contains(tags, t => t.StartsWith("defend unit=10 ") && t.Contains(" ailment=01") && t.Contains(" damage=" + lost + " "));
		}

		for (int i = 0; i < 2; i++)
		{
			// a fresh order each time: the fastest (critical) acts first again
			bc.GetInitiative();
			bc.SetTarget();
			var attack = new AttackCode();
			attack.Decode(bc.SkillBattleUnit().First(t => t.StartsWith("attack ")));
			Assert.Equal((0, critical.location), (attack.unit[0], attack.unit[1]));
		}
		Assert.Equal(10, critical.battle.CalcI012);
		Assert.Equal(100, critical.battle.CalcI008);
		Assert.Equal(10, critical.battle.CalcM060);
	}

	/// <summary>A flag a calculation-time skill only sets to 1 is on exactly while the skill is
	/// there: a one-round seal (H107) on a unit and a one-round cure (G001) for its division go
	/// off at the next calculation after round end drops them.</summary>
	[Fact]
	public void AFlagGoesOffWithItsSkill()
	{
		BattleCalc bc = AtFirstCommand();
		UnitData u = bc.battleDivision[1].unit[0];
		u.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[5], 0, u.location, -1, 1);
		u.skills.AddSkillsId("G001", 0, u.location, -1, 1);
		bc.AllBattleCalcTimingSkillExecCalc();
		Assert.Equal((1, 1), (u.battle.CalcH107, bc.battleDivision[1].battle.CalcG001));

		u.skills.skills.RoundEnd(u);
		bc.AllBattleCalcTimingSkillExecCalc();
		Assert.Equal((0, 0), (u.battle.CalcH107, bc.battleDivision[1].battle.CalcG001));
	}

	[Fact]
	public void ARoundEndDropsTheSkillsWhoseCountRunsOut()
	{
		NewBattle(0);
		WaitForCommand();
		UnitData u = BattleScene.calc.battleDivision[1].unit[0];
		u.skills.AddSkillsId(HDDataSetDef.STRTAGAILMENT[5], 0, u.location, -1, 1);
		Assert.Single(u.skills.skills.GetSkillId(HDDataSetDef.STRTAGAILMENT[5]));

		BattleScene.ui.BattleStart(null);
		WaitForCommand();
		Assert.Empty(u.skills.skills.GetSkillId(HDDataSetDef.STRTAGAILMENT[5]));
		Assert.Contains(u.skills.skills.skill, a => a.id == "Z001");
	}

	/// <summary>A round trick (T055 from an assisting division, state 2) adds to every living unit of
	/// its side each time one of them acts: after two of the side's actions each has it once.</summary>
	[Fact]
	public void ARoundTrickCountsOnceForEachUnitOfTheSide()
	{
		userDataSet ud = NewBattle(0, u =>
		{
			u.Divisions.player[1].state = 2;
			u.Divisions.player[1].trick.Add(new SkillData { id = "T055", power = 10 });
		});
		WaitForCommand();
		BattleCalc bc = BattleScene.calc;
		DivisionData p = bc.battleDivision[0];
		bc.GetInitiative();
		for (int acted = 0; acted < 2 && !bc.unitBattleEndFlg;)
		{
			bc.SetTarget();
			bc.SkillBattleUnit();
			if (p.unit.Contains(bc.att)) acted++;
		}
		int buff = 10 + (int)ud.Divisions.player[1].WIS_T;
		Assert.All(p.unit.Where(u => u != null && !u.DEATH), u => Assert.Equal(buff, u.battle.CalcI012));
	}

	/// <summary>A surprise attack (Q001, 10, on the row both sides' first units come from) shifts the
	/// other side's formation one slot: a unit's own continuation skill (E001) moves with it and acts
	/// for it; after the battle the formation is back as it was backed up.</summary>
	[Fact]
	public void ASurpriseShiftMovesTheSkillsWithTheUnitsAndIsUndoneAfterTheBattle()
	{
		UnitData first = null;
		userDataSet ud = NewBattle(0, u =>
		{
			u.UnitDataSet[0].skillBase.Add(new SkillData { id = "Q001", power = 10 });
			u.UnitDataSet[0].skillBase.Add(new SkillData { id = "E001", power = 10 });
			first = u.Divisions.player[0].unit[0];
		});
		DivisionData p = ud.Divisions.player[0];
		int[] divs = (int[])p.divs.Clone();
		WaitForCommand();
		Assert.Equal((1, first), (first.location, p.unit[1]));

		BattleScene.calc.SkillBattleContinuation();
		Assert.Equal(new[] { 0, 10, 0, 0, 0, 0 }, p.unit.Select(u => u.battle.CalcE001));

		RunToEnd(ud, true);
		Assert.Equal(divs, p.divs);
		Assert.Equal(p.backUpDivs, p.divs);
		Assert.Equal((0, first), (first.location, p.unit[0]));
	}

	/// <summary>The last units of both sides down at once (as a round's poison can leave them): the
	/// battle ends as wiped out, with no unit to show.</summary>
	[Fact]
	public void BothSidesWipedOutEndTheBattle()
	{
		userDataSet ud = NewBattle(0);
		WaitForCommand();
		foreach (UnitData u in BattleScene.calc.battleDivision.SelectMany(d => d.unit).Where(u => u != null))
			u.hp.now = 0;
		BattleScene.ui.BattleStart(null);

		Assert.Equal(new List<int> { 0, 1 }, RunToEnd(ud, false));
		Assert.True(BattleScene.calc.battleDivision.All(d => d.CheckAllDeath()));
	}
}
