// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Round code.
	/// </summary>
	public class RoundCode : OptionDecoder {
		/// <summary>
		/// Six weekday labels, so View needs week to be between 0 and 5.
		/// </summary>
		List<string> W = new List<string>(){"火","水","風","土","光","闇"};
		/// <summary>
		/// 敵ラウンド上限or反撃回数.
		/// </summary>
		public int value = 5;
		/// <summary>
		/// 曜日.
		/// </summary>
		public int week;
		/// <summary>
		/// 時刻.
		/// </summary>
		public int time;
		/// <summary>
		/// The cutin.
		/// </summary>
		public bool cutin;
		/// <summary>
		/// 敵ラウンド表示プレートファイル 指定しない場合は数値を表示する.
		/// </summary>
		public string plate = string.Empty;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.RoundCode"/> class.
		/// </summary>
		public RoundCode () {
		}
		public void View() {
			Debug.Log("### Round Data Class ###");
			Debug.Log(" [value]  ラウンド数:" + value);
			Debug.Log(" [week]   曜日:" + W[week]);
			// A time of 0 shows as day and any other value as night.
			Debug.Log(" [time]   時刻:" + (time == 0?"昼":"夜"));
			Debug.Log(" [plate]  表示プレート:" + plate);
		}
		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("round");
			_options.Add(string.Format("value={0}",value));
			_options.Add(string.Format("week={0}",week));
			_options.Add(string.Format("time={0}",time));
			if(cutin) _options.Add("cutin");
			// An empty plate is left out; the field comment says the count is shown instead.
			if(!string.IsNullOrEmpty(plate)) _options.Add(string.Format("plate={0}",plate));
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
				// value, week and time are always written, so a decoded round overwrites all
				// three.
				if(_elm[0].Contains("value")) {
					value = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("week")) {
					week = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("time")) {
					time = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("plate")) {
					plate = _elm[1];
				} else if(_elm[0].Contains("cutin")) {
					cutin = true;
				}
			}
		}
	}
}
