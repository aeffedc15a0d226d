// ---------------------------------------------------------------
//  Battle Code
// ---------------------------------------------------------------

using UnityEngine;

using System;
using System.Collections.Generic;

namespace BattleSystem {
	/// <summary>
	/// Make code.
	/// </summary>
	public class MakeCode : OptionDecoder {
		/// <summary>
		/// The powered.
		/// </summary>
		public int powered;
		/// <summary>
		/// The unit.
		/// </summary>
		public int unit;
		/// <summary>
		/// The file.
		/// </summary>
		public string file;
		/// <summary>
		/// The rank.
		/// </summary>
		public string rank;
		/// <summary>
		/// The image.
		/// </summary>
		public string image;
		/// <summary>
		/// The name.
		/// </summary>
		public string name;
		/// <summary>
		/// The status.
		/// </summary>
		public List<int> status;
		/// <summary>
		/// The job.
		/// </summary>
		public int job;
		/// <summary>
		/// The divine.
		/// </summary>
		public List<string> divine;
		/// <summary>
		/// The leader.
		/// </summary>
		public bool leader;
		/// <summary>
		/// The target.
		/// </summary>
		public bool target;
		/// <summary>
		/// The surprise.
		/// </summary>
		public int surprise;
		/// <summary>
		/// Initializes a new instance of the <see cref="BattleSystem.MakeCode"/> class.
		/// </summary>
		public MakeCode () {
			// Both lists start empty; View reads status[0] through status[4], so five entries must
			// be present before it runs.
			status = new List<int>();
			divine = new List<string>();
		}
		/// <summary>
		/// Views this instance.
		/// </summary>
		public void View() {
			Debug.Log("### Make Data Class ###");
			Debug.Log(" [powered]    勢力番号:" + powered);
			Debug.Log(" [unit]       登録番号:" + unit);
			Debug.Log(" [file]       画像ファイル:" + file);
			Debug.Log(" [rank]       ランク画像:" + rank);
			Debug.Log(" [rank]       ステ画像:" + image);
			Debug.Log(" [name]       ユニット名:" + name);
			Debug.Log(" [status]     ステータス:" + "<戦時最大HP:" + status[0] + ">" + "<攻撃:" + status[1] + ">" + "<防御:" + status[2] + ">" + "<速度:" + status[3] + ">" + "<知力:" + status[4] + ">");
			Debug.Log(" [job]        職業:" + job);
			string _txt = " [divine]     加護：";
			foreach(string _gra in divine) {
				_txt = _txt + _gra + ",";
			}
			Debug.Log(_txt);
			Debug.Log(" [leader]     リーダー:" + leader);
			Debug.Log(" [target]     ターゲット:" + target);
			Debug.Log(" [surprise]   奇襲効果:" + surprise);
		}

		/// <summary>
		/// Encode this instance.
		/// </summary>
		public string Encode() {
			_options.Clear();
			_options.Add("make");
			_options.Add(string.Format("powered={0}",powered));
			_options.Add(string.Format("unit={0}",unit));
			_options.Add(string.Format("file={0}",file));
			// string.Format writes a null argument as an empty string, so a null rank, image or
			// name encodes as e.g. "rank=", which Decode skips, leaving the field null again.
			_options.Add(string.Format("rank={0}",rank));
			_options.Add(string.Format("image={0}",image));
			_options.Add(string.Format("name={0}",name));
			// status is joined with '/', so [120,30,25,18,40] becomes "status=120/30/25/18/40".
			_options.Add(string.Format("status={0}",string.Join("/",status.ConvertAll(a=>a.ToString()).ToArray())));
			_options.Add(string.Format("job={0}",job));
			// divine entries are joined with no separator and Decode turns every character back
			// into one entry, so ["a","b"] round-trips as is, but an entry "ab" comes back as "a"
			// and "b".
			_options.Add(string.Format("divine={0}",string.Join("",divine.ToArray())));
			// leader and target are bare keys with no '=' part; their presence alone sets the flag
			// on Decode.
			if(leader) _options.Add(string.Format("leader"));
			if(target) _options.Add(string.Format("target"));
			// surprise is written only when greater than 0, so a zero or negative value decodes as
			// whatever surprise already held.
			if(surprise>0) _options.Add(string.Format("surprise={0}",surprise));
			return Save(_options.ToArray());
		}

		/// <summary>
		/// Decode the specified _tag.
		/// </summary>
		/// <param name="_tag">Tag.</param>
		public void Decode(string[] _tag) {
			// Decode assigns each recognised key from the options present after Load(_tag);
			// options matching none of the keys are ignored.
			Load(_tag);
			foreach(string _txt in _options) {
				if(_txt==null) continue;
				string[] _elm = _txt.Split('=');
				if(_elm[0].Contains("powered")) {
					powered = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("unit")) {
					unit = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("file")) {
					// Unlike the keys below, file takes an empty value as is, so "file=" sets it
					// to an empty string rather than leaving it unchanged.
					file = _elm[1];
				} else if(_elm[0].Contains("rank")) {
					if(_elm[1]==string.Empty) continue;
					rank = _elm[1];
				} else if(_elm[0].Contains("image")) {
					if(_elm[1]==string.Empty) continue;
					image = _elm[1];
				} else if(_elm[0].Contains("name")) {
					if(_elm[1]==string.Empty) continue;
					name = _elm[1];
				} else if(_elm[0].Contains("status")) {
					if(_elm[1]==string.Empty) continue;
					string[] _stat = _elm[1].Split('/');
					// Parsed values are appended, so decoding "status=1/2/3/4/5" into a new
					// instance gives five entries.
					foreach(string _s in _stat) status.Add(int.Parse(_s));
				} else if(_elm[0].Contains("job")) {
					if(_elm[1]==string.Empty) continue;
					job = int.Parse(_elm[1]);
				} else if(_elm[0].Contains("divine")) {
					if(_elm[1]==string.Empty) continue;
					// Each character becomes one entry: "xyz" adds "x", "y" and "z".
					for(int _i = 0; _i < _elm[1].Length; _i++) {
						divine.Add(_elm[1].Substring(_i,1));
					}
				} else if(_elm[0].Contains("leader")) {
					leader = true;
				} else if(_elm[0].Contains("target")) {
					target = true;
				} else if(_elm[0].Contains("surprise")) {
					if(_elm[1]==string.Empty) continue;
					surprise = int.Parse(_elm[1]);
				}
			}
		}
	}
}
