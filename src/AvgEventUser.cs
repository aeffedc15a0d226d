/*
 * Script-callable event functions for the scenario engine. callFunction copies the current cut
 * tree, the current cut, the choice index, the string options and the event phase into fields,
 * then hands the name and extra options to execFunction. Each event returns PASS (0), NEXT (-1) or
 * another int for the caller to act on; most of them do nothing unless the phase is Pre. The
 * events share save state through _userData, _systemData and GameDatas.Instance: the integer Flags
 * arrays, the byte Flags8 arrays, game data and the player unit list. Several also rewrite image
 * names, choice text and window text in the loaded cuts before they are shown. Most set/check
 * events parse an operator string from the script and delegate to CalacNumeric or CalacComparison.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataSet;
using CoreSystem;
using AvgSystem;

/// <summary>
/// ノベルシステム用のイベント関数たち
/// </summary>
/// <remarks>
/// イベント関数追加するときはcoreEventClassBaseを継承して作ること
/// </remarks>
public class AvgEventUser : coreEventClassBase
{
	/// <summary>
	/// 戻り値：preEvent.label[0] へ飛ぶ
	/// </summary>
	public const int PASS = 0;
	/// <summary>
	/// 戻り値：飛ばずに次へ
	/// </summary>
	public const int NEXT = -1;

	/// <summary>
	/// CalacComparison の結果。Error は不成立
	/// </summary>
	public enum CompResult { Error = -1, Evaluation = 0, Equal, NotEqual, GreaterEqual, LessEqual, Greater, Less }

	/// <summary>
	/// avgViewControl  オブジェクトの最上位要素
	/// </summary>
	avgViewControlRoot m_cuts;
	/// <summary>
	/// avgViewControl  シナリオデータ
	/// </summary>
	avgViewControlData m_stage;
	/// <summary>
	/// avgViewControl  選択肢
	/// </summary>
	int m_select;
	/// <summary>
	/// avgViewControl  オプションデータたち
	/// </summary>
	List<string> m_option;
	/// <summary>
	/// 読み込み時処理
	/// </summary>
	protected EventType m_type = EventType.Pre;
	/// <summary>
	/// 好感度フラグ用のキャラクター名
	/// </summary>
	string[] CHARNAME = { "ヴァーリ", "ヒルデ", "ファナ", "フローラ", "ウルル", "ナンナ", "リンデ", "シギュン", "ヘルモーズ", "ヘイムダル", "ヨルム", "ノルン", "ユミル", "レギン", "ヴェスラ", "ロキ", "覇王ロキ", "ジーク", "ベルク", "ヴィザール" };


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public AvgEventUser () : base()
	{
	}

	#region テスト用関数

	/// <summary>
	/// イベント関数リストからの関数実行
	/// </summary>
	public override int callFunction(string name, object[] arg, object[] option)
	{
		// arg must follow a fixed order: 0 is the cut tree, 1 the current cut, 2 a boxed int, 3
		// the option list and 4 the phase. A different order or type throws InvalidCastException
		// here. The fields keep these values until the next call, so helpers invoked directly,
		// such as loadExchangeItem from setHeroCondition, work on the last dispatched cut tree and
		// options.
		m_cuts   = (avgViewControlRoot)arg[0];
		m_stage  = (avgViewControlData)arg[1];
		m_select = (int)arg[2];
		m_option = (List<string>)arg[3];
		m_type   = (EventType)arg[4];
		//
		return execFunction(name, option);
	}

	/// <summary>
	/// Logs the current phase and continues. It touches no flags or cuts.
	/// </summary>
	public int testEvent()
	{
		Debug.Log("testEvent= " + m_type);

		return NEXT;
	}

	public int testEvent2()
	{
		return NEXT;
	}

	/// <summary>
	/// シナリオシーン初期化時
	/// </summary>
	public int selectEvent()
	{
		// Every phase branch is empty, so the event continues in every phase without side effects.
		switch (m_type)
		{
		case EventType.Pre:
			break;
		case EventType.Post:
			break;
		case EventType.Select:
			break;
		}
		return NEXT;
	}
	#endregion

	/// <summary>
	/// シナリオ初期化関連
	/// </summary>
	public int OnFileTest()
	{
		// Has no side effect and always returns NEXT.
		return NEXT;
	}
	/// <summary>
	/// シナリオ初期化関連
	/// </summary>
	public int OnLoadData()
	{
		// Walks every main image of every cut without changing anything, then continues.
		foreach(var s in m_cuts.cuts)
		{
			foreach(var i in s.mainimage)
			{

			}
		}
		return NEXT;
	}



	/// <summary>
	/// CG回想系
	/// </summary>
	public int AddImageLog()
	{
		// The first option is the key handed to the image log. An empty option list throws
		// ArgumentOutOfRangeException before anything is recorded.
		GameDatas.Instance.systemData.avgDataControl.SetImageLog(m_option[0]);
		return NEXT;
	}
	/// <summary>
	/// BGM回想系
	/// </summary>
	public int AddBgmLog()
	{
		// Same pattern as AddImageLog, but the first option goes to the BGM log.
		GameDatas.Instance.systemData.avgDataControl.SetBgmLog(m_option[0]);
		return NEXT;
	}
	/// <summary>
	/// ステージ終了後、ちゃんと全部数値が入ってるか確認して補完する処理
	/// シナリオ内で行うと追加した際に漏れが発生しうるのでエピローグ終了にかかわりそうな部分を全部ステージ終了時に回すように
	/// </summary>
	public int consistencyCheck()
	{
		// Runs only in Pre and only while Flags[150] is nonzero; omakeFlagOn is the event that
		// sets it to 1. The method snapshots Flags[42..45] into Flags[197] and forces every unset
		// entry after the first into 1. For example, Flags[42..45] = 1,0,0,1 gives str "11001". At
		// 43 the first zero is tolerated. At 44 the code sets Flags[44]=1, Flags[49]=1 and
		// Flags[152]=1, and Flags[197] becomes 11001.
		if (m_type == EventType.Pre && _userData.Flags[150] != 0)
		{
			// The leading "1" keeps the zero digits that follow from being lost by Int32.Parse.
			// All zeros give "10000" = 10000, which endScenario formats back to five digits.
			string str = "1";
			_userData.Flags[197] = 0;
			int flgIndex = 41;
			bool flg = false;
			// flgIndex is incremented before it is read, so the loop visits 42, 43, 44 and 45 and
			// stops after 45.
			while(flgIndex < 45)
			{
				flgIndex++;
				str += _userData.Flags[flgIndex];
				// The digit was appended to str before this adjustment, so the snapshot keeps the
				// value the flag had on entry, not the forced 1.
				if (_userData.Flags[flgIndex] <= 0)
				{
					if (flg == false)
					{
						flg = true;
					}
					else
					{
						_userData.Flags[152] = 1;
						_userData.Flags[flgIndex] = 1;
						// The guard excludes 45, so Flags[47..49] are the only partners written
						// here and Flags[50] is left alone.
						if (flgIndex != 45)
						{
							_userData.Flags[flgIndex + 5] = 1;
						}
					}
				}
			}
			
			// endScenario later reads this value as five digits and copies them back into
			// Flags[41..45].
			_userData.Flags[197] = Int32.Parse(str);
		}

		return NEXT;
	}

	/// <summary>
	/// 配布装備
	/// </summary>
	public int setExchangeItem()
	{
		// Options map by position to Flags[161] onward, because i is incremented before it is
		// used. For example, ["1","X","2"] gives Flags[161]=1, Flags[162]=0 and Flags[163]=2.
		if (m_type == EventType.Pre)
		{
			int i = 0;
			foreach(string str in m_option)
			{
				i += 1;
				// "X" and "0" clear the slot. Only "1" and "2" are stored as numbers, and any
				// other text also clears the slot.
				if (str == "X" || str == "0")
				{
					_userData.Flags[160 + i] = 0;
					continue;
				}
				if (str == "1" || str == "2")
				{
					_userData.Flags[160 + i] = Int32.Parse(str);
				}
				else
				{
					_userData.Flags[160 + i] = 0;
				}
			}
			// Flags[160] is the switch loadExchangeItem and setHeroCondition test. The images are
			// then rewritten at once for the current cut tree.
			_userData.Flags[160] = 1;
			loadExchangeItem();
		}

		return NEXT;
	}
	/// <summary>
	/// Rewrites image names in every cut according to the distribution flags: Flags[160+n] holds
	/// the mode, Flags[40+n] whether slot n is unlocked and Flags[60+n] a variant. Unlike most
	/// events it has no phase check, so it works in whatever phase was last dispatched.
	/// </summary>
	public int loadExchangeItem()
	{
		// With no distribution active (Flags[160] == 0) the cuts are left untouched. endScenario
		// clears this flag.
		if (_userData.Flags[160] == 0)
		{
			return NEXT;
		}
		string str = string.Empty;
		int i = 0;
		int j = 0;
		foreach(var s in m_cuts.cuts)
		{
			foreach(var image in s.mainimage)
			{
				str = string.Empty;
				i = 0;
				for(int n = 1; n <= 10; n++)
				{
					j = _userData.Flags[160 + n];
					// i is the position just after the first '/'. An image with no slash gives 0
					// and is skipped, as is one too short to hold a 4-character prefix after the
					// slash.
					i = image.image.IndexOf("/") + 1;
					if (j == 0 || i <= 0 || image.image.Length < i + 4)
					{
						continue;
					}
					// Two-digit slot number, for example n=3 gives "03". The prefix compared is
					// then "cn03", so "chara/cn03_a..." matches slot 3 only.
					str = n.ToString("00");
					if (image.image.Substring(i, 4) != "cn" + str)
					{
						continue;
					}
					// 立ち絵
					if (n <= 5)
					{
						// Slots 1 to 5 are handled as standing pictures. Mode 1 with Flags[40+n]
						// unset hides the picture and both overlay images behind the placeholder
						// name. Otherwise Flags[60+n] chooses between the _a and _b variants.
						// addimage must hold at least two entries.
						if (j == 1 && _userData.Flags[40 + n] == 0)
						{
							image.image    = "fn99_9999";
							image.addimage[0] = "fn99_9999";
							image.addimage[1] = "fn99_9999";
						}
						else if (_userData.Flags[60 + n] == 0)
						{
							// With Flags[60+n] at 0, "_b" names become "_a" and the overlays'
							// "fn03b"-style parts become "fn03a". Names already on _a stay
							// unchanged.
							image.image    = image.image.Replace("cn" + str + "_b", "cn" + str + "_a");
							image.addimage[0] = image.addimage[0].Replace("fn" + str + "b", "fn" + str + "a");
							image.addimage[1] = image.addimage[1].Replace("fn" + str + "b", "fn" + str + "a");
						}
						else
						{
							// With any nonzero Flags[60+n], the names are turned the other way,
							// from _a to _b.
							image.image    = image.image.Replace("cn" + str + "_a", "cn" + str + "_b");
							image.addimage[0] = image.addimage[0].Replace("fn" + str + "a", "fn" + str + "b");
							image.addimage[1] = image.addimage[1].Replace("fn" + str + "a", "fn" + str + "b");
						}
					}
					// CG
					else if (_userData.Flags[40 + n] == 0)
					{
						// Slots 6 to 10 are only hidden or left alone: the image is hidden when
						// Flags[40+n] is unset, whatever the mode.
						image.image = "fn99_9999";
						image.addimage[0] = "fn99_9999";
						image.addimage[1] = "fn99_9999";
					}
					// After the first matching slot the search stops. At most one slot can match a
					// given 4-character prefix anyway.
					break;
				}
			}
			// 背景
			foreach(var image in s.bgimage)
			{
				str = string.Empty;
				i = 0;
				// Backgrounds are checked only for slots 1 to 5, against an 8-character prefix
				// after the slash.
				for(int n = 1; n <= 5; n++)
				{
					j = _userData.Flags[160 + n];
					i = image.image.IndexOf("/") + 1;
					if (j == 0 || i <= 0 || image.image.Length < i + 8)
					{
						continue;
					}
					// The base number is (n-1)*3+1: n=1 gives "01", n=2 gives "04", n=5 gives
					// "13".
					str = ((n - 1) * 3 + 1).ToString("00");
					if (image.image.Substring(i, 8) != "cg_ye_" + str)
					{
						continue;
					}
					// Flags[60+n]==1 moves to the next number ((n-1)*3+2) and 2 moves to n*3. For
					// n=2 with Flags[62]=2, "bg/cg_ye_04" becomes "bg/cg_ye_06". Replace changes
					// every occurrence of the matched part in the name.
					if (_userData.Flags[60 + n] == 1)
					{
						image.image = image.image.Replace("ye_" + str, "ye_" + ((n - 1) * 3 + 2).ToString("00"));
					}
					if (_userData.Flags[60 + n] == 2)
					{
						image.image = image.image.Replace("ye_" + str, "ye_" + (n * 3).ToString("00"));
					}
					break;

				}
			}
		}
		return NEXT;
	}

	/// <summary>
	/// コンフィグから決定を押したとき
	/// </summary>
	public int actConfigPage()
	{
		// Acts only in Pre and only when the system-wide scene log does not yet contain the given
		// scene key.
		if (m_type == EventType.Pre && !GameDatas.Instance.systemData.avgDataControl.GetSceneLogCheck("S_s403b"))
		{
			int i = 0;
			foreach(var s in m_cuts.cuts)
			{
				foreach(var image in s.mainimage)
				{
					i = image.image.IndexOf("/") + 1;
					if (i <= 0 || image.image.Length < i + 4)
					{
						continue;
					}
					// Only images whose name after the first '/' starts with "cn09" are touched.
					// Names without a slash, or too short, are skipped.
					if (image.image.Substring(i, 4) != "cn09")
					{
						continue;
					}
					// Each Replace changes only names that contain the old part. Images already on
					// the replacement names pass through unchanged.
					image.image = image.image.Replace("cn09_11", "cn09_12");
					image.addimage[0] = image.addimage[0].Replace("fn09_00", "fn09_02");
					image.addimage[1] = image.addimage[1].Replace("fn09_00", "fn09_02");
				}
			}
		}
		return NEXT;
	}

	/// <summary>
	/// ルナティックモードスタート
	/// </summary>
	public int startLunaticMode()
	{
		// Saves the current Flags[61..65] into Flags[198] so endLunaticMode can restore them. It
		// then forces Flags[41..49] to 1 and Flags[61..65] to 2, and sets Flags[152] so
		// setAdvFlags accepts writes to the protected ranges.
		if (m_type == EventType.Pre)
		{
			string str = string.Empty;
			_userData.Flags[198] = 0;
			_userData.Flags[152] = 1;
			// 女神フラグ
			int i;
			// Sets nine entries, Flags[41] through Flags[49]. These are not restored by
			// endLunaticMode.
			for(i = 1; i <= 9; i++)
			{
				_userData.Flags[40 + i] = 1;
			}
			// おまけフラグ
			for(i = 1; i <= 5; i++)
			{
				// Each flag's digit is appended before the flag is overwritten, so the snapshot
				// holds the old values.
				str += _userData.Flags[60 + i];
				_userData.Flags[60 + i] = 2;
			}
			// Leading zeros disappear here. For example, 0,1,2,0,1 gives "01201" and is stored as
			// 1201.
			_userData.Flags[198] = Int32.Parse(str);
		}

		return NEXT;
	}
	/// <summary>
	/// ルナティックモード終了
	/// </summary>
	public int endLunaticMode()
	{
		// Restores only while Flags[61] still holds the 2 written by startLunaticMode. Once it
		// runs, Flags[61] no longer equals 2 unless the saved digit was 2, so a second call
		// normally does nothing.
		if (m_type == EventType.Pre && _userData.Flags[61] == 2)
		{
			_userData.Flags[152] = 1;
			// The "00000" format restores the leading zeros dropped at save time. For example,
			// 1201 becomes "01201", giving Flags[61..65] = 0,1,2,0,1.
			string str = _userData.Flags[198].ToString("00000");
			for(int i = 1; i <= 5; i++)
			{
				_userData.Flags[60 + i] = Int32.Parse(str.Substring(i - 1,1));
			}
			// Flags[69] is set and the snapshot in Flags[198] is cleared after the restore.
			_userData.Flags[69] = 1;
			_userData.Flags[198] = 0;
		}
		return NEXT;
	}

	/// <summary>
	/// 女神の記憶確認用
	/// </summary>
	public int endingMemory()
	{
		// Records the current difficulty against the memory number in option 0, raising the stored
		// value but never lowering it. Of the values read into locals, only difficulty is used.
		if (m_type == EventType.Pre)
		{
			int difficulty   = _userData.gameData.difficulty;
			int difficulty2  = _userData.gameData.difficulty2;
			bool atheist     = _userData.gameData.atheist;
			int gameMode     = _userData.gameData.gameMode;
			int transfers    = _userData.gameData.transfers;
			int route        = _userData.gameData.route;
			var unitmasks    = _userData.gameData.unitmasks;
			int memoryNo     = 0;
			// Difficulty 0 is recorded as 1, so a memory seen at all is stored as at least 1.
			if (difficulty == 0)
			{
				difficulty = 1;
			}
			// Int32.Parse throws on a non-numeric or missing option 0.
			memoryNo = Int32.Parse(m_option[0]);
			// フラグ系
			if (memoryNo <= 23)
			{
				// Numbers up to 23 update both the save flag Flags[100+memoryNo] and the system
				// flag Flags[memoryNo]. For example, difficulty 3 and memoryNo 5 raise Flags[105]
				// from 1 to 3, while a stored 4 stays 4.
				if ((_userData.Flags[100 + memoryNo] < difficulty))
				{
					_userData.Flags[100 + memoryNo] = difficulty;
				}
				if ((_systemData.Flags[memoryNo] < difficulty))
				{
					_systemData.Flags[memoryNo] = difficulty;
				}
			}
			// Number 27 updates only the save flag Flags[127]. Numbers 24 to 26 and above 27
			// change nothing.
			if (memoryNo == 27)
			{
				if ((_userData.Flags[100 + memoryNo] < difficulty))
				{
					_userData.Flags[100 + memoryNo] = difficulty;
				}
			}
		}
		return NEXT;
	}

	/// <summary>
	/// For each of the first 20 unit mask entries that is set, raises system achievement slot i+9
	/// (slots 9 to 28) to the tier earned by the current difficulty. It never lowers a slot.
	/// </summary>
	public static void Clear_LimitedType_Memory()
	{
		for(int i = 0; i < 20; i++)
		{
			if (GameDatas.Instance.userData.gameData.unitmasks[i])
			{
				byte max = GameDatas.Instance.systemData.achievements[i + 9];
				var compGameData = GameDatas.Instance.userData.gameData;
				// Tiers from difficulty: 1 or more gives at least 1, 3 gives 2, 4 gives 3 and 5
				// gives 4. Difficulty 2 therefore stays at tier 1, and difficulty 0 adds nothing.
				if (max < 1 && compGameData.difficulty >= 1)
				{
					max = 1;
				}
				if (max < 2 && compGameData.difficulty == 3)
				{
					max = 2;
				}
				if (max < 3 && compGameData.difficulty == 4)
				{
					max = 3;
				}
				if (max < 4 && compGameData.difficulty == 5)
				{
					max = 4;
				}
				// The value is written back even when unchanged. Masks that are not set leave
				// their slot untouched.
				GameDatas.Instance.systemData.achievements[i + 9] = max;
			}
		}
	}
	/// <summary>
	/// 第二形態かを判別
	/// </summary>
	public int isSecondStage()
	{
		// In Pre, sums three of Flags[42..45], leaving out the one named by option 0: "2" leaves
		// out 42, "3" leaves out 43 and "4" leaves out 44. A zero sum returns PASS.
		if (m_type == EventType.Pre)
		{
			int flgCount = 0;
			// Any other option value leaves flgCount at 0, so the event returns PASS.
			switch (m_option[0])
			{
			case "2":
				flgCount = _userData.Flags[43] + _userData.Flags[44] + _userData.Flags[45];
				break;
			case "3":
				flgCount = _userData.Flags[42] + _userData.Flags[44] + _userData.Flags[45];
				break;
			case "4":
				flgCount = _userData.Flags[42] + _userData.Flags[43] + _userData.Flags[45];
				break;
			default:
				break;
			}
			// For example, option "2" with Flags[43..45] = 0,0,1 gives 1, so the event returns
			// NEXT.
			if (flgCount == 0)
			{
				return PASS;
			}
			else
			{
				return NEXT;
			}
		}

		return NEXT;
	}

	/// <summary>
	/// ゲーム終了時の処理
	/// </summary>
	public int endScenario()
	{
		// In Pre, ends a run. It turns off the item distribution, and in the mode flagged by
		// Flags[150]==1 it restores Flags[41..45] from the snapshot consistencyCheck left in
		// Flags[197].
		if (m_type == EventType.Pre)
		{
			// With Flags[160] cleared, loadExchangeItem and setHeroCondition return at once until
			// setExchangeItem runs again.
			_userData.Flags[160] = 0;
			if (_userData.Flags[150] == 1)
			{
				// A zero snapshot means there is nothing to restore, but Flags[152] is still
				// cleared below.
				if (_userData.Flags[197] != 0)
				{
					string str = _userData.Flags[197].ToString("00000");
					for(int i = 1; i <= 5; i++)
					{
						// Digit i goes to Flags[40+i]. A snapshot of 11001 gives Flags[41..45] =
						// 1,1,0,0,1. Because consistencyCheck writes the leading "1", Flags[41] is
						// restored to 1.
						_userData.Flags[40 + i] = Int32.Parse(str.Substring(i - 1,1));
						if (i != 1 && i != 5)
						{
							_userData.Flags[45 + i] = _userData.Flags[40 + i];
							// Digits 2 to 4 are also copied to Flags[47..49]. When digit 2 is 0,
							// Flags[50] is cleared as well.
							if (i == 2 && _userData.Flags[42] == 0)
							{
								_userData.Flags[50] = 0;
							}
						}
					}
					_userData.Flags[197] = 0;
				}
				_userData.Flags[152] = 0;
			}
		}

		return NEXT;
	}

	/// <summary>
	/// スラギュル討滅戦用制御、シナリオ側フラグと照らし合わせて難易度選択肢を出すか決める
	/// </summary>
	public int configSlgLevel()
	{
		// In Pre, enables choices in every cut that has any, by position and according to system
		// flags. The choice at the current difficulty's position gets a localized marker appended.
		if (m_type == EventType.Pre)
		{
			int i = 0;
			foreach(var select in m_cuts.cuts)
			{
				if (select.select.Count == 0)
				{
					continue;
				}
				// i starts at -1 so that the first choice of each cut is position 0.
				i = -1;
				foreach(var option in select.select)
				{
					i++;
					// Position 0 is disabled unless one of system Flags 6, 1 or 3 is set. Position
					// 4 is disabled unless Flags 1 or 3 is set.
					if (i == 0 && _systemData.Flags[6] == 0 && _systemData.Flags[1] == 0 && _systemData.Flags[3] == 0)
					{
						option.enable = false;
						continue;
					}
					if (i == 4 && _systemData.Flags[1] == 0 && _systemData.Flags[3] == 0)
					{
						option.enable = false;
						continue;
					}
					// Position 5 is disabled when system Flags[7] is unset. The loop then stops,
					// so later choices in that cut are neither disabled nor marked.
					if (i == 5 && _systemData.Flags[7] == 0)
					{
						option.enable = false;
						break;
					}
					// Disabled positions skip this step through continue. The marker is appended
					// again on every call, so running the event twice on the same cut tree appends
					// it twice.
					if (i == _userData.gameData.difficulty)
					{
						option.text = option.text + TextResource.Get("system_node", "txt_configSlgLevel", false);
					}
				}
			}
		}

		return NEXT;
	}

	public int setNewSkillChoices()
	{
		// In Pre, picks the first title index and the number of title pairs for the character
		// number in option 0, then fills the matching skill choice cut.
		if (m_type == EventType.Pre)
		{
			// An empty option list just continues instead of throwing at m_option[0].
			if(m_option.Count == 0) return NEXT;

			string charaNo = m_option[0];
			int skillIndex = 0;
			int count = 0;
			// 指定キャラのスキルインデックスと選択肢の数
			switch (charaNo)
			{
			// ０：初期キャラ（ヴァーリ）
			case "0":
				// Each entry gives a base title index and a pair count. Numbers with no case, such
				// as "12", leave both at 0, and the call below is skipped.
				skillIndex = 420;
				count = 5;
				break;
			// １：初期キャラ（ヒルデ：黒）
			case "1":
				skillIndex = 460;
				count = 5;
				break;
			// ２：初期キャラ（ファナ）
			case "2":
				skillIndex = 470;
				count = 5;
				break;
			// ３：初期キャラ（フローラ）
			case "3":
				skillIndex = 480;
				count = 5;
				break;
			// ４：初期キャラ（ウルル）
			case "4":
				skillIndex = 490;
				count = 5;
				break;
			// ５：初期キャラ（ナンナ）
			case "5":
				skillIndex = 500;
				count = 5;
				break;
			// ６：初期キャラ（リンデ）
			case "6":
				skillIndex = 430;
				count = 5;
				break;
			// ７：初期キャラ（シギュン）
			case "7":
				skillIndex = 510;
				count = 5;
				break;
			// ８：初期キャラ（ヘルモーズ）
			case "8":
				skillIndex = 520;
				count = 5;
				break;
			// ９：初期キャラ（ヘイムダル）
			case "9":
				skillIndex = 540;
				count = 4;
				break;
			// １０：初期キャラ（ヨルム）
			case "10":
				skillIndex = 530;
				count = 4;
				break;
			// １１：初期キャラ（ノルン）
			case "11":
				skillIndex = 450;
				count = 5;
				break;
			// １３：初期キャラ（ヒルデ：白）
			case "13":
				skillIndex = 572;
				count = 3;
				break;
			// １５：初期キャラ（ユミル）
			case "15":
				skillIndex = 440;
				count = 5;
				break;
			// １７：初期キャラ（レギン）
			case "17":
				skillIndex = 566;
				count = 3;
				break;
			// １９：初期キャラ（ロキ）
			case "19":
				skillIndex = 550;
				count = 5;
				break;
			// Unlisted character numbers fall through, and no cut is changed.
			default:
				break;
			}
			// スキル選択肢の選択画面を表示させる
			if(skillIndex != 0 && count != 0)
			setNewSkillChoicesData(charaNo, skillIndex, count);
		}

		return NEXT;
	}

	/// <summary>
	/// Fills the cut whose window text is exactly "setNewSkill_" plus charaNo. Choice n gets the
	/// title pair at skillIndex+2n and skillIndex+2n+1. The window text is replaced with a summary
	/// of the pairs' passive skill names.
	/// </summary>
	public void setNewSkillChoicesData(string charaNo, int skillIndex, int count) {
		int n = 0;
		// Full-width digit labels. With the n == 7 limit, index n+1 is at most 7, which stays
		// inside the eight entries.
		string[] three = { "０", "１", "２", "３", "４", "５", "６", "７"};
		var sb = string.Empty;
		// スキル一覧をキャッシュする
		List<PassiveDataSet> passiveDS = BinaryLoad.ReadDataSet<PassiveDataSet>();
		// スキル名を表示するセパレータを設定
		var sepa = TextResource.mode == "us"? " + " : "　＋　";

		// 選択肢の配列から紐づく選択肢を検索する
		avgViewControlData nsc = m_cuts.cuts.Find(a => a.select.Count > 0 && a.window.text == "setNewSkill_" + charaNo);

		#region nsc != null
		// No cut whose window text carries the marker means nothing is changed.
		if(nsc != null) {
			TitleDataSet titleDS1, titleDS2;
			// 選択肢の数だけ回す
			foreach (var nscSelect in nsc.select) {
				// 回ってる回数が指定の数加算スキルの数、もしくは選択肢の数を超えたら強制的に「指定しない」セットを行う
				if (count <= n || n == 7) {
					// スキルと選択肢リストにデータをセット
					nscSelect.enable = true;
					// The first choice past the pair count becomes the extra "don't specify"
					// entry. For example, count 4 gives label "５" at n=4. The loop stops here, so
					// the remaining choices are left as they are.
					nscSelect.text = three[n + 1] + "．" + TextResource.Get("system_node", "txt_setNewSkillChoicesData", false);
					break;
				}
				// 指定スキルと指定スキル＋１のスキル情報をキャッシュ
				titleDS1 = _userData.titelData.Find(b => b.index == skillIndex + ( n * 2 ));
				// For skillIndex 540, choice 0 uses titles 540/541, choice 1 uses 542/543, and so
				// on.
				titleDS2 = _userData.titelData.Find(b => b.index == skillIndex + ( n * 2 + 1 ));

				n++;
				nscSelect.enable = true;

				var titleDSName = HDDataSetDef.SetInitialize<string>(2, string.Empty);

				// Each title's attach id is looked up in the passive skill table for the summary
				// line.
				titleDSName[0] = titleDS1 != null ? passiveDS.Find(a => a.id == titleDS1.attach.id).name : string.Empty;
				titleDSName[1] = titleDS2 != null ? passiveDS.Find(a => a.id == titleDS2.attach.id).name : string.Empty;

				// スキルと選択肢リストにデータをセット
				if (titleDS1 != null && titleDS2 != null) {
					// n was already incremented, so the first choice's label text is fetched with
					// key "１". When either title is missing, the choice is still enabled but keeps
					// its old text and adds no summary entry.
					nscSelect.text = TextResource.Get("system_node", three[n], false) + "．" + titleDS1.name + titleDS2.name;
					sb += TextResource.Get("system_node", three[n], false) + ":" + titleDSName[0] + sepa + titleDSName[1];
				}
				// 改行用の空白を追加
				if(n % 2 != 0) {
					// After entries 1, 3 and 5 a spacer is added, and after entries 2, 4 and 6 a
					// ";". This groups two entries per segment. The spacer is chosen by language
					// mode.
					sb += TextResource.mode == "us"? "  ":"　　　";
				} else {
					sb += ";";
				}
			}
			// The marker text is overwritten, so a later search for "setNewSkill_" plus the same
			// number finds nothing in this cut.
			nsc.window.text = sb;
		}
		#endregion
	}

	#region テキスト関連処理

	/// <summary>
	/// テキスト変更
	/// </summary>
	/// <returns>無条件で次の要素を返す</returns>
	public int ExchangeText()
	{
		// Replaces the current cut's text with option 0 as given.
		m_stage.window.text = m_option[0];
		return NEXT;
	}
	/// <summary>
	/// テキスト変更No.2
	/// </summary>
	/// <returns>無条件で次の要素を返す</returns>
	public int ExchangeText2()
	{
		// Copies the first entry of the window's own str list over the displayed text.
		m_stage.window.text = m_stage.window.str[0];
		return NEXT;
	}

	/// <summary>
	/// テキストの置き換え
	/// </summary>
	/// <returns>無条件で次の要素を返す</returns>
	/// <remarks>
	/// option0：string型　 置き換えられる要素
	/// option1：string型　 置き換える要素
	/// </remarks>
	public int ReplaceText()
	{
		// Every occurrence is replaced, using ordinal matching. An empty option 0 makes
		// String.Replace throw ArgumentException.
		m_stage.window.text = m_stage.window.text.Replace(m_option[0], m_option[1]);
		return NEXT;
	}

	#endregion

	#region 汎用用関数
	/// <summary>
	/// 四則演算
	/// </summary>
	/// <param name="tag">演算子</param>
	/// <param name="dest">変更する値</param>
	/// <param name="num">数値</param>
	/// <returns>dest</returns>
	public int CalacNumeric(string tag, int dest, int num)
	{
		// Calls the full overload with no callbacks, so num is always the operand.
		return CalacNumeric(tag, dest, num, null, null, null, null, null);
	}
	/// <summary>
	/// 四則演算
	/// </summary>
	/// <param name="tag">演算子</param>
	/// <param name="dest">変更する値</param>
	/// <param name="num">数値</param>
	/// <param name="e0">分岐用の匿名関数１</param>
	/// <param name="e1">分岐用の匿名関数２</param>
	/// <param name="e2">分岐用の匿名関数３</param>
	/// <param name="e3">分岐用の匿名関数４</param>
	/// <param name="e4">分岐用の匿名関数５</param>
	/// <returns>dest</returns>
	public int CalacNumeric(string tag, int dest, int num, Func<int> e0, Func<int> e1, Func<int> e2, Func<int> e3, Func<int> e4)
	{
		// cac starts at dest, so an unknown operator returns dest unchanged. Both ASCII and
		// full-width operator spellings are accepted. Each callback, when non-null, replaces num
		// for its own operator: e0 for "=", e1 for "+=", e2 for "-=", e3 for "*=", e4 for "/=".
		int cac = dest;
		switch (tag)
		{
		case "=":
		case "＝":
			// "=" ignores dest entirely.
			cac = e0 != null ? e0() : num;
			break;
		case "+=":
		case "＋＝":
			cac += e1 != null ? e1() : num;
			break;
		case "-=":
		case "－＝":
			cac -= e2 != null ? e2() : num;
			break;
		case "*=":
		case "＊＝":
			cac *= e3 != null ? e3() : num;
			break;
		case "/=":
		case "／＝":
			// Division happens only for a positive divisor, so 0 or a negative value leaves dest
			// unchanged. Integer division truncates: 7 "/=" 2 gives 3.
			int e = e4 != null ? e4() : num;
			if (e > 0)
			{
				cac /= e;
			}
			break;
		}

		return cac;
	}

	/// <summary>
	/// 比較
	/// </summary>
	/// <param name="tag">演算子</param>
	/// <param name="dest">比較対象</param>
	/// <param name="num">比較要因</param>
	/// <returns>成立した比較の種類、不成立ならError</returns>
	public int CalacComparison(string tag, int dest, int num)
	{
		// -1 is the Error result, which callers compare against. The "&gt;" style cases accept
		// operators still escaped as XML.
		int j = -1;
		// Each operator returns its own kind: Equal 1, NotEqual 2, GreaterEqual 3, LessEqual 4,
		// Greater 5, Less 6. Callers count every value other than -1 as true. For example, ">="
		// with 5 and 5 gives 3, and "<" with 5 and 5 gives -1.
		switch (tag)
		{
		case "==":
			if (dest == num) {
				j = (int)CompResult.Equal;
			}
			break;
		case "!=":
			if (dest != num) {
				j = (int)CompResult.NotEqual;
			}
			break;
		case ">=":
			if (dest >= num) {
				j = (int)CompResult.GreaterEqual;
			}
			break;
		case "<=":
			if (dest <= num) {
				j = (int)CompResult.LessEqual;
			}
			break;
		case ">":
			if (dest > num) {
				j = (int)CompResult.Greater;
			}
			break;
		case "<":
			if (dest < num) {
				j = (int)CompResult.Less;
			}
			break;
		case "&gt;=":
			if (dest >= num) {
				j = (int)CompResult.GreaterEqual;
			}
			break;
		case "&lt;=":
			if (dest <= num) {
				j = (int)CompResult.LessEqual;
			}
			break;
		case "&gt;":
			if (dest > num) {
				j = (int)CompResult.Greater;
			}
			break;
		case "&lt;":
			if (dest < num) {
				j = (int)CompResult.Less;
			}
			break;
		}

		return j;
	}

	/// <summary>
	/// 比較に丸々いろいろ突っ込む
	/// </summary>
	public int CalacComparison(string tag, int dest, int num, Action e0, Action e1, Action e2, Action e3, Action e4, Action e5)
	{
		// Runs the action for the kind that held: e0 for Equal through e5 for Less, with null
		// actions skipped. Nothing runs on Error, and the raw result is returned.
		int i = CalacComparison(tag, dest, num);
		switch (i)
		{
		case (int)CompResult.Equal:
			if (e0 != null)
			{
				e0();
			}
			break;
		case (int)CompResult.NotEqual:
			if (e1 != null)
			{
				e1();
			}
			break;
		case (int)CompResult.GreaterEqual:
			if (e2 != null)
			{
				e2();
			}
			break;
		case (int)CompResult.LessEqual:
			if (e3 != null)
			{
				e3();
			}
			break;
		case (int)CompResult.Greater:
			if (e4 != null)
			{
				e4();
			}
			break;
		case (int)CompResult.Less:
			if (e5 != null)
			{
				e5();
			}
			break;
		}

		return i;
	}
	#endregion


	#region コンフィグフラグ操作関連
	/// <summary>
	/// おまけフラグ立てる
	/// </summary>
	public int omakeFlagOn()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// The static recollection flag is the one checkSceneRecollectionMode tests.
			// Flags[150]=1 turns on the branches in consistencyCheck, endScenario and setAdvFlags,
			// and turns off the rank check in checkSlgRankSover.
			AvgDataControl.sceneRecollectionMode = true;
			_userData.Flags[150] = 1;
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// とばしモードキャンセルする
	/// </summary>
	public int skipModeCancel()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// Clears the static skip flag. Other phases leave it as is.
			AvgDataControl.skipMode = false;
			break;
		}

		return NEXT;
	}
	#endregion

	#region 高速思考共通用関数

	/// <summary>
	/// 回想モード判定
	/// </summary>
	public int checkSceneRecollectionMode()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// PASS only while recollection mode is on and the phase is Pre.
			if (AvgDataControl.sceneRecollectionMode)
			{
				return PASS;
			}
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// デバッグ
	/// </summary>
	public int setDebugFlag()
	{
		// There is no phase check, so the debug level changes in whatever phase the event is
		// called. Option 0 is the operator and option 1 the operand.
		int n = Int32.Parse(m_option[1]);
		_userData.debugLevel = CalacNumeric(m_option[0], _userData.debugLevel, n);

		return NEXT;
	}
	public int checkDebugFlag()
	{
		// Also has no phase check. PASS when the comparison of the debug level with option 1
		// holds.
		int j = CalacComparison(m_option[0], _userData.debugLevel, Int32.Parse(m_option[1]));
		return j != (int)CompResult.Error ? PASS : NEXT;
	}

	/// <summary>
	/// ステージキー
	/// </summary>
	public int checkQuestId()
	{
		// The flag index is parsed before the phase check, so a bad option throws in any phase.
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			// Only ids from 0 to 999 are copied. Outside that range the target flag keeps its old
			// value.
			if (_userData.gameData.missionData.id >= 0 && _userData.gameData.missionData.id <= 999)
			{
				_userData.Flags[n] = _userData.gameData.missionData.id;
			}
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// 難易度
	/// </summary>
	public int checkDifficultyValue()
	{
		// Copies the current difficulty into the flag whose index is given in option 0.
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			_userData.Flags[n] = _userData.gameData.difficulty;
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// 難易度設定
	/// </summary>
	public int setDifficultyValue()
	{
		// No range check: any integer becomes the difficulty. configSlgLevel, endingMemory and
		// checkClearBonus read it later.
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			_userData.gameData.difficulty = n;
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// 難易度設定２
	/// </summary>
	public int setDifficulty2Value()
	{
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			_userData.gameData.difficulty2 = n;
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// ゲーム内時刻
	/// </summary>
	public int checkClockTime()
	{
		// Only clock values 0 and 1 are copied. Any other value leaves the target flag unchanged.
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			// The two ifs are exclusive, so at most one write happens.
			if (_userData.gameData.weekTime.time == 0)
			{
				_userData.Flags[n] = 0;
			}
			if (_userData.gameData.weekTime.time == 1)
			{
				_userData.Flags[n] = 1;
			}
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// ゲーム内時刻設定
	/// </summary>
	public int setClockTime()
	{
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			// Values outside 0..1 are ignored, and the clock is left as it is.
			if (n >= 0 && n <= 1)
			{
				_userData.gameData.weekTime.time = n;
			}
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// ゲーム内曜日設定
	/// </summary>
	public int setDayOfTheWeek()
	{
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			// Only days 0 to 5 are accepted; other values are ignored.
			if (n >= 0 && n <= 5)
			{
				_userData.gameData.weekTime.week = n;
			}
			break;
		}
		return NEXT;
	}

	/// <summary>
	/// システムフラグ8bitモード
	/// </summary>
	public int setAdvFlags8bit()
	{
		if (m_type == EventType.Pre)
		{
			// Options: 0 operator, 1 value, 2 index. byte.Parse throws for text outside 0..255, so
			// both the value and the index are limited to a byte.
			byte setByte = byte.Parse(m_option[1]);
			byte destIndex = byte.Parse(m_option[2]);
			byte destByte = GameDatas.Instance.userData.Flags8[destIndex];
			switch (m_option[0])
			{
			case "=":
				destByte = setByte;
				break;
			case "+=":
				// In the default unchecked context byte arithmetic wraps: 250 "+=" 10 gives 4, and
				// 3 "-=" 5 gives 254. Only "=", "+=" and "-=" are handled; any other operator
				// writes back the old value.
				destByte += setByte;
				break;
			case "-=":
				destByte -= setByte;
				break;
			}

			// The byte is always written back, even when the operator was not recognized.
			GameDatas.Instance.userData.Flags8[destIndex] = destByte;
		}
		return NEXT;
	}
	/// <summary>
	/// システムフラグ8bitモード　セーブデータ用
	/// </summary>
	public int setSystemFlags8bit()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);
			// Indexes above 255 are pulled down to 255.
			if (destIndex > 255)
			{
				destIndex = 255;
			}

			int cac = 0;
			cac = CalacNumeric(m_option[0], _systemData.Flags8[destIndex], n);

			// Unlike setAdvFlags8bit, the result saturates instead of wrapping: 250 "+=" 10 stores
			// 255, and 3 "-=" 5 stores 0. All CalacNumeric operators are available here.
			if (cac < 0)
			{
				cac = 0;
			}
			if (cac > 255)
			{
				cac = 255;
			}

			// The cast is lossless because of the clamp above.
			_systemData.Flags8[destIndex] = (byte)cac;
		}

		return NEXT;
	}

	/// <summary>
	/// フラグ
	/// </summary>
	public int setAdvFlags()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);
			// While Flags[150]==1 and Flags[152] is not 1, script writes to Flags[41..50] and
			// Flags[61..65] are dropped. consistencyCheck and startLunaticMode set Flags[152] to
			// open these ranges. For example, index 43 with Flags[150]=1 and Flags[152]=0 is
			// ignored.
			if (_userData.Flags[150] == 1 && _userData.Flags[152] != 1)
			{
				if (41 <= destIndex && destIndex <= 50 || 61 <= destIndex && destIndex <= 65)
				{
					return NEXT;
				}
			}
			// Options: 0 operator, 1 operand, 2 flag index. No clamping is applied.
			_userData.Flags[destIndex] = CalacNumeric(m_option[0], _userData.Flags[destIndex], n);
		}

		return NEXT;
	}
	/// <summary>
	/// フラグ判定
	/// </summary>
	public int checkAdvFlags()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);
			// PASS when Flags[index] compared with the operand by option 0 holds.
			int check = CalacComparison(m_option[0], _userData.Flags[destIndex], n);
			return check != (int)CompResult.Error ? PASS : NEXT;
		}

		return NEXT;
	}
	public int checkAdvFlags2()
	{
		if (m_type == EventType.Pre)
		{
			// Option layout: 0 op1, 1 value1, 2 index1, 3 "and"/"or", 4 op2, 5 value2, 6 index2.
			// All seven must be present, since options 1, 2, 5 and 6 are parsed here.
			int n = Int32.Parse(m_option[1]);
			int o = Int32.Parse(m_option[2]);
			int t = Int32.Parse(m_option[5]);
			int d = Int32.Parse(m_option[6]);
			bool isFirst = false;
			bool isSecond = false;

			isFirst = CalacComparison(m_option[0], _userData.Flags[o], n) != -1;
			isSecond = CalacComparison(m_option[4], _userData.Flags[d], t) != -1;

			// Both comparisons are always evaluated. A combinator other than "and" or "or" gives
			// NEXT.
			switch (m_option[3])
			{
			case "and":
				if (isFirst && isSecond)
				{
					return PASS;
				}
				break;
			case "or":
				if (isFirst || isSecond)
				{
					return PASS;
				}
				break;
			}
		}
		return NEXT;
	}

	/// <summary>
	/// シークレットフラグ
	/// </summary>
	public int beyondTheBorder()
	{
		if (m_type == EventType.Pre)
		{
			// PASS when the chosen stat reaches option 1. For example, ["law","30"] with law at 30
			// passes. Unknown stat names give NEXT.
			int n = Int32.Parse(m_option[1]);

			switch (m_option[0])
			{
			case "law":
				if (n <= _userData.gameData.law)
				{
					return PASS;
				}
				break;
			case "chaos":
				if (n <= _userData.gameData.chaos)
				{
					return PASS;
				}
				break;
			case "ruin":
				if (n <= _userData.gameData.ruin)
				{
					return PASS;
				}
				break;
			case "level":
				if (n <= _userData.gameData.difficulty)
				{
					return PASS;
				}
				break;
			}
		}

		return NEXT;
	}

	public int rightFlagsGreaterEqualLeftFlags()
	{
		if(m_type == EventType.Pre)
		{
			int left = Int32.Parse(m_option[0]);
			int right = Int32.Parse(m_option[1]);

			int leftEval = _userData.Flags[left];
			int rightEval = _userData.Flags[right];

			// Options 0 and 1 are flag indexes, not values. For example, Flags[3]=2 and Flags[7]=2
			// with options ["3","7"] give PASS.
			if (leftEval <= rightEval)
			{
				return PASS;
			}
		}

		return NEXT;
	}

	/// <summary>
	/// ルート判定
	/// </summary>
	public int checkRoute()
	{
		if (m_type == EventType.Pre)
		{
			switch(m_option[0])
			{
			// "law" matches route 1 and "chaos" route 2, the values setRouteData stores. Other
			// names give NEXT.
			case "law":
				if (_userData.gameData.route == 1)
				{
					return PASS;
				}
				break;
			case "chaos":
				if (_userData.gameData.route == 2)
				{
					return PASS;
				}
				break;
			}
		}

		return NEXT;
	}


	/// <summary>
	/// システムフラグ
	/// </summary>
	public int setSystemFlags()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);

			// Same layout as setAdvFlags but on the system flags, without the protected ranges or
			// clamping.
			_systemData.Flags[destIndex] = CalacNumeric(m_option[0], _systemData.Flags[destIndex], n);
		}

		return NEXT;
	}
	/// <summary>
	/// システムフラグ判定
	/// </summary>
	public int checkSystemFlags()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);
			// PASS when the system flag comparison holds.
			int check = CalacComparison(m_option[0], _systemData.Flags[destIndex], n);
			return check != (int)CompResult.Error ? PASS : NEXT;
		}

		return NEXT;
	}
	/// <summary>
	/// システムフラグ判定
	/// </summary>
	public int checkSystemFlags2()
	{
		if (m_type == EventType.Pre)
		{
			// Same seven-option layout and and/or rule as checkAdvFlags2, applied to system flags.
			int n = Int32.Parse(m_option[1]);
			int o = Int32.Parse(m_option[2]);
			int t = Int32.Parse(m_option[5]);
			int d = Int32.Parse(m_option[6]);
			bool isFirst = false;
			bool isSecond = false;

			isFirst = CalacComparison(m_option[0], _systemData.Flags[o], n) != -1;
			isSecond = CalacComparison(m_option[4], _systemData.Flags[d], t) != -1;

			switch (m_option[3])
			{
			case "and":
				if (isFirst && isSecond)
				{
					return PASS;
				}
				break;
			case "or":
				if (isFirst || isSecond)
				{
					return PASS;
				}
				break;
			}
		}
		return NEXT;
	}

	/// <summary>
	/// フラグ8bit判定
	/// </summary>
	public int checkAdvFlags8bit()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);
			// Compares the save file's byte flag, promoted to int, with option 1.
			int check = CalacComparison(m_option[0], GameDatas.Instance.userData.Flags8[destIndex], n);
			return check != (int)CompResult.Error ? PASS : NEXT;
		}
		return NEXT;
	}

	/// <summary>
	/// システムフラグ8bit判定
	/// </summary>
	public int checkSystemFlags8bit()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = Int32.Parse(m_option[2]);
			// Same as checkAdvFlags8bit on the system-wide byte flags.
			int check = CalacComparison(m_option[0], GameDatas.Instance.systemData.Flags8[destIndex], n);
			return check != (int)CompResult.Error ? PASS : NEXT;
		}
		return NEXT;
	}

	/// <summary>
	/// 言語判定
	/// </summary>
	public int checkLanguage()
	{
		int result = (int)CompResult.Error;
		switch (m_type)
		{
		case EventType.Pre:
			// Returns Evaluation (0, equal to PASS) when option 0 matches the text mode, otherwise
			// Error (-1, equal to NEXT). Outside Pre it returns Error.
			result = m_option[0] == TextResource.mode ? (int)CompResult.Evaluation : (int)CompResult.Error;
			break;
		}

		return result;
	}

	/// <summary>
	/// レーティング判定
	/// </summary>
	public int checkSensitive()
	{
		int result = (int)CompResult.Error;
		switch (m_type)
		{
		case EventType.Pre:
			switch (m_option[0])
			{
			case "void":
				// "void" uses reflection on the runtime type: it passes when that type has no
				// public property named r18mode. A field with that name does not count. "0" and
				// "1" compare the value directly. Any other option gives Error.
				result = GameDatas.Instance.userData.GetType().GetProperty("r18mode") == null ? (int)CompResult.Evaluation : (int)CompResult.Error;
				break;
			case "0":
				result = GameDatas.Instance.userData.r18mode == 0 ? (int)CompResult.Evaluation : (int)CompResult.Error;
				break;
			case "1":
				result = GameDatas.Instance.userData.r18mode == 1 ? (int)CompResult.Evaluation : (int)CompResult.Error;
				break;
			}
			break;
		}

		return result;
	}
	#endregion

	#region テラー専用関数
	public int setInterMissionPos()
	{
		if (m_type == EventType.Pre)
		{
			// Stores the position from option 0 in Flags[80].
			_userData.Flags[80] = Int32.Parse(m_option[0]);
			return NEXT;
		}

		return NEXT;
	}
	public int setGoddesForbidden()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			int destIndex = 83;

			// Fixed target Flags[83]. isCantGoTrueEnd requires this flag to equal 4.
			_userData.Flags[destIndex] = CalacNumeric(m_option[0], _userData.Flags[destIndex], n);

		}

		return NEXT;
	}

	public int setMissionClearCount()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.gameData.advance = CalacNumeric(m_option[0], _userData.gameData.advance, n);
			// After the operator is applied the count is clamped at 0: 3 "-=" 5 stores 0. No upper
			// clamp exists.
			if (_userData.gameData.advance < 0)
			{
				_userData.gameData.advance = 0;
			}
		}
		return NEXT;
	}
	public int setGameClearCount()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.gameData.clear = CalacNumeric(m_option[0], _userData.gameData.clear, n);
			if (_userData.gameData.clear < 0)
			{
				_userData.gameData.clear = 0;
			}
		}
		return NEXT;
	}
	public int setTurnCountCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.gameData.turn = CalacNumeric(m_option[0], _userData.gameData.turn, n);
			if (_userData.gameData.turn < 0)
			{
				_userData.gameData.turn = 0;
			}
		}
		return NEXT;
	}

	/// <summary>
	/// 食糧
	/// </summary>
	public int setFoodCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			// resource[0] to resource[5] are updated by six near-identical events. Each clamps
			// only at 0; the resource's limit field is not applied.
			_userData.forceData.resource[0].now = CalacNumeric(m_option[0], _userData.forceData.resource[0].now, n);
			if (_userData.forceData.resource[0].now < 0)
			{
				_userData.forceData.resource[0].now = 0;
			}
		}
		return NEXT;
	}
	/// <summary>
	/// 魔力
	/// </summary>
	public int setManaCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.forceData.resource[1].now = CalacNumeric(m_option[0], _userData.forceData.resource[1].now, n);
			if (_userData.forceData.resource[1].now < 0)
			{
				_userData.forceData.resource[1].now = 0;
			}
		}
		return NEXT;
	}
	/// <summary>
	/// 資材
	/// </summary>
	public int setMaterialCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.forceData.resource[2].now = CalacNumeric(m_option[0], _userData.forceData.resource[2].now, n);
			if (_userData.forceData.resource[2].now < 0)
			{
				_userData.forceData.resource[2].now = 0;
			}
		}
		return NEXT;
	}
	/// <summary>
	/// 富
	/// </summary>
	public int setMoneyCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.forceData.resource[3].now = CalacNumeric(m_option[0], _userData.forceData.resource[3].now, n);
			if (_userData.forceData.resource[3].now < 0)
			{
				_userData.forceData.resource[3].now = 0;
			}
		}
		return NEXT;
	}
	/// <summary>
	/// 医療品
	/// </summary>
	public int setMedicCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.forceData.resource[4].now = CalacNumeric(m_option[0], _userData.forceData.resource[4].now, n);
			if (_userData.forceData.resource[4].now < 0)
			{
				_userData.forceData.resource[4].now = 0;
			}
		}
		return NEXT;
	}
	/// <summary>
	/// 兵力
	/// </summary>
	public int setArmyCalc()
	{
		if (m_type == EventType.Pre)
		{
			int n = Int32.Parse(m_option[1]);
			_userData.forceData.resource[5].now = CalacNumeric(m_option[0], _userData.forceData.resource[5].now, n);
			if (_userData.forceData.resource[5].now < 0)
			{
				_userData.forceData.resource[5].now = 0;
			}
		}
		return NEXT;
	}

	/// <summary>
	/// クエストクリア履歴削除
	/// </summary>
	public int sceneRecordDelete()
	{
		if (m_type == EventType.Pre)
		{
			// Resets data through the user data object with a null argument and logs it.
			_userData.OnDataResetData(null);
			Debug.Log("//クエストクリア履歴を削除");
		}
		return NEXT;
	}

	#endregion

	#region 軍隊邸専用関数

	public int setPoint()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// Options: 0 stat name, 1 operator, 2 operand. Unknown names leave all three stats
			// unchanged. The results are not clamped.
			int n = Int32.Parse(m_option[2]);
			switch(m_option[0])
			{
			case "治世":
				_userData.gameData.law = CalacNumeric(m_option[1], _userData.gameData.law, n);
				break;
			case "覇道":
				_userData.gameData.chaos = CalacNumeric(m_option[1], _userData.gameData.chaos, n);
				break;
			case "破滅":
				_userData.gameData.ruin = CalacNumeric(m_option[1], _userData.gameData.ruin, n);
				break;
			default:
				break;
			}
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// 好感度
	/// </summary>
	public int setAffinity()
	{
		switch (m_type)
		{
		case EventType.Pre:
			int flgIndex = 0;
			int n = Int32.Parse(m_option[2]);
			// The position in the name table is the flag index, so affinity uses Flags[0..19]. A
			// name not in the table falls back to 19, the last entry.
			flgIndex = Array.IndexOf(CHARNAME, m_option[0]);
			// For example, the second name in the table updates Flags[1].
			flgIndex = flgIndex == -1 ? 19 : flgIndex;
			_userData.Flags[flgIndex] = CalacNumeric(m_option[1], _userData.Flags[flgIndex], n);
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// 好感度ジャンプ
	/// </summary>
	public int checkAffinityJump()
	{
		switch (m_type)
		{
		case EventType.Pre:
			int n = Int32.Parse(m_option[2]);
			int o = n;
			int flgIndex = 0;
			flgIndex = Array.IndexOf(CHARNAME, m_option[0]);
			flgIndex = flgIndex == -1 ? 19 : flgIndex;
			// Uses the same name lookup and fallback to 19 as setAffinity. PASS when the
			// comparison holds.
			int check = CalacComparison(m_option[1], _userData.Flags[flgIndex], o);
			return check != (int)CompResult.Error ? PASS : NEXT;
		}

		return NEXT;
	}
	/// <summary>
	/// メンバを管理放棄制御
	/// </summary>
	public int memberControl()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// Does nothing in any phase.
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// 好感度ジャンプ
	/// </summary>
	public int checkAffinityJump2()
	{
		switch (m_type)
		{
		case EventType.Pre:
			int flgIndex = 0;
			flgIndex = Array.IndexOf(CHARNAME, m_option[0]);
			// Unknown names fall back to index 0 here, not 19 as in setAffinity.
			flgIndex = flgIndex == -1 ? 0 : flgIndex;

			int flgOther = 0;
			flgOther = Array.IndexOf(CHARNAME, m_option[4]);
			flgOther = flgOther == -1 ? 0 : flgOther;

			// Options: 0 name1, 1 op1, 2 value1, 3 "and"/"or", 4 name2, 5 op2, 6 value2.
			int n = Int32.Parse(m_option[2]);
			int d = Int32.Parse(m_option[6]);
			bool isFirst = false;
			bool isSecond = false;
			isFirst = CalacComparison(m_option[1], _userData.Flags[flgIndex], n) != -1;
			isSecond = CalacComparison(m_option[5], _userData.Flags[flgOther], d) != -1;
			switch (m_option[3])
			{
			case "and":
				if (isFirst && isSecond)
				{
					return PASS;
				}
				break;
			case "or":
				if (isFirst || isSecond)
				{
					return PASS;
				}
				break;
			}
			break;
		}


		return NEXT;
	}
	/// <summary>
	/// セーブタイトル
	/// </summary>
	public int setSaveTitle()
	{
		switch (m_type)
		{
		case EventType.Pre:
			string no1 = m_option[0];
			string no2 = m_option[1];
			// "none" keeps the current title. "delete" is first stored as text, then replaced by
			// an empty string just below. Anything else becomes the title.
			if (no1 != "none")
			{
				GameDatas.Instance.rootManagerSave.SaveName = no1;
			}
			// The delete check runs after the assignment above, so the cleared value is the one
			// that remains.
			if (no1 == "delete")
			{
				GameDatas.Instance.rootManagerSave.SaveName = string.Empty;
			}
			if (no2 != "none")
			{
				GameDatas.Instance.rootManagerSave.SaveSubName = no2;
			}
			if (no2 == "delete")
			{
				GameDatas.Instance.rootManagerSave.SaveSubName = string.Empty;
			}
			break;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// チャプター
	/// </summary>
	public int setChapterNum()
	{
		switch (m_type)
		{
		case EventType.Pre:
			int n = Int32.Parse(m_option[0]);
			_userData.gameData.chapter = n;
			// The chapter is stored both in game data and in Flags[84], so scripts can test it
			// with checkAdvFlags.
			_userData.Flags[84] = n;
			break;
		case EventType.Post:
			break;
		}

		return NEXT;
	}
	/// <summary>
	/// ルート
	/// </summary>
	public int setRouteData()
	{
		// Parsed before the phase check, so a bad option throws in any phase. Route 1 and 2 are
		// what checkRoute tests.
		int n = Int32.Parse(m_option[0]);
		switch (m_type)
		{
		case EventType.Pre:
			_userData.gameData.route = n;
			break;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// クリア履歴検索
	/// </summary>
	public int checkScenarioLog()
	{
		if (m_type == EventType.Pre)
		{
			// Checks the save file's scene log, not the system-wide one used by
			// checkSystemScenarioLog.
			if (_avgDataUser.CheckSceneLog(m_option[0]))
			{
				return PASS;
			}
		}

		return NEXT;
	}
	/// <summary>
	/// クリア履歴が見つからない場合
	/// </summary>
	public int decheckScenarioLog()
	{
		if (m_type == EventType.Pre)
		{
			if (!_avgDataUser.CheckSceneLog(m_option[0]))
			{
				return PASS;
			}
		}
		return NEXT;
	}
	/// <summary>
	/// クリア履歴消去
	/// </summary>
	public int eraseScenarioLog()
	{
		// Unlike sceneRecordDelete, this runs in every phase and does not log.
		_userData.OnDataResetData(null);

		return NEXT;
	}

	/// <summary>
	/// クリア履歴検索
	/// </summary>
	public int checkSystemScenarioLog()
	{
		if (m_type == EventType.Pre)
		{
			// Checks the system-wide scene log, which is shared across save files.
			if (_systemData.avgDataControl.GetSceneLogCheck(m_option[0]))
			{
				return PASS;
			}
		}

		return NEXT;
	}
	/// <summary>
	/// クリア履歴が見つからない場合
	/// </summary>
	public int decheckSystemScenarioLog()
	{
		if (m_type == EventType.Pre)
		{
			if (!_systemData.avgDataControl.GetSceneLogCheck(m_option[0]))
			{
				return PASS;
			}
		}

		return NEXT;
	}
	/// <summary>
	/// クリア履歴有効化
	/// </summary>
	public int enableSelect()
	{
		if (m_type == EventType.Pre)
		{
			if (_avgDataUser.CheckSceneLog(m_option[0]))
			{
				// Applies only when the save file's scene log contains option 0. Options 1 and up
				// map to choices 0 and up of the current cut.
				for(int i = 1; i < m_option.Count; i++)
				{
					if (m_option[i] != "none")
					{
						// "none" skips a choice, "true" enables it and any other text disables it.
						// For example, ["key","none","true","x"] leaves choice 0 alone, enables
						// choice 1 and disables choice 2.
						m_stage.select[i - 1].enable = m_option[i] == "true" ? true : false;
					}

				}
			}
		}

		return NEXT;
	}

	/// <summary>
	/// スラギュル軍隊TurnEndDecision
	/// </summary>
	public int checkSlgRankSover()
	{
		switch (m_type)
		{
		case EventType.Pre:
			if (_userData.Flags[150] != 1)
			{
				// The check is skipped while Flags[150] is 1. Option 0 is a mission index.
				int i = Int32.Parse(m_option[0]);
				int l = 0;
				foreach(var n in GameDatas.Instance.userData.forceData.missions)
				{
					l += 1;
				}
				// The count comes from enumerating the missions, and an index past the end
				// continues without a check.
				if (l <= i)
				{
					return NEXT;
				}
				// Ranks "S", "S+" and "S++" continue with NEXT. Any other rank returns PASS.
				switch(GameDatas.Instance.userData.forceData.missions[i].rank)
				{
				case "S":
					return NEXT;
				case "S+":
					return NEXT;
				case "S++":
					return NEXT;
				default:
					return PASS;
				}
			}
			break;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// ユニットにタイトル追加
	/// </summary>
	public int addUnitTitle()
	{
		switch(m_type)
		{
		case EventType.Pre:
			UnitData ud;
			TitleDataSet titleDS1;
			TitleDataSet titleDS2;
			// Options 0 and 1 are unit ids such as "m1010". The first character is dropped and the
			// rest parsed, giving an inclusive numeric range. For example, "m1010" to "m1012"
			// visits m1010, m1011 and m1012. The upper bound is re-parsed on every pass.
			for(int i = Int32.Parse(m_option[0].Substring(1)); i <= Int32.Parse(m_option[1].Substring(1)); i++)
			{
				// Ids are rebuilt with four digits, so "m10" and "m0010" both address m0010.
				var unitId = "m" + i.ToString("0000");
				ud = _userData.UnitData.player.Find(a => a.id == unitId);
				titleDS1 = _userData.titelData.Find(b => b.index == Int32.Parse(m_option[2]));
				titleDS2 = _userData.titelData.Find(c => c.index == Int32.Parse(m_option[3]));
				// The same two titles (options 2 and 3 as title indexes) go to every unit in the
				// range. A unit is skipped unless it and both titles exist.
				if (ud != null && titleDS1 != null && titleDS2 != null)
				{
					ud.SetSkillTitleSkill(0, titleDS1.index, titleDS1);
					ud.SetSkillTitleSkill(1, titleDS2.index, titleDS2);
					// The information cut-in is queued only for units whose barrack value is 0 or
					// 1.
					if (ud.barrack == 0 || ud.barrack == 1)
					{
						var sb = string.Format(TextResource.Get("system_node", "txt_addUnitTitle", false), ud.unique);
						InformationCutinControl.QueueInfo(sb + ",2," + ud.image1[0] + ",se/SE0805_comedy.09", null, "cut3");
					}
				}
			}
			break;
		case EventType.Post:
			break;
		}


		return NEXT;
	}

	/// <summary>
	/// ユニットタイトル消去
	/// </summary>
	public int delUnitTitle()
	{
		switch(m_type)
		{
		case EventType.Pre:
			UnitData ud;
			// Uses the same inclusive id range parsing as addUnitTitle.
			for(int i = Int32.Parse(m_option[0].Substring(1)); i <= Int32.Parse(m_option[1].Substring(1)); i++)
			{
				var unitId = "m" + i.ToString("0000");
				ud = _userData.UnitData.player.Find(a => a.id == unitId);
				if (ud != null)
				{
					// Every skill title is removed from each unit found. Units missing from the
					// list are skipped.
					ud.DelSkillTitleAll();
					if (ud.barrack == 0 || ud.barrack == 1)
					{
						var sb = string.Format(TextResource.Get("system_node", "txt_delUnitTitle", false), ud.unique);
						InformationCutinControl.QueueInfo(sb + ",2," + ud.image1[0] + ",se/SE0805_comedy.09", null, "cut3");
					}
				}
			}
			break;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// 隊員編成初期化
	/// </summary>
	public int memberInitialization()
	{
		// Runs in every phase. The two listed units are visited in this order, and each is healed
		// first.
		UnitData[] raibis = { _userData.UnitData.player.Find(a => a.id == "m1006"), _userData.UnitData.player.Find(a => a.id == "m1005") };
		foreach(var s in raibis)
		{
			s.hp.now = s.hp.max;

			// A unit already at barrack 0 or 1 ends the pair loop, so the second unit is not
			// checked.
			if (s.barrack == 0 || s.barrack == 1)
			{
				break;
			}
			// A positive barrack value is reset to 0 and the loop ends. A negative value leaves
			// the unit out and moves on to the second one.
			if (0 < s.barrack)
			{
				s.barrack = 0;
				s.hp.now = s.hp.max;
				break;
			}
		}
		// Every category-0 unit in a division (division ≥ 0) with barrack 2 or more is returned to
		// 0 and healed.
		foreach(var s in _userData.UnitData.player.FindAll(a => a.category == 0))
		{
			if (0 <= s.division && 2 <= s.barrack)
			{
				s.barrack = 0;
				s.hp.now = s.hp.max;
			}
		}

		return NEXT;
	}

	public int removeHero()
	{
		switch(m_type)
		{
		case EventType.Pre:
			// In Pre, visits category-0 units whose barrack value is 0 or 1. Listed variant ids
			// are first swapped back to their base id with SwitchUnitRestart. Then the unit is
			// taken out of its division, its standby is cleared, its equipment is removed and it
			// is marked barrack 2.
			foreach (var unit in _userData.UnitData.player.FindAll(a => a.category == 0))
			{
				if (unit.barrack == 0 || unit.barrack == 1)
				{
					// The variant cases swap and then fall into the removal below. Base ids skip
					// the swap and go straight to removal.
					switch (unit.id)
					{
					case "m1001":
					case "m1002":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1000"), true);
						break;
					case "m1013":
					case "m1014":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1012"), true);
						break;
					case "m1016":
					case "m1017":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1015"), true);
						break;
					case "m1019":
					case "m1020":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1018"), true);
						break;
					case "m1022":
					case "m1023":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1021"), true);
						break;
					case "m1025":
					case "m1026":
					case "m1027":
					case "m1028":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1024"), true);
						break;
					case "m1011":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1010"), true);
						break;
					case "m1033":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1032"), true);
						break;
					case "m1035":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1034"), true);
						break;
					case "m1039":
					case "m1041":
					case "m1042":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1040"), true);
						break;
					case "m1030":
					case "m1031":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1029"), true);
						break;
					case "m1038":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1037"), true);
						break;
					case "m1046":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1045"), true);
						break;
					case "m1049":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1049"), true);
						break;
					case "m1043":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1043"), true);
						break;
					case "m1051":
						SwitchUnitRestart(unit, _userData.UnitData.player.Find(a => a.id == "m1051"), true);
						break;
					case "m1012":
					case "m1015":
					case "m1018":
					case "m1021":
					case "m1024":
					case "m1010":
					case "m1032":
					case "m1034":
					case "m1037":
					case "m1040":
					case "m1029":
					case "m1045":
						break;
					// Ids with no case are skipped, and continue moves on to the next unit.
					default:
						continue;
					}
					// Division removal, standby reset and unequip apply to every handled id except
					// m1000.
					if (unit.id != "m1000") {
						_userData.Divisions.RemovePlayerUnit(unit);
						unit.standby = 0;
						unit.RemoveEquipAll();
					}
					// Barrack 2 marks the unit removed. actDebug case "6" undoes this by
					// subtracting 2.
					unit.barrack = 2;
				}
			}
			// The lookup assumes m1000 exists; that unit is always left at barrack 0 here.
			_userData.UnitData.player.Find(a => a.id == "m1000").barrack = 0;
			break;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// メンバを入れ替えて再編成
	/// </summary>
	public void SwitchUnitRestart(UnitData ud, UnitData ud2, bool removeFlg)
	{
		// Does nothing unless both units exist. ud.index is used as a position in the player list,
		// so it must match the unit's place there.
		if (ud != null && ud2 != null)
		{
			// When ud is in a division, the division swaps ud for ud2. This happens only after
			// every index and division number has been range-checked.
			if (_userData.UnitData.player[ud.index].division > HDDataSetDef.NONDIVISION)
			{
				if (ud.index > HDDataSetDef.NONINDEX && ud.index < _userData.UnitData.player.Count && ud2.index > HDDataSetDef.NONINDEX && ud2.index < _userData.UnitData.player.Count && _userData.UnitData.player[ud.index].division > HDDataSetDef.NONDIVISION && _userData.UnitData.player[ud.index].division < _userData.Divisions.player.Count)
				{
					_userData.Divisions.player[_userData.UnitData.player[ud.index].division].SwitchUnit(ud.index, ud2.index);
				}
			}
			else if (_userData.UnitData.player[ud.index].division == HDDataSetDef.NONDIVISION)
			{
				// When ud has no division, ud2 copies its placement through SetSwitch instead.
				ud2.SetSwitch(ud);
			}
			// The temporary swap is applied in both cases, after the division step above.
			_userData.Divisions.SwitchUnitTemp(ud.index, ud2.index);
			if (removeFlg)
			{
				// With removeFlg set, ud2 is shifted 2 barrack steps (for example 0 to 2) and
				// taken out of its division.
				ud2.barrack += 2;
				_userData.Divisions.RemovePlayerUnit(ud2);
			}
		}
	}

	public int isCantGoTrueEnd()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// In Pre, returns -1 (the same as NEXT) when every condition below holds and 0 (PASS)
			// otherwise. Other phases give NEXT.
			int result = 0;
			if (m_type == EventType.Pre)
			{
				// The conditions are: law plus chaos of at least 50, Flags[83] equal to 4,
				// Flags[50], [51], [57] and [59] equal to 1, and Flags[1..5] each at least 5.
				if (50 <= _userData.gameData.law + _userData.gameData.chaos && _userData.Flags[83] == 4 && _userData.Flags[51] == 1 && _userData.Flags[50] == 1 &&  _userData.Flags[59] == 1 && _userData.Flags[57] == 1 && 5 <= _userData.Flags[1] && 5 <= _userData.Flags[2] && 5 <= _userData.Flags[3] && 5 <= _userData.Flags[4] && 5 <= _userData.Flags[5])
				{
					result = -1;
				}
				else
				{
					result = 0;
				}
			}
			return result;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// パーティに女神が居ないのが条件のイベント
	/// </summary>
	public int goddesIsNotMember()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// Option 0 is a unit id. A unit that exists with barrack ≥ 0 gives -1 (NEXT); a
			// missing unit or a negative barrack gives 0 (PASS).
			int result = 0;
			UnitData ud = _userData.UnitData.player.Find(a => a.id == m_option[0]);
			// Both branches return result, so the outcome depends only on this test.
			if (ud != null && 0 <= ud.barrack)
			{
				result = -1;
			}
			else
			{
				return result;
			}
			return result;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	/// <summary>
	/// クリア報酬　スキルフラグリセット
	/// </summary>
	public int clearBonusSkill()
	{
		// Runs in every phase. Option 0 "0" hands out sub-unit titles, "1" repairs two specific
		// units, and anything else returns PASS.
		switch (m_option[0])
		{
		case "0":
			List<UnitData> ud = _userData.UnitData.player.FindAll(a => a.category == 0);
			int i = 0;
			bool nightMare = false;
			// Option 1 "1" selects the nightmare pass, which only runs at difficulty 5. Otherwise
			// the event returns PASS before any unit is touched.
			if (m_option[1] == "1")
			{
				if (_userData.gameData.difficulty != 5)
				{
					return PASS;
				}
				nightMare = true;
			}
			foreach(var s in ud)
			{
				// setSubUnitTitle returns 1 on success and 0 (PASS) otherwise, so i counts the
				// units that received titles. Any success gives NEXT.
				i += setSubUnitTitle(s, nightMare);
			}
			if (0 < i)
			{
				return NEXT;
			}
			break;
		// Only when Flags[110] is positive and either unit has a negative barrack value.
		case "1":
			if (0 < _userData.Flags[110])
			{
				UnitData ud6 = _userData.UnitData.player.Find(a => a.id == "m1006");
				UnitData ud11 = _userData.UnitData.player.Find(a => a.id == "m1011");
				// Both units are set to barrack 2, then m1005 is swapped with m1006 without the
				// extra removal step.
				if (ud6.barrack < 0 || ud11.barrack < 0)
				{
					ud6.barrack = 2;
					ud11.barrack = 2;
					SwitchUnitRestart(_userData.UnitData.player.Find(a => a.id == "m1005"), ud6, false);
					return NEXT;
				}
			}
			break;
		}

		return PASS;
	}

	/// <summary>
	/// Gives a fixed pair of titles to one unit. The unit must be enlisted (barrack ≥ 0), must not
	/// already have a first title, and its nightmare marking must match the pass. Returns 1 when
	/// titles were set and 0 (PASS) otherwise.
	/// </summary>
	public int setSubUnitTitle(UnitData ud, bool isNightMareProcess)
	{
		// A unit whose first title slot already holds an id is skipped, so repeated calls do not
		// overwrite titles.
		if (ud.barrack < 0 || ud.skillTitle[0].id != string.Empty)
		{
			return PASS;
		}
		int title1 = -1;
		int title2 = -1;
		bool isNightMare = false;
		// Each case gives a pair of consecutive title indexes. isNightMare marks units handled
		// only in the nightmare pass; unlisted ids return PASS.
		switch(ud.id)
		{case "m1007":isNightMare = true;title1 = 604;title2 = 605;break;case "m1036":title1 = 598;title2 = 599;break;case "m1043":title1 = 590;title2 = 591;break;case "m1044":title1 = 560;title2 = 561;break;case "m1047":title1 = 578;title2 = 579;break;case "m1051":title1 = 584;title2 = 585;break;case "m1054":title1 = 592;title2 = 593;break;case "m1055":title1 = 594;title2 = 595;break;case "m1056":title1 = 596;title2 = 597;break;case "m1057":title1 = 600;title2 = 601;break;case "m1058":title1 = 602;title2 = 603;break;case "m1059":isNightMare = true;title1 = 606;title2 = 607;break;case "m1060":isNightMare = true;title1 = 608;title2 = 609;break;case "m1061":isNightMare = true;title1 = 610;title2 = 611;break;case "m1062":isNightMare = true;title1 = 612;title2 = 613;break;case "m1063":isNightMare = true;title1 = 614;title2 = 615;break;case "m1064":isNightMare = true;title1 = 620;title2 = 621;break;case "m1065":isNightMare = true;title1 = 622;title2 = 623;break;case "m1066":isNightMare = true;title1 = 624;title2 = 625;break;case "m1067":isNightMare = true;title1 = 626;title2 = 627;break;case "m1068":isNightMare = true;title1 = 628;title2 = 629;break;case "m1069":isNightMare = true;title1 = 630;title2 = 631;break;case "m1070":isNightMare = true;title1 = 632;title2 = 633;break;case "m1071":isNightMare = true;title1 = 634;title2 = 635;break;case "m1072":isNightMare = true;title1 = 636;title2 = 637;break;case "m1073":isNightMare = true;title1 = 638;title2 = 639;break;case "m1074":isNightMare = true;title1 = 640;title2 = 641;break;case "m1075":isNightMare = true;title1 = 642;title2 = 643;break;case "m1076":isNightMare = true;title1 = 644;title2 = 645;break;case "m1077":isNightMare = true;title1 = 646;title2 = 647;break;case "m1078":isNightMare = true;title1 = 648;title2 = 649;break;case "m1079":isNightMare = true;title1 = 650;title2 = 651;break;case "m1080":isNightMare = true;title1 = 652;title2 = 653;break;case "m1081":isNightMare = true;title1 = 654;title2 = 655;break;case "m1082":isNightMare = true;title1 = 656;title2 = 657;break;case "m1083":isNightMare = true;title1 = 658;title2 = 659;break;case "m1085":isNightMare = true;title1 = 660;title2 = 661;break;case "m1086":isNightMare = true;title1 = 564;title2 = 565;break;case "m1090":title1 = 616;title2 = 617;break;default:
			return PASS;}
		// Nightmare units are handled only when the caller asks for the nightmare pass, and the
		// others only when it does not.
		if (isNightMareProcess != isNightMare)
		{
			return PASS;
		}
		var titleDS1 = _userData.titelData.Find(b => b.index == title1);
		var titleDS2 = _userData.titelData.Find(c => c.index == title2);
		if (titleDS1 != null && titleDS2 != null)
		{
			ud.SetSkillTitleSkill(0, titleDS1.index, titleDS1);
			ud.SetSkillTitleSkill(1, titleDS2.index, titleDS2);
			// Both titles must exist in the title data, otherwise the unit is left unchanged.
			return 1;
		}
		return PASS;
	}

	public int checkClearBonus()
	{
		switch (m_type)
		{
		case EventType.Pre:
			// Options: 0 minimum difficulty, 1 minimum difficulty2. If either is not met the event
			// returns PASS, and no unit is added.
			if (_userData.gameData.difficulty < Int32.Parse(m_option[0]))
			{
				return PASS;
			}
			if (_userData.gameData.difficulty2 < Int32.Parse(m_option[1]))
			{
				return PASS;
			}
			var str = new List<string>();
			// Difficulty levels 1 to 5 each add one reward unit. Level "0" adds none here but
			// picks units from option 1 below.
			switch (m_option[0])
			{
			case "1":
				str.Add("m1058");
				break;
			case "2":
				str.Add("m1055");
				break;
			case "3":
				str.Add("m1056");
				break;
			case "4":
				str.Add("m1036");
				break;
			case "5":
				str.Add("m1047");
				break;
			default:
				break;
			}
			// ナイトメアレベル０の比較
			if (m_option[0] == "0")
			{
				// 制限プレイ条件の場合
				switch (m_option[1])
				{
				// With option 0 "0", option 1 chooses from one to two reward units; "4" and "5"
				// add two each.
				case "1":
					str.Add("m0257");
					break;
				case "2":
					str.Add("m0258");
					break;
				case "3":
					str.Add("m0259");
					break;
				case "4":
					str.Add("m1062");
					str.Add("m1086");
					break;
				case "5":
					str.Add("m1090");
					str.Add("m1063");
					break;
				default:
					break;
				}
			}
			UnitData ud;
			int flags = 0;
			// Reward units missing from the list, or already at barrack 0 or 1, are skipped.
			foreach (var unitId in str)
			{
				ud = _userData.UnitData.player.Find(a => a.id == unitId);
				if (ud != null && ud.barrack != 0 && ud.barrack != 1)
				{
					//ユニット在籍できるよ、ボーナスだよ
					ud.barrack = 0;
					UnitData heros;
					string[] heroids = new string[] { "m1000", "m1001", "m1002" };
					// Experience comes from the first enlisted hero among m1000, m1001 and m1002,
					// as 10*(level-1)^2. A level 6 hero gives 250.
					foreach(var nowHero in heroids)
					{
						heros = _userData.UnitData.player.Find(a => a.id == nowHero);
						if (heros.barrack == 0 || heros.barrack == 1)
						{
							// Only the first enlisted hero counts, because of the break that
							// follows.
							ud.exp = 10 * (heros.level - 1) * (heros.level - 1);
							break;
						}
					}
					ud.hp.now = ud.hp.max;
					flags = -1;
				}
			}
			// Returns -1 (the same as NEXT) when at least one unit joined, otherwise 0 (PASS).
			return flags;
		case EventType.Post:
			break;
		}

		return NEXT;
	}

	public int changeHeroCondition()
	{
		switch (m_type)
		{
		case EventType.Pre:
			//英雄入替え
			List<string> heros = getHeroUnitList(m_option[0]);
			// The hero group comes from getHeroUnitList. Option 0 is also the id of the unit to
			// bring in.
			UnitData heroUnit;
			UnitData goddesUnit = _userData.UnitData.player.Find(a => a.id == m_option[0]);
			// A missing or unenlisted target returns PASS without changing any unit.
			if (goddesUnit == null || goddesUnit.barrack < 0)
			{
				return PASS;
			}
			// The first enlisted member of the group is healed and has its standby cleared. If it
			// is already the target, nothing else happens. Otherwise the target is healed and
			// swapped in with SwitchUnitRestart, without removal.
			foreach (var nowHero in heros)
			{
				heroUnit = _userData.UnitData.player.Find(a => a.id == nowHero);
				if (heroUnit != null && (heroUnit.barrack == 0 || heroUnit.barrack == 1))
				{
					//まずは母艦から出している英雄に変更
					heroUnit.standby = 0;
					heroUnit.hp.now = heroUnit.hp.max;
					// 目的ユニットそのままでなんもしないで退場
					if(heroUnit.id == m_option[0])
					{
						// The break ends the search after the first enlisted member, whichever
						// branch runs.
						break;
					}
					goddesUnit.standby = 0;
					goddesUnit.hp.now = goddesUnit.hp.max;
					// The swap keeps the outgoing hero in the roster, since removeFlg is false.
					SwitchUnitRestart(heroUnit, goddesUnit, false);
					break;
				}
			}

			break;
		case EventType.Post:
			break;
		}

		// PASS is returned in every phase, including Post.
		return PASS;
	}

	public List<string> getHeroUnitList(string goddesId)
	{
		List<string> str = new List<string>();
		// The group is chosen from m_option[0], so any member id returns the whole group in fixed
		// order. Unknown ids give an empty list, and changeHeroCondition then changes nothing.
		switch (m_option[0])
		{
		case "m1000":
		case "m1001":
		case "m1002":
			str.Add("m1000");
			str.Add("m1001");
			str.Add("m1002");
			break;
		case "m1012":
		case "m1013":
		case "m1014":
			str.Add("m1012");
			str.Add("m1013");
			str.Add("m1014");
			break;
		case "m1015":
		case "m1016":
		case "m1017":
			str.Add("m1015");
			str.Add("m1016");
			str.Add("m1017");
			break;
		case "m1018":
		case "m1019":
		case "m1020":
			str.Add("m1018");
			str.Add("m1019");
			str.Add("m1020");
			break;
		case "m1021":
		case "m1022":
		case "m1023":
			str.Add("m1021");
			str.Add("m1022");
			str.Add("m1023");
			break;
		case "m1024":
		case "m1025":
		case "m1026":
		case "m1027":
		case "m1028":
			str.Add("m1024");
			str.Add("m1025");
			str.Add("m1026");
			str.Add("m1027");
			str.Add("m1028");
			break;
		case "m1010":
		case "m1011":
			str.Add("m1010");
			str.Add("m1011");
			break;
		case "m1040":
		case "m1039":
			str.Add("m1040");
			str.Add("m1039");
			break;
		case "m1029":
		case "m1030":
			str.Add("m1029");
			str.Add("m1030");
			break;
		case "m1032":
		case "m1033":
			str.Add("m1032");
			str.Add("m1033");
			break;
		case "m1037":
		case "m1038":
			str.Add("m1037");
			str.Add("m1038");
			break;
		case "m1045":
		case "m1046":
			str.Add("m1045");
			str.Add("m1046");
			break;
		default:
			break;
		}

		return str;
	}

	/// <summary>
	/// 女神を仲間
	/// </summary>
	public int setHeroCondition()
	{
		// Image rewriting runs first in every phase. The rest applies only while a distribution is
		// active.
		loadExchangeItem();
		if (_userData.Flags[160] == 0)
		{
			return NEXT;
		}
		// Unlike most events, this one also acts in the Load phase.
		if (m_type == EventType.Pre || m_type == EventType.Load)
		{
			// ユニット検索開始インデックス
			int i = 0;
			// ユニット検索個数
			int j = 0;
			// Flags[199] selects a block of unit indexes [i, i+j). For example, 5 gives 724..728.
			// Values with no case leave j at 0, so no units are listed.
			switch (_userData.Flags[199])
			{
			case 0:
				i = 700;
				j = 3;
				break;
			case 1:
				i = 712;
				j = 3;
				break;
			case 2:
				i = 715;
				j = 3;
				break;
			case 3:
				i = 718;
				j = 3;
				break;
			case 4:
				i = 721;
				j = 3;
				break;
			case 5:
				i = 724;
				j = 5;
				break;
			case 6:
				i = 732;
				j = 2;
				break;
			case 7:
				i = 734;
				j = 2;
				break;
			case 8:
				i = 737;
				j = 2;
				break;
			case 9:
				i = 739;
				j = 2;
				break;
			case 11:
				i = 710;
				j = 2;
				break;
			case 15:
				i = 705;
				j = 2;
				break;
			case 17:
				i = 745;
				j = 2;
				break;
			case 19:
				i = 729;
				j = 2;
				break;
			default:
				break;
			}
			// Units keep the order they have in the player list.
			List<UnitData> ud = _userData.UnitData.player.FindAll(a => (i <= a.index && a.index < (i + j)));
			int x = 0;
			int n = 0;
			string[] three = { "０", "１", "２", "３", "４", "５", "６", "７"};
			// The target cut is the one with choices whose window text is "setHeroCondition_" plus
			// the Flags[199] value.
			avgViewControlData hmc = m_cuts.cuts.Find(a => a.select.Count > 0 && a.window.text == "setHeroCondition_" + _userData.Flags[199].ToString());

			if (hmc != null)
			{
				foreach (var heroSelect in hmc.select)
				{
					// Filling stops when the units run out or at the seventh choice, which keeps
					// three[x+1] in range.
					if (n == ud.Count || n == 7)
					{
						break;
					}
					// Only enlisted units (barrack ≥ 0) take a choice and an image slot. x counts
					// them and so numbers the labels from "１".
					if (0 <= ud[n].barrack)
					{
						heroSelect.text = three[x + 1] + "．" + ud[n].unique;
						if (x < hmc.mainimage.Count)
						{
							hmc.mainimage[x].image = "unit/" + ud[n].image1[0];
						}
						heroSelect.enable = true;
						x += 1;
					}
					n += 1;
				}
				// The wait grows with the number of units listed, not the number shown: 3 units
				// give (3-1)*0.3+0.5 = 1.1.
				hmc.preWait = (float)((ud.Count - 1) * 0.3 + 0.5);

				// Fewer shown units than the block size picks text 0, and a full block picks text
				// 1. Both are filled with the localized name for Flags[199].
				if (x < j)
				{
					hmc.window.text = string.Format(TextResource.Get("system_node", "txt_setHeroCondition_0", false), TextResource.Get("exvalues", "char"+ _userData.Flags[199].ToString(), false));
				}
				else
				{
					hmc.window.text = string.Format(TextResource.Get("system_node", "txt_setHeroCondition_1", false), TextResource.Get("exvalues", "char"+ _userData.Flags[199].ToString(), false));
				}

				// With a single unit shown, the choices are removed, selection is turned off, and
				// the first image is centred at (0,-120) with its first move target at (0,-20).
				// The cut must have at least one main image.
				if (x == 1)
				{
					hmc.select = new List<avgViewSelectData>();
					hmc.select_enable = false;
					hmc.mainimage[0].transform.position.x = 0f;
					hmc.mainimage[0].transform.position.y = -120f;
					if (0 < hmc.mainimage[0].moveData.Count)
					{
						hmc.mainimage[0].moveData[0].transform.position.x = 0f;
						hmc.mainimage[0].moveData[0].transform.position.y = -20f;
					}
				}
			}
		}

		return NEXT;
	}
	#endregion

	/// <summary>
	/// デバッグ
	/// </summary>
	public int actDebug()
	{
		// In Pre, option 0 selects a debug action. Several cases rewrite the shared option list
		// before calling other events, because those events read their operator and operand from
		// it.
		if (m_type == EventType.Pre)
		{
			string target = string.Empty;
			string option = m_option[0];
			if (option != null)
			{
				switch (option)
				{
				case "1":
					// Options ["1", op, value] become [op, value, value], so the four resource
					// events receive the operator and value in their expected positions.
					m_option[0] = m_option[1];
					m_option[1] = m_option[2];
					setFoodCalc();
					setManaCalc();
					setMaterialCalc();
					setMoneyCalc();
					break;
				case "1.5":
					// Raises the limits of resources 0 to 2 only; their current amounts are
					// unchanged.
					_userData.forceData.resource[0].limit = 10000000;
					_userData.forceData.resource[1].limit = 10000000;
					_userData.forceData.resource[2].limit = 10000000;

					break;
				case "2":
					// ターン数９９９
					m_option[0] = "=";
					// Turns option 0 into "=". With a list of just ["2"], the appended "999"
					// becomes option 1 and the turn count becomes 999. A longer list keeps its own
					// option 1 as the value.
					m_option.Add("999");
					setTurnCountCalc();
					break;
				case "3":
					int index2 = 0;
					// Each medal entry is set to the maximum, by position.
					foreach(var s in GameDatas.Instance.userData.forceData.medals)
					{
						GameDatas.Instance.userData.forceData.medals[index2] = HDDataSetDef.MAXMEDALS;
						index2 += 1;
					}
					break;
				case "4":
					// 難易度選択肢システムフラグ
					if (_userData.gameData.difficulty == 0 && _systemData.Flags[1] == 0 && _systemData.Flags[3] == 0 && _systemData.Flags[6] == 0)
					{
						// The unlocks are exclusive by difficulty. 0 sets system Flag 6, 4 sets
						// Flag 1, and 5 sets Flag 7 plus Flag 1 when neither 1 nor 3 is set.
						// configSlgLevel tests these to enable choices 0, 4 and 5.
						_systemData.Flags[6] = 1;
					}
					// ルナティック選択肢システムフラグ
					else if (_userData.gameData.difficulty == 4 && _systemData.Flags[1] == 0 && _systemData.Flags[3] == 0)
					{
						_systemData.Flags[1] = 1;
					}
					// ナイトメア選択肢システムフラグ
					else if (_userData.gameData.difficulty == 5 && _systemData.Flags[7] == 0)
					{
						_systemData.Flags[7] = 1;
						if (_systemData.Flags[1] == 0 && _systemData.Flags[3] == 0)
						{
							//ルナティック選択肢システムフラグ
							_systemData.Flags[1] = 1;
						}
					}
					break;
				case "5":
					break;
				case "6":
					for(int i = 0; i < 560; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null)
						{
							// Covers ids m0000..m0559 and m1000..m1059. Barrack 2 to 4 move back
							// by 2, and every other value, including negatives, becomes 0. For
							// example, 3 becomes 1, and -1 and 5 become 0.
							ud.barrack = ud.barrack > 1 && ud.barrack < 5 ? ud.barrack - 2 : 0;
						}
					}
					for(int i = 1000; i < 1060; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null)
						{
							ud.barrack = ud.barrack > 1 && ud.barrack < 5 ? ud.barrack - 2 : 0;
						}
					}
					break;
				case "7":
					for(int i = 0; i < 560; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							// Keeps the multiple of 3 and sets the remainder from option 1. For
							// example, rank 7 with option 2 gives 6+2 = 8.
							ud.rank = ud.rank / 3 * 3 + Int32.Parse(m_option[1]);
						}
					}
					for(int i = 1000; i < 1060; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.rank = ud.rank / 3 * 3 + Int32.Parse(m_option[1]);
						}
					}
					break;
				case "8":
					// Same formula as checkClearBonus: level 5 gives 10*4*4 = 160.
					int lvCap = 10 * (Int32.Parse(m_option[1]) - 1) * (Int32.Parse(m_option[1]) - 1);
					for(int i = 0; i < 560; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.GetMaxLevel();
							// Experience becomes the growth value or the cap, whichever is lower.
							ud.exp = ud.growth < lvCap ? ud.exp = (int)ud.growth : lvCap;
							ud.hp.now = ud.hp.max;
						}
					}
					for(int i = 1000; i < 1060; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.GetMaxLevel();
							ud.exp = ud.growth < lvCap ? ud.exp = (int)ud.growth : lvCap;
							ud.hp.now = ud.hp.max;
						}
					}
					break;
				case "9":
					int loyalty = Int32.Parse(m_option[1]);
					for(int i = 0; i < 560; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.loyalty = loyalty;
						}
					}
					for(int i = 1000; i < 1060; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.loyalty = loyalty;
						}
					}
					break;
				case "10":
					int valor = Int32.Parse(m_option[1]);
					for(int i = 0 ; i < 560; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.valor = valor;
						}
					}
					for(int i = 1000; i < 1060; i++)
					{
						target = "m" + i.ToString("0000");
						var ud = _userData.UnitData.player.Find(a => a.id == target);
						if (ud != null && 0 <= ud.barrack)
						{
							ud.valor = valor;
						}
					}
					break;
				case "11":
					foreach(var s in _userData.itemDatas)
					{
						// Item type 11 with no maximum gets 999. Case "12" gives every other type
						// except 11 and 13 a maximum of 1.
						if (s.equipType.id == 11 && s.max <=0)
						{
							s.max = 999;
						}
					}
					break;
				case "12":
					foreach(var s in _userData.itemDatas)
					{
						if (s.equipType.id != 11 && s.equipType.id != 13 && s.max <= 0)
						{
							s.max = 1;
						}
					}
					break;
				case "13":
					// The operand is the existing option 1, so the clear count is set to that
					// value.
					m_option[0] = "=";
					setGameClearCount();
					break;
				case "14":
					for(int i = 0; i <= 7; i++)
					{
						// Sets system flags 0 to 7 (eight entries) to the same value.
						_systemData.Flags[i] = Int32.Parse(m_option[1]);
					}
					break;
				case "15":
					int anti = Int32.Parse(m_option[1]);
					GameDatas.Instance.userData.Flags[146] = anti;
					break;
				case "16":
					_userData.Flags[130] = Int32.Parse(m_option[1]);
					break;
				case "17":
					// The result is a per-difficulty step times (value - 2). Difficulty 1 with
					// value 4 gives 5*2 = 10, and value 1 gives -5.
					int kl = Int32.Parse(m_option[1]) - 2;
					int no = 0;
					switch (_userData.gameData.difficulty)
					{
					case 0:
						no = 0;
						break;
					case 1:
						no = 5;
						break;
					case 2:
						no = 10;
						break;
					default:
						no = 15;
						break;
					}
					_userData.Flags[139] = no * kl;
					break;
				case "18":
					int l = Int32.Parse(m_option[1]);
					// Sets the static debug level on GameDatas, not the save file's debugLevel
					// that setDebugFlag and checkDebugFlag use.
					GameDatas.debugLevel = l;
					break;
				case "19":
					int fl = Int32.Parse(m_option[1]);
					_userData.Flags[149] = fl;
					break;
				case "20":
					int ol = Int32.Parse(m_option[1]);
					_userData.Flags[153] = ol;
					break;
				case "23":
					int count = GameDatas.Instance.userData.gameData.scriptEvents.Count;
					// Pads the script event list with false to 200 entries: 150 existing entries
					// get 50 added. Lists at 200 or more are unchanged.
					if (count < 200)
					{
						GameDatas.Instance.userData.gameData.scriptEvents.AddRange(HDDataSetDef.SetInitialize<bool>(200-count, false));
					}
					break;
				}

			}
		}

		return NEXT;
	}

}
