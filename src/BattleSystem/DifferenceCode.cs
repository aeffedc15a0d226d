// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Difference code.
	/// </summary>
	public class DifferenceCode : OptionDecoder {
		/// <summary>
		/// 勢力値.
		/// </summary>
		public List<float> value;
		/// <summary>
		/// カットイン.
		/// </summary>
		public bool cutin;
		/// <summary>
		/// 効果音.
		/// </summary>
		public int effect = -1;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.DifferenceCode"/> class.
		/// </summary>
		public DifferenceCode () {
			// value must hold at least two entries before Encode or View are called.
			value = new List<float>();
		}
		public void View() {
			Debug.Log("### Difference Data Class ###");
			Debug.Log(" [value]    勢力値:" + value[0] + " ～ " + value[1]);
			Debug.Log(" [effect]   エフェクト番号:" + effect);
		}
		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("difference");
			// Only the first two values are written, as a "from/to" pair joined by a slash.
			_options.Add(string.Format("value={0}/{1}",value[0],value[1]));
			// Negative effect values are left out, and decoding then keeps the default of -1.
			if(effect>-1) _options.Add(string.Format("effect={0}",effect));
			if(cutin) _options.Add("cutin");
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
				string[] _elm = _txt.Split('=');
				if(_elm[0].Contains("value")) {
					string[] _data = _elm[1].Split('/');
					// Values are parsed with the current culture; a comma decimal separator would
					// not round-trip.
					foreach(string _tr in _data) value.Add(float.Parse(_tr));
				} else if(_elm[0].Contains("effect")) {
					effect = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("cutin")) {
					cutin = true;
				}
			}
		}
	}
}
