using System.Collections.Generic;
using CoreSystem;
using DG.Tweening;
using DataSet;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Treatment, formation and operation, equipment, barrack, medallions and shop,
/// research and investment, each through its screen's own handlers on a new game.</summary>
public class ManagementTests
{
	/// <summary>A new game with the modal host, the sound manager and the dialog.</summary>
	static userDataSet NewGame()
	{
		Host.Reset();
		DOTween.KillAll();
		userDataSet u = Scene.NewGame().userData;
		Scene.Modal();
		Scene.Dialog();
		Host.Frames(2);
		return u;
	}

	/// <summary>The unit panel a screen shows ("InfoUnitPrefab"), with the texts its prefab holds
	/// beside the ones named by path.</summary>
	static void Info(Component screen)
	{
		Texts(Scene.Wire<UnitInfoHandler>(screen.transform.Find("InfoUnitPrefab").gameObject));
	}

	/// <summary>The texts a unit panel's prefab holds beside the ones named by path.</summary>
	static void Texts(UnitInfoHandler info)
	{
		Scene.Set(info, "_skilltext1", new GameObject("skilltext1").AddComponent<Text>());
		Scene.Set(info, "_tacticstext1", new GameObject("tacticstext1").AddComponent<Text>());
	}

	/// <summary>The screen T (its unit panel, then setup), shown, as after its opening (which draws
	/// the prefab lists, not written): an action run at once redraws it through OnOpen's
	/// already-shown branch.</summary>
	static T Shown<T>(string name, System.Action<T> setup = null) where T : ControlBase
	{
		T screen = Scene.Build<T>(name, c =>
		{
			Info(c);
			setup?.Invoke(c);
		});
		Host.Frame();
		screen.isShow = true;
		return screen;
	}

	static void Damage(userDataSet u)
	{
		foreach (UnitData ud in u.UnitData.player)
		{
			if (ud.barrack != -1) ud.hp.now = ud.hp.max - 80;
		}
		u.forceData.resource[3].now = 1000;
	}

	static int[] Lost(userDataSet u, params int[] idx)
	{
		return System.Array.ConvertAll(idx, i => u.UnitData.player[i].hp.max - u.UnitData.player[i].hp.now);
	}

	[Fact]
	public void TreatmentHealsAUnitADivisionAndAllAtTheChosenSharePaidFromResource3()
	{
		userDataSet u = NewGame();
		TreatmentControl screen = Shown<TreatmentControl>("TreatmentScene");
		List<UnitData> units = u.UnitData.player;

		// A unit or a division is healed at once (no question), and the screen is drawn again.
		Damage(u);
		screen.OnSetHealthPar("", 0);
		screen.OnHealthUp(new coreButtonEventData(Scene.Block<UnitBlockHandler>(b => b.data = units[0]), 0));
		Assert.Equal(new[] { 0, 80 }, Lost(u, 0, 1));
		Assert.Equal(1000 - 80, u.forceData.resource[3].now);

		Damage(u);
		screen.OnSetHealthPar("", 1);
		screen.OnDivHealthUp(new coreButtonEventData(null, 1));
		Assert.Equal(new[] { 80, 40, 40, 80 }, Lost(u, 5, 6, 11, 12));
		Assert.Equal(1000 - 6 * 40, u.forceData.resource[3].now);

		// Unit 35 leaves its division: all divisions pass it over, all units take it in.
		Damage(u);
		u.Divisions.RemovePlayerUnit(units[35]);
		screen.OnSetHealthPar("", 2);
		screen.OnAllDivHealthUp(new coreButtonEventData());
		Scene.Answer();
		Assert.Equal(new[] { 60, 60, 80 }, Lost(u, 0, 34, 35));
		Assert.Equal(1000 - 35 * 20, u.forceData.resource[3].now);

		Damage(u);
		screen.OnAllHealthUp(new coreButtonEventData());
		Scene.Answer();
		Assert.Equal(new[] { 60, 60, 0 }, Lost(u, 0, 35, 36));
		Assert.Equal(1000 - 36 * 20, u.forceData.resource[3].now);
	}

	[Fact]
	public void TreatmentIsRefusedWhenResource3IsShort()
	{
		userDataSet u = NewGame();
		TreatmentControl screen = Shown<TreatmentControl>("TreatmentScene");
		Damage(u);
		u.forceData.resource[3].now = 79;
		screen.OnSetHealthPar("", 0);

		screen.OnHealthUp(new coreButtonEventData(Scene.Block<UnitBlockHandler>(b => b.data = u.UnitData.player[0]), 0));

		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_treatment", "dialog003")), Scene.Answer());
		Assert.Equal(new[] { 80 }, Lost(u, 0));
		Assert.Equal(79, u.forceData.resource[3].now);
	}

	static GameObject UnitBlock(UnitData ud)
	{
		return Scene.Block<SingleUnitBlockHandler>(b => b.data = ud);
	}

	[Fact]
	public void FormationPutsUnitsInAndOutRepicksTheLeaderReordersAndDisbands()
	{
		userDataSet u = NewGame();
		FormationControl screen = Shown<FormationControl>("FormationScene");
		DivisionlistHandler divisions = Scene.Get<DivisionlistHandler>(screen, "_DivisionlistHandler");
		DivisionInfoHandler slots = Scene.Get<DivisionInfoHandler>(screen, "_DivisionInfoHandler");
		List<UnitData> units = u.UnitData.player;
		List<DivisionData> player = u.Divisions.player;

		// The leader (slot 0) leaves division 0: slot 1 leads.
		divisions.selectIndex = 0;
		screen.OnRemoveUnit(0);
		Assert.Equal((-1, -1), (units[0].division, units[0].location));
		Assert.Equal(1, player[0].leader);

		// Into the empty division 6 at the chosen slot: the first unit leads; a unit taken from
		// division 0 leaves it with a new leader.
		divisions.selectIndex = 6;
		slots.selectIndex = 2;
		screen.OnSetUnit(new coreButtonEventData(UnitBlock(units[0]), 0));
		screen.OnSetUnitDrop(new coreButtonEventData(UnitBlock(units[1]), 0));
		Assert.Equal(new[] { 1, -1, 0, -1, -1, -1 }, player[6].divs);
		Assert.Equal((2, 4, 2), (player[6].leader, player[0].CheckUnit(), player[0].leader));
		Assert.Equal((6, 2), (units[0].division, units[0].location));

		// Reorder by dragging: the leader's block onto slot 1 (the leader moves with its unit), then
		// division 6 onto division 7.
		screen.OnExchengeUnit(new coreButtonEventData(Scene.Block<UnitBlockHandler>(b => b.ListIndex = 2),
			Scene.Block<coreDropReciever>(d => d.buttonIndex = 1), null, 0));
		Assert.Equal(new[] { 1, 0, -1, -1, -1, -1 }, player[6].divs);
		Assert.Equal(1, player[6].leader);
		screen.OnExchengeDiv(new coreButtonEventData(Scene.Block<coreToggleExpander>(t => t.buttonIndex = 6),
			Scene.Block<coreDropReciever>(d => d.buttonIndex = 7), null, 0));
		Assert.Equal(new[] { 1, 0, -1, -1, -1, -1 }, player[7].divs);
		Assert.Equal(-1, player[6].leader);
		Assert.Equal((7, 7), (units[0].division, units[1].division));

		// Disband after the confirmation.
		divisions.selectIndex = 7;
		screen.OnRemoveDiv(new coreButtonEventData());
		Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);
		Assert.Equal(0, player[7].CheckUnit());
		Assert.Equal(-1, player[7].leader);
		Assert.Equal((-1, -1), (units[0].division, units[1].division));
	}

	[Fact]
	public void FormationEditsAreRefusedOnStandbyAndOnlyReadyUnitsArePlaced()
	{
		userDataSet u = NewGame();
		FormationControl screen = Shown<FormationControl>("FormationScene");
		DivisionlistHandler divisions = Scene.Get<DivisionlistHandler>(screen, "_DivisionlistHandler");
		List<UnitData> units = u.UnitData.player;
		List<DivisionData> player = u.Divisions.player;
		player[0].SetStandby();

		divisions.selectIndex = 0;
		screen.OnRemoveUnit(0);
		screen.OnSetUnitDrop(new coreButtonEventData(UnitBlock(units[6]), 0));
		screen.OnExchengeUnit(new coreButtonEventData(Scene.Block<UnitBlockHandler>(b => b.ListIndex = 0),
			Scene.Block<coreDropReciever>(d => d.buttonIndex = 1), null, 0));
		screen.OnRemoveDiv(new coreButtonEventData());
		Assert.Null(Scene.Answer());
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, player[0].divs);
		Assert.Equal((0, 1), (player[0].leader, units[6].division));

		// The preset switch is refused while any division waits.
		screen.OnSetDivisionTempIndexR(new coreButtonEventData(null, 1));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_formation", "dialog03")), Scene.Answer());
		Assert.Equal(0, u.Divisions.selectPlayers);

		// A unit not yet joined (standby -1) is not placed.
		divisions.selectIndex = 6;
		screen.OnSetUnitDrop(new coreButtonEventData(UnitBlock(units[36]), 0));
		Assert.Equal(0, player[6].CheckUnit());
	}

	[Fact]
	public void FormationPresetsAreSavedAndLoaded()
	{
		userDataSet u = NewGame();
		FormationControl screen = Shown<FormationControl>("FormationScene");
		DivisionlistHandler divisions = Scene.Get<DivisionlistHandler>(screen, "_DivisionlistHandler");
		List<UnitData> units = u.UnitData.player;
		List<DivisionData> player = u.Divisions.player;

		// Preset 1 starts empty; the formation on hand is kept in preset 0.
		screen.OnSetDivisionTempIndexR(new coreButtonEventData(null, 1));
		Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);
		Assert.Equal((1, 0, -1), (u.Divisions.selectPlayers, u.Divisions.GetPlayerFoece(), units[0].division));

		divisions.selectIndex = 2;
		screen.OnSetUnitDrop(new coreButtonEventData(UnitBlock(units[5]), 3));

		screen.OnSetDivisionTempIndexR(new coreButtonEventData(null, -1));
		Scene.Answer();
		Assert.Equal((0, 36), (u.Divisions.selectPlayers, u.Divisions.GetPlayerFoece()));
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, player[0].divs);
		Assert.Equal((0, 0, 5), (player[0].leader, units[5].division, units[5].location));

		screen.OnSetDivisionTempIndexR(new coreButtonEventData(null, 1));
		Scene.Answer();
		Assert.Equal(1, u.Divisions.GetPlayerFoece());
		Assert.Equal(new[] { -1, -1, -1, 5, -1, -1 }, player[2].divs);
		Assert.Equal((3, 2, 3), (player[2].leader, units[5].division, units[5].location));
	}

	/// <summary>The "Operation" modal with the widgets its handler reads, its handler and skill toggles.</summary>
	static OperationControl Operation(out OperationHander hander, out GameObject[] skills)
	{
		OperationControl operation = Scene.Build<OperationControl>("Operation", c =>
		{
			OperationHander h = Scene.Get<OperationHander>(c, "_OperationHander");
			foreach (GameObject g in Scene.Get<GameObject[]>(h, "_icon"))
			{
				Scene.Wire<valueControl>(g);
				Scene.Wire<coreButtonExpander>(g);
				Scene.Wire<Button>(g);
			}
			foreach (GameObject g in Scene.Get<GameObject[]>(h, "_Item"))
			{
				Scene.Wire<valueControl>(g);
				Scene.Wire<coreToggleExpander>(g);
				Scene.Wire<Toggle>(g);
			}
			Scene.Set(h, "_setskillicon", Scene.Wire<Image>(h.gameObject));
			foreach (string side in new[] { "_SideTartget", "_SideCycle", "_SideTiming" }) Scene.Get<Component>(h, side).gameObject.AddComponent<CanvasGroup>();
			Scene.Get<valueControl>(h, "_setskill").gameObject.AddComponent<CanvasGroup>();
		});
		Scene.View<OperationView>(operation, 0);
		Host.Frames(2);
		hander = Scene.Get<OperationHander>(operation, "_OperationHander");
		skills = Scene.Get<GameObject[]>(hander, "_Item");
		return operation;
	}

	[Fact]
	public void OperationSetsADivisionsTacticFromAUnitSkillAndClearsIt()
	{
		userDataSet u = NewGame();
		FormationControl screen = Shown<FormationControl>("FormationScene");
		OperationControl operation = Operation(out OperationHander hander, out GameObject[] skills);
		DivisionData division = u.Divisions.player[0];

		// Division 0's leader (unit 0) knows tactic TA01: its first skill is checked.
		screen.OnOperationShow(new coreButtonEventData(null, 0));
		Host.Frames(30);
		skills[0].GetComponent<Toggle>().isOn = true;
		hander.SetSkillList(new coreButtonEventData(skills[0], 0));
		Assert.Equal(("TA01", 0, 0), (division.tactics.id, division.tactics.index, division.tactics.user));

		skills[0].GetComponent<Toggle>().isOn = false;
		hander.SetSkillList(new coreButtonEventData(skills[0], 0));
		operation.OnCloseClick();
		Assert.Equal(("", -1, -1), (division.tactics.id, division.tactics.index, division.tactics.user));

		// Behind an empty skill slot, the first toggle shows TA01 and registers it from its own slot.
		u.UnitData.player[0].tactics.Reverse(0, 2);
		screen.OnOperationShow(new coreButtonEventData(null, 0));
		Host.Frames(30);
		skills[0].GetComponent<Toggle>().isOn = true;
		hander.SetSkillList(new coreButtonEventData(skills[0], skills[0].GetComponent<coreToggleExpander>().buttonIndex));
		Assert.Equal(("TA01", 1), (division.tactics.id, u.UnitData.player[0].tacticsIndex));
	}

	static (string, int, int) Tactic(DivisionData division, UnitData unit)
	{
		return (division.tactics.id, division.tactics.user, unit.skills.skills.GetSkillId("TCS090").Count);
	}

	[Fact]
	public void OperationOpensOnADivisionWhoseFirstUnitKnowsNoTacticAndTheTacticFollowsItsUser()
	{
		userDataSet u = NewGame();
		FormationControl screen = Shown<FormationControl>("FormationScene");
		OperationControl operation = Operation(out OperationHander hander, out GameObject[] skills);
		Scene.Get<DivisionlistHandler>(screen, "_DivisionlistHandler").selectIndex = 0;
		DivisionData division = u.Divisions.player[0];
		UnitData unit = u.UnitData.player[0];

		// Unit 0, the only one of division 0 that knows TA01, moves to slot 1: slot 0's unit knows
		// none. Its tactic is set from slot 1.
		screen.OnExchengeUnit(0, 1);
		screen.OnOperationShow(new coreButtonEventData(null, 0));
		Host.Frames(30);
		hander.SetUnitList(new coreButtonEventData(null, 1));
		skills[0].GetComponent<Toggle>().isOn = true;
		hander.SetSkillList(new coreButtonEventData(skills[0], 0));
		operation.OnCloseClick();
		Host.Frames(30);
		Assert.Equal(("TA01", 1, 1), Tactic(division, unit));

		// Back to slot 0, the user follows; opening and closing keeps the tactic and its skill.
		screen.OnExchengeUnit(1, -1);
		screen.OnOperationShow(new coreButtonEventData(null, 0));
		Host.Frames(30);
		operation.OnCloseClick();
		Host.Frames(30);
		Assert.Equal(("TA01", 0, 1), Tactic(division, unit));

		// Taking the user out clears the tactic and its skill.
		screen.OnRemoveUnit(0);
		Assert.Equal(("", -1, 0), Tactic(division, unit));
		screen.OnOperationShow(new coreButtonEventData(null, 0));
	}

	static coreButtonEventData ItemDrop(ItemDataSet item, int unitSlot)
	{
		return new coreButtonEventData(Scene.Block<EquipBlockHandler>(b => b.data = item), unitSlot);
	}

	[Fact]
	public void EquipmentGoesInTheSlotOfItsCategoryAndComesOff()
	{
		userDataSet u = NewGame();
		EquipmentControl screen = Shown<EquipmentControl>("EquipmentScene");
		Scene.Get<DivisionlistHandler>(screen, "_DivisionlistHandler").selectIndex = 0;
		List<ItemDataSet> items = u.itemDatas;
		UnitData unit = u.Divisions.player[0].unit[1];

		// The armour dropped on the weapon slot goes to the armour slot.
		screen.OnSetEquip0Drop(ItemDrop(items[1], 1));
		Assert.Equal((-1, 1), (unit.equip[0].index, unit.equip[1].index));
		Assert.Equal(1, items[1].equips);

		screen.OnSetEquip1Reject(new coreButtonEventData(null, 1));
		Assert.Equal(-1, unit.equip[1].index);
		Assert.Equal(0, items[1].equips);

		// A unit on standby keeps its slots.
		unit.standby = 1;
		screen.OnSetEquip1Drop(ItemDrop(items[1], 1));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_equipment", "dialog001", true)), Scene.Answer());
		Assert.Equal(-1, unit.equip[1].index);
	}

	[Fact]
	public void EquipmentAutoFitFillsOnlyEmptySlotsFromFreeStock()
	{
		userDataSet u = NewGame();
		EquipmentControl screen = Shown<EquipmentControl>("EquipmentScene");
		List<ItemDataSet> items = u.itemDatas;
		List<UnitData> units = u.UnitData.player;
		items[0].max = 2;
		items[1].max = 2;
		units[0].SetEquip(1, 1);

		screen.OnSetDivEquip(new coreButtonEventData(null, 0));
		Scene.Answer();

		Assert.Equal(new[] { 0, 1, 0, 1, -1, -1 }, new[] { units[0].equip[0].index, units[0].equip[1].index,
			units[1].equip[0].index, units[1].equip[1].index, units[2].equip[0].index, units[2].equip[1].index });
		Assert.Equal((2, 2), (items[0].equips, items[1].equips));
	}

	[Fact]
	public void EquipmentIsBoughtWithinItsLimitForMaterialAndMoneyAndSoldForAQuarter()
	{
		userDataSet u = NewGame();
		EquipmentControl screen = Shown<EquipmentControl>("EquipmentScene");
		List<ItemDataSet> items = u.itemDatas;
		ItemDataSet sword = items[0], ore = items[2];
		ResourceData money = u.forceData.resource[3];
		money.now = 1500;
		screen.OnSetCountPer("", 3);

		// 10 swords: 10 ore (1 each) and 10 x 100.
		screen.OnBayEquip(new coreButtonEventData(null, 0));
		Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);
		Assert.Equal((10, 0, 500), (sword.max, ore.max, money.now));

		screen.OnBayEquip(new coreButtonEventData(null, 0));
		Assert.Equal((DialogControl.Mode.Check, string.Format(TextResource.Get("scene_equipment", "dialog004", false), ore.name)), Scene.Answer());
		ore.max = 10;
		screen.OnBayEquip(new coreButtonEventData(null, 0));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_equipment", "dialog005", false)), Scene.Answer());
		Assert.Equal((10, 10, 500), (sword.max, ore.max, money.now));

		// Only the room left under the limit (99) is bought.
		sword.max = 95;
		screen.OnBayEquip(new coreButtonEventData(null, 0));
		Scene.Answer();
		Assert.Equal((99, 6, 100), (sword.max, ore.max, money.now));

		// Only the copies not worn are sold, at price / 4 each.
		sword.max = 3;
		u.UnitData.player[0].SetEquip(0, 0);
		screen.OnSaleEquip(new coreButtonEventData(null, 0));
		Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);
		Assert.Equal((1, 1, 100 + 2 * 25), (sword.max, sword.equips, money.now));
	}

	[Fact]
	public void EquipmentUsesAConsumableOnTheArmy()
	{
		userDataSet u = NewGame();
		EquipmentControl screen = Shown<EquipmentControl>("EquipmentScene");
		ItemDataSet potion = u.itemDatas[3];
		foreach (UnitData ud in u.UnitData.player) ud.hp.now = ud.hp.max - 150;
		screen.OnSetCountPer("", 0);

		screen.OnUsedItem(new coreButtonEventData(null, 3));
		Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);

		Assert.Equal(2, potion.max);
		// Potion (E12-03): +100 HP to every unit in a division.
		Assert.Equal(new[] { 50, 50, 150 }, Lost(u, 0, 35, 36));
	}

	static BarrackControl Barrack()
	{
		MedallionControl medallion = Scene.Build<MedallionControl>("MedallionSet", c =>
		{
			Info(c);
			Scene.Set(c, "_medallionBuyInfoHandler", Scene.Wire<MedallionBuyInfoHandler>(new GameObject("BuyInfo")));
			foreach (TitleListBlockHandler column in Scene.Get<TitleListBlockHandler[]>(Scene.Get<TitleListHandler>(c, "_titleListHandler"), "_titleLists"))
			{
				foreach (SingleTitleBlockHandler row in Scene.Get<SingleTitleBlockHandler[]>(column, "_titles"))
				{
					Scene.Wire<Toggle>(row.gameObject);
					Scene.Wire<coreToggleExpander>(row.gameObject);
				}
			}
		});
		Scene.View<MedallionView>(medallion, 0);
		return Shown<BarrackControl>("BarrackScene", c =>
		{
			Object.DestroyImmediate(c.transform.Find("MedallionSet").gameObject);
			Scene.Set(c, "_MedallionControl", medallion);
			// The roster list: one row of seven unit blocks in view; a row's click is wired to OnSetBarrackClick.
			UnitlistBarrackHandler list = c.transform.Find("Unitlist").GetComponent<UnitlistBarrackHandler>();
			GameObject row = new GameObject("SingleUnitBlock");
			row.SetActive(false);
			row.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
			Scene.Set(Scene.Wire<coreButtonExpander>(row), "m_ButtonTarget", Scene.Wire<Button>(row));
			Scene.Wire<SingleUnitBlockHandler>(row);
			coreListExpander panel = list.transform.Find("ListPanel").GetComponent<coreListExpander>();
			panel.GetComponent<RectTransform>().sizeDelta = new Vector2(700, 100);
			Scene.Set(panel, "_targetRect", panel.GetComponent<RectTransform>());
			Scene.Set(panel, "_targetList", Scene.Add<RectTransform>(panel, "List"));
			Scene.Set(panel, "_Prefb", row);
			Scene.Set(panel, "_columnCount", 7);
			Scene.Get<coreButtonEvent>(list, "_OnClick").AddListener(c.OnSetBarrackClick);
		});
	}

	/// <summary>The barrack's medallion screen shown on unit 0, once set has given the unit and the
	/// force their values.</summary>
	static (BarrackControl, MedallionControl, UnitData) Medallion(userDataSet u, System.Action<UnitData> set)
	{
		BarrackControl screen = Barrack();
		MedallionControl medallion = Scene.Get<MedallionControl>(screen, "_MedallionControl");
		UnitData unit = u.UnitData.player[0];
		set(unit);
		screen.OnMedallionSetShow(new coreButtonEventData(UnitBlock(unit), 0));
		Host.Frames(30);
		return (screen, medallion, unit);
	}

	/// <summary>Medal i chosen in a slot (OnSetMedalL or R), then the titles set.</summary>
	static void Title(MedallionControl medallion, System.Action<coreButtonEventData> slot, int i)
	{
		slot(new coreButtonEventData(Scene.Block<Toggle>(t => t.isOn = true), i));
		medallion.OnSetTiles(new coreButtonEventData());
	}

	[Fact]
	public void BarrackMovesAFreeUnitToTheReserveWithoutItsEquipmentAndBack()
	{
		userDataSet u = NewGame();
		BarrackControl screen = Barrack();
		List<UnitData> units = u.UnitData.player;
		u.Divisions.RemovePlayerUnit(units[0]);
		units[0].SetEquip(1, 1);

		screen.OnSetBarrackClick(new coreButtonEventData(UnitBlock(units[0]), 0));
		Assert.Equal((1, -1, 0), (units[0].barrack, units[0].equip[1].index, u.itemDatas[1].equips));

		screen.OnSetBarrack(new coreButtonEventData(UnitBlock(units[0]), Scene.Block<coreDropReciever>(d => d.buttonIndex = 0), null, 0));
		Assert.Equal(0, units[0].barrack);

		// A unit in a division stays.
		screen.OnSetBarrackClick(new coreButtonEventData(UnitBlock(units[1]), 0));
		Assert.Equal(0, units[1].barrack);
	}

	[Fact]
	public void AUnitRowClickedInTheBarrackListMovesTheUnitToTheReserve()
	{
		userDataSet u = NewGame();
		BarrackControl screen = Barrack();
		UnitlistBarrackHandler list = Scene.Get<UnitlistBarrackHandler>(screen, "_Unitlist");
		u.Divisions.RemovePlayerUnit(u.UnitData.player[0]);
		list.OnCallUpdareDraw();

		GameObject row = list.GetUnit(0);
		ExecuteEvents.Execute(row, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

		Assert.Same(u.UnitData.player[0], row.GetComponent<SingleUnitBlockHandler>().data);
		Assert.Equal(1, u.UnitData.player[0].barrack);
	}

	[Fact]
	public void MedallionGivesATitleForItsValorAndMedal()
	{
		userDataSet u = NewGame();
		var (screen, medallion, unit) = Medallion(u, x =>
		{
			x.valor = 100;
			u.forceData.medals[1] = 1;
		});
		// A title of the hovered medal ticked in the right slot, which holds no medal, is not taken.
		medallion.InfomationDrawData(u.medalData[1]);
		medallion.OnSetTitleR(new coreButtonEventData(Scene.Block<Toggle>(t => t.isOn = true), 0));
		Assert.Equal(-1, unit.title[1].index);
		// Medal 1 (rank 1) in the left slot picks its title 0 and costs (1+1)^2-1 = 3 valor.
		Title(medallion, medallion.OnSetMedalL, 0);
		Host.Frames(30);

		Assert.Equal((0, "勇猛"), (unit.title[0].index, unit.title[0].name));
		Assert.Equal((97, 0), (unit.valor, u.forceData.medals[1]));

		// With auto-buy on, the missing medal 2 is bought (stock 1, price 1000 of resource 2).
		u.forceData.medals[2] = 0;
		u.forceData.medals[0] = 3;
		u.forceData.resource[2].now = 1000;
		u.defaultScreenSet.toAutoMedalBuy = true;
		screen.OnMedallionSetShow(new coreButtonEventData(UnitBlock(unit), 0));
		Host.Frames(30);
		Title(medallion, medallion.OnSetMedalR, 1);
		Host.Frames(30);

		Assert.Equal((1, "堅守"), (unit.title[1].index, unit.title[1].name));
		Assert.Equal((94, 0, 2, 0), (unit.valor, u.forceData.medals[2], u.forceData.medals[0], u.forceData.resource[2].now));
	}

	[Fact]
	public void MedallionRefusesATitleUnderTheMedalsRankLimitOrForAHero()
	{
		userDataSet u = NewGame();
		var (_, medallion, unit) = Medallion(u, x =>
		{
			x.valor = 100;
			u.forceData.medals[1] = 1;
			u.forceData.medals[20] = 1;
		});

		// Medal 20 asks rank 1; the unit is rank 0.
		Title(medallion, medallion.OnSetMedalL, 19);
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_medallion", "dialog006")), Scene.Answer());

		unit.type = "英雄";
		Title(medallion, medallion.OnSetMedalL, 0);
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_medallion", "dialog005")), Scene.Answer());

		// Closing rolls the preview back.
		medallion.OnCloseClick(new coreButtonEventData());
		Host.Frames(30);
		Assert.Equal(-1, unit.title[0].index);
		Assert.Equal((100, 1, 1), (unit.valor, u.forceData.medals[1], u.forceData.medals[20]));
	}

	[Fact]
	public void MedallionRanksAUnitUpAtItsLevelCapForValor()
	{
		userDataSet u = NewGame();
		var (_, medallion, unit) = Medallion(u, x =>
		{
			x.exp = 10 * 29 * 29;
			x.valor = 1000;
		});

		// Level 30 is rank 0's cap; rank up costs 1000 valor.
		medallion.OnRankUp(new coreButtonEventData());
		Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);
		Assert.Equal((1, 0, 60), (unit.rank, unit.valor, unit.GetRankMaxLevel));

		unit.valor = 3000;
		medallion.OnRankUp(new coreButtonEventData());
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_medallion", "dialog012")), Scene.Answer());
		Assert.Equal(1, unit.rank);
	}

	[Fact]
	public void MedallionResetAtTheTopStepStartsTheNextRankGroup()
	{
		userDataSet u = NewGame();
		var (_, medallion, unit) = Medallion(u, x =>
		{
			x.rank = 1;
			x.exp = 10 * 59 * 59;
			x.valor = 4000;
		});
		UnitInfoHandler info = Scene.Get<UnitInfoHandler>(medallion, "_UnitInfoHandler");

		// Rank 1 to the top step (2, level 99), then the reset: rank 3 (S), back to level 30.
		medallion.OnRankUp(new coreButtonEventData());
		Scene.Answer();
		unit.exp = 10 * 98 * 98;
		medallion.OnRankUp(new coreButtonEventData());
		Assert.Equal((DialogControl.Mode.YesNo, TextResource.Get("scene_medallion", "dialog010")), Scene.Answer());
		Assert.Equal((3, 30, 1000), (unit.rank, unit.level, unit.valor));
		Assert.Equal(("S", TextResource.Get("scene_medallion", "dialog002")),
			(Scene.Get<valueControl>(info, "_rankText").text, Scene.Get<valueControl>(medallion, "_RankupButton").text));

		medallion.OnRankUp(new coreButtonEventData());
		Scene.Answer();
		Assert.Equal((4, 0, 60), (unit.rank, unit.valor, unit.GetRankMaxLevel));
	}

	[Fact]
	public void MedalShopSellsByOneFourAndTenFromStockAndResource2()
	{
		userDataSet u = NewGame();
		MedallionBuyControl shop = Scene.Build<MedallionBuyControl>("MedallionBuy");
		Host.Frame();
		List<int> medals = u.forceData.medals;
		ResourceData res = u.forceData.resource[2];
		medals[0] = 16;
		medals[1] = 0;
		res.now = 16000;

		int[] bought = new int[3];
		for (int i = 0; i < 3; i++)
		{
			shop.OnSetCountPer("", i);
			shop.OnCreateMedal(new coreButtonEventData(null, 0));
			bought[i] = medals[1];
		}
		Assert.Equal(new[] { 1, 5, 15 }, bought);
		Assert.Equal((1, 1000), (medals[0], res.now));

		shop.OnSetCountPer("", 0);
		medals[0] = 0;
		shop.OnCreateMedal(new coreButtonEventData(null, 0));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_medallion", "dialog014")), Scene.Answer());
		medals[0] = 1;
		res.now = 999;
		shop.OnCreateMedal(new coreButtonEventData(null, 0));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_medallion", "dialog015")), Scene.Answer());
		Assert.Equal(15, medals[1]);

		// A locked medal (-1) is not offered.
		shop.OnCreateMedal(new coreButtonEventData(null, 1));
		Assert.Null(Scene.Answer());
		Assert.Equal(-1, medals[2]);
	}

	[Fact]
	public void ResearchCellLevelsForItsResourceAndMedalsThenOpensItsNeighbourAndUnits()
	{
		userDataSet u = NewGame();
		GameDatas.Instance.optionData.defaultOption.quitDialog = false;
		ResearchControl screen = Scene.Build<ResearchControl>("ResearchScene", c =>
		{
			Scene.Set(c, "_page7", new GameObject("page7"));
			Texts(Scene.Get<UnitInfoHandler>(c, "_InfoUnitPrefab"));
		});
		Scene.View<ResearchView>(screen, 2);
		Host.Frame();
		ResearchListHandler list = Scene.Get<ResearchListHandler>(screen, "_researchListHandler");
		List<ResearchMatrixSet> cells = u.ResearchMatrixData;
		List<UnitData> units = u.UnitData.player;
		u.forceData.resource[2].now = 1000;
		u.forceData.medals[1] = 3;

		screen.OnOpen();
		Host.Frames(30);
		Assert.Equal((true, false), (cells[0].open, cells[1].open));

		// Level 1: 100 of resource 2 and 1 of medal 1; unit 36 joins the barrack toBarrack names.
		screen.OnLevelUp(new coreButtonEventData(null, 0));
		list.OnCallUpdareDraw();
		Assert.Equal((1, 5, false), (cells[0].level, u.forceData.labExp, cells[1].open));
		Assert.Equal((0, 0), (units[36].barrack, units[36].standby));

		screen.SeetToBarrack("", 1);
		screen.OnLevelUp(new coreButtonEventData(null, 0));
		list.OnCallUpdareDraw();
		Assert.Equal((2, 10, true), (cells[0].level, u.forceData.labExp, cells[1].open));
		Assert.Equal((1, -1), (units[37].barrack, units[38].barrack));
		Assert.Equal((700, 0), (u.forceData.resource[2].now, u.forceData.medals[1]));

		// Complete: nothing more is spent.
		screen.OnLevelUp(new coreButtonEventData(null, 0));
		Assert.Equal((2, 700), (cells[0].level, u.forceData.resource[2].now));

		// The opened cell (row 5) asks 300 of resource 0.
		screen.OnLevelUp(new coreButtonEventData(null, 5));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_research", "dialog003")), Scene.Answer());
		Assert.Equal(0, cells[1].level);
	}

	[Fact]
	public void InvestmentRaisesACityRankForItsCostAndAStorageLimit()
	{
		userDataSet u = NewGame();
		// Each city row of the list says which resources its city pays with (category 4 and up:
		// two), as the scene sets them.
		InvestmentControl screen = Scene.Build<InvestmentControl>("Investment", c =>
		{
			InvestmentBlockHandler[] rows = Scene.Get<InvestmentBlockHandler[]>(Scene.Get<InvestmentListHandler>(c, "_investmentListHandler"), "_item");
			for (int i = 0; i < rows.Length; i++)
			{
				Scene.Set(rows[i], "_cat", i);
				Scene.Set(rows[i], "_pays", new[] { i % 4, (i + 1) % 4 });
			}
		});
		Scene.View<InvestmentView>(screen, 0);
		Host.Frame();
		List<ResourceData> res = u.forceData.resource;
		BaseInfo city = u.forceData.domestic.city[4];
		screen.OnOpen();
		Host.Frames(30);
		res[0].now = 1000;
		res[1].now = 900;
		res[2].now = 600;

		// City 4 (category 4) pays its next rank (300) from both of its resources, up to its rank limit (3).
		for (int i = 0; i < 3; i++)
		{
			screen.OnRankUp(new coreButtonEventData(null, 4));
			Assert.Equal(DialogControl.Mode.YesNo, Scene.Answer().Value.mode);
		}
		Assert.Equal((3, 100, 0), (city.rank, res[0].now, res[1].now));
		screen.OnRankUp(new coreButtonEventData(null, 4));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_investment", "dialog001")), Scene.Answer());
		// City 0's next rank costs 200 of resource 0, which holds 100.
		screen.OnRankUp(new coreButtonEventData(null, 0));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_investment", "dialog002")), Scene.Answer());
		Assert.Equal(0, u.forceData.domestic.city[0].rank);

		// Resource 0's limit (1000) is raised by 1000 for half of it, paid from resource 2.
		screen.OnLimitUp(new coreButtonEventData(null, 0));
		Scene.Answer();
		Assert.Equal((2000, 100), (res[0].limit, res[2].now));
		screen.OnLimitUp(new coreButtonEventData(null, 0));
		Assert.Equal((DialogControl.Mode.Check, TextResource.Get("scene_investment", "dialog002")), Scene.Answer());
		Assert.Equal(2000, res[0].limit);
	}
}
