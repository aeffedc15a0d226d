/*
 * Decides whether a numbered mission condition holds, using saved flags, game data and the scene
 * log, and picks background music for the mission selector and for each mission. GetConditions
 * copies flag and game-data values into locals, switches on the condition id to get a bool, then
 * applies two global overrides in a fixed order. A Flags[146] value of 1 forces true, then a turn
 * limit forces false for ids under 215. Every scene-based test goes through checkSceneLog. Both
 * music methods go through playBgm, which chooses one of two track names from the game's Day state
 * and plays it from the bgm folder.
 */
using System;
using System.Collections.Generic;

namespace Conditions
{
	/// <summary>
	/// Mission condition set built on ConditionsBase. GetConditions overrides the base hook. The
	/// methods read shared state through the GameDatas.Instance singleton and through _userData,
	/// and take nothing from callers beyond an id, a mission key or a pair of track names.
	/// </summary>
	class MissionConditions : ConditionsBase
	{
		GameDatas gd;


		public MissionConditions()
		{
		}
		public MissionConditions(GameDatas i)
		{
			gd = i;
		}

		/// <summary>
		/// Returns whether condition id currently holds. Ids -1 to 240 and 500 to 539 have cases.
		/// Any other id falls to default and is false unless the Flags[146] override below applies.
		/// The result depends only on current flags, game data and the scene log, so calling it
		/// twice with nothing changed in between gives the same answer.
		/// </summary>
		public override bool GetConditions(int id)
		{
			// Starts false. Several nested branches assign nothing on some paths, for example case
			// 1 when nextMissionFlag is not 4, 9, 14 or 19, or case 2 outside 28 and 29. Those
			// paths rely on this default to return false.
			bool isChargeCheck = false;
			// Every value here is read on every call whatever the id, so the flag store is indexed
			// up to 84 even for id -1. Higher indexes are read only in the cases that use them:
			// 153 in case 239, and 146 after the switch for any id except 0.
			int nextMissionFlag = GameDatas.Instance.userData.Flags[80];
			int lawFlag = GameDatas.Instance.userData.Flags[1];
			int chaosFlag = GameDatas.Instance.userData.Flags[2];
			int ruinFlag = GameDatas.Instance.userData.Flags[3];
			int mr_bloodFlag = GameDatas.Instance.userData.Flags[4];
			int mr_quietusFlag = GameDatas.Instance.userData.Flags[5];
			int mr_martyrFlag = GameDatas.Instance.userData.Flags[6];
			int mr_gaiaFlag = GameDatas.Instance.userData.Flags[7];
			int mr_demiFlag = GameDatas.Instance.userData.Flags[8];
			int nextBattleStage = GameDatas.Instance.userData.Flags[16];
			int battleFlag = GameDatas.Instance.userData.Flags[19];
			int placeFlag = GameDatas.Instance.userData.Flags[21];
			int kokorosa_myofuFlag = GameDatas.Instance.userData.Flags[22];
			int kokorosa_sionidasatiganFlag = GameDatas.Instance.userData.Flags[23];
			int kokorosa_taiyouFlag = GameDatas.Instance.userData.Flags[24];
			int kokorosa_ruFlag = GameDatas.Instance.userData.Flags[25];
			int kokorosa_kuFlag = GameDatas.Instance.userData.Flags[26];
			int kokorosa_kongenFlag = GameDatas.Instance.userData.Flags[27];
			int kokorosa_muFlag = GameDatas.Instance.userData.Flags[28];
			int kokorosa_okuFlag = GameDatas.Instance.userData.Flags[29];
			int kokorosa_sanFlag = GameDatas.Instance.userData.Flags[30];
			int kokorosa_yuFlag = GameDatas.Instance.userData.Flags[31];
			int wp_ha_sinFlag = GameDatas.Instance.userData.Flags[33];
			int wp_ha_wakuFlag = GameDatas.Instance.userData.Flags[36];
			int wp_ha_taiouFlag = GameDatas.Instance.userData.Flags[39];
			int link_kfonanaFlag = GameDatas.Instance.userData.Flags[41];
			int link_kfonakoFlag = GameDatas.Instance.userData.Flags[42];
			int link_kfonainFlag = GameDatas.Instance.userData.Flags[43];
			int link_syfinruFlag = GameDatas.Instance.userData.Flags[44];
			int link_syfinkaFlag = GameDatas.Instance.userData.Flags[45];
			int link_syfinhoFlag = GameDatas.Instance.userData.Flags[46];
			int link_syfingyoFlag = GameDatas.Instance.userData.Flags[47];
			int link_darknessnaFlag = GameDatas.Instance.userData.Flags[48];
			int link_darknessraFlag = GameDatas.Instance.userData.Flags[49];
			int link_darknessiFlag = GameDatas.Instance.userData.Flags[50];
			int link_idmuFlag = GameDatas.Instance.userData.Flags[51];
			int link_idsikiFlag = GameDatas.Instance.userData.Flags[52];
			int link_idumaFlag = GameDatas.Instance.userData.Flags[53];
			int link_anotherarateFlag = GameDatas.Instance.userData.Flags[54];
			int link_anotherryuuFlag = GameDatas.Instance.userData.Flags[55];
			int link_anotherkafuFlag = GameDatas.Instance.userData.Flags[56];
			int link_another2haFlag = GameDatas.Instance.userData.Flags[57];
			int link_another2ansyaFlag = GameDatas.Instance.userData.Flags[58];
			int link_another2kuFlag = GameDatas.Instance.userData.Flags[59];
			// charachip84 (Flags[84]) is the value most cases range-check. Many demand it below 7,
			// others 2 to 6, 3 to 6 or 4 to 6, and a few exactly 3, 5 or 6, or 7 and up. Changing
			// how this flag advances therefore changes which of the ladders below can open.
			int charachip84 = GameDatas.Instance.userData.Flags[84];
			// gameData.law, chaos and ruin are separate values from lawFlag, chaosFlag and
			// ruinFlag (Flags[1] to [3]). The S_yu cases and cases 41, 67, 516 and 524 test the
			// gameData values, with thresholds as large as 45. The place and affinity ladders test
			// the flag values with small thresholds up to 6. Check which one a case reads before
			// editing it.
			int route = GameDatas.Instance.userData.gameData.route;
			int law = GameDatas.Instance.userData.gameData.law;
			int chaos = GameDatas.Instance.userData.gameData.chaos;
			int ruin = GameDatas.Instance.userData.gameData.ruin;
			int missionClear = GameDatas.Instance.userData.gameData.missionClear;

			// Each case decides only from the locals above, the scene log and a few direct flag
			// reads. No case depends on another case's result, and since a switch matches by
			// value, the order the cases appear in has no effect.
			switch (id)
			{
				// Id -1 is false here. Unlike id 0, it can still be forced true by Flags[146] ==
				// 1, as long as turn is 1000 or less.
				case -1:
					isChargeCheck = false;
					break;
				// Id 0 is unconditionally true here and is the one id the Flags[146] override
				// skips. It still becomes false once turn exceeds 1000, because 0 is below 215.
				case 0:
					isChargeCheck = true;
					break;
				// True only when charachip84 is 3, nextMissionFlag is 4, 9, 14 or 19, and S_v001
				// is not yet logged. Cases 14, 19, 25 and 30 test S_v001 the other way round at
				// those four values. For example, with charachip84 3 and nextMissionFlag 4,
				// exactly one of case 1 and case 14 is true, depending on whether S_v001 is
				// logged.
				case 1:
					if (charachip84 == 3)
					{
						if (nextMissionFlag == 4 || nextMissionFlag == 9 || nextMissionFlag == 14 || nextMissionFlag == 19)
						{
							if (!checkSceneLog("S_v001"))
							{
								isChargeCheck = true;
							}
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs charachip84 6, nextMissionFlag 28 or 29, route 2 and S_v002 not logged.
				// Case 34 is its counterpart at nextMissionFlag 28: with charachip84 6, exactly
				// one of the two is true there. At 29, case 34 is false whatever S_v002 holds, and
				// case 35 takes over.
				case 2:
					if (charachip84 == 6)
					{
						if (nextMissionFlag == 28 || nextMissionFlag == 29)
						{
							if (route == 2)
							{
								if (!checkSceneLog("S_v002"))
								{
									isChargeCheck = true;
								}
								else
								{
									isChargeCheck = false;
								}
							}
							else
							{
								isChargeCheck = false;
							}
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 3 to 13 and most ids up to 43 are one-value tests, each true exactly when
				// nextMissionFlag equals its constant. For example, id 3 is true at 2, id 11 at 0
				// and id 12 at 1. The constants do not follow id order, so look each one up rather
				// than inferring it from its neighbours.
				case 3:
					if (nextMissionFlag == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 4:
					if (nextMissionFlag == 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 5:
					if (nextMissionFlag == 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 6:
					if (nextMissionFlag == 17)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 7:
					if (nextMissionFlag == 27)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 8:
					if (nextMissionFlag == 31)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 9:
					if (nextMissionFlag == 36)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 10:
					if (nextMissionFlag == 41)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 11:
					if (nextMissionFlag == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 12:
					if (nextMissionFlag == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 13:
					if (nextMissionFlag == 3)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// True at nextMissionFlag 4 unless charachip84 is 3 and S_v001 is still unlogged.
				// Cases 19, 25 and 30 repeat this at 9, 14 and 19, the same values case 1 accepts.
				// At charachip84 other than 3, case 1 is false and these are true whenever the
				// value matches.
				case 14:
					if (nextMissionFlag == 4)
					{
						if (charachip84 != 3)
						{
							isChargeCheck = true;
						}
						else if (checkSceneLog("S_v001"))
						{
							isChargeCheck = true;
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 15:
					if (nextMissionFlag == 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Shares nextMissionFlag 5 with case 15 but also needs neither S_s205a nor S_s204a
				// logged, so it can be true only where case 15 is. Cases 21, 27 and 32 do the same
				// at 10, 15 and 20, each with its own pair of scenes.
				case 16:
					if (nextMissionFlag == 5 && !checkSceneLog("S_s205a") && !checkSceneLog("S_s204a"))
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 17:
					if (nextMissionFlag == 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 18:
					if (nextMissionFlag == 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 19:
					if (nextMissionFlag == 9)
					{
						if (charachip84 != 3)
						{
							isChargeCheck = true;
						}
						else if (checkSceneLog("S_v001"))
						{
							isChargeCheck = true;
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 20:
					if (nextMissionFlag == 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 21:
					if (nextMissionFlag == 10 && !checkSceneLog("S_s305a") && !checkSceneLog("S_s304a"))
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 22:
					if (nextMissionFlag == 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Matches nextMissionFlag 22, which lies outside the 11 to 13 run of its
				// neighbours. Value 22 is also one of the five values that cases 514 onward
				// exclude.
				case 23:
					if (nextMissionFlag == 22)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 24:
					if (nextMissionFlag == 13)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 25:
					if (nextMissionFlag == 14)
					{
						if (charachip84 != 3)
						{
							isChargeCheck = true;
						}
						else if (checkSceneLog("S_v001"))
						{
							isChargeCheck = true;
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 26:
					if (nextMissionFlag == 15)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 27:
					if (nextMissionFlag == 15 && !checkSceneLog("S_s405a") && !checkSceneLog("S_s404a"))
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 28:
					if (nextMissionFlag == 16)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 29:
					if (nextMissionFlag == 18)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 30:
					if (nextMissionFlag == 19)
					{
						if (charachip84 != 3)
						{
							isChargeCheck = true;
						}
						else if (checkSceneLog("S_v001"))
						{
							isChargeCheck = true;
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 31:
					if (nextMissionFlag == 20)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 32:
					if (nextMissionFlag == 20 && !checkSceneLog("S_s505a") && !checkSceneLog("S_s504a"))
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 33:
					if (nextMissionFlag == 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Ids 500 and up are interleaved with 34 to 43 in the source, but the switch
				// matches by value, so their position changes nothing. Here the scene test runs
				// first, and && stops at the first false operand, so the flag is compared only
				// when S_yt61 is unlogged.
				case 500:
					if (!checkSceneLog("S_yt61") && nextMissionFlag == 49)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs charachip84 6, nextMissionFlag 43 and S_s601_2 unlogged. Case 502 below is
				// the same shape at 44 with S_t602, and case 505 also requires S_t602 to be
				// unlogged.
				case 501:
					if (!checkSceneLog("S_s601_2") && charachip84 == 6 && nextMissionFlag == 43)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 502:
					if (!checkSceneLog("S_t602") && charachip84 == 6 && nextMissionFlag == 44)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At charachip84 6 and nextMissionFlag 28, true when route is not 2. On route 2 it
				// is true only once S_v002 is logged, which is the reverse of case 2. Any other
				// charachip84 or flag value gives false.
				case 34:
					if (charachip84 == 6 && nextMissionFlag == 28)
					{
						if (route == 2)
						{
							if (checkSceneLog("S_v002"))
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = true;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 35 to 40 and 42 are plain one-value tests again, at nextMissionFlag 29,
				// 30, 32, 33, 34, 37 and 39 respectively.
				case 35:
					if (nextMissionFlag == 29)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 36:
					if (nextMissionFlag == 30)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 37:
					if (nextMissionFlag == 32)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 38:
					if (nextMissionFlag == 33)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 39:
					if (nextMissionFlag == 34)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 40:
					if (nextMissionFlag == 37)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At nextMissionFlag 38, true when gameData.ruin is below 5. For ruin 5 and above
				// it is true only once H_uw02h is logged. Case 196 uses the same value with no
				// ruin test, needing H_ua62h logged and H_uw02h not, so with ruin 3 both can be
				// true together.
				case 41:
					if (nextMissionFlag == 38)
					{
						if (ruin < 5)
						{
							isChargeCheck = true;
						}
						else if (checkSceneLog("H_uw02h"))
						{
							isChargeCheck = true;
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 42:
					if (nextMissionFlag == 39)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 503 and 504 pair one unlogged scene with one exact nextMissionFlag value:
				// 45 here and 48 for S_s803. No charachip84 range applies to either.
				case 503:
					if (!checkSceneLog("S_s754") && nextMissionFlag == 45)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 43:
					if (nextMissionFlag == 42)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 504:
					if (!checkSceneLog("S_s803") && nextMissionFlag == 48)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Combines scene order with a flag. S_s601_4 must be logged while S_t602 and
				// S_ut02 are not, charachip84 must be 6, and mr_quietusFlag must be at least 3. It
				// has no nextMissionFlag test.
				case 505:
					if (!checkSceneLog("S_ut02") && checkSceneLog("S_s601_4") && !checkSceneLog("S_t602") && charachip84 == 6 && mr_quietusFlag >= 3)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs S_s703b logged, S_ut04 and S_s704 unlogged, link_another2haFlag and
				// link_darknessiFlag both 1, and battleFlag at least 4. The != -1 tests on
				// link_idmuFlag and link_darknessraFlag pass for 0 as well as 1. Because case 509
				// needs S_ut04 logged, 506 and 509 are never true together.
				case 506:
					if (!checkSceneLog("S_ut04") && checkSceneLog("S_s703b") && !checkSceneLog("S_s704") && link_another2haFlag == 1 && link_another2haFlag == 1 && link_darknessiFlag == 1 && link_idmuFlag != -1 && link_darknessraFlag != -1 && battleFlag >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Written nested, but it is equivalent to a single &&. H_ut05hed must be unlogged,
				// nextMissionFlag 90 or 92, battleFlag 4 or more, and link_another2kuFlag 1.
				case 507:
					if (!checkSceneLog("H_ut05hed"))
					{
						if (nextMissionFlag == 90 || nextMissionFlag == 92)
						{
							if (battleFlag >= 4 && link_another2kuFlag == 1)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs S_t601 and S_yu130 logged, S_yt41 and S_s702 unlogged, link_another2haFlag
				// and link_another2kuFlag both 1, and battleFlag at least 2. Case 533 needs
				// S_yu130 unlogged, so 508 and 533 cannot be true in the same call.
				case 508:
					if (!checkSceneLog("S_yt41") && checkSceneLog("S_t601") && !checkSceneLog("S_s702") && link_another2haFlag == 1 && link_another2kuFlag == 1 && battleFlag >= 2 && checkSceneLog("S_yu130"))
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Reads _userData.Flags[33] directly rather than the wp_ha_sinFlag local, which
				// came from GameDatas.Instance.userData.Flags[33]. It needs that value to be 1,
				// while case 511 reads the same _userData index and needs it not to be 1. Both
				// need nextMissionFlag 92, so at 92 those two split on this one flag.
				case 509:
					if (!checkSceneLog("S_yt81") && checkSceneLog("S_ut04") && nextMissionFlag == 92 && _userData.Flags[33] == 1 && battleFlag >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Reads Flags[57] and Flags[26] directly, the indexes behind the
				// link_another2haFlag and kokorosa_kuFlag locals. It needs the first to be 1 and
				// the second exactly 7, plus nextMissionFlag 44 and S_yt90 unlogged.
				case 510:
					if (!checkSceneLog("S_yt90") && nextMissionFlag == 44 && GameDatas.Instance.userData.Flags[57] == 1 && GameDatas.Instance.userData.Flags[26] == 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs S_ym51 unlogged, nextMissionFlag 92 and _userData.Flags[33] anything but
				// 1, so values such as 0 or -1 both pass.
				case 511:
					if (!checkSceneLog("S_ym51") && _userData.Flags[33] != 1 && nextMissionFlag == 92)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 512 and 513 both need nextMissionFlag 1000, each with its own unlogged
				// scene (S_yf51 here, S_yg51 next). At 1000 they can both be true together.
				case 512:
					if (!checkSceneLog("S_yf51") && nextMissionFlag == 1000)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 513:
					if (!checkSceneLog("S_yg51") && nextMissionFlag == 1000)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Many cases from 514 to 539 share a guard: nextMissionFlag must not be 6, 11, 16,
				// 21 or 22, and charachip84 must lie in a stated inclusive range, here 4 to 6. The
				// first four excluded values are also the ones OnStartSelectorBgm maps to
				// td13_bgm33. This case further needs H_ua15h logged, S_ya51 unlogged and lawFlag
				// at least 4.
				case 514:
					if (!checkSceneLog("S_ya51") && checkSceneLog("H_ua15h") && charachip84 >= 4 && charachip84 <= 6 && lawFlag >= 4 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Same guard as case 514, with chaosFlag at least 4, mr_gaiaFlag at least 2,
				// H_ub15h logged and S_yb51 unlogged.
				case 515:
					if (!checkSceneLog("S_yb51") && checkSceneLog("H_ub15h") && charachip84 >= 4 && charachip84 <= 6 && chaosFlag >= 4 && mr_gaiaFlag >= 2 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Widens charachip84 to 3 to 6 and needs kokorosa_sionidasatiganFlag between 1 and
				// 4 inclusive. It also needs gameData.ruin at least 1, which is not ruinFlag: ruin
				// 1 with ruinFlag 0 passes.
				case 516:
					if (!checkSceneLog("S_yc51") && charachip84 >= 3 && charachip84 <= 6 && kokorosa_sionidasatiganFlag >= 1 && kokorosa_sionidasatiganFlag <= 4 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21 && ruin >= 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Uses ruinFlag (Flags[3]) at least 4, unlike case 516's gameData.ruin, together
				// with mr_demiFlag at least 2, S_uc56 logged and S_yc61 unlogged.
				case 517:
					if (!checkSceneLog("S_yc61") && checkSceneLog("S_uc56") && charachip84 >= 4 && charachip84 <= 6 && ruinFlag >= 4 && mr_demiFlag >= 2 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Has no charachip84 or nextMissionFlag test. It checks only scene order (S_t602
				// logged, S_s702 not), mr_bloodFlag at least 4 and link_darknessraFlag 1.
				case 518:
					if (!checkSceneLog("S_yd51") && checkSceneLog("S_t602") && !checkSceneLog("S_s702") && mr_bloodFlag >= 4 && link_darknessraFlag == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs S_s702 logged and S_s703a not, plus mr_quietusFlag at least 4. Case 518
				// needs S_s702 unlogged, so 518 and 519 are never both true.
				case 519:
					if (!checkSceneLog("S_ye51") && checkSceneLog("S_s702") && !checkSceneLog("S_s703a") && mr_quietusFlag >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Reads _userData.Flags[62] and needs it to be 0. Case 195 reads index 62 through
				// GameDatas.Instance and needs it to be 1. Apart from that, it is the shared guard
				// plus mr_gaiaFlag at least 3, chaosFlag at least 2 and S_ug06 logged.
				case 520:
					if (!checkSceneLog("S_yg61") && checkSceneLog("S_ug06") && charachip84 >= 4 && charachip84 <= 6 && mr_gaiaFlag >= 3 && chaosFlag >= 2 && _userData.Flags[62] == 0 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 521 and 522 both need route 1 and link_another2kuFlag 1. This one adds
				// link_darknessraFlag 1 and H_ui03h logged, while 522 adds link_darknessiFlag 1
				// and S_uj03 logged.
				case 521:
					if (!checkSceneLog("S_yi51") && checkSceneLog("H_ui03h") && link_darknessraFlag == 1 && link_another2kuFlag == 1 && route == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 522:
					if (!checkSceneLog("S_yj51") && checkSceneLog("S_uj03") && route == 1 && link_darknessiFlag == 1 && link_another2kuFlag == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs S_yj51 logged, the scene case 522 requires unlogged, so this can only turn
				// true after 522 has stopped being true for that reason. It also needs S_t601
				// logged, S_t602 and S_yj61 unlogged, and link_another2haFlag 1.
				case 523:
					if (!checkSceneLog("S_yj61") && checkSceneLog("S_t601") && checkSceneLog("S_yj51") && !checkSceneLog("S_t602") && link_another2haFlag == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Shared guard with charachip84 4 to 6, gameData.ruin at least 2 and S_yu010
				// unlogged. This is the only S_yu case keyed on ruin rather than law or chaos.
				case 524:
					if (!checkSceneLog("S_yu010") && charachip84 >= 4 && charachip84 <= 6 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21 && ruin >= 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// The S_yu cases from 525 to 539 each need one S_yu scene unlogged plus a
				// threshold on gameData.law, chaos or their sum. This one needs charachip84 5 or
				// 6, kokorosa_taiyouFlag at least 4 and law at least 45.
				case 525:
					if (!checkSceneLog("S_yu020") && charachip84 >= 5 && charachip84 <= 6 && kokorosa_taiyouFlag >= 4 && law >= 45 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs S_yu140 logged, the scene case 534 requires unlogged, together with
				// S_yu040 unlogged, charachip84 6, law + chaos at least 45, _userData.Flags[59]
				// equal to 1 and route 1. It has no nextMissionFlag guard. For example, law 20 and
				// chaos 25 sum to 45 and pass.
				case 526:
					if (!checkSceneLog("S_yu040") && checkSceneLog("S_yu140") && charachip84 == 6 && law + chaos >= 45 && _userData.Flags[59] == 1 && route == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 527:
					if (!checkSceneLog("S_yu050") && charachip84 >= 3 && charachip84 <= 6 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21 && chaos >= 15)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 528:
					if (!checkSceneLog("S_yu060") && charachip84 >= 4 && charachip84 <= 6 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21 && chaos >= 25)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Has no nextMissionFlag guard. It needs charachip84 6 and chaos at least 45. This
				// is the top of a chaos ladder: 532 needs chaos 5 or more (charachip84 2 to 6),
				// 527 needs 15 (3 to 6), 528 needs 25 (4 to 6), 531 needs 35 (5 to 6), and this
				// case needs 45.
				case 529:
					if (!checkSceneLog("S_yu090") && charachip84 == 6 && chaos >= 45)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Uses the sum law + chaos. For example, law 10 and chaos 6 give 16, which passes
				// the threshold of 15 when charachip84 is between 3 and 6 and the guard holds.
				case 530:
					if (!checkSceneLog("S_yu100") && charachip84 >= 3 && charachip84 <= 6 && law + chaos >= 15 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 531:
					if (!checkSceneLog("S_yu110") && charachip84 >= 5 && charachip84 <= 6 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21 && chaos >= 35)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Bottom of the chaos ladder. It accepts charachip84 from 2, the lowest bound used
				// in these cases, and chaos from 5.
				case 532:
					if (!checkSceneLog("S_yu120") && charachip84 >= 2 && charachip84 <= 6 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21 && chaos >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 533:
					if (!checkSceneLog("S_yu130") && charachip84 >= 4 && charachip84 <= 6 && kokorosa_taiyouFlag >= 4 && law + chaos >= 25 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs charachip84 exactly 5, unlike the ranges nearby, plus S_uf05b logged and
				// law + chaos at least 40. Once S_yu140 is logged this case turns false and case
				// 526 can become true.
				case 534:
					if (!checkSceneLog("S_yu140") && checkSceneLog("S_uf05b") && charachip84 == 5 && law + chaos >= 40 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 535:
					if (!checkSceneLog("S_yu150") && charachip84 >= 5 && charachip84 <= 6 && kokorosa_taiyouFlag >= 4 && chaos >= 35 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Bottom of a law ladder: 536 needs law 5 or more (charachip84 2 to 6), 537 needs
				// 15 (3 to 6), 538 needs 25 (4 to 6) and 539 needs 35 (5 to 6). For example, law
				// 20 with charachip84 4 passes 536 and 537 but fails 538 and 539.
				case 536:
					if (!checkSceneLog("S_yu160") && charachip84 >= 2 && charachip84 <= 6 && law >= 5 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 537:
					if (!checkSceneLog("S_yu170") && charachip84 >= 3 && charachip84 <= 6 && law >= 15 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 538:
					if (!checkSceneLog("S_yu180") && charachip84 >= 4 && charachip84 <= 6 && law >= 25 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 539:
					if (!checkSceneLog("S_yu190") && charachip84 >= 5 && charachip84 <= 6 && law >= 35 && nextMissionFlag != 22 && nextMissionFlag != 6 && nextMissionFlag != 11 && nextMissionFlag != 16 && nextMissionFlag != 21)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 44 to 70 are gated on link_kfonanaFlag 1 and select by placeFlag. Most
				// also need missionClear to reach a threshold that rises with the place. For
				// example, placeFlag 12 with missionClear 5 satisfies case 49. With missionClear 4
				// it does not, and no other case accepts place 12.
				case 44:
					if (link_kfonanaFlag == 1 && placeFlag == 1 && missionClear >= 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 45:
					if (link_kfonanaFlag == 1 && placeFlag == 2 && missionClear >= 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 46:
					if (link_kfonanaFlag == 1 && placeFlag == 3 && missionClear >= 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Shares place 4 and missionClear 3 or more with case 56. This one needs lawFlag
				// at least 1, and 56 needs at most 1. At lawFlag 1 both are true, at 0 only 56,
				// and at 2 or more only this one.
				case 47:
					if (link_kfonanaFlag == 1 && placeFlag == 4 && lawFlag >= 1 && missionClear >= 3)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 48:
					if (link_kfonanaFlag == 1 && placeFlag == 11 && missionClear >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 49:
					if (link_kfonanaFlag == 1 && placeFlag == 12 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 50:
					if (link_kfonanaFlag == 1 && placeFlag == 13 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 51:
					if (link_kfonanaFlag == 1 && placeFlag == 14 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At place 15, the missionClear threshold is replaced by S_t303 being logged and
				// charachip84 below 7. Case 62 applies the same test at place 56.
				case 52:
					if (link_kfonanaFlag == 1 && placeFlag == 15 && checkSceneLog("S_t303") && charachip84 < 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Constant false before the overrides, as are cases 122, 186, 188, 194, 197 and
				// 240. Only Flags[146] == 1 can make them true, and for ids below 215 only while
				// turn is 1000 or less.
				case 53:
					isChargeCheck = false;
					break;
				// At place 17, true only when nextMissionFlag is 31 or 36 and lawFlag is at least
				// 5. Each affinity ladder below ends with a case of this same shape at the same
				// two values, using its own flag and threshold.
				case 54:
					if (link_kfonanaFlag == 1 && placeFlag == 17)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (lawFlag >= 5)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// The last step of this ladder: place 18 and nextMissionFlag 90 or above, with no
				// missionClear or charachip84 test. Case 70 does the same at place 64.
				case 55:
					if (link_kfonanaFlag == 1 && placeFlag == 18 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 56:
					// Branch of place 4 for lawFlag at most 1, so negative lawFlag values also
					// pass here.
					if (link_kfonanaFlag == 1 && placeFlag == 4 && lawFlag <= 1 && missionClear >= 3)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Places 51 to 55 in cases 57 to 61 need missionClear 3 to 7 in step. For example,
				// place 53 needs at least 5.
				case 57:
					if (link_kfonanaFlag == 1 && placeFlag == 51 && missionClear >= 3)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 58:
					if (link_kfonanaFlag == 1 && placeFlag == 52 && missionClear >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 59:
					if (link_kfonanaFlag == 1 && placeFlag == 53 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 60:
					if (link_kfonanaFlag == 1 && placeFlag == 54 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 61:
					if (link_kfonanaFlag == 1 && placeFlag == 55 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 62:
					if (link_kfonanaFlag == 1 && placeFlag == 56 && checkSceneLog("S_t303") && charachip84 < 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Places 57 to 60 in cases 63 to 66 add charachip84 below 7 and need missionClear
				// 10 to 13 in step.
				case 63:
					if (link_kfonanaFlag == 1 && placeFlag == 57 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 64:
					if (link_kfonanaFlag == 1 && placeFlag == 58 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 65:
					if (link_kfonanaFlag == 1 && placeFlag == 59 && charachip84 < 7 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 66:
					if (link_kfonanaFlag == 1 && placeFlag == 60 && charachip84 < 7 && missionClear >= 13)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Accepts any of places 61, 63 and 64 with gameData.ruin at least 5. Cases 68, 69
				// and 70 also use those places, so at ruin 5 and above two cases from this ladder
				// can be true at once.
				case 67:
					if (link_kfonanaFlag == 1 && (placeFlag == 61 || placeFlag == 63 || placeFlag == 64) && ruin >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 68:
					if (link_kfonanaFlag == 1 && placeFlag == 61 && charachip84 < 7 && checkSceneLog("H_uf07h") && missionClear >= 14)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Same shape as case 54, but at place 63, with nextMissionFlag 32 or 37 instead of
				// 31 or 36, and lawFlag at least 6.
				case 69:
					if (link_kfonanaFlag == 1 && placeFlag == 63)
					{
						if (nextMissionFlag == 32 || nextMissionFlag == 37)
						{
							if (lawFlag >= 6)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 70:
					if (link_kfonanaFlag == 1 && placeFlag == 64 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 71 to 92 form a ladder keyed by kokorosa_myofuFlag under link_kfonakoFlag
				// 1. Values 1 to 4 and 11 to 16 form one path, and 4 followed by values from 51
				// upward forms the other. Most steps also need charachip84 below 7 and a rising
				// missionClear.
				case 71:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 1 && charachip84 < 7 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 72:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 2 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 73:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 3 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// The ladder forks at kokorosa_myofuFlag 4: this case needs chaosFlag at least 1,
				// and case 81 needs at most 1. With chaosFlag 1, missionClear 7 and charachip84 5,
				// both are true.
				case 74:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 4 && chaosFlag >= 1 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 75:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 11 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 76:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 12 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 77:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 13 && charachip84 < 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 78:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 14 && charachip84 < 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At value 15, true only for nextMissionFlag 31 or 36 with chaosFlag at least 4.
				// Case 91 applies the same test at value 61, and cases 80 and 92 then need
				// nextMissionFlag 90 or above.
				case 79:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 15)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (chaosFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 80:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 16 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// The other side of the fork at kokorosa_myofuFlag 4. It uses chaosFlag at most 1
				// with the same missionClear 7 threshold as case 74.
				case 81:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 4 && chaosFlag <= 1 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 82:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 51 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 83:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 52 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 84:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 53 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 85:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 54 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 86:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 56 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 87:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 57 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 88:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 58 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 89:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 59 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 90:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 60 && charachip84 < 7 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 91:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 61)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (chaosFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 92:
					if (link_kfonakoFlag == 1 && kokorosa_myofuFlag == 62 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 93 to 114 repeat the ladder for kokorosa_sionidasatiganFlag under
				// link_kfonainFlag 1, with the same value layout and missionClear thresholds from
				// 5 upward.
				case 93:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 1 && charachip84 < 7 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 94:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 2 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 95:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 3 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// The fork at value 4 is decided by ruinFlag here: at least 1 for this case, at
				// most 1 for case 103. At ruinFlag 1 both are true.
				case 96:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 4 && ruinFlag >= 1 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 97:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 11 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 98:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 12 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 99:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 13 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 100:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 14 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At value 15, needs ruinFlag at least 5. Case 113 uses the same shape at value 61
				// but needs only 4, so the two paths differ in threshold.
				case 101:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 15)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (ruinFlag >= 5)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 102:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 16 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 103:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 4 && ruinFlag <= 1 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 104:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 51 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 105:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 52 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 106:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 53 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 107:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 54 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 108:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 56 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 109:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 57 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 110:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 58 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 111:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 59 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 112:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 60 && charachip84 < 7 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Value-61 step of the sionidasatigan ladder, true at nextMissionFlag 31 or 36
				// once ruinFlag reaches 4.
				case 113:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 61)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (ruinFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 114:
					if (link_kfonainFlag == 1 && kokorosa_sionidasatiganFlag == 62 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 115 to 136 repeat the ladder for kokorosa_taiyouFlag under
				// link_syfinruFlag 1. The fork at value 4 is decided by mr_bloodFlag.
				case 115:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 1 && charachip84 < 7 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 116:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 2 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 117:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 3 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs mr_bloodFlag at least 1, and case 125 needs at most 1, so at exactly 1
				// both forks are open.
				case 118:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 4 && mr_bloodFlag >= 1 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 119:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 11 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 120:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 12 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 121:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 13 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Constant false before the overrides, like case 53.
				case 122:
					isChargeCheck = false;
					break;
				case 123:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 15)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_bloodFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 124:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 16 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 125:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 4 && mr_bloodFlag <= 1 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 126:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 51 && charachip84 < 7 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 127:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 52 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 128:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 53 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 129:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 54 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 130:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 56 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 131:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 57 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 132:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 58 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 133:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 59 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At value 60, adds link_darknessraFlag 1 to the usual charachip84 and
				// missionClear tests. Case 135 accepts 60 as well as 61, so at value 60 both can
				// be true when nextMissionFlag is 31 or 36.
				case 134:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 60 && link_darknessraFlag == 1 && charachip84 < 7 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Accepts kokorosa_taiyouFlag 60 or 61, and within that needs nextMissionFlag 31
				// or 36 and mr_bloodFlag at least 4.
				case 135:
					if (link_syfinruFlag == 1 && (kokorosa_taiyouFlag == 60 || kokorosa_taiyouFlag == 61))
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_bloodFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 136:
					if (link_syfinruFlag == 1 && kokorosa_taiyouFlag == 62 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 137 to 156 are the kokorosa_ruFlag ladder under link_syfinkaFlag 1. Its
				// missionClear thresholds start higher, at 8, and the fork at value 4 is decided
				// by mr_quietusFlag (case 140 at least 1, case 147 at most 1).
				case 137:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 1 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 138:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 2 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 139:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 3 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 140:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 4 && mr_quietusFlag >= 1 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 141:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 11 && charachip84 < 7 && missionClear >= 8 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 142:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 12 && charachip84 < 7 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 143:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 13 && charachip84 < 7 && missionClear >= 13)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 144:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 14 && charachip84 < 7 && missionClear >= 14)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 145:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 15)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_quietusFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 146:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 16 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 147:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 4 && mr_quietusFlag <= 1 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 148:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 51 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 149:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 52 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 150:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 54 && charachip84 < 7 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 151:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 55 && charachip84 < 7 && missionClear >= 13)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 152:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 56 && charachip84 < 7 && missionClear >= 14)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 153:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 57 && charachip84 < 7 && missionClear >= 14)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Replaces the missionClear test with a direct read of Flags[54], the index behind
				// link_anotherarateFlag, which must be -1. That means a flag left at 0 or set to 1
				// closes this step.
				case 154:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 58 && GameDatas.Instance.userData.Flags[54] == -1 && charachip84 < 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Accepts kokorosa_ruFlag 58 or 59, overlapping case 154 at 58, and then needs
				// nextMissionFlag 31 or 36 and mr_quietusFlag at least 4.
				case 155:
					if (link_syfinkaFlag == 1 && (kokorosa_ruFlag == 58 || kokorosa_ruFlag == 59))
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_quietusFlag >= 4)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 156:
					if (link_syfinkaFlag == 1 && kokorosa_ruFlag == 60 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 157 to 165 follow kokorosa_kuFlag under link_syfinhoFlag 1, starting from
				// value 0. The first four need charachip84 from 2 to 5, with missionClear 3 to 6
				// in step.
				case 157:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 0 && charachip84 >= 2 && charachip84 <= 5 && missionClear >= 3)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 158:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 1 && charachip84 >= 2 && charachip84 <= 5 && missionClear >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 159:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 2 && charachip84 >= 2 && charachip84 <= 5 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 160:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 3 && charachip84 >= 2 && charachip84 <= 5 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At value 4 the missionClear test gives way to scene order: S_t303 logged and
				// S_uf05a not, with charachip84 at most 5.
				case 161:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 4 && checkSceneLog("S_t303") && !checkSceneLog("S_uf05a") && charachip84 <= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs charachip84 exactly 5, so it is false at both 4 and 6 even when
				// kokorosa_kuFlag is 5.
				case 162:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 5 && charachip84 == 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 163:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 6 && charachip84 < 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Unlike the parallel steps in the other ladders, this one needs charachip84 7 or
				// more, then nextMissionFlag 31 or 36 and mr_martyrFlag at least 3.
				case 164:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 7 && charachip84 >= 7)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_martyrFlag >= 3)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 165:
					if (link_syfinhoFlag == 1 && kokorosa_kuFlag == 8 && nextMissionFlag >= 90)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 166 to 172 follow kokorosa_kongenFlag under link_syfingyoFlag 1. This
				// first step also needs link_kfonakoFlag 1, the gate of the myofu ladder.
				case 166:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 1 && link_kfonakoFlag == 1 && charachip84 < 7 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 167:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 2 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 168:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 3 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 169:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 4 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 170:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 5 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 171:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 6)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_gaiaFlag >= 3)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Final kongen step: nextMissionFlag 90 or above plus mr_gaiaFlag at least 4, one
				// more than the 3 that case 171 asks for.
				case 172:
					if (link_syfingyoFlag == 1 && kokorosa_kongenFlag == 7 && nextMissionFlag >= 90 && mr_gaiaFlag >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 173 to 180 follow kokorosa_muFlag under link_darknessnaFlag 1 in the same
				// way. The first step also needs link_kfonainFlag 1, and the last two gate on
				// mr_demiFlag 3 and then 4.
				case 173:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 0 && charachip84 < 7 && link_kfonainFlag == 1 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 174:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 1 && charachip84 < 7 && missionClear >= 6)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 175:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 2 && charachip84 < 7 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 176:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 3 && charachip84 < 7 && missionClear >= 9)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 177:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 4 && charachip84 < 7 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 178:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 5 && charachip84 < 7 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 179:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 6)
					{
						if (nextMissionFlag == 31 || nextMissionFlag == 36)
						{
							if (mr_demiFlag >= 3)
							{
								isChargeCheck = true;
							}
							else
							{
								isChargeCheck = false;
							}
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 180:
					if (link_darknessnaFlag == 1 && kokorosa_muFlag == 7 && nextMissionFlag >= 90 && mr_demiFlag >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 181 to 184 follow kokorosa_okuFlag under link_darknessraFlag 1. Each step
				// raises both nextBattleStage (2, 3, 5, 7) and missionClear (5, 7, 10, 13).
				case 181:
					if (link_darknessraFlag == 1 && kokorosa_okuFlag == 0 && charachip84 < 7 && nextBattleStage >= 2 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 182:
					if (link_darknessraFlag == 1 && kokorosa_okuFlag == 1 && charachip84 < 7 && nextBattleStage >= 3 && missionClear >= 7)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 183:
					if (link_darknessraFlag == 1 && kokorosa_okuFlag == 2 && charachip84 < 7 && nextBattleStage >= 5 && missionClear >= 10)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Last oku step: nextMissionFlag must be exactly 31, not 36, and there is no
				// charachip84 test. Case 193 does the same for the yu ladder with missionClear 14.
				case 184:
					if (link_darknessraFlag == 1 && kokorosa_okuFlag == 3 && nextMissionFlag == 31 && nextBattleStage >= 7 && missionClear >= 13)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Tracks progress by scenes rather than by a counter flag. This case needs S_uj01
				// unlogged and case 187 needs it logged, so they never hold together. Case 522
				// later needs S_uj03, the scene 187 requires unlogged.
				case 185:
					if (link_darknessiFlag == 1 && !checkSceneLog("S_uj01") && link_kfonakoFlag == 1 && charachip84 < 7 && nextBattleStage >= 2 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 186:
					isChargeCheck = false;
					break;
				// Needs S_uj01 logged and S_uj03 not, plus nextBattleStage at least 5 and
				// missionClear at least 12.
				case 187:
					if (link_darknessiFlag == 1 && !checkSceneLog("S_uj03") && checkSceneLog("S_uj01") && charachip84 < 7 && nextBattleStage >= 5 && missionClear >= 12)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 188:
					isChargeCheck = false;
					break;
				// Cases 189 to 193 follow kokorosa_yuFlag under link_idmuFlag 1. This step writes
				// its range as 2 <= charachip84 < 7, so it accepts 2 to 6.
				case 189:
					if (link_idmuFlag == 1 && kokorosa_yuFlag == 0 && 2 <= charachip84 && charachip84 < 7 && nextBattleStage >= 2 && missionClear >= 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 190:
					if (link_idmuFlag == 1 && kokorosa_yuFlag == 1 && charachip84 < 7 && nextBattleStage >= 3 && missionClear >= 5)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 191:
					if (link_idmuFlag == 1 && kokorosa_yuFlag == 2 && charachip84 < 7 && nextBattleStage >= 4 && missionClear >= 8)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 192:
					if (link_idmuFlag == 1 && kokorosa_yuFlag == 3 && charachip84 < 7 && nextBattleStage >= 5 && missionClear >= 11)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 193:
					if (link_idmuFlag == 1 && kokorosa_yuFlag == 4 && nextMissionFlag == 31 && nextBattleStage >= 7 && missionClear >= 14)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 194:
					isChargeCheck = false;
					break;
				// At nextMissionFlag 91 or 93, needs Flags[61] to [65] all equal to 1 and
				// link_anotherarateFlag 1. A single index not equal to 1 makes it false.
				case 195:
					if (nextMissionFlag == 91 || nextMissionFlag == 93)
					{
						if (GameDatas.Instance.userData.Flags[61] == 1 && GameDatas.Instance.userData.Flags[62] == 1 && GameDatas.Instance.userData.Flags[63] == 1 && GameDatas.Instance.userData.Flags[64] == 1 && GameDatas.Instance.userData.Flags[65] == 1 && link_anotherarateFlag == 1)
						{
							isChargeCheck = true;
						}
						else
						{
							isChargeCheck = false;
						}
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At nextMissionFlag 38, needs H_ua62h logged and H_uw02h not. Once H_uw02h is
				// logged this case is false, while case 41 becomes true whatever ruin is.
				case 196:
					if (nextMissionFlag == 38 && checkSceneLog("H_ua62h") && !checkSceneLog("H_uw02h"))
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 197:
					isChargeCheck = false;
					break;
				// Cases 198 to 212 come in triples, each needing nextMissionFlag below 80 and one
				// counter among Flags[91] to [95] at exactly 0, 1 or 2, so at most one case per
				// triple is true. For example, Flags[91] 1, lawFlag 3 and nextMissionFlag 50 make
				// case 199 true, while 198 and 200 are false.
				case 198:
					if (nextMissionFlag < 80 && link_kfonanaFlag >= 1 && _userData.Flags[91] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 199:
					if (nextMissionFlag < 80 && lawFlag >= 3 && _userData.Flags[91] == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 200:
					if (nextMissionFlag < 80 && charachip84 >= 4 && _userData.Flags[91] == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 201:
					if (nextMissionFlag < 80 && link_kfonakoFlag >= 1 && _userData.Flags[92] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 202:
					if (nextMissionFlag < 80 && chaosFlag >= 2 && _userData.Flags[92] == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 203:
					if (nextMissionFlag < 80 && chaosFlag >= 4 && charachip84 > 4 && _userData.Flags[92] == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 204:
					if (nextMissionFlag < 80 && link_kfonainFlag >= 1 && _userData.Flags[93] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 205:
					if (nextMissionFlag < 80 && ruinFlag >= 2 && _userData.Flags[93] == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 206:
					if (nextMissionFlag < 80 && ruinFlag >= 4 && charachip84 > 4 && _userData.Flags[93] == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 207:
					if (nextMissionFlag < 80 && link_syfinruFlag >= 1 && _userData.Flags[94] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 208:
					if (nextMissionFlag < 80 && mr_bloodFlag >= 2 && _userData.Flags[94] == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 209:
					if (nextMissionFlag < 80 && mr_bloodFlag >= 4 && charachip84 > 4 && _userData.Flags[94] == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 210:
					if (nextMissionFlag < 80 && link_syfinkaFlag >= 1 && _userData.Flags[95] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 211:
					if (nextMissionFlag < 80 && mr_quietusFlag >= 2 && _userData.Flags[95] == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 212:
					if (nextMissionFlag < 80 && mr_quietusFlag >= 4 && charachip84 > 4 && _userData.Flags[95] == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Flags[96] uses the same triple scheme in cases 213 to 215. Case 214 has no other
				// test, so any nextMissionFlag below 80 with Flags[96] 1 passes.
				case 213:
					if (nextMissionFlag < 80 && charachip84 >= 6 && _userData.Flags[96] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 214:
					if (nextMissionFlag < 80 && _userData.Flags[96] == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// The first id the final turn rule leaves alone: at turn 1001, case 214 ends
				// false, but this one keeps whatever its case gave. It also needs charachip84 7 or
				// more and Flags[99] at least 63.
				case 215:
					if (nextMissionFlag < 80 && charachip84 >= 7 && _userData.Flags[99] >= 63 && _userData.Flags[96] == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 216 to 219 split on Flags[97] (0 or 1) and route (1 or 2). For example,
				// route 1, Flags[97] 0, Flags[99] 71 and charachip84 7 make 216 true. Raising
				// Flags[97] to 1 needs Flags[99] 72 for case 217.
				case 216:
					if (nextMissionFlag < 80 && charachip84 >= 7 && _userData.Flags[99] >= 71 && _userData.Flags[97] == 0 && route == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 217:
					if (nextMissionFlag < 80 && charachip84 >= 7 && _userData.Flags[99] >= 72 && _userData.Flags[97] == 1 && route == 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 218:
					if (nextMissionFlag < 80 && charachip84 >= 7 && _userData.Flags[99] >= 71 && _userData.Flags[97] == 0 && route == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 219:
					if (nextMissionFlag < 80 && charachip84 >= 7 && _userData.Flags[99] >= 72 && _userData.Flags[97] == 1 && route == 2)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Needs charachip84 8 or more, the highest bound in this method, and Flags[98] 0.
				case 220:
					if (nextMissionFlag < 80 && charachip84 >= 8 && _userData.Flags[98] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 221 to 229 map one to one onto nextMissionFlag 80 to 88, so id = value +
				// 141. For example, id 225 is true at 84.
				case 221:
					if (nextMissionFlag == 80)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 222:
					if (nextMissionFlag == 81)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 223:
					if (nextMissionFlag == 82)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 224:
					if (nextMissionFlag == 83)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 225:
					if (nextMissionFlag == 84)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 226:
					if (nextMissionFlag == 85)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 227:
					if (nextMissionFlag == 86)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 228:
					if (nextMissionFlag == 87)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 229:
					if (nextMissionFlag == 88)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// At nextMissionFlag 89, also needs gameData.difficulty 4 or more.
				case 230:
					if (nextMissionFlag == 89 && GameDatas.Instance.userData.gameData.difficulty >= 4)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Accepts 88 and 89, so it overlaps case 229 at 88 and case 230 at 89 with no
				// difficulty test.
				case 231:
					if (nextMissionFlag >= 88 && nextMissionFlag <= 89)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 232:
					if (nextMissionFlag < 90 && nextMissionFlag == 999)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// True once turn exceeds 1000. Because 233 is not below 215, the final turn rule
				// does not clear it, so it stays true exactly when the rule clears the lower ids.
				case 233:
					if (GameDatas.Instance.userData.gameData.turn > 1000)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Cases 234 and 235 test weekTime.time against 0 and 1 with nextMissionFlag below
				// 80. Values other than 0 or 1 make both false.
				case 234:
					if (GameDatas.Instance.userData.gameData.weekTime.time == 0 && nextMissionFlag < 80)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 235:
					if (GameDatas.Instance.userData.gameData.weekTime.time == 1 && nextMissionFlag < 80)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Widens the nextMissionFlag bound to below 90 and also needs _userData.Flags[86]
				// to be 0. Case 237 does the same for time 1.
				case 236:
					if (GameDatas.Instance.userData.gameData.weekTime.time == 0 && nextMissionFlag < 90 && _userData.Flags[86] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				case 237:
					if (GameDatas.Instance.userData.gameData.weekTime.time == 1 && nextMissionFlag < 90 && _userData.Flags[86] == 0)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// True for every nextMissionFlag below 80, including negative values.
				case 238:
					if (nextMissionFlag < 80)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Either Flags[153] equal to 1 or GameDatas.debugLevel at 1 or above is enough on
				// its own.
				case 239:
					if (GameDatas.Instance.userData.Flags[153] == 1 || GameDatas.debugLevel >= 1)
					{
						isChargeCheck = true;
					}
					else
					{
						isChargeCheck = false;
					}
					break;
				// Constant false before the overrides, like case 53.
				case 240:
					isChargeCheck = false;
					break;
				// Any id without a case lands here, for example 241 or 400. The result is still
				// subject to both overrides below, and since such ids at 215 or above are never
				// cleared by the turn rule, Flags[146] == 1 makes them true.
				default:
					isChargeCheck = false;
					break;
			}

			// Applies to every id except 0, including -1, the constant-false cases and ids handled
			// by default. Flags[146] == 1 turns all of them true before the turn rule below runs.
			if (id != 0)
			{
				if (GameDatas.Instance.userData.Flags[146] == 1)
				{
					isChargeCheck = true;
				}
			}

			// Runs after the override, so for ids below 215 a turn above 1000 wins even over
			// Flags[146]. For example, id 100 with Flags[146] 1 at turn 1001 returns false, while
			// id 500 at that turn keeps its case result because 500 is not below 215.
			if (id < 215 && GameDatas.Instance.userData.gameData.turn > 1000)
			{
				isChargeCheck = false;
			}

			// The value seen by callers after both overrides, never the raw case result when
			// either override applied.
			return isChargeCheck;
		}


		static Dictionary<string, int> metaclearData;
		static Dictionary<string, int> metaassistData;

		/// <summary>
		/// -1 = out of turns (provision), 1 = goal met (every enemy HQ taken), 0 = go on. The turn
		/// overflow check comes first, so -1 wins even when the HQ is taken. The id argument is not read.
		/// </summary>
		public int GetClear(string id)
		{
			int result = 0;
			if (GameDatas.Instance.userData.gameData.CheckTurnOverFlow)
				result = -1;
			else if (_userData.fieldMap.IsEnamyToBaseHq())
				result = 1;
			else
				result = 0;
			return result;
		}

		/// <summary>
		/// Turns avgDataUser.CheckSceneLog into a plain bool for GetConditions, whose cases gate on
		/// a scene being logged or unlogged. Because it is public, other callers can reuse the same
		/// test. Scene keys are passed through unchanged.
		/// </summary>
		public bool checkSceneLog(string t)
		{
			if (GameDatas.Instance.avgDataUser.CheckSceneLog(t))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Chooses selector music from Flags[80], the value GetConditions calls nextMissionFlag.
		/// The default label comes first, but as in any C# switch it runs only when no case
		/// matches. For example, flag 7 plays td13_bgm12 when Day is true and td13_bgm04 otherwise,
		/// while flag 4 plays td13_bgm21 or td13_bgm34.
		/// </summary>
		public void OnStartSelectorBgm()
		{
			int currentFlag = GameDatas.Instance.userData.Flags[80];

			switch (currentFlag)
			{
				default: playBgm("td13_bgm12", "td13_bgm04"); break;
				case 3: playBgm("td13_bgm21", "td13_bgm34"); break;
				case 4: playBgm("td13_bgm21", "td13_bgm34"); break;
				case 5: playBgm("td13_bgm21", "td13_bgm34"); break;
				case 8: playBgm("td13_bgm22", "td13_bgm04"); break;
				case 9: playBgm("td13_bgm22", "td13_bgm04"); break;
				case 10: playBgm("td13_bgm22", "td13_bgm04"); break;
				case 12: playBgm("td13_bgm23", "td13_bgm36"); break;
				case 13: playBgm("td13_bgm23", "td13_bgm36"); break;
				case 14: playBgm("td13_bgm23", "td13_bgm36"); break;
				case 17: playBgm("td13_bgm24", "td13_bgm37"); break;
				case 18: playBgm("td13_bgm24", "td13_bgm37"); break;
				case 19: playBgm("td13_bgm24", "td13_bgm37"); break;
				case 6: playBgm("td13_bgm33", "td13_bgm10"); break;
				case 11: playBgm("td13_bgm33", "td13_bgm10"); break;
				case 16: playBgm("td13_bgm33", "td13_bgm10"); break;
				case 21: playBgm("td13_bgm33", "td13_bgm10"); break;
				// Where both names are the same, as for 43, 88, 89 and 90 to 99, the Day state has
				// no effect on which track plays.
				case 43: playBgm("td13_bgm61", "td13_bgm61"); break;
				case 28: playBgm("td13_bgm11", "td13_bgm38"); break;
				case 29: playBgm("td13_bgm11", "td13_bgm38"); break;
				case 30: playBgm("td13_bgm11", "td13_bgm38"); break;
				case 44: playBgm("td13_bgm11", "td13_bgm30"); break;
				case 32: playBgm("td13_bgm41", "td13_bgm44"); break;
				case 33: playBgm("td13_bgm41", "td13_bgm44"); break;
				case 34: playBgm("td13_bgm41", "td13_bgm44"); break;
				case 37: playBgm("td13_bgm41", "td13_bgm44"); break;
				case 38: playBgm("td13_bgm41", "td13_bgm44"); break;
				case 39: playBgm("td13_bgm41", "td13_bgm44"); break;
				case 42: playBgm("td13_bgm54", "td13_bgm55"); break;
				case 80: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 81: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 82: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 83: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 84: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 85: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 86: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 87: playBgm("td13_bgm11", "td13_bgm08"); break;
				case 88: playBgm("td13_bgm61", "td13_bgm61"); break;
				case 89: playBgm("td13_bgm64", "td13_bgm64"); break;
				case 90: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 91: playBgm("td13_bgm14", "td13_bgm14"); break;
				case 95: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 92: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 93: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 94: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 96: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 97: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 98: playBgm("td13_bgm58", "td13_bgm58"); break;
				case 99: playBgm("td13_bgm58", "td13_bgm58"); break;
			}
		}

		/// <summary>
		/// Chooses music from a mission key. Unknown keys fall to default, which uses the same pair
		/// as q001. The string switch compares exactly, so "Q001" also goes to default, and a
		/// suffixed key such as "q020v" has its own entry rather than falling back to "q020".
		/// </summary>
		public void OnStartMissionBgm(string m)
		{
			switch (m)
			{
				default: playBgm("td13_bgm13", "td13_bgm14"); break;
				case "q001": playBgm("td13_bgm13", "td13_bgm14"); break;
				case "q002": playBgm("td13_bgm20", "td13_bgm14"); break;
				case "q003": playBgm("td13_bgm21", "td13_bgm14"); break;
				case "q004": playBgm("td13_bgm21", "td13_bgm34"); break;
				case "q005": playBgm("td13_bgm21", "td13_bgm34"); break;
				case "q006": playBgm("td13_bgm33", "td13_bgm14"); break;
				case "q007": playBgm("td13_bgm22", "td13_bgm35"); break;
				case "q008": playBgm("td13_bgm22", "td13_bgm35"); break;
				case "q009": playBgm("td13_bgm22", "td13_bgm35"); break;
				case "q010": playBgm("td13_bgm33", "td13_bgm14"); break;
				case "q011": playBgm("td13_bgm33", "td13_bgm14"); break;
				case "q012": playBgm("td13_bgm23", "td13_bgm36"); break;
				case "q013": playBgm("td13_bgm33", "td13_bgm36"); break;
				case "q014": playBgm("td13_bgm23", "td13_bgm36"); break;
				case "q015": playBgm("td13_bgm33", "td13_bgm14"); break;
				case "q016": playBgm("td13_bgm24", "td13_bgm37"); break;
				case "q017": playBgm("td13_bgm24", "td13_bgm37"); break;
				case "q018": playBgm("td13_bgm24", "td13_bgm37"); break;
				case "q019": playBgm("td13_bgm33", "td13_bgm14"); break;
				// The suffixed key has a different pair from the plain "q020": td13_bgm59 or
				// td13_bgm61 instead of td13_bgm25 or td13_bgm38.
				case "q020v": playBgm("td13_bgm59", "td13_bgm61"); break;
				case "q020": playBgm("td13_bgm25", "td13_bgm38"); break;
				case "q021": playBgm("td13_bgm25", "td13_bgm38"); break;
				case "q022": playBgm("td13_bgm25", "td13_bgm38"); break;
				case "q023": playBgm("td13_bgm41", "td13_bgm44"); break;
				case "q024": playBgm("td13_bgm45", "td13_bgm44"); break;
				case "q025": playBgm("td13_bgm52", "td13_bgm52"); break;
				case "q026": playBgm("td13_bgm41", "td13_bgm44"); break;
				case "q027": playBgm("td13_bgm54", "td13_bgm44"); break;
				case "q028": playBgm("td13_bgm54", "td13_bgm55"); break;
				case "q028v": playBgm("td13_bgm64", "td13_bgm55"); break;
				case "q029": playBgm("td13_bgm53", "td13_bgm55"); break;
				case "q029v": playBgm("td13_bgm53", "td13_bgm61"); break;
				case "q030": playBgm("td13_bgm13", "td13_bgm14"); break;
				case "deus01": playBgm("td13_bgm20", "td13_bgm14"); break;
				case "deus02": playBgm("td13_bgm21", "td13_bgm34"); break;
				case "deus03": playBgm("td13_bgm22", "td13_bgm35"); break;
				case "deus04": playBgm("td13_bgm23", "td13_bgm36"); break;
				case "deus05": playBgm("td13_bgm24", "td13_bgm37"); break;
				case "deus06": playBgm("td13_bgm25", "td13_bgm38"); break;
				case "deus07": playBgm("td13_bgm45", "td13_bgm44"); break;
				case "deus08": playBgm("td13_bgm54", "td13_bgm55"); break;
				case "deus09": playBgm("td13_bgm59", "td13_bgm61"); break;
				case "deus10": playBgm("td13_bgm64", "td13_bgm40"); break;
			}
		}

		/// <summary>
		/// Returns "y" only for q028 when Flags[50] is nonzero. For every other key and state the
		/// result is an empty string, whether it comes from an early return or from the final line.
		/// </summary>
		public string OnOverrideMission(string m)
		{
			// Read once, but consulted only by the q003 to q018 keys that compare it against 4.
			int charachip84 = GameDatas.Instance.userData.Flags[84];
			switch (m)
			{
				default: break;
				case "q001": break;
				case "q002": break;
				case "q003": if (charachip84 >= 4)return ""; break;
				case "q004": if (charachip84 >= 4)return ""; break;
				case "q005": if (charachip84 >= 4)return ""; break;
				case "q006": break;
				case "q007": if (charachip84 >= 4)return ""; break;
				case "q008": if (charachip84 >= 4)return ""; break;
				case "q009": if (charachip84 >= 4)return ""; break;
				case "q010": break;
				case "q011": break;
				case "q012": if (charachip84 >= 4)return ""; break;
				case "q013": if (charachip84 >= 4)return ""; break;
				case "q014": if (charachip84 >= 4)return ""; break;
				case "q015": break;
				case "q016": if (charachip84 >= 4)return ""; break;
				case "q017": if (charachip84 >= 4)return ""; break;
				case "q018": if (charachip84 >= 4)return ""; break;
				case "q019": break;
				case "q020": break;
				case "q021": break;
				case "q022": break;
				case "q023": break;
				case "q024": break;
				case "q025": break;
				case "q026": break;
				case "q027": break;
				// Flags[50] is the index GetConditions reads as link_darknessiFlag. Any nonzero
				// value, including -1, gives "y".
				case "q028": if (GameDatas.Instance.userData.Flags[50] != 0) return "y"; break;
				case "q029": break;
				case "q030": break;
				case "deus01": break;
				case "deus02": break;
				case "deus03": break;
				case "deus04": break;
				case "deus05": break;
				case "deus06": break;
				case "deus07": break;
				case "deus08": break;
				case "deus09": break;
				case "deus10": break;
			}

			return "";
		}

		/// <summary>
		/// Chooses d when _userData.gameData.Day is true and n otherwise, prefixes "bgm/" and
		/// passes the path to SoundManager5. For example, Day false with ("td13_bgm21",
		/// "td13_bgm34") plays "bgm/td13_bgm34". It reads Day through _userData, while its callers
		/// read flags through GameDatas.Instance.
		/// </summary>
		void playBgm(string d, string n)
		{
			// The chosen name is used as is, with no check that it is non-empty, so both callers
			// must always pass real track names.
			string str = (_userData.gameData.Day ? d : n);
			CoreSystem.SoundManager5.Instance.NewPlayBgm("bgm/" + str);
		}


	}
}
