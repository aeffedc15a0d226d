/*
 * Applies the effect of using a consumable item, picked by its id string, once for each item used.
 * Each effect changes the shared GameDatas.Instance.userData: it raises HP, experience, loyalty,
 * resources or medals, or it draws a unit to recruit from a list that depends on the in-game day.
 * Each effect then queues an information cut-in message. OnExecUsed is the entry point: it sends
 * each id to one private helper and, for most ids, then lowers the item's stored count through
 * SubItemCount. For the two lottery ids, LotteryEmployment lowers the count itself, and only once
 * a matching player unit is found. A null or unknown id does nothing.
 */
using CoreSystem;
using DataSet;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Conditions
{
	internal class ItemUseFunctions:ComponentsBase
	{
		/// <summary>
		/// No lower bound is checked, so max 3 with cnt 5 leaves -2.
		/// </summary>
		public void SubItemCount (ItemDataSet im, int cnt)
		{
			ItemDataSet itemDataSet = im;
			itemDataSet.max -= cnt;
		}
		/// <summary>
		/// cnt is how many items are consumed. used is passed only to the lottery branch, which
		/// compares it with the count held. Every other case applies its effect and queues its
		/// message first, then subtracts cnt.
		/// </summary>
		public void OnExecUsed (ItemDataSet im, int cnt, int used)
		{
			string id;
			id = im.id;
			if (id != null) {
				switch (id) {
				case "E12-03":
					Debug.Log ("暗月の治癒香木");
					this.UseGetHP (100, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-04":
					Debug.Log ("勇者養成ギプス");
					this.UseGetExp (100, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-05":
					Debug.Log ("地獄のエリクサー");
					this.UseGetHP (200, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-06":
					Debug.Log ("魔界兵法大全");
					this.UseGetHP (600, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-07":
					Debug.Log ("ハンドレッド");
					this.UseGetLoyalty (50, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-08":
					Debug.Log ("世界樹の霊薬");
					this.UseGetHP (2400, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-09":
					Debug.Log ("運命のカギ");
					this.LotteryEmployment (cnt, im, used);
					return;
				case "E12-10":
					Debug.Log ("魂の宝冠");
					this.LotteryEmployment (cnt, im, used);
					return;
				case "E12-11":
					Debug.Log ("銀の勲章");
					this.UseGetMedal (0, 1, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-12":
					Debug.Log ("黄金の勲章");
					// Adds 4 medals to slot 0 per item. It then also tries, per item, to trade
					// 10000 of resource 2 for 4 more medals; each attempt goes through only if
					// enough of that resource remains.
					this.UseGetMedal (0, 4, im.id, cnt);
					this.Resource2Medales (10000, 4, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-13":
					Debug.Log ("携帯食料");
					this.UseGetMaterial (0, 5000, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-14":
					Debug.Log ("マナの実");
					this.UseGetMaterial (1, 5000, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-15":
					Debug.Log ("ソウルパウダー");
					this.UseGetMaterial (2, 5000, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-16":
					Debug.Log ("食料樽");
					this.UseGetMaterial (0, 25000, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-17":
					Debug.Log ("アクア・マギカ");
					this.UseGetMaterial (1, 25000, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				case "E12-18":
					Debug.Log ("ソウルリキッド");
					this.UseGetMaterial (2, 25000, im.id, cnt);
					this.SubItemCount (im, cnt);
					return;
				}
			}
		}
		/// <summary>
		/// num chooses which draw table applies and is also the amount removed from the stack. used
		/// is checked against the count held, which is looked up again in userData.itemDatas by id
		/// instead of read from im.
		/// </summary>
		private void LotteryEmployment (int num, ItemDataSet im, int used)
		{
			string itemId;
			itemId = im.id;
			Debug.Log (string.Concat (new string[]
			{
				"使用数：",
				num.ToString (),
				"使用選択：",
				used.ToString (),
				" 所持数：",
				GameDatas.Instance.userData.itemDatas.Find ((ItemDataSet a) => a.id == im.id).max.ToString ()
			}));
			// With too few held, this shows a notice and stops without drawing or consuming
			// anything. The notice text is followed by comma-separated fields (a number, an icon
			// name and a sound path), the same layout every QueueInfo call here uses.
			if (used > GameDatas.Instance.userData.itemDatas.Find ((ItemDataSet a) => a.id == im.id).max) {
				InformationCutinControl.QueueInfo (TextResource.Get ("scene_equipment", "dialog007", false) + ",1,ui_icon_mdr_99,se/SE0222_battlefield", null, "cut2");
				return;
			}
			// True selects the key tables for E12-09; false selects the crown tables, used by
			// E12-10, the only other id that calls this method.
			List<string> employmentList = this.GetEmploymentList (itemId == "E12-09", num);
			Debug.Log ("抽選リスト数：" + employmentList.Count);
			// An unsupported num, such as 3, gets an empty list from GetEmploymentList and also
			// ends here.
			if (employmentList.Count == 0) {
				InformationCutinControl.QueueInfo (TextResource.Get ("scene_itemuse", "dialog001", false) + ",1,ui_icon_mdr_99,se/SE0222_battlefield", null, "cut2");
				return;
			}
			string employID;
			// Random.Range with int arguments excludes the upper bound, so a list of 5 gives an
			// index from 0 to 4.
			employID = employmentList [UnityEngine.Random.Range (0, employmentList.Count)];
			Debug.Log ("抽選 ID：" + employID);
			if (employID != string.Empty) {
				UnitData unitData;
				// If the drawn id matches no player unit, the method returns silently and the item
				// count stays unchanged.
				unitData = GameDatas.Instance.userData.UnitData.player.Find ((UnitData a) => a.id == employID);
				if (unitData == null) {
					return;
				}
				// A unit with barrack -1 is moved into the default barrack from defaultScreenSet
				// and flagged isResearch. A unit with any other barrack value is left as it is,
				// but the items are still consumed below.
				if (unitData.barrack == -1) {
					unitData.barrack = GameDatas.Instance.userData.defaultScreenSet.toBarrack;
					unitData.isResearch = true;
				}
				this.SubItemCount (im, num);
				string imageName;
				imageName = unitData.unitDatas.image1 [2];
				string info;
				// {0} receives the unit's unique value, and {1} fills the icon field with the
				// sprite name from image1[2].
				info = string.Format (TextResource.Get ("scene_itemuse", "dialog002", false) + ",2,{1},se/SE0222_battlefield", unitData.unique, imageName);
				InformationCutinControl.QueueInfo (info, null, "cut2");
			} else {
				Debug.Log ("ユニット ID が取得できませんでした：");
			}
		}
		/// <summary>
		/// t chooses between the two table families, and v must be exactly 1, 2, 4, 10 or 20. Each
		/// table is read for the current in-game day; any other v returns a new empty list.
		/// </summary>
		private List<string> GetEmploymentList (bool t, int v)
		{
			List<string> result;
			if (t) {
				switch (v) {
				case 1:
					result = HDDataSetDef.鍵１個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 2:
					result = HDDataSetDef.鍵２個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 4:
					result = HDDataSetDef.鍵４個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 10:
					result = HDDataSetDef.鍵10個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 20:
					result = HDDataSetDef.鍵20個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				default:
					result = new List<string> ();
					break;
				}
			} else {
				switch (v) {
				case 1:
					result = HDDataSetDef.冠１個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 2:
					result = HDDataSetDef.冠２個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 4:
					result = HDDataSetDef.冠４個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 10:
					result = HDDataSetDef.冠10個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				case 20:
					result = HDDataSetDef.冠20個使用(GameDatas.Instance.userData.gameData.Day);
					break;
				default:
					result = new List<string> ();
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Makes c separate attempts. Each attempt that finds resource[2].now &gt;= price deducts
		/// price and adds get to medals[0]; a failed attempt is skipped, not retried. Example: with
		/// 25000 held, price 10000, get 4 and c 3, two attempts succeed, spending 20000 for 8
		/// medals. The message shows these totals and is skipped when nothing was traded.
		/// </summary>
		private void Resource2Medales (int price, int get, int c)
		{
			int num;
			num = 0;
			int num2;
			num2 = 0;
			int i;
			i = 0;
			while (i < c) {
				if (GameDatas.Instance.userData.forceData.resource [2].now >= price) {
					num += price;
					num2 += get;
					GameDatas.Instance.userData.forceData.resource [2].now -= price;
					GameDatas.Instance.userData.forceData.medals [0] += get;
				}
				i++;
			}
			if (num2 > 0) {
				InformationCutinControl.QueueInfo (string.Format (TextResource.Get ("scene_itemuse", "dialog003", false) + ",1,ui_icon_mdr_99,se/SE0222_battlefield", num, num2), null, "cut2");
			}
		}
		/// <summary>
		/// Adds val experience per item to every player unit whose barrack is 0 or 2. num totals
		/// val*c whatever the number of units that qualified, so the message shows even when none
		/// did.
		/// </summary>
		private void UseGetExp (int val, string fn, int c)
		{
			int num;
			num = 0;
			int i;
			i = 0;
			while (i < c) {
				foreach (UnitData current in GameDatas.Instance.userData.UnitData.player) {
					if (current.barrack == 0 || current.barrack == 2) {
						current.exp += val;
					}
				}
				num += val;
				i++;
			}
			if (num > 0) {
				InformationCutinControl.QueueInfo (string.Format (TextResource.Get ("scene_itemuse", "dialog004", false) + ",0.75,{1},se/SE0222_battlefield", num, fn), null, "cut2");
			}
		}
		/// <summary>
		/// Raises hp.now by val per item for every player unit with division above -1; no cap is
		/// applied here. flag records whether any unit qualified, and the message needs at least
		/// one. Example: three items of 200 give num 600 and add 600 to each qualifying unit.
		/// </summary>
		private void UseGetHP (int val, string fn, int c)
		{
			bool flag;
			flag = false;
			int num;
			num = 0;
			int i;
			i = 0;
			while (i < c) {
				foreach (UnitData current in GameDatas.Instance.userData.UnitData.player) {
					if (current.division > -1) {
						current.hp.now += val;
						flag = true;
					}
				}
				num += val;
				i++;
			}
			if (flag && num > 0) {
				InformationCutinControl.QueueInfo (string.Format (TextResource.Get ("scene_itemuse", "dialog005", false) + ",0.75,{1},se/SE0222_battlefield", num, fn), null, "cut2");
			}
		}
		/// <summary>
		/// Same loop as UseGetHP, but it raises loyalty and skips any unit whose named skill has a
		/// nonzero active count. The message again needs at least one changed unit.
		/// </summary>
		private void UseGetLoyalty (int val, string fn, int c)
		{
			bool flag;
			flag = false;
			int num;
			num = 0;
			int i;
			i = 0;
			while (i < c) {
				foreach (UnitData current in GameDatas.Instance.userData.UnitData.player) {
					if (current.division > -1 && current.skills.skills.GetSkillNameActiveCount ("思考停止") == 0) {
						current.loyalty += val;
						flag = true;
					}
				}
				num += val;
				i++;
			}
			if (flag && num > 0) {
				InformationCutinControl.QueueInfo (string.Format (TextResource.Get ("scene_itemuse", "dialog006", false) + ",0.75,{1},se/SE0222_battlefield", num, fn), null, "cut2");
			}
		}
		/// <summary>
		/// m indexes forceData.resource (callers pass 0, 1 and 2), and val is added once per item.
		/// The resource's display name comes from the text key pay0, pay1 or pay2, built from m.
		/// </summary>
		private void UseGetMaterial (int m, int val, string fn, int c)
		{
			int num;
			num = 0;
			int i;
			i = 0;
			while (i < c) {
				GameDatas.Instance.userData.forceData.resource [m].now += val;
				num += val;
				i++;
			}
			if (num > 0) {
				string[] array;
				array = new string[]
				{
					TextResource.Get ("scene_itemuse", "pay" + m.ToString (), false),
					num.ToString (),
					fn
				};
				string info;
				// The array fills {0} with the resource name, {1} with the amount and {2} with the
				// item id, which becomes the cut-in's icon field.
				info = string.Format (TextResource.Get ("scene_itemuse", "dialog007", false) + ",0.75,{2},se/SE0222_battlefield", array);
				InformationCutinControl.QueueInfo (info, null, "cut2");
			}
		}
		/// <summary>
		/// The medal definitions are read only to name medal m in the message, so list[m] must
		/// exist. medals[m] grows by val*c.
		/// </summary>
		private void UseGetMedal (int m, int val, string fn, int c)
		{
			List<MedalDataSet> list;
			list = BinaryLoad.ReadDataSet<MedalDataSet> ();
			int num;
			num = 0;
			int i;
			i = 0;
			while (i < c) {
				List<int> medals;
				medals = GameDatas.Instance.userData.forceData.medals;
				int index;
				index = m;
				medals [index] += val;
				num += val;
				i++;
			}
			if (num > 0) {
				string[] array;
				array = new string[]
				{
					list [m].name,
					num.ToString (),
					fn
				};
				string info;
				info = string.Format (TextResource.Get ("scene_itemuse", "dialog008", false) + ",0.75,{2},se/SE0222_battlefield", array);
				InformationCutinControl.QueueInfo (info, null, "cut2");
			}
		}
	}
}
