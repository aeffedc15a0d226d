/*
 * Static lookup tables of sprite names, indexed by the ids named in their comments, plus two
 * helpers. GetBackImage builds a menu background name from a mission id. GetPassiveDataSet loads
 * the passive data table on its first call and caches it, so each later lookup only searches the
 * list already in memory.
 */
using System.Collections.Generic;
using DataSet;

/// <summary>
/// 表示用の画像名などの表
/// </summary>
public static class ExValue
{
	// 勢力の旗 (ui_icon_flags の中のスプライト名)
	public static string[] flagImage = {
		"ui_icon_flag00", "ui_icon_flag01", "ui_icon_flag02", "ui_icon_flag03", "ui_icon_flag04",
		"ui_icon_flag05", "ui_icon_flag06", "ui_icon_flag07", "ui_icon_flag08", "ui_icon_flag09",
		"ui_icon_flag10", "ui_icon_flag11", "ui_icon_flag12", "ui_icon_flag13",
	};

	// 職業アイコン
	public static string[] jobImage = {
		"ui_icon_job00", "ui_icon_job01", "ui_icon_job02", "ui_icon_job03", "ui_icon_job04",
		"ui_icon_job05", "ui_icon_job06", "ui_icon_job07", "ui_icon_job08", "ui_icon_job09",
	};

	// 装備種別アイコン (equipType.id)
	public static string[] itemImage = {
		"ui_icon_item00", "ui_icon_item01", "ui_icon_item02", "ui_icon_item03", "ui_icon_item04",
		"ui_icon_item05", "ui_icon_item06", "ui_icon_item07", "ui_icon_item08", "ui_icon_item09",
		"ui_icon_item10", "ui_icon_item11", "ui_icon_item12", "ui_icon_item13",
	};

	// 資源アイコン 0-3
	public static string[] resourceImage = {
		"ui_icon_res00", "ui_icon_res01", "ui_icon_res02", "ui_icon_res03",
	};

	// 属性アイコン
	public static string[] divineImage = {
		"ui_icon_w01", "ui_icon_w02", "ui_icon_w03", "ui_icon_w04", "ui_icon_w05", "ui_icon_w06",
	};

	// ランクの背景 (rank % 3)
	public static string[] rankBackImage = {
		"ui_rank_back00", "ui_rank_back01", "ui_rank_back02",
	};

	// ランクの表記
	public static string[] rankValue = {
		"C", "B", "A", "S", "SS", "SSS",
	};

	// ミッション種別アイコン (MissionDataSet.category)
	public static string[] missionIcon = {
		"ui_icon_mission00", "ui_icon_mission01", "ui_icon_mission02", "ui_icon_mission03",
	};

	// ユニットマスク (gameData.unitmasks の番号)
	public static string[] MasksImage = {
		"ui_mask00", "ui_mask01", "ui_mask02", "ui_mask03", "ui_mask04",
		"ui_mask05", "ui_mask06", "ui_mask07", "ui_mask08", "ui_mask09",
		"ui_mask10", "ui_mask11", "ui_mask12", "ui_mask13", "ui_mask14",
		"ui_mask15", "ui_mask16", "ui_mask17", "ui_mask18", "ui_mask19",
	};

	/// <summary>
	/// ミッションごとのメニュー背景
	/// </summary>
	public static string GetBackImage(int missionId)
	{
		// The id is padded to at least two digits: 3 gives "ui_menu_bg03", and 123 gives
		// "ui_menu_bg123".
		return "ui_menu_bg" + missionId.ToString("00");
	}

	/// <summary>
	/// Stays null until the first GetPassiveDataSet call, then holds the loaded list for the life
	/// of the process.
	/// </summary>
	private static List<PassiveDataSet> passiveDataSet;

	/// <summary>
	/// id のパッシブ（無ければ null）
	/// </summary>
	public static PassiveDataSet GetPassiveDataSet(string id)
	{
		// The ?? operator loads the table only while the cache is null, so the file is read at
		// most once while that first load succeeds.
		passiveDataSet = passiveDataSet ?? BinaryLoad.ReadDataSet<PassiveDataSet>();
		// Find returns the first entry with a matching id, or null when none matches.
		return passiveDataSet.Find(a => a.id == id);
	}
}
