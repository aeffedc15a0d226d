// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Update code.
	/// </summary>
	public class UpdateCode : OptionDecoder {
		/// <summary>
		/// The powered.
		/// </summary>
		public int powered;
		/// <summary>
		/// The unit.
		/// </summary>
		public int unit;
		/// <summary>
		/// The status.
		/// </summary>
		public List<int> status;
		/// <summary>
		/// The ailment.
		/// </summary>
		public List<int> ailment;
		/// <summary>
		/// The cutin.
		/// </summary>
		public bool cutin;
		/// <summary>
		/// Written on every Encode as "wait=" followed by the float's text, e.g. 1.5 gives
		/// "wait=1.5", and read back with float.Parse.
		/// </summary>
		public float wait = 1.5f;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.UpdateCode"/> class.
		/// </summary>
		public UpdateCode () {
			status = new List<int>();
			// Decode writes ailment by index rather than adding, so the list built here must
			// already have a slot for each encoded digit; View reads indexes 0 to 10.
			ailment = HDDataSetDef.SetInitialize<int>(12,0);
		}
		/// <summary>
		/// Views this instance.
		/// </summary>
		public void View() {
			Debug.Log("### Update Data Class ###");
			Debug.Log(" [powered]  勢力番号:" + powered);
			Debug.Log(" [unit]     ユニット番号:" + unit);
			// status needs six entries here; Decode appends them, so a new instance decoded from a
			// six-value status meets this.
			Debug.Log(" [status]     ステータス:" + "<最大HP:" + status[0] + ">" + "<現在HP:" + status[1] + ">" + "<攻撃:" + status[2] + ">" + "<防御:" + status[3]+ ">" + "<速度:" + status[4] + ">" + "<知力:" + status[5] + ">");
			Debug.Log(" [ailment] 毒:" + ailment[0] + ", 痺:" + ailment[1] + ", 呪:" + ailment[2] + ", 魅:" + ailment[3] + ", 封:" + ailment[4] + 
			          ",解:" + ailment[5] + ",攻:" + ailment[6] + ", 防:" + ailment[7] + ", 速:" + ailment[8] + ", 知:" + ailment[9] + ", 吸:" + ailment[10]);
			Debug.Log(" [cutin] カットイン再生待機:" + cutin);
			Debug.Log(" [wait] 攻撃再生待機:" + wait);
		}
		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("update");
			_options.Add(string.Format("powered={0}",powered));
			_options.Add(string.Format("unit={0}",unit));
			_options.Add(string.Format("status={0}",string.Join("/",status.ConvertAll(a=>a.ToString()).ToArray())));
			// Ailment values are joined with no separator and Decode reads one digit per slot, so
			// [0,3,0] writes "ailment=030"; a value above 9 takes two characters and spreads over
			// two slots.
			if(ailment.Count>0) _options.Add(string.Format("ailment={0}",string.Join("",ailment.ConvertAll(a=>a.ToString()).ToArray())));
			if(cutin) _options.Add("cutin");
			_options.Add("wait=" + wait);
			return Save(_options.ToArray());
		}
		/// <summary>
		/// Decode the specified _tag.
		/// </summary>
		/// <param name="_tag">Tag.</param>
		public void Decode(string[] _tag) {
			Load(_tag);
			foreach(string _txt in _options) {
				if(_txt==null) continue;
				// Each option is split on '='; "cutin" has no value part and only sets the flag.
				string[] _elm = _txt.Split('=');
				if(_elm[0].Contains("powered")) {
					powered = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("unit")) {
					unit = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("status")) {
					string[] _stat = _elm[1].Split('/');
					foreach(string _s in _stat) status.Add(int.Parse(_s));
				} else if(_elm[0].Contains("ailment")) {
					for(int _i = 0; _i < _elm[1].Length; _i++) {
						// Each character is parsed as one slot: "030" sets slots 0, 1 and 2 to 0,
						// 3 and 0; a string longer than the list throws
						// ArgumentOutOfRangeException.
						ailment[_i] = int.Parse(_elm[1].Substring(_i,1));
					}
				} else if(_elm[0].Contains("cutin")) {
					cutin = true;
				} else if(_elm[0].Contains("wait")) {
					wait = float.Parse(_elm[1]);
				}
			}
		}
	}
}
