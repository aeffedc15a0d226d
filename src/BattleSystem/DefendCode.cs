/*
 * Holds one defender's battle data in the same token format as the attack data, with "defend" as
 * the first token. target is a single number with -1 meaning none, protection is a number written
 * only when 0 or above, and cutin is a bare flag rather than a list. Encode clears _options, adds
 * a token per set field and passes them to Save. Decode runs Load and reads _options into the
 * fields, appending to lists except damage, which it clears first. View logs every field.
 */
using System;
using System.Collections.Generic;

namespace BattleSystem
{
	/// <summary>
	/// Defend code.
	/// </summary>
	public class DefendCode : OptionDecoder
	{
		/// <summary>
		/// The unit.
		/// </summary>
		public List<int> unit;
		/// <summary>
		/// オフセット番号
		/// </summary>
		public int num;
		/// <summary>
		/// The status.
		/// </summary>
		public List<int> status;
		/// <summary>
		/// The ailment.
		/// </summary>
		public List<int> ailment;

		/// <summary>
		/// 攻撃回数
		/// </summary>
		public int dmgCount = 1;


		/// <summary>
		/// ダメージ値群
		/// </summary>
		public List<int> damage;

		/// <summary>
		/// Encode writes barrier only when above zero.
		/// </summary>
		public int barrier;

		/// <summary>
		/// Gates the damage log in View and the damage/dmgCount tokens in Encode; Decode sets it
		/// whenever a damage token is read.
		/// </summary>
		public bool viewDamage = false;

		/// <summary>
		/// The target.
		/// </summary>
		public int target = -1;
		/// <summary>
		/// The panel att.
		/// </summary>
		public List<string> panelAtt;
		/// <summary>
		/// The panel def.
		/// </summary>
		public List<string> panelDef;
		/// <summary>
		/// The panel env.
		/// </summary>
		public List<string> panelEnv;
		/// <summary>
		/// The effect a.
		/// </summary>
		public int effectA = -1;
		/// <summary>
		/// The effect d.
		/// </summary>
		public int effectD = -1;
		/// <summary>
		/// The sound a.
		/// </summary>
		public string soundA = String.Empty;
		/// <summary>
		/// The sound d.
		/// </summary>
		public string soundD = String.Empty;
		/// <summary>
		/// The protection.
		/// </summary>
		public int protection = -1;
		/// <summary>
		/// The life.
		/// </summary>
		public string life = "none";
		/// <summary>
		/// The recovery.
		/// </summary>
		public int recovery;
		/// <summary>
		/// Encoded as a bare "cutin" token; Decode sets it true when any key containing "cutin"
		/// appears.
		/// </summary>
		public bool cutin;
		/// <summary>
		/// View reads script[0] and script[1] when non-empty, so a script value needs at least two
		/// "/"-separated parts.
		/// </summary>
		public List<string> script;
		/// <summary>
		/// The wait.
		/// </summary>
		public float wait = 1.0f;
		public string scream = String.Empty;

		public DefendCode()
		{
			unit = new List<int>();
			status = new List<int>();
			// Pre-filled because Decode writes ailment slots by index and View reads indices 0
			// through 11.
			ailment = HDDataSetDef.SetInitialize<int>(12, 0);
			damage = new List<int>();
			script = new List<string>();
			panelAtt = new List<string>();
			panelDef = new List<string>();
			panelEnv = new List<string>();
		}

		/// <summary>
		/// Indexes unit[0..1], status[0..2] and ailment[0..11] without checks, so the instance must
		/// be decoded or filled in first.
		/// </summary>
		public void View()
		{
			UnityEngine.Debug.Log("### Defend Data Class ###");
			UnityEngine.Debug.Log(
				" [unit]　　勢力番号:" + unit[0] +
				"-隊列番号:" + unit[1] +
				" / オフセット番号：" + num
			);
			UnityEngine.Debug.Log(
				" [status]　前HP:" + status[0] +
				", 最大HP:" + status[1] +
				", 攻撃:" + status[2] +
				", 防御:" + status[2] +
				", 速度:" + status[2] +
				", 知力:" + status[2]
			);
			UnityEngine.Debug.Log("ailment=" + ailment.Count);
			UnityEngine.Debug.Log(
				" [ailment] " +
				"愚:" + ailment[0] +
				", 毒:" + ailment[1] +
				", 痺:" + ailment[2] +
				", 呪:" + ailment[3] +
				", 魅:" + ailment[4] +
				", 封:" + ailment[5] +
				",解:" + ailment[6] +
				",攻:" + ailment[7] +
				", 防:" + ailment[8] +
				", 速:" + ailment[9] +
				", 知:" + ailment[10] +
				", 吸:" + ailment[11]
			);

			var s = "";
			if (viewDamage) {
				s = " [damage]　ダメージ値:\n";
				for (int i = 0; i < damage.Count; i++) {
					s += ("　" + (i + 1) + "回攻撃=" + damage[i] + "\n");
				}
				UnityEngine.Debug.Log(s);
			}

			UnityEngine.Debug.Log(" [barrier] バリア吸収量:" + barrier);
			UnityEngine.Debug.Log(" [dmgCount] 攻撃回数:" + dmgCount);
			// Values above 9 print as side 1 with position value minus 10, others as side 0; for
			// example 11 prints 1 and 1, and the unset -1 prints 0 and -1.
			UnityEngine.Debug.Log(" [target] "
			+ "ターゲット：(勢力番号"
			+ (((target > 9) ? 1 : 0)) + "：隊列番号"
			+ (((target > 9) ? target - 10 : target)) + ")");

			UnityEngine.Debug.Log("[effectA] 攻撃エフェクト番号:" + effectA);
			UnityEngine.Debug.Log("[effectD] 防御エフェクト番号:" + effectD);
			UnityEngine.Debug.Log("[soundA] 攻撃効果音ファイル名:" + soundA);
			UnityEngine.Debug.Log("[soundD] 防御効果音ファイル名:" + soundD);
			s = " [panelAtt] パネル数(" + panelAtt.Count + ")：";
			foreach (var a in panelAtt) {
				s += (a + ",");
			}
			UnityEngine.Debug.Log(s);

			s = " [panelDef] パネル数(" + panelDef.Count + ")：";
			foreach (var a in panelDef) {
				s += (a + ",");
			}
			UnityEngine.Debug.Log(s);

			s = " [panelEnv] パネル数(" + panelEnv.Count + ")：";
			foreach (var a in panelEnv) {
				s += (a + ",");
			}
			UnityEngine.Debug.Log(s);

			UnityEngine.Debug.Log(" [protection] 庇う対象番号:" + protection);
			UnityEngine.Debug.Log(" [life] 死亡蘇生演出:" + life);
			UnityEngine.Debug.Log(" [recovery] 再生専用蘇生HP量:" + recovery);
			UnityEngine.Debug.Log(" [cutin] カットイン再生待機:" + cutin);
			UnityEngine.Debug.Log(" [wait] 攻撃再生待機:" + wait);
			UnityEngine.Debug.Log(" [scream] 悲鳴:" + scream);

			if (script.Count > 0) {
				UnityEngine.Debug.Log(" [script]  "
				+ "名称:" + script[0]
				+ ", セリフ:" + script[1]);
			}
		}

		public string Encode()
		{
			_options.Clear();
			_options.Add("defend");
			// Both unit numbers run together, [0, 4] becoming "unit=04"; Decode reads one
			// character each, so both must be single digits.
			_options.Add(string.Format("unit={0}{1}", unit[0], unit[1]));
			if (status.Count > 0) {
				_options.Add(
					string.Format(
						"status={0}",
						string.Join("/",
							status.ConvertAll(x => x.ToString())
							.ToArray()
						)
					)
				);
			}
			// Digits joined with no separator; values above 9 would shift every later slot when
			// decoded.
			if (ailment.Count > 0) {
				_options.Add(
					string.Format(
						"ailment={0}",
						string.Join(string.Empty,
							ailment.ConvertAll(x => x.ToString())
							.ToArray()
						)
					)
				);
			}
			if (viewDamage) {
				_options.Add(
					string.Format(
						"damage={0}",
						string.Join("/",
							damage.ConvertAll(x => x.ToString())
							.ToArray()
						)
					)
				);
				_options.Add(string.Format("dmgCount={0}", dmgCount));
			}
			// -1 means no target, so only 0 and above is written.
			if (target > -1) {
				_options.Add(string.Format("target={0}", target));
			}
			if (barrier > 0) {
				_options.Add(string.Format("barrier={0}", barrier));
			}
			if (barrier > 0) {
				_options.Add(string.Format("barrier={0}", barrier));

			}
			if (effectA > -1) {
				_options.Add(string.Format("effectA={0}", effectA));
			}
			if (effectD > -1) {
				_options.Add(string.Format("effectD={0}", effectD));
			}
			if (soundA != string.Empty) {
				_options.Add(string.Format("soundA={0}", soundA));
			}
			if (soundD != string.Empty) {
				_options.Add(string.Format("soundD={0}", soundD));
			}
			if (panelAtt.Count > 0) {
				_options.Add(
					string.Format(
						"panelAtt={0}",
						string.Join(
							"/",
							panelAtt.ToArray()
						)
					)
				);
			}
			if (panelDef.Count > 0) {
				_options.Add(
					string.Format(
						"panelDef={0}",
						string.Join(
							"/",
							panelDef.ToArray()
						)
					)
				);
			}

			if (panelEnv.Count > 0) {
				_options.Add(
					string.Format(
						"panelEnv={0}",
						string.Join(
							"/",
							panelEnv.ToArray()
						)
					)
				);
			}
			// -1 means no protection target and is omitted.
			if (protection > -1) {
				_options.Add(string.Format("protection={0}", protection));
			}
			if (life != "none") {
				_options.Add(string.Format("life={0}", life));
			}
			if (recovery > 0) {
				_options.Add(string.Format("recovery={0}", recovery));
			}
			if (cutin) {
				_options.Add("cutin");
			}
			// Always written, even at the default of 1.0.
			_options.Add("wait=" + wait);
			if (!string.IsNullOrEmpty(scream)) {
				_options.Add("scream=" + scream);
			}
			if (script.Count > 0) {
				_options.Add(
					string.Format(
						"script={0}",
						string.Join("/",
							script.ToArray()
						)
					)
				);
			}
			return Save(_options.ToArray());
		}

		public void Decode(string _tag)
		{
			// Splits on single spaces, so option values must not contain spaces to survive
			// decoding from one string.
			Decode(_tag.Split(' '));
		}

		public void Decode(string[] _tag)
		{
			// Load must run before the loop reads _options; each token splits at "=" and only its
			// second piece is read as the value.
			Load(_tag);

			foreach (var t in _options) {
				if (t == null)
					continue;
				string[] _elm = t.Split('=');
				if (_elm[0].Contains("unit")) {
					unit.Add(int.Parse(_elm[1].Substring(0, 1))); 
					unit.Add(int.Parse(_elm[1].Substring(1, 1))); 
					// Offset number from side and position: "unit=04" gives 0 * 6 + 4 = 4.
					num = unit[0] * 6 + unit[1];
					continue;
				}
				if (_elm[0].Contains("status")) {
					string[] _val = _elm[1].Split('/');
					foreach (string x in _val) {
						status.Add(int.Parse(x));
					}
					continue;
				}
				if (_elm[0].Contains("ailment")) {
					for (int j = 0; j < _elm[1].Length; j++) {
						// One digit per slot; a string longer than the list throws.
						ailment[j] = int.Parse(_elm[1].Substring(j, 1));
					}
					continue;
				}
				if (_elm[0].Contains("damage")) {
					string[] _val = _elm[1].Split('/');
					// Cleared so a repeated damage token replaces the list; other lists only
					// append.
					damage.Clear();
					foreach (string x in _val) {
						damage.Add(int.Parse(x));
					}
					viewDamage = true;
					continue;
				}
				if (_elm[0].Contains("dmgCount")) {
					dmgCount = int.Parse(_elm[1]);
					continue;
				}
				if (_elm[0].Contains("barrier")) {
					barrier = int.Parse(_elm[1]); 
					continue;
				}
				if (_elm[0].Contains("target")) {
					// Unlike the attack data, target holds one number, and a later target token
					// overwrites an earlier one.
					target = int.Parse(_elm[1]); 
					continue;
				}
				if (_elm[0].Contains("effectA")) {
					effectA = int.Parse(_elm[1]); 
					continue;
				}
				if (_elm[0].Contains("effectD")) {
					effectD = int.Parse(_elm[1]); 
					continue;
				}
				if (_elm[0].Contains("soundA")) {
					soundA = _elm[1]; 
					continue;
				}
				if (_elm[0].Contains("soundD")) {
					soundD = _elm[1]; 
					continue;
				}

				if (_elm[0].Contains("panelAtt")) {
					panelAtt.AddRange(_elm[1].Split('/'));
					continue;
				}
				if (_elm[0].Contains("panelDef")) {
					panelDef.AddRange(_elm[1].Split('/'));
					continue;
				}
				if (_elm[0].Contains("panelEnv")) {
					panelEnv.AddRange(_elm[1].Split('/'));
					continue;
				}
				// From here on the branches have no continue, so every remaining key check also
				// runs for the same token.
				if (_elm[0].Contains("protection")) {
					protection = int.Parse(_elm[1]); 
				}
				if (_elm[0].Contains("life")) {
					life = _elm[1]; 
				}
				if (_elm[0].Contains("recovery")) {
					recovery = int.Parse(_elm[1]); 
				}
				if (_elm[0].Contains("cutin")) {
					cutin = true; 
				}
				// Parsed with the current culture, matching how Encode formats wait.
				if (_elm[0].Contains("wait")) {
					wait = float.Parse(_elm[1]);
					continue;
				}
				if (_elm[0].Contains("scream")) {
					scream = _elm[1];
				}
				if (_elm[0].Contains("script")) {
					script.AddRange(_elm[1].Split('/'));
				}
			}
		}
	}
}
