/*
 * Runs a battle as a modal. The first OnOpen starts BattleMain, which sets the round count, plays
 * BattleCalc's opening and pre-battle tags, then loops rounds until battleRound reaches 0 or
 * CheckAllDeath is true. Each round is preceded by command input unless the battle is a charge,
 * where rounds run without input and Show hides their tags. Each group of tags goes through
 * PlayTags, which queues the tags on the view and waits for its callback, so the steps run one
 * after another. EndBattle settles loot, experience and results, restores formations and returns
 * to the node graph.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataSet;
using RootManagers;

namespace BattleSystem
{
	/// <summary>
	/// 戦闘の進行役。MapSelectorControl が書いた gameData.battleSettingData[0] から戦闘を組み、
	/// BattleCalc のタグを BattleView のキューで再生し、BattleUiHandler のコマンドでラウンドを回す。
	/// 終われば結果・戦利品を出して、ノードへ戻す（RootManager.GoRootNode）。
	/// </summary>
	public class BattleControl : ControlBaseT<BattleView>
	{
		/// <summary>
		/// ラウンド数の基本値。初期化スキル P001/P002 がこれを増減する。
		/// </summary>
		const int BATTLEROUND = 3;

		[SerializeField] BattleCalc bc;
		[SerializeField] BattleUiHandler m_battleUiHandler;

		/// <summary>
		/// 敵戦術の表示中（BattleUiHandler が立て、TacticsControl が閉じて下ろす）
		/// </summary>
		public bool endTacticsShow;
		/// <summary>
		/// コマンド入力中（戦闘開始で BattleUiHandler が下ろす）
		/// </summary>
		public bool inputMode;

		bool isCharge;		// 突撃：入力なしで全ラウンドを計算し、結果だけを見せる
		bool isReopen;		// 他のモーダルから戻った
		int command;		// 最後に受けたコマンド

		GameData gamedata { get { return _userData.gameData; } }

		#region ControlBase

		public override void OnAddModal()
		{
			CoreModalControl.Instance.activeModal(this.gameObject);
		}

		/// <summary>
		/// 初回で戦闘を始める。2 回目以降は他のモーダルから戻っただけで、入力中なら操作を戻す。
		/// </summary>
		public override void OnOpen()
		{
			if (!isShow)
			{
				isShow = true;
				OnlockInput();
				StartCoroutine(BattleMain());
			}
			else
			{
				// Setting isReopen releases the wait in case 3 of Command.
				isReopen = true;
				if (inputMode) OnUnlockInput();
			}
			EndModelEvent();
		}

		public override void OnClose()
		{
			EndModelEvent();
		}

		public override void OnKeyUpdate()
		{
		}

		#endregion

		/// <summary>
		/// 操作ロック
		/// </summary>
		public void InputLock()
		{
			OnlockInput();
		}

		/// <summary>
		/// 自軍が狙う敵の枠（0-5）
		/// </summary>
		public void SetInputTarget(int target)
		{
			bc.Player2EnemyTarget = target;
		}

		IEnumerator BattleMain()
		{
			// BattleCalc と BattleView の Start を先に済ませる
			yield return null;

			// A value of 1 in result[1] of the first battle setting marks a charge; any other
			// value gives a normal battle with command input.
			isCharge = gamedata.battleSettingData[0].result[1] == 1;
			// Reset to the base value before InitBattleCalc, so that the start-up skills adjust it
			// from 3.
			gamedata.battleRound = BATTLEROUND;
			bc.InitBattleCalc(isCharge);
			yield return StartCoroutine(PlayTags(bc.tags));
			yield return StartCoroutine(PlayTags(bc.PreScriptEvent(gamedata.battling[1])));

			// Stays 通常 unless the player picks victory skip (0) or retreat (1); a charge never
			// asks for commands, so it always ends with 通常.
			HDDataSetDef.ENUMRESULT0 res = HDDataSetDef.ENUMRESULT0.通常;
			// first only suppresses the nextRound tags before the first command input.
			bool first = true;
			// This method never lowers battleRound, so the loop ends only when BattleCalc changes
			// it, when CheckAllDeath is true, or on command 0 or 1.
			while (gamedata.battleRound > 0 && !bc.CheckAllDeath())
			{
				if (!isCharge)
				{
					if (!first) yield return StartCoroutine(PlayTags(new List<string> { "nextRound", "wait" }));
					yield return StartCoroutine(Command());
					if (command == 0)
					{
						res = HDDataSetDef.ENUMRESULT0.skip勝利;
						break;
					}
					if (command == 1)
					{
						res = HDDataSetDef.ENUMRESULT0.撤退;
						break;
					}
				}
				first = false;
				yield return StartCoroutine(Round());
			}
			yield return StartCoroutine(EndBattle(res));
		}

		/// <summary>
		/// コマンド入力。0 勝利スキップ、1 撤退、4 戦闘開始で抜ける。
		/// 2 師団情報、3 戦術設定、5 自軍戦術の取り消し、7 敵戦術の確認は済ませて入力に戻る。
		/// </summary>
		IEnumerator Command()
		{
			while (true)
			{
				// Targets are recomputed and redrawn on every pass, including after the info,
				// tactics and enemy-tactics commands loop back.
				bc.SetTarget();
				m_battleUiHandler.ViewTarget(bc.Player2EnemyTarget, bc.Enemy2PlayerTarget);
				// -1 means no command yet, and the inner loop polls once per frame until
				// BattleUiHandler writes another value.
				m_battleUiHandler.commandMode = -1;
				inputMode = true;
				bc.unLockFlag = true;
				m_battleUiHandler.ButtonInteractive(true);
				OnUnlockInput();

				while (m_battleUiHandler.commandMode == -1) yield return null;
				command = m_battleUiHandler.commandMode;
				// Cleared right after reading, so the next pass waits for a fresh press instead of
				// reusing this one.
				m_battleUiHandler.commandMode = -1;
				inputMode = false;

				switch (command)
				{
					// Victory skip and retreat lock input here, and BattleMain reads command to
					// leave the round loop.
					case 0:
					case 1:
						InputLock();
						bc.unLockFlag = false;
						yield break;
					// Battle start returns without locking input, because PlayTags in the
					// following Round locks it anyway.
					case 4:
						yield break;
					case 2:
						InputLock();
						bc.unLockFlag = false;
						yield return StartCoroutine(PlayTags(bc.TagDivisionInfo()));
						break;
					case 3:
						// Operation モーダルが閉じてこちらへ戻るのを待ち、戦術を取り直す
						isReopen = false;
						while (!isReopen) yield return null;
						InputLock();
						yield return StartCoroutine(PlayTactics());
						break;
					// Clears the player division's tactics data, then refreshes the tactics the
					// same way as case 3.
					case 5:
						InputLock();
						bc.battleDivision[0].ClearTacticsData();
						yield return StartCoroutine(PlayTactics());
						break;
					// Waits until endTacticsShow drops, then loops back to input.
					case 7:
						while (endTacticsShow) yield return null;
						break;
				}
			}
		}

		/// <summary>
		/// 自軍の戦術の使用者とコストを取り直し、表示を書き換える
		/// </summary>
		IEnumerator PlayTactics()
		{
			bc.InitTactics();
			// Clearing first means only the tags that SetTagTactics(0) adds are played, with no
			// leftovers from earlier steps.
			bc.tags.Clear();
			bc.SetTagTactics(0);
			yield return StartCoroutine(PlayTags(bc.tags));
		}

		/// <summary>
		/// 1 ラウンド：特技演出、開幕、開始時戦術、行動順、各ユニットの行動（ラウンド終了か全滅まで）、
		/// チャージ後戦術、終了時戦術、継続効果、ラウンド減算、スキルの回数減算。
		/// </summary>
		IEnumerator Round()
		{
			// Each BattleCalc step is called and its tags played before the next step is called.
			yield return StartCoroutine(Show(bc.SetTrickTag()));
			// 開幕の増幅(C/E)は毎ラウンド足し直す
			bc.BTL_InitCalcCE();
			yield return StartCoroutine(Show(bc.SkillBattleStart()));
			yield return StartCoroutine(Show(bc.SkillBattleTactics3()));
			bc.GetInitiative();
			// Unit actions repeat one at a time until BattleCalc sets unitBattleEndFlg or
			// CheckAllDeath is true, with targets refreshed before each action.
			while (!bc.unitBattleEndFlg && !bc.CheckAllDeath())
			{
				bc.SetTarget();
				yield return StartCoroutine(Show(bc.SkillBattleUnit()));
			}
			yield return StartCoroutine(Show(bc.SkillBattleTactics2()));
			yield return StartCoroutine(Show(bc.SkillBattleTactics4()));
			yield return StartCoroutine(Show(bc.SkillBattleContinuation()));
			yield return StartCoroutine(Show(bc.SetRoundUp()));
			// ラウンド終了：スキルの残り回数を減らし、切れたものを外す
			foreach (DataSet.DivisionData d in bc.battleDivision)
			{
				// Only occupied slots (CheckUnit) of each division, up to UNITMAX, count down
				// their skills.
				for (int i = 0; i < DataSet.DivisionData.UNITMAX; i++)
				{
					if (d.CheckUnit(i)) d.unit[i].skills.skills.RoundEnd(d.unit[i]);
				}
			}
		}

		/// <summary>
		/// 戦闘の終わり：判定、報酬スキル、戦利品、維持費、結果画面、戦闘後会話、最終結果。
		/// 報酬スキル（R003/R004）が戦利品の率を決めるので、戦利品より先に回す。
		/// </summary>
		IEnumerator EndBattle(HDDataSetDef.ENUMRESULT0 res)
		{
			// Locks input and clears the input flags first, because the battle can end straight
			// from a command as well as from the round loop.
			InputLock();
			inputMode = false;
			bc.unLockFlag = false;

			bc.CheckResult(res);
			// A negative result[0] after CheckResult counts as a win; zero or more gives no loot,
			// valor or win count.
			bool win = gamedata.battleSettingData[0].result[0] < 0;
			// In a charge the encounter result is shown here, because the rounds themselves played
			// no tags.
			if (isCharge) yield return StartCoroutine(PlayTags(bc.TagEncountResult()));

			bc.SkillBattlePay();
			List<string> items = new List<string>();
			if (win)
			{
				items.AddRange(bc.CheckMedallion());
				items.AddRange(bc.CheckCrushMoney());
				bc.AutoSale(items);
				// 売却益は資金へ
				bc.force.resource[3].now += bc.saleIngot;
			}
			List<int> pay = bc.TotalPayment();

			// 自軍師団の全員が戦果（与えた損害）を経験値に、勝てば同じだけを勲功に得て、勝利数に数える。
			// 結果には与えた経験値と勲功の合計、士気は師団の合計
			List<int> vl = new List<int> { 0, 0 };
			int exp = 0;
			DivisionData pd = bc.battleDivision[0];
			for (int i = 0; i < pd.divs.Length; i++)
			{
				if (pd.CheckUnit(i))
				{
					// exp adds up the values AddBattleExp returns, for the result tag.
					exp += pd.unit[i].AddBattleExp(bc.attack);
					int valor = pd.unit[i].valor;
					if (win) pd.unit[i].valor = Mathf.Min(valor + bc.attack, HDDataSetDef.MAXVALOR);
					if (win) pd.unit[i].ranking.winner++;
					// Example: with bc.attack 40 and a unit's valor 10 below the cap, valor rises
					// by 10 on a win and vl[0] by 10; on a loss it adds 0.
					vl[0] += pd.unit[i].valor - valor;
					vl[1] += pd.unit[i].loyalty;
				}
			}

			List<string> tags = new List<string>();
			tags.Add(bc.TagGetItem(items));
			tags.Add(bc.TagViewUnit());
			tags.Add(bc.TagResult(exp, bc.force.resource[3].now, bc.saleIngot, pay, vl));
			tags.Add("waitunlock pause");
			tags.Add("resultEnd");
			tags.Add("wait");
			yield return StartCoroutine(PlayTags(tags));

			yield return StartCoroutine(PlayTags(bc.PostScriptEvent(gamedata.battling[1], win)));

			// 最終結果：資源 4 種の支払いと、与えた損害・受けた損害
			tags = new List<string>();
			tags.Add(bc.TagDivisionResult());
			tags.Add("modal");
			// Damage dealt is the enemy's missing HP and damage taken is the player's; for
			// example, HPMAXALL 500 with HPALL 120 gives 380.
			tags.Add(bc.SetFinalResult(new List<int> {
				pay[0], pay[1], pay[2], pay[3],
				bc.battleDivision[1].HPMAXALL - bc.battleDivision[1].HPALL,
				bc.battleDivision[0].HPMAXALL - bc.battleDivision[0].HPALL }));
			tags.Add("waitunlock pause");
			tags.Add("finalResultEnd");
			tags.Add("wait");
			tags.Add("blackout");
			yield return StartCoroutine(PlayTags(tags));

			// 奇襲でずれた隊列を戦闘前（backUpDivs）に戻す
			for (int i = 0; i < bc.battleDivision.Count; i++) bc.battleDivision[i].ShiftDivs(DivisionData.UNITMAX - bc.shift[i]);

			// The return to the node graph happens in the callback of restorModalEvent, not
			// directly.
			CoreModalControl.Instance.restorModalEvent(() => {
				RootManager.GoRootNode();
			});
		}

		/// <summary>
		/// 突撃では途中のタグを見せない
		/// </summary>
		IEnumerator Show(List<string> tags)
		{
			if (isCharge) yield break;
			yield return StartCoroutine(PlayTags(tags));
		}

		/// <summary>
		/// タグを BattleView のキューに積んで再生し、終わるまで待つ。
		/// 積むのはその場なので、bc.tags を渡してもよい。
		/// </summary>
		IEnumerator PlayTags(List<string> tags)
		{
			// done is set by the ExecCue callback, and the loop below polls it once per frame.
			bool done = false;
			// Input is locked for every playback; within this class, only OnOpen and Command
			// unlock it again.
			OnlockInput();
			m_ViewBase.ResetCue();
			foreach (string tag in tags)
			{
				m_ViewBase.AddCue(tag);
			}
			m_ViewBase.ExecCue(() => { done = true; });
			while (!done) yield return null;
		}
	}
}
