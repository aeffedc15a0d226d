/*
 * Holds game-wide constants, lookup lists and enums for resources, units, skills, battle, rewards
 * and display names, plus a few shared helpers. The two SetInitialize overloads build fixed-length
 * lists, and several reward tables use them as defaults. GetEmploymentList reads the player unit
 * list through GameDatas.Instance with no null check, so the hiring methods need
 * GameDatas.GetInstance to have run first. OnEventViewShowInit replaces the user data and novel
 * state of the GameDatas it is given. OnEventViewShow replaces only the novel state and turns on
 * recollection mode.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ゲーム全体の定数と共通処理
/// </summary>
public static class HDDataSetDef
{
	#region 共通
	public const string NULL = "";
	/// <summary>
	/// NONINDEX, NONDIVISION and NONDIVINE all share -1, so a comparison against one of them also
	/// matches the other two.
	/// </summary>
	public const int NONINDEX = -1;
	public const int MAXINDEX = 9999;
	public const int NONDIVISION = -1;
	public const int NONDIVINE = -1;

	/// <summary>
	/// n 個の新しい T のリスト
	/// </summary>
	public static List<T> SetInitialize<T>(int n) where T : new()
	{
		// Each element is its own new T, so changing one element leaves the others alone. An n of
		// zero or less gives an empty list.
		List<T> ret = new List<T>();
		for (int i = 0; i < n; i++)
		{
			ret.Add(new T());
		}
		return ret;
	}

	/// <summary>
	/// 値 v を n 個並べたリスト
	/// </summary>
	public static List<T> SetInitialize<T>(int n, T v)
	{
		// Adds the same v n times. For a reference type every slot holds the one object, so
		// SetInitialize(3, someList) gives three entries that share one list. For value types such
		// as int or float each slot is an independent copy.
		List<T> ret = new List<T>();
		for (int i = 0; i < n; i++)
		{
			ret.Add(v);
		}
		return ret;
	}
	#endregion

	#region 勢力データ
	public const int ForceData_ENSIGN = 2;
	public const int ForceData_MEDALS = 41;
	public const int ForceData_INGOT = 15;
	public const int ForceData_BUDGET = 4;
	public const int ForceData_PAYMENT = 4;
	public const int ForceData_RESULT = 20;
	public const int ForceData_RESOURCE = 6;
	public const int GAMEDATA_SCRIPTEVENTS = 1000;

	public const int DISMEDALS = -1;
	public const int MAXMEDALS = 999;
	public const int DISINGOT = -1;
	public const int MAXINGOT = 999;
	public const int MINBUDGET = 0;
	public const int MAXBUDGET = 99999999;
	public const int MINPAYMENT = 0;
	public const int MAXPAYMENT = 99999999;
	public const int MINEXP = 0;
	public const int MAXEXP = 99999999;
	public const int MINLABEXP = 0;
	public const int MAXVALOR = 9999;
	public const int MAXMOVED = 10;

	/// <summary>
	/// 資源の上限（投資で ADDLIMIT ずつ上がる）
	/// </summary>
	public const int MINLIMIT = 1000;
	/// <summary>
	/// Going from MINLIMIT to MAXLIMIT in steps of ADDLIMIT takes nine raises.
	/// </summary>
	public const int MAXLIMIT = 10000;
	public const int ADDLIMIT = 1000;

	/// <summary>
	/// 上限 limit から ADDLIMIT 上げる費用（資源[2]）：今の上限の半分
	/// </summary>
	public static int GetResouceLimitCost(int limit)
	{
		// Integer division rounds down. A limit of 1000 costs 500 to raise, and the last raise
		// from 9000 costs 4500. All nine raises from 1000 to 10000 cost 22500 in total, and an odd
		// limit such as 1001 costs 500.
		return limit / 2;
	}

	/// <summary>
	/// 資源（[i] が domestic.city[i] と resource[i] に対応）
	/// </summary>
	public static readonly List<string> STRMATERIAL = new List<string> { "食料", "木材", "石材", "資金" };
	/// <summary>
	/// 新しいゲームの都市（[i] が domestic.city[i]）：投資ランクの上限、次のランクの費用、拠点一つの産出
	/// </summary>
	public static readonly List<int> CITYRANKLIMIT = new List<int> { 5, 5, 5, 5, 3, 3 };
	/// <summary>
	/// These lists line up by city index with CITYRANKLIMIT. For example, city 4 has a rank cap of
	/// 3, a next-rank cost of 300 and an output of 10.
	/// </summary>
	public static readonly List<int> CITYNEXT = new List<int> { 200, 200, 200, 200, 300, 300 };
	public static readonly List<int> CITYVALUECOF = new List<int> { 20, 20, 10, 40, 10, 10 };
	#endregion

	#region ユニット
	/// <summary>
	/// 種族（1文字）。[8] 器, [9] 竜
	/// </summary>
	public static readonly List<string> STRTRIBE = new List<string> {
		"男", "女", "人", "魔", "神", "獣", "樹", "海", "器", "竜",
		"死", "蟲", "炎", "雷", "氷", "毒", "飛", "騎", "夜", "超" };
	/// <summary>
	/// 全種族
	/// </summary>
	public static readonly string STRTRIBEALL = string.Join("", STRTRIBE.ToArray());
	/// <summary>
	/// 特攻（種族と同じ記号）
	/// </summary>
	public static readonly List<string> STRSPECIAL = STRTRIBE;

	/// <summary>
	/// 種族記号からアイコン番号（STRTRIBE と同じ順）
	/// </summary>
	public enum ENUMTRIBE
	{
		/// <summary>
		/// Each member's value equals its index in STRTRIBE, so 竜 is 9, and
		/// (ENUMTRIBE)STRTRIBE.IndexOf(s) turns a symbol into its member. Reorder both lists
		/// together.
		/// </summary>
		男, 女, 人, 魔, 神, 獣, 樹, 海, 器, 竜,
		死, 蟲, 炎, 雷, 氷, 毒, 飛, 騎, 夜, 超
	}

	/// <summary>
	/// ユニットが持てる戦術の数
	/// </summary>
	public const int UNITDATASET_TACTICS = 5;

	/// <summary>
	/// ランクは3段ずつの組（rank / 3）。組の中の段（rank % 3）ごとの最大レベル
	/// </summary>
	public static readonly List<int> RANKMAXLEVEL = new List<int> { 30, 60, 99 };
	/// <summary>
	/// 段（rank % 3）から次の段へ上げる勲功（最上段は -1）
	/// </summary>
	public static readonly List<int> RANKUPCOST = new List<int> { 1000, 3000, -1 };

	#region 雇用（運命のカギ・魂の宝冠）
	// 候補は未加入で加わる（兵舎 -1 で始まる）一般兵（category != 0）のうち、ランクが範囲内のもの。
	// 使う数が多いほど、冠は鍵より、高いランクになる。day は昼夜（今の表は昼夜で同じ）
	public static List<string> 鍵１個使用(bool day) { return GetEmploymentList(0, 0); }
	/// <summary>
	/// Key ranges stay within ranks 0 to 2, and crown ranges stay within ranks 3 to 5. The
	/// in-between counts span two ranks: two keys give rank 0 or 1, so candidates come from both
	/// neighbouring tiers.
	/// </summary>
	public static List<string> 鍵２個使用(bool day) { return GetEmploymentList(0, 1); }
	public static List<string> 鍵４個使用(bool day) { return GetEmploymentList(1, 1); }
	public static List<string> 鍵10個使用(bool day) { return GetEmploymentList(1, 2); }
	public static List<string> 鍵20個使用(bool day) { return GetEmploymentList(2, 2); }
	public static List<string> 冠１個使用(bool day) { return GetEmploymentList(3, 3); }
	public static List<string> 冠２個使用(bool day) { return GetEmploymentList(3, 4); }
	public static List<string> 冠４個使用(bool day) { return GetEmploymentList(4, 4); }
	public static List<string> 冠10個使用(bool day) { return GetEmploymentList(4, 5); }
	public static List<string> 冠20個使用(bool day) { return GetEmploymentList(5, 5); }

	/// <summary>
	/// Both bounds are inclusive, and a minRank above maxRank gives an empty list. The result holds
	/// unit ids in the order of the player list.
	/// </summary>
	static List<string> GetEmploymentList(int minRank, int maxRank)
	{
		List<string> ret = new List<string>();
		foreach (DataSet.UnitData u in GameDatas.Instance.userData.UnitData.player)
		{
			// unitDatas is tested first, so && stops before barrack and rank are read on a unit
			// that has no unitDatas.
			if (u.unitDatas != null && u.unitDatas.barrack == -1 && u.category != 0 && u.unitDatas.rank >= minRank && u.unitDatas.rank <= maxRank)
			{
				ret.Add(u.id);
			}
		}
		return ret;
	}
	#endregion

	public enum ENUMUNITRANKING
	{
		攻撃ダメージ,
		反撃ダメージ,
		討伐数,
	}
	#endregion

	#region 属性・効果
	/// <summary>
	/// 技属性（[火,水] [風,土] [光,闇] が対抗）
	/// </summary>
	public enum ENUMEFFECTATTRIBUTE
	{
		/// <summary>
		/// The opposed pairs sit at values 2k and 2k+1, so XOR with 1 gives the opposite: 水 (1) ^ 1
		/// is 火 (0), and 闇 (5) ^ 1 is 光 (4).
		/// </summary>
		火,
		水,
		風,
		土,
		光,
		闇,
	}
	/// <summary>
	/// Uses the same order as ENUMEFFECTATTRIBUTE, so STREFFECTATTRIBUTE[(int)e] is the name of e.
	/// </summary>
	public static readonly List<string> STREFFECTATTRIBUTE = new List<string> { "火", "水", "風", "土", "光", "闇" };
	/// <summary>
	/// 地形効果の名称（GeographDataSet.effect と同じ順＝種族）
	/// </summary>
	public static readonly List<string> STREFFECT = STRTRIBE;

	/// <summary>
	/// 効果範囲
	/// </summary>
	public static readonly List<string> STREFFECTTARGET = new List<string> { "単体", "前列", "後列", "全体", "自軍全体" };

	public enum ENUMPASSIVETYPE
	{
		常時発動型,
		戦場発動型,
	}

	/// <summary>
	/// These names repeat SkillBase.SkillTiming members, but the values differ: 0 to 2 here, and 8,
	/// 9 and 11 there. A cast between the two enums does not match them up.
	/// </summary>
	public enum ENUMTACTICSDATASETTIMING
	{
		ラウンド開始時のみ,
		ラウンド終了時のみ,
		チャージ後即発動,
	}

	/// <summary>
	/// 開幕, ラウンド, 継続 and 報酬 are 0, 1, 3 and 4 here but 3, 6, 5 and 12 in SkillBase.SkillTiming, and
	/// 戦術 has no member there at all.
	/// </summary>
	public enum ENUMTIMINGNOW
	{
		開幕,
		ラウンド,
		戦術,
		継続,
		報酬,
	}

	public enum ENUMRESULT0
	{
		通常,
		skip勝利,
		撤退,
	}
	#endregion

	#region 状態異常
	/// <summary>
	/// 状態異常スキル id（[4] 魅了 H106）
	/// </summary>
	public static readonly List<string> STRTAGAILMENT = new List<string> {
		"H101", "H103", "H104", "H105", "H106", "H107", "H108", "H109", "H110", "H111", "H112", "H113" };
	/// <summary>
	/// 治癒付与で消える状態異常
	/// </summary>
	public static readonly List<string> STRTAGAILMENT2 = new List<string> {
		"H103", "H104", "H105", "H106", "H107", "H109", "H110", "H111", "H112" };
	/// <summary>
	/// 状態異常名からスキル id
	/// </summary>
	public static readonly Dictionary<string, string> TAGAILMENTNAME = new Dictionary<string, string> {
		{ "愚者の嘘", "H101" }, { "毒化攻撃", "H103" }, { "麻痺攻撃", "H104" }, { "呪の一撃", "H105" },
		{ "魅了攻撃", "H106" }, { "封印攻撃", "H107" }, { "解除攻撃", "H108" }, { "攻撃削減", "H109" },
		{ "防御削減", "H110" }, { "速度削減", "H111" }, { "知力削減", "H112" }, { "吸血攻撃", "H113" } };
	public const int MINH016 = 0;
	public const int MAXH016 = 10;

	/// <summary>
	/// 治療スキル G001～G005 の名称
	/// </summary>
	public static readonly List<string> STRG001005 = new List<string> { "解毒治療", "解呪治療", "麻痺治療", "削減治療", "絶対治療" };
	/// <summary>
	/// 範囲無効スキル J001～J007 の名称
	/// </summary>
	public static readonly List<string> STRJ001007 = new List<string> { "側面無効", "遠隔無効", "貫通無効", "扇形無効", "十字無効", "全域無効", "範囲無効" };
	/// <summary>
	/// An index does not name the same kind in this list and in STRCHECKDEFENCESKILL. Here [0] is
	/// 貫通攻撃, but there [0] is 側面無効.
	/// </summary>
	public static readonly List<string> STRCHECKATTACKSKILL = new List<string> { "貫通攻撃", "扇形攻撃", "十字攻撃", "全域攻撃", "側面攻撃", "遠隔攻撃" };
	/// <summary>
	/// This is the same list object, not a copy, so a change made through either name shows in
	/// both. STRCHECKTARGETATT below works the same way.
	/// </summary>
	public static readonly List<string> STRCHECKDEFENCESKILL = STRJ001007;
	public static readonly List<string> STRCHECKTARGETATT = STRCHECKATTACKSKILL;
	/// <summary>
	/// Uses the same order as STRJ001007, so [i] is the id for STRJ001007[i]. For example, J003 is
	/// 貫通無効.
	/// </summary>
	public static readonly List<string> STRCHECKTARGETDEF2 = new List<string> { "J001", "J002", "J003", "J004", "J005", "J006", "J007" };

	/// <summary>
	/// パッシブ数の集計：COUNTPASSIVE の bit が立っていれば COUNTPASSIVEAREA が数
	/// </summary>
	public const int COUNTPASSIVE = 0x10000;
	/// <summary>
	/// A value packs a flag in bit 16 and a count in the low 16 bits. For 0x10003, &amp;
	/// COUNTPASSIVE is nonzero and &amp; COUNTPASSIVEAREA is 3. A count above 65535 would spill
	/// into the flag bit.
	/// </summary>
	public const int COUNTPASSIVEAREA = 0xFFFF;
	#endregion

	#region 戦闘
	/// <summary>
	/// Matches STRTAGLIFE[0].
	/// </summary>
	public const string STRTAGNONE = "none";
	/// <summary>
	/// 生死演出（ENUMTAGLIFE 順）
	/// </summary>
	public static readonly List<string> STRTAGLIFE = new List<string> { "none", "death", "recovery", "resuscitation" };
	/// <summary>
	/// (int)value indexes STRTAGLIFE, so 蘇生演出 is 3 and gives "resuscitation".
	/// </summary>
	public enum ENUMTAGLIFE
	{
		演出無し,
		死亡演出,
		再生演出,
		蘇生演出,
	}

	public const int MINSTARTCOEFF = 50;
	public const int MAXSTARTCOEFF = 150;
	public const int MINRECOVERYCOEFF = 50;
	public const int MAXRECOVERYCOEFF = 150;

	/// <summary>
	/// トレハンＲ（T038）
	/// </summary>
	public const string STRT038 = "T038";

	public const string STR_BATTLEBGM_D1 = "bgm/battle_d1";
	public const string STR_BATTLEBGM_D2 = "bgm/battle_d2";
	public const string STR_BATTLEBGM_N1 = "bgm/battle_n1";
	public const string STR_BATTLEBGM_N2 = "bgm/battle_n2";
	#endregion

	#region 回想
	/// <summary>
	/// 回想ギャラリーを開いたとき、新しいゲーム（GameDatas.loadProcessStart）：真っさらなユーザーデータにする（前の回想の変更も消える）
	/// </summary>
	public static void OnEventViewShowInit(GameDatas gd)
	{
		// Clearing isLoaded keeps the next start from being treated as a resumed save.
		// OnExternalLoad runs on the new userDataSet before the two initialization calls, the same
		// order loadProcess uses before OnRestor.
		GameDatas.isLoaded = false;
		gd.userData = new userDataSet();
		gd.userData.OnExternalLoad(gd);
		gd.userData.OnInitialization();
		gd.userData.OnPostInitialization();
		// The novel state is replaced here as well. rootManagerSave and the play time are not
		// touched here; loadProcessStart sets them right after this call.
		gd.avgDataUser = new AvgSystem.avgDataControlUser();
	}

	/// <summary>
	/// 回想シーンへ飛ぶ直前：シナリオを初めから読み、ノードの Pre イベントを通す（r18mode は呼び出し側が設定済み）
	/// </summary>
	public static void OnEventViewShow(GameDatas gd)
	{
		GameDatas.isLoaded = false;
		// Unlike OnEventViewShowInit, this keeps gd.userData as it is and replaces only the novel
		// state.
		gd.avgDataUser = new AvgSystem.avgDataControlUser();
		// This is a static field, so it stays set across scene loads until it is assigned again.
		AvgSystem.AvgDataControl.sceneRecollectionMode = true;
	}
	#endregion

	#region 表示名
	/// <summary>
	/// 難易度（0～5）
	/// </summary>
	public static readonly List<string> STRDIFFICULTY = new List<string> { "EASY", "NORMAL", "HARD", "EXPERT", "MASTER", "NIGHTMARE" };
	/// <summary>
	/// 職種名（exvalues のキー）
	/// </summary>
	public static readonly List<string> STRJOBNAME = new List<string> { "job0", "job1", "job2", "job3", "job4", "job5" };
	/// <summary>
	/// 装備種別名（exvalues のキーは "t" + 名前）
	/// </summary>
	public static readonly List<string> STREQUIPTYPENAME = new List<string> { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
	public static readonly List<string> STRMISSIONRANK = new List<string> { "S", "A", "B", "C", "D" };
	/// <summary>
	/// A rank label is STRMISSIONRANK[r] + STRMISSIONRANKPLUS[p]. For example, r = 1 and p = 1 give
	/// "A+".
	/// </summary>
	public static readonly List<string> STRMISSIONRANKPLUS = new List<string> { "", "+" };
	#endregion

	#region 報酬・ドロップ
	/// <summary>
	/// 品のレア度の数
	/// </summary>
	public const int ITEMRARECOUNT = 14;
	/// <summary>
	/// There is one entry per rarity, and all start at -1. Because int is a value type, each entry
	/// can be changed on its own.
	/// </summary>
	public static readonly List<int> REMMEDALLIONLISTRATE = SetInitialize<int>(ITEMRARECOUNT, -1);
	public static readonly List<int> REMCRUSHMONEYRATE = SetInitialize<int>(ITEMRARECOUNT, 0);
	public const float MINMEDALLIONRATE = 0f;
	public const float MAXMEDALLIONRATE = 10f;
	public const int MINMEDALLIONREWARD = 1;
	public const int MAXMEDALLIONREWARD = 5;
	/// <summary>
	/// ターン評価の境目（残りターン）とその評価ごとの値
	/// </summary>
	public static readonly List<int> REMBORDER = new List<int> { 10, 5, 0, -5, -10 };
	/// <summary>
	/// Index i of REMPOINT, REMSTONE and REMSCORERATE goes with border REMBORDER[i]. For example,
	/// border 5 pairs with 9 points, 3 stones and 75.
	/// </summary>
	public static readonly List<int> REMPOINT = new List<int> { 16, 9, 4, 1, 0 };
	public static readonly List<int> REMSTONE = new List<int> { 4, 3, 2, 1, 0 };
	public static readonly List<float> REMSCORERATE = new List<float> { 100f, 75f, 50f, 25f, 0f };
	/// <summary>
	/// 資源ごとの取得補正
	/// </summary>
	public static readonly List<int> REMGETMATERIAL = new List<int> { 0, 0, 0, 0 };
	/// <summary>
	/// 難易度×6 + 資源番号（[+4] は城壁）
	/// </summary>
	public static readonly List<float> DIFFICULTYCOEFF = SetInitialize<float>(6 * 6, 1f);
	public const int ITEMDROPCOUNT = 11;
	/// <summary>
	/// The values rise and end at 100, and the gaps between entries are 50, 30, 15 and 5.
	/// </summary>
	public static readonly List<int> DROPRATE = new List<int> { 0, 50, 80, 95, 100 };
	public static readonly List<int> DROP11 = new List<int> { 0, 1, 2, 3, 4, 5 };
	public const int _KEY_DROP_BASE = 10;
	public const int _KEY_DROP_DIFF1 = 5;
	public const int _KEY_DROP_DIFF2 = 5;
	#endregion
}
