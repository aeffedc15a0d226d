// ---------------------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------------------

using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Regist code.
	/// </summary>
	public class RegistCode : OptionDecoder {
		/// <summary>
		/// The three names travel as one "name=" option split on '/', so none of them may contain
		/// '/' or Decode assigns the wrong parts.
		/// </summary>
		public class Names {
			public string pDivi;
			public string eDivi;
			public string garrison;
		};
		/// <summary>
		/// The name.
		/// </summary>
		public Names name;
		/// <summary>
		/// The scenery.
		/// </summary>
		public string scenery = "bg_350";
		/// <summary>
		/// The music.
		/// </summary>
		public string music = "bgm000";
		/// <summary>
		/// The field of battle.
		/// </summary>
		public Dictionary<string,int> ground;
		/// <summary>
		/// The surprise.
		/// </summary>
		public int surprise = -1;
		public bool encount;
		public string[] flag;
		public string[] script;
		public int[] num;
		/// <summary>
		/// The sound.
		/// </summary>
		public string sound;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.RegistCode"/> class.
		/// </summary>
		public RegistCode () {
			// These defaults give View and Encode the slots they index: two flag entries, four
			// script entries and two num entries of -1.
			ground = new Dictionary<string, int>();
			name = new Names();
			flag = new string[2] {string.Empty,string.Empty};
			script = new string[4] {string.Empty,string.Empty,string.Empty,string.Empty};
			num = new int[2] {-1,-1};
		}
		public void View() {
			Debug.Log("### Regist Data Class ###");
			Debug.Log(" [name]    自軍名称:" + name.pDivi + " / 敵軍名称:" + name.eDivi + " / 戦場拠点名：" + name.garrison);
			Debug.Log(" [bg]      背景番号:" + scenery);
			Debug.Log(" [bgm]     音楽番号:" + music);
			string _txt = " [ground]  地形効果:";
			foreach(KeyValuePair<string, int> _eff in ground) {
				_txt += string.Format("【{0}:{1}】",_eff.Key,_eff.Value);
			}
			Debug.Log(_txt);
			Debug.Log(" [surprise]奇襲効果:" + surprise);
			Debug.Log(" [encount]エンカウントフラグ:" + encount);
			Debug.Log(" [flag]エンカウント旗ファイル:" + flag[0] + " / " + flag[1]);
			Debug.Log(" [script]エンカウントセリフ:" + script[0] + " / " + script[1]);
			Debug.Log(" [script]エンカウントセリフ:" + script[2] + " / " + script[3]);
			Debug.Log(" [num]エンカウントセリフユニット:" + num[0] + " / " + num[1]);
			Debug.Log(" [suond]登場効果音:" + sound);
		}
		public string Encode() {
			_options.Clear();
			_options.Add("regist");
			_options.Add(string.Format("name={0}/{1}/{2}",name.pDivi,name.eDivi,name.garrison));
			_options.Add(string.Format("scenery={0}",scenery));
			_options.Add(string.Format("music={0}",music));
			string _txt = "ground=";
			List<string> _eff = new List<string>();
			foreach(KeyValuePair<string, int> _g in ground) {
				// Each pair becomes "key;value" and pairs are joined with '/', so {forest:20,
				// river:-10} gives "ground=forest;20/river;-10"; an empty dictionary writes no
				// ground option.
				_eff.Add(_g.Key + ";" + _g.Value);
			}
			if(_eff.Count > 0) _options.Add(string.Format("{0}{1}",_txt,string.Join("/",_eff.ToArray())));
			if(surprise!=-1) _options.Add(string.Format("surprise={0}",surprise));
			// flag, script and num are written only when encount is set; Decode sets encount back
			// to true when it meets the encount key.
			if(encount) {
				_options.Add(string.Format("encount={0}/{1}",flag[0],flag[1]));
				// Spaces are replaced with '_' in the script array itself, so the instance keeps
				// the underscored text after Encode; "Go now" is stored and written as "Go_now".
				for(int _i = 0; _i < script.Length; _i++) script[_i] = script[_i].Replace(' ','_');
				_options.Add(string.Format("script={0}/{1}/{2}/{3}",script[0],script[1],script[2],script[3]));
				_options.Add(string.Format("num={0}/{1}",num[0],num[1]));
			}
			// sound is always written, so a null sound encodes as "sound=" and decodes as an empty
			// string.
			_options.Add(string.Format("sound={0}",sound));
			return Save(_options.ToArray());
		}
		public void Decode(string[] _tag) {
			Load(_tag);
			foreach(string _txt in _options) {
				if(_txt==null) continue;
				string[] _elm = _txt.Split('=');
				// Needs three '/'-separated parts; fewer throws IndexOutOfRangeException.
				if(_elm[0].Contains("name")) {
					string[] _names = _elm[1].Split('/');
					name.pDivi = _names[0];
					name.eDivi = _names[1];
					name.garrison = _names[2];
				} else if(_elm[0].Contains("scenery")) {
					scenery = _elm[1];
				} else if(_elm[0].Contains("music")) {
					music = _elm[1];
				} else if(_elm[0].Contains("sound")) {
					sound = _elm[1];
				} else if(_elm[0].Contains("ground")) {
					string[] _effect = _elm[1].Split('/');
					List<string> _regist = new List<string>(_effect);
					foreach(string _reg in _regist){
						string[] _eff = _reg.Split(';');
						Debug.Log("_eff[0]=" + _eff[0] + " _eff[1]=" + _eff[1]);
						// Dictionary.Add throws ArgumentException on a key already present,
						// including keys left by an earlier decode into the same instance.
						ground.Add(_eff[0],int.Parse(_eff[1]));
					}
				} else if(_elm[0].Contains("surprise")) {
					surprise = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("encount")) {
					// flag and script are replaced by the split arrays, so their lengths follow
					// the encoded text rather than the constructor defaults.
					flag = _elm[1].Split('/');
					encount = true;
				} else if(_elm[0].Contains("script")) {
					script = _elm[1].Split('/');
					// Every '_' becomes a space, reversing Encode; an underscore present before
					// encoding also comes back as a space.
					for(int _i = 0; _i < script.Length; _i++) script[_i] = script[_i].Replace('_',' ');
				} else if(_elm[0].Contains("num")) {
					string[] _range = _elm[1].Split('/');
					// Each '/'-separated part is parsed with int.Parse, so "num=2/-1" gives
					// [2,-1].
					num = _range.ToList().ConvertAll(int.Parse).ToArray();
				}
			}
		}
	}
}
