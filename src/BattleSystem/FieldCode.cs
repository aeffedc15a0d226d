// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Field code.
	/// </summary>
	public class FieldCode : OptionDecoder {
		/// <summary>
		/// The powered.
		/// </summary>
		public int powered;
		/// <summary>
		/// The pow.
		/// </summary>
		public int pow = 100;
		/// <summary>
		/// The def.
		/// </summary>
		public int def = 100;
		/// <summary>
		/// The spd.
		/// </summary>
		public int spd = 100;
		/// <summary>
		/// The wis.
		/// </summary>
		public int wis = 100;
		/// <summary>
		/// The fool.
		/// </summary>
		public int fool = 100;
		/// <summary>
		/// The cure.
		/// </summary>
		public int cure = 100;
		/// <summary>
		/// The sp.
		/// </summary>
		public List<int> sp;
		/// <summary>
		/// The effect.
		/// </summary>
		public List<int> effect;
		/// <summary>
		/// The cutin.
		/// </summary>
		public bool cutin;
		/// <summary>
		/// The side.
		/// </summary>
		public int side = -1;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.FieldCode"/> class.
		/// </summary>
		public FieldCode () {
			// 21 slots, each starting at 100, the value the encoder treats as unchanged.
			sp = HDDataSetDef.SetInitialize<int>(21,100);
			effect = new List<int>();
		}
		/// <summary>
		/// Views this instance.
		/// </summary>
		public void View() {
			// View labels only the first 17 of the 21 sp slots.
			List<string> _gend = new List<string>(){"男","女","人","魔","神","蟲","器","竜","獣","死","霊","夜","陸","海","飛","超","全"};
			Debug.Log("### Field Data Class ###");
			Debug.Log(" [powered]    勢力番号:" + powered);
			Debug.Log(" [pow]        攻撃補正:" + pow);
			Debug.Log(" [def]        防御補正:" + def);
			Debug.Log(" [spd]        速度補正:" + spd);
			Debug.Log(" [wis]        知力補正:" + wis);
			Debug.Log(" [fool]       愚者効果数:" + fool);
			string _txt = " [sp]         特攻効果：";
			for(int _i = 0; _i < _gend.Count; _i++) {
				_txt = _txt + string.Format("<{0}:{1}>",_gend[_i],sp[_i]);
			}
			if(effect!=null && effect.Count > 1)Debug.Log(" [effect]   画面効果0:"+ effect[0] + "画面効果1:"+ effect[1]);
			Debug.Log(" [side]       発動者側:" + side);
			Debug.Log(_txt);
		}

		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("field");
			_options.Add(string.Format("powered={0}",powered));
			// Values equal to 100 are left out, and Decode falls back to the 100 default for them.
			if(pow!=100) _options.Add(string.Format("pow={0}",pow));
			if(def!=100) _options.Add(string.Format("def={0}",def));
			if(spd!=100) _options.Add(string.Format("spd={0}",spd));
			if(wis!=100) _options.Add(string.Format("wis={0}",wis));
			if(fool!=100) _options.Add(string.Format("fool={0}",fool));
			if(cure!=100) _options.Add(string.Format("cure={0}",cure));
			// sp is written only if some slot is not 100. A slot of 100 is written as "A" and any
			// other slot as its decimal digits, slots divided by "/": [100,50,100] encodes as
			// "A/50/A".
			if(sp.FindIndex(a=>a!=100)!=-1) _options.Add(string.Format("sp={0}",string.Join("/",sp.ConvertAll(a=>a==100?"A":a.ToString()).ToArray())));
			if(cutin) _options.Add("cutin");
			// Reads effect[1], so the log is written only when the effect list holds two or more entries.
			if(effect!=null && effect.Count > 1) Debug.Log(" [effect]   画面効果0:"+ effect[0] + "画面効果1:"+ effect[1]);
			if(effect!=null && effect.Count > 0) _options.Add(string.Format("effect={0}",string.Join("/",effect.ConvertAll(a=>a.ToString()).ToArray())));
			if(side>-1) _options.Add(string.Format("side={0}",side));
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
				} else if(_elm[0].Contains("pow")) {
					pow = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("def")) {
					def = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("spd")) {
					spd = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("wis")) {
					wis = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("fool")) {
					fool = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("cure")) {
					cure = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("sp")) {
					string[] _text = _elm[1].Split('/');
					for(int _i = 0; _i < _text.Length; _i++) {
						if(_text[_i]=="A") {
							sp[_i] = 100;
						} else {
							Debug.Log("_elm[1]=" + _elm[1]);
							sp[_i] = int.Parse(_text[_i]);
						}
					}
				} else if(_elm[0].Contains("effect")) {
					if(string.IsNullOrEmpty(_elm[1])) continue;
					Debug.Log("_elm[1]=" + _elm[1]);
					string[] _sequel = _elm[1].Split('/');
					foreach(string _se in _sequel) effect.Add(int.Parse(_se));
				} else if(_elm[0].Contains("side")) {
					side = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("cutin")) {
					cutin = true;
				}
			}
		}
	}
}
