/*
 * Converts a trick cut-in to and from space-separated tokens: a leading tag code, then key=value
 * options. TrickCode fills the shared option list from its fields on Encode and reads its fields
 * back on Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleSystem
{
	public abstract class OptionDecoder
	{
		protected string _tagCode;
		protected List<string> _options;

		protected OptionDecoder() {
			_options = new List<string>();
		}

		/// <summary>
		/// tag[0] becomes the tag code and the remaining tokens are appended to _options after any
		/// already there.
		/// </summary>
		protected void Load(string[] tag) {
			this._tagCode = tag[0];
			for (int i = 1; i < tag.Length; i++) {
				this._options.Add(tag[i]);
			}
		}

		protected string Save(string[] tag) {
			string str = string.Join(" ", tag);
			Debug.Log(("Tag Encoded [ " + str + " ]"));
			return str;
		}
	}

	public class TrickCode : OptionDecoder
	{
		public int powered;
		public List<string> text;
		public List<string> file;

		public TrickCode ()
		{
			text = new List<string>();
			file = new List<string>();
		}

		public void View() {
			Debug.Log("### Trick Data Class ###");
			Debug.Log(" [powered]    勢力番号:" + powered);
			Debug.Log(" [text] スキル名：" + string.Join("/",text.ToArray()));
			Debug.Log(" [file] ファイル名：" + string.Join("/",file.ToArray()));
		}

		/// <summary>
		/// Produces e.g. "trickCutin powered=2 text=a/b file=c/d", list items joined by slashes.
		/// </summary>
		public string Encode() {
			this._options.Clear();

			this._options.Add("trickCutin");
			this._options.Add(string.Format("powered={0}", this.powered));
			this._options.Add(string.Format("text={0}", string.Join("/",this.text.ToArray())));
			this._options.Add(string.Format("file={0}", string.Join("/",this.file.ToArray())));

			return this.Save(this._options.ToArray());
		}

		public void Decode( string[] _tag ) {
			Load( _tag );
			foreach (string x in this._options) {
				if( x == null ) continue;
				// Each option splits on '=': powered=2 sets powered to 2, text=a/b gives the list
				// a, b.
				string[] y = x.Split( new char[]{'='} );
				if( y[0].Contains("powered") ) {
					this.powered = int.Parse(y[1]);
					continue;
				}

				if( y[0].Contains("text")) {
					this.text = y[1].Split( new char[]{'/'} ).ToList();
					continue;
				}

				if( y[0].Contains("file")) {
					this.file = y[1].Split( new char[]{'/'} ).ToList();
					continue;
				}
			}
		}
	}

}
