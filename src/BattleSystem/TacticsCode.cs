// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;

namespace BattleSystem {
	/// <summary>
	/// Tactics code.
	/// </summary>
	public class TacticsCode : OptionDecoder {
		/// <summary>
		/// The powered.
		/// </summary>
		public int powered;
		/// <summary>
		/// The unit.
		/// </summary>
		public int unit;
		/// <summary>
		/// The level.
		/// </summary>
		public int level = 1;
		/// <summary>
		/// The id.
		/// </summary>
		public string id;
		/// <summary>
		/// The skill.
		/// </summary>
		public string skill;
		/// <summary>
		/// The delete.
		/// </summary>
		public bool delete;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.TacticsCode"/> class.
		/// </summary>
		public TacticsCode () {
		}
		public void View() {
			Debug.Log("### Tactics Data Class ###");
			Debug.Log(" [powered]  勢力番号:" + powered);
			Debug.Log(" [unit]  使用者番号:" + unit);
			Debug.Log(" [level]    使用フォース量:" + level);
			Debug.Log(" [skill]    スキルID:" + id);
			Debug.Log(" [skill]    スキル名:" + skill);
			Debug.Log(" [delete]    消去フラグ:" + delete);
		}
		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("tactics");
			_options.Add(string.Format("powered={0}",powered));
			_options.Add(string.Format("unit={0}",unit));
			// level is left out when it equals the default of 1, and id and skill are left out
			// when null.
			if(level!=1) _options.Add(string.Format("level={0}",level));
			if(id!=null) _options.Add(string.Format("id={0}",id));
			if(skill!=null) _options.Add(string.Format("skill={0}",skill));
			if(delete) _options.Add(string.Format("delete"));
			// view repeats level and skill. Because it is written last, Decode lets it overwrite
			// the earlier level and skill keys. A null skill comes back as an empty string, and a
			// slash inside skill would be cut off.
			_options.Add(string.Format("view={0}/{1}",level,skill));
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
				if(_elm[0].Contains("powered")) {
					powered = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("unit")) {
					unit = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("level")) {
					level = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("id")) {
					id = _elm[1];
				} else if(_elm[0].Contains("skill")) {
					skill = _elm[1];
				} else if(_elm[0].Contains("delete")) {
					delete = true;
				} else if(_elm[0].Contains("view")) {
					string[] _tac = _elm[1].Split('/');
					level = int.Parse(_tac[0]);
					skill = _tac[1];
				}
			}
		}
	}
}
