// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Barrier value code.
	/// </summary>
	public class BarrierValueCode : OptionDecoder {

		/// <summary>
		/// The powered.
		/// </summary>
		public int powered;
		/// <summary>
		/// Encode and View read value[0] and value[1], so this list needs at least two entries
		/// before either runs, or an ArgumentOutOfRangeException is thrown.
		/// </summary>
		public List<int> value;
		public int effect;
		public string panel;
		public bool cutin;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.BarrierValueCode"/> class.
		/// </summary>
		public BarrierValueCode () {
			value = new List<int>();
		}
		public void View() {
			Debug.Log("### Barrier Value Data Class ###");
			Debug.Log(" [powered]  勢力番号:" + powered);
			Debug.Log(" [value]    バリア値:to=" + value[0] + " from=" + value[1]);
			Debug.Log(" [effect]   エフェクト番号:" + effect);
			Debug.Log(" [panel]   パネル名:" + panel);
		}
		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("barrier");
			_options.Add(string.Format("powered={0}",powered));
			_options.Add(string.Format("value={0}/{1}",value[0],value[1]));
			// effect has no initializer, so it starts at 0 and is written by default; it is left
			// out only when set below zero.
			if(effect>-1) _options.Add(string.Format("effect={0}",effect));
			if(!string.IsNullOrEmpty(panel)) _options.Add(string.Format("panel={0}",panel));
			if(cutin) _options.Add("cutin");
			return Save(_options.ToArray());
		}
		/// <summary>
		/// Decode the specified _tag.
		/// </summary>
		/// <param name="_tag">Tag.</param>
		public void Decode(string[] _tag) {
			// Each option in _options after Load(_tag) is split on '=', so "value=10/20" gives key
			// "value" and text "10/20", while a bare "cutin" gives one element and only sets the
			// flag.
			Load(_tag);
			foreach(string _txt in _options) {
				if(_txt==null) continue;
				string[] _elm = _txt.Split('=');
				if(_elm[0].Contains("powered")) {
					powered = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("value")) {
					string[] _data = _elm[1].Split('/');
					// Parsed numbers are appended rather than replacing the list: decoding
					// "value=10/20" into a new instance yields [10,20], and a second decode adds
					// two more.
					foreach(string _tr in _data) value.Add(int.Parse(_tr));
				} else if(_elm[0].Contains("effect")) {
					effect = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("panel")) {
					panel = _elm[1];
				} else if(_elm[0].Contains("cutin")) {
					cutin = true;
				}
			}
		}
	}
}
