/*
 * Holds one attack's battle data and converts it to and from a list of option tokens. Encode
 * clears the inherited _options list and adds the word "attack". It then adds a key=value or
 * bare-flag token for each field that differs from its unset value, and passes the tokens to Save.
 * Decode hands raw tokens to Load, then reads _options back into the fields, splitting list values
 * on "/". View writes every field to the Unity log. Decode appends to the lists rather than
 * replacing them, so decoding twice into one object doubles them, except damage, which is cleared
 * first.
 */
using System;
using System.Collections.Generic;

namespace BattleSystem
{
	/// <summary>
	/// Attack code.
	/// </summary>
	public class AttackCode : OptionDecoder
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
		/// Encoded and decoded only together with damage, when viewDamage is set; stays 1 if no
		/// dmgCount token is read.
		/// </summary>
		public int dmgCount = 1;

		/// <summary>
		/// ダメージ値群
		/// </summary>
		public List<int> damage;

		/// <summary>
		/// Encode writes this only when above zero, so zero or a negative value is not carried
		/// through a round trip.
		/// </summary>
		public int barrier;

		/// <summary>
		/// Gates both the damage log in View and the damage/dmgCount tokens in Encode; Decode sets
		/// it whenever a damage token is read, so a decoded damage list is encoded again.
		/// </summary>
		public bool viewDamage = false;

		/// <summary>
		/// The target.
		/// </summary>
		public List<int> target;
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
		public string soundD = string.Empty;
		/// <summary>
		/// The life.
		/// </summary>
		public string life = "none";
		/// <summary>
		/// The recovery.
		/// </summary>
		public int recovery;
		/// <summary>
		/// The cutin.
		/// </summary>
		public List<string> cutin;
		/// <summary>
		/// The script.
		/// </summary>
		public List<string> script;
		/// <summary>
		/// The wait.
		/// </summary>
		public float wait = 0.3f;
		/// <summary>
		/// The friendly.
		/// </summary>
		public bool friendly;
		/// <summary>
		/// The display all.
		/// </summary>
		public bool displayAll;
		/// <summary>
		/// Encoded only when not null or empty.
		/// </summary>
		public string scream = string.Empty;

		public AttackCode()
		{
			unit = new List<int>();
			status = new List<int>();
			// View reads ailment indices 0 through 11 and Decode writes into it by index, one slot
			// per digit, so this list is pre-filled here rather than left empty.
			ailment = HDDataSetDef.SetInitialize<int>(12, 0);
			target = new List<int>();
			damage = new List<int>();
			panelAtt = new List<string>();
			panelDef = new List<string>();
			panelEnv = new List<string>();
			cutin = new List<string>();
			script = new List<string>();
		}


		/// <summary>
		/// Indexes unit[0..1], status[0..2] and ailment[0..11] without bounds checks, so it needs
		/// an instance whose unit and status have been decoded or filled in.
		/// </summary>
		public void View()
		{
			UnityEngine.Debug.Log("### Attack Data Class ###");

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

			s = " [target]\n";
			for (int i = 0; i < target.Count; i++) {
				// Target values above 9 print as side 1 with position value minus 10, others as
				// side 0 with the value itself; for example 12 prints 1 and 2, while 4 prints 0
				// and 4.
				s += ("　(" + (i + 1) + "番-- 勢力番号" +
				(((target[i] > 9) ? 1 : 0)) + "：隊列番号" +
				(((target[i] > 9) ? target[i] - 10 : target[i])) + ")\n");
			}
			UnityEngine.Debug.Log(s);

			UnityEngine.Debug.Log(" [dmgCount] 攻撃回数:" + dmgCount);
			UnityEngine.Debug.Log(" [barrier] バリア吸収量:" + barrier);
			UnityEngine.Debug.Log(" [effectA] 攻撃エフェクト番号:" + effectA);
			UnityEngine.Debug.Log(" [effectD] 防御エフェクト番号:" + effectD);
			UnityEngine.Debug.Log(" [soundA] 攻撃効果音ファイル名:" + soundA);
			UnityEngine.Debug.Log(" [soundD] 防御効果音ファイル名:" + soundD);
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

			UnityEngine.Debug.Log(" [life] 死亡蘇生演出:" + life);
			UnityEngine.Debug.Log(" [recovery] 再生専用蘇生HP量:" + recovery);
			// When present, cutin must hold at least four entries, and script below at least two,
			// or the indexing throws.
			if (cutin.Count > 0) {
				UnityEngine.Debug.Log(" [cutin]   "
				+ "タイプ:" + cutin[0]
				+ ", ファイル名:" + cutin[1]
				+ ", ボイスファイル:" + cutin[2]
				+ ", テキスト:" + cutin[3]);
			}

			if (script.Count > 0) {
				UnityEngine.Debug.Log(" [script]  "
				+ "名称:" + script[0]
				+ ", セリフ:" + script[1]);
			}
			UnityEngine.Debug.Log(" [wait] 攻撃再生待機:" + wait);
			UnityEngine.Debug.Log(" [friendly] 友軍攻撃:" + friendly);
			UnityEngine.Debug.Log(" [displayAll] 全体効果:" + displayAll);
			UnityEngine.Debug.Log(" [scream] 悲鳴:" + scream);
		}

		public string Encode()
		{
			_options.Clear();
			_options.Add("attack");
			// Both unit numbers are written run together, for example [1, 3] becomes "unit=13";
			// Decode reads exactly one character for each, so both must be single digits to
			// round-trip.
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
			// Joined with no separator, so ailment values 0, 2, 0, ... become "020..."; any value
			// above 9 adds characters and shifts every later slot on decode.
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
			if (target.Count > 0) {
				_options.Add(
					string.Format(
						"target={0}",
						string.Join("/",
							target.ConvertAll(x => x.ToString())
							.ToArray()
						)
					)
				);
			}
			if (barrier > 0) {
				_options.Add(string.Format("barrier={0}", barrier));
			}
			// -1 stands for no effect, so only 0 and above is written; the same holds for effectD.
			if (effectA > -1) {
				_options.Add(string.Format("effectA={0}", effectA));
			}
			if (effectD > -1) {
				_options.Add(string.Format("effectD={0}", effectD));
			}
			// Empty sound names are treated as unset and omitted.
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
			// "none" is the default and is left out of the encoding.
			if (life != "none") {
				_options.Add(string.Format("life={0}", life));
			}
			if (recovery > 0) {
				_options.Add(string.Format("recovery={0}", recovery));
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
			if (cutin.Count > 0) {
				_options.Add(
					string.Format(
						"cutin={0}",
						string.Join("/",
							cutin.ConvertAll(x => x.ToString())
							.ToArray()
						)
					)
				);
			}
			// wait is always written, even at its default of 0.3.
			_options.Add("wait=" + wait);

			// Written as bare tokens with no "=", which Decode recognizes by key alone without
			// reading a value.
			if (friendly) {
				_options.Add("friendly");
			}
			if (displayAll) {
				_options.Add("displayAll");
			}
			if (!string.IsNullOrEmpty(scream)) {
				_options.Add("scream=" + scream);
			}
			return Save(_options.ToArray());
		}

		public void Decode(string _tag)
		{
			// Splits on single spaces, so any option value that contains a space, such as cutin
			// text, arrives as separate tokens.
			Decode(_tag.Split(' '));
		}

		public void Decode(string[] _tag)
		{
			// Load must run first because the loop below reads _options; each token is split at
			// "=" and only the second piece is used, so a value containing "=" keeps just its text
			// before that sign.
			Load(_tag);

			foreach (var t in _options) {
				if (t == null)
					continue;
				string[] _elm = t.Split('=');

				// Keys are matched with Contains, and branches that end in continue stop at their
				// first match, so the order of these checks decides which branch takes a key.
				if (_elm[0].Contains("unit")) {
					unit.Add(int.Parse(_elm[1].Substring(0, 1))); 
					unit.Add(int.Parse(_elm[1].Substring(1, 1))); 
					// Offset number from side and position: "unit=13" gives 1 * 6 + 3 = 9.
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
					// Each character fills one slot in order; a shorter string leaves later slots
					// at their prior values, and a longer one than the list throws.
					for (int j = 0; j < _elm[1].Length; j++) {
						ailment[j] = int.Parse(_elm[1].Substring(j, 1));
					}
					continue;
				}
				if (_elm[0].Contains("damage")) {
					string[] _val = _elm[1].Split('/');
					// damage is cleared before filling, unlike the other lists, so a repeated
					// damage token replaces rather than appends.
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
					string[] _val = _elm[1].Split('/');
					foreach (string x in _val) {
						target.Add(int.Parse(x));

					}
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
					// Branches from here on have no continue, so a token is tested against every
					// remaining key and assigned wherever its key contains the name.
					panelDef.AddRange(_elm[1].Split('/'));
				}
				if (_elm[0].Contains("panelEnv")) {
					panelEnv.AddRange(_elm[1].Split('/'));
				}
				if (_elm[0].Contains("life")) {
					life = _elm[1]; 
				}
				if (_elm[0].Contains("recovery")) {
					recovery = int.Parse(_elm[1]); 
				}
				if (_elm[0].Contains("cutin")) {
					UnityEngine.Debug.Log("_elm[1]=" + _elm[1]);
					cutin.AddRange(_elm[1].Split('/'));
					// Logs cutin[0..3] right after appending, so a cutin value needs at least four
					// "/"-separated parts.
					UnityEngine.Debug.Log("AttackOptions => [cutin] "
					+ "カットインタイプ:" + cutin[0] + "ファイル名:" + cutin[1]
					+ "/ボイスファイル:" + cutin[2] + "/テキスト:" + cutin[3]);
				}
				if (_elm[0].Contains("script")) {
					script.AddRange(_elm[1].Split('/'));
				}
				if (_elm[0].Contains("wait")) {
					// float.Parse and Encode's "wait=" + wait both follow the current culture's
					// number format.
					wait = float.Parse(_elm[1]);
					continue;
				}
				if (_elm[0].Contains("friendly")) {
					// Flags are only ever set to true here; a missing token leaves the current
					// value.
					friendly = true;
				}
				if (_elm[0].Contains("displayAll")) {
					displayAll = true;
				}
				if (_elm[0].Contains("scream")) {
					scream = _elm[1];
				}
			}
		}
	}
}
