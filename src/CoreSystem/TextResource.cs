/*
 * Loads tab-separated text tables from the "TextCsv" resources into a static cache keyed file name
 * → row key → column header → text, and serves lookups by language mode. Initialize sets the mode,
 * parses every TextAsset in that folder once and then raises isLoaded, which SetTextSync lets a
 * coroutine wait on. Get and GetList pick the column named by the current mode and fall back to
 * the "jp" column. Failed lookups return marker strings instead of throwing. GetLoadCsv parses a
 * single file into a throwaway dictionary on every call and never touches the shared cache.
 */
namespace CoreSystem
{
	using UnityEngine;
	using UnityEngine.UI;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	
	public class TextResource
	{
		/// <summary>
		/// One row: column header (a language code such as "jp") to cell text; TokenData maps each
		/// row key to its row.
		/// </summary>
		public class TxetData : Dictionary<string, string> {}
		public class TokenData : Dictionary<string, TxetData> {}
		
		/// <summary>
		/// Current language code; SetMode replaces it without any check, and jp is the default.
		/// </summary>
		static string _mode = "jp";
		
		private static Dictionary<string, TokenData> _data;
		
		public static bool isLoaded = false;

		public static string mode {
			get {return _mode;}
		}
		/// <summary>
		/// The current code first, then each combined-language tag that contains it, e.g. "us"
		/// gives {"us","jpuscn","jpus","uscn"}; an unknown mode yields only itself.
		/// </summary>
		public static string[] modeex {
			get {
				switch (_mode) {
				case "jp":return new string[]{"jp","jpuscn","jpus","jpcn"};
				case "us":return new string[]{"us","jpuscn","jpus","uscn"};
				case "cn":return new string[]{"cn","jpuscn","jpcn","uscn"};
				}
				return new string[]{_mode};
			}
		}
		/// <summary>
		/// jp and any unknown mode map to 0, us to 1, cn to 2.
		/// </summary>
		public static int IndexMode {
			get {
				switch (_mode) {
				case "us":return 1;
				case "cn":return 2;
				}
				return 0;
			}
		}
		/// <summary>
		/// Suffix for per-language names: empty for jp, otherwise "_" plus the mode, e.g. "_cn".
		/// </summary>
		public static string GetTokenWoJP(){
			if(_mode == "jp"){
				return string.Empty;
			}
			return "_" + _mode;
		}
		/// <summary>
		/// Language index (jp/unknown 0, us 1, cn 2) times stride s plus offset n; with mode "cn",
		/// iMode(3, 10) returns 10*2+3 = 23.
		/// </summary>
		public static int iMode(int n = 0,int s = 1){
			int i = 0;
			switch (_mode) {
			case "us":i = 1;
				break;
			case "cn":i = 2;
				break;
			default:i = 0;
				break;
			}
			return (s * i) + n;
		}
		/// <summary>
		/// Only the first call does any work; later calls are skipped because isLoaded is already
		/// true, so a different md is ignored and the language must be changed with SetMode.
		/// </summary>
		public static void Initialize(string md)
		{
			Debug.Log ("Initialize(" + md + ")= "+isLoaded);
			if (!isLoaded) {
				_data = new Dictionary<string, TokenData>();

				SetMode(md);
				
				// Each asset is cached under its asset name, which is the fn that Get expects.
				Object[] ls = Resources.LoadAll("TextCsv",typeof(TextAsset));
				foreach(TextAsset ax in ls) {
					LoadResource(ax);
				}
				isLoaded = true;
				Debug.Log ("end.Initialize(" + md + ")= "+isLoaded);
			}
		}
		public static void SetMode (string md)
		{
			_mode = md;
		}
		/// <summary>
		/// Substring test against the current mode, so an empty md is always true.
		/// </summary>
		public static bool IsMode(string md){
			return !(_mode.IndexOf (md) == -1);
		}
		/// <summary>
		/// Yields once per frame until Initialize has finished.
		/// </summary>
		public static IEnumerator SetTextSync(){
			while (!isLoaded) {
				yield return 0;
			}
		}

		/// <summary>
		/// Parses "TextCsv/"+fn into the caller's dictionary unless fn is already there. Lines
		/// starting with "#" are skipped. The first other line is the header, and its cells after
		/// the first become the column names. Every later line stores cell 0 as the row key and
		/// cell i+1 under header i. A row shorter than the header throws IndexOutOfRangeException,
		/// and a duplicate key throws ArgumentException.
		/// </summary>
		public static void LoadResourceCsv(Dictionary<string,TokenData> dats,string fn)
		{
			if (!dats.ContainsKey (fn)) {

				Debug.Log (fn);

				TokenData tokenDat = new TokenData ();

				TextAsset resource = Resources.Load<TextAsset>("TextCsv/"+fn);
				StringReader sr = new StringReader(resource.text);
				List<string> keyDats = null;
					
				while (sr.Peek() != -1) {
					string tx = sr.ReadLine();
					if (tx.IndexOf ("#") == 0) {
					} else {
						string[] sp = tx.Split ('	');
						if (keyDats == null) {
							keyDats = new List<string>();
							for (int i = 1; i < sp.Length; ++i) {
								keyDats.Add (sp [i]);
							}
						} else {
							TxetData txData = new TxetData ();
							for (int i = 0; i < keyDats.Count; ++i) {
								txData.Add (keyDats [i], sp [i + 1]);
							}
							tokenDat.Add (sp [0], txData);
						}
					}
				}
				dats.Add (fn, tokenDat);
				Debug.Log(fn+"= "+fn.Count());
			}
		}

		/// <summary>
		/// Same parse, with fn as a path from the Resources root, stored into _data; _data exists
		/// only after Initialize.
		/// </summary>
		public static void LoadResource(string fn)
		{
			if (!_data.ContainsKey (fn)) {
				TokenData tokenDat = new TokenData ();

				TextAsset resource = Resources.Load<TextAsset>(fn);
				StringReader sr = new StringReader(resource.text);
				List<string> keyDats = null;
				
				while (sr.Peek() != -1) {
					string tx = sr.ReadLine();
					if (tx.IndexOf ("#") == 0) {
					} else {
						string[] sp = tx.Split ('	');
						if (keyDats == null) {
							keyDats = new List<string>();
							for (int i = 1; i < sp.Length; ++i) {
								keyDats.Add (sp [i]);
							}
						} else {
							TxetData txData = new TxetData ();
							for (int i = 0; i < keyDats.Count; ++i) {
								txData.Add (keyDats [i], sp [i + 1]);
							}
							tokenDat.Add (sp [0], txData);
						}
					}
				}
				_data.Add (fn, tokenDat);
				Debug.Log (fn + "= " + fn.Count ());
			}
		}

		/// <summary>
		/// Same parse, but a duplicate row key keeps the first row instead of throwing.
		/// </summary>
		public static void LoadResource(TextAsset csv)
		{
			if (!_data.ContainsKey (csv.name)) {
				Debug.Log ("LoadTextResource = " + csv.name);
				TokenData tokenDat = new TokenData ();

				int line = 0;
				StringReader sr = new StringReader(csv.text);
				List<string> keyDats = null;

				while (sr.Peek() != -1) {
					string tx = sr.ReadLine();

					if (tx.IndexOf ("#") == 0) {
					} else {
						string[] sp = tx.Split ('	');
						if (keyDats == null) {
							keyDats = new List<string>();
							for (int i = 1; i < sp.Length; ++i) {
								keyDats.Add (sp [i]);
							}
						} else {
							TxetData txData = new TxetData ();
							for (int i = 0; i < keyDats.Count; ++i) {
								txData.Add (keyDats [i], sp [i + 1]);
							}
							if (!tokenDat.ContainsKey(sp [0])){
								tokenDat.Add (sp[0], txData);
							}
						}
						line ++;
					}
				}

				_data.Add (csv.name, tokenDat);
			}
		}


		/// <summary>
		/// Returns "!!!" for an empty fn, "!fn!" when that file is not cached (including before
		/// Initialize), and the row key as "!tk!" when the key is missing. Otherwise it returns the
		/// cell for the current mode, or the jp cell when that column is absent; an empty cell
		/// gives "***". With sp, ";" becomes a newline, e.g. a jp cell "A;B" under mode "us"
		/// without a us column gives "A\nB". A row with neither column throws KeyNotFoundException.
		/// </summary>
		public static string Get(string fn,string tk,bool sp = false)
		{
			
			string ans = "!!!";
			if (string.IsNullOrEmpty(fn)) {
				return ans;
			}
			if (_data != null && _data.ContainsKey (fn)) {
				ans = "!" + fn + "!";
				if (_data [fn].ContainsKey (tk)) {
					ans = "!" + tk + "!";
					string fmd = "jp";
					if (_data [fn] [tk].ContainsKey (_mode)) {
						fmd = _mode;
					}
					ans = _data [fn] [tk] [fmd];
					if (string.IsNullOrEmpty (ans)) {
						ans = "***";
					}
					if (sp && !string.IsNullOrEmpty(ans)) {
						ans = ans.Replace (";", "\n");
					}
				}
			}
			return ans;
		}
		/// <summary>
		/// Same lookup as the two-argument Get, but the column comes from lng instead of the
		/// current mode.
		/// </summary>
		public static string Get(string lng,string fn,string tk,bool sp = false)
		{
			
			string ans = "!!!";
			if (string.IsNullOrEmpty(fn)) {
				return ans;
			}
			if (_data != null && _data.ContainsKey (fn)) {
				ans = "!" + fn + "!";
				if (_data [fn].ContainsKey (tk)) {
					ans = "!" + tk + "!";
					string fmd = "jp";
					if (_data [fn] [tk].ContainsKey (lng)) {
						fmd = lng;
					}
					ans = _data [fn] [tk] [fmd];
					if (string.IsNullOrEmpty (ans)) {
						ans = "***";
					}
					if (sp && !string.IsNullOrEmpty(ans)) {
						ans = ans.Replace (";", "\n");
					}
				}
			}
			return ans;
		}
		/// <summary>
		/// Same lookup over a caller-supplied dictionary, so a null dats yields "!!!"-style
		/// markers.
		/// </summary>
		public static string GetCsv(Dictionary<string,TokenData> dats,string lng,string fn,string tk,bool sp = false)
		{
			
			string ans = "!!!";
			if (string.IsNullOrEmpty(fn)) {
				return ans;
			}
			if (dats != null && dats.ContainsKey (fn)) {
				ans = "!" + fn + "!";
				if (dats [fn].ContainsKey (tk)) {
					ans = "!" + tk + "!";
					string fmd = "jp";
					if (dats [fn] [tk].ContainsKey (lng)) {
						fmd = lng;
					}
					ans = dats [fn] [tk] [fmd];
					if (string.IsNullOrEmpty (ans)) {
						ans = "***";
					}
					if (sp && !string.IsNullOrEmpty(ans)) {
						ans = ans.Replace (";", "\n");
					}
				}
			}
			return ans;
		}
		/// <summary>
		/// Reads and parses the file from disk again on every call.
		/// </summary>
		public static string GetLoadCsv(string lng,string fn,string tk,bool sp = false)
		{
			Debug.Log ("GetLoadCsv(" + fn + ")= "+isLoaded);
			Dictionary<string, TokenData> atestdata = new Dictionary<string, TokenData>();
			LoadResourceCsv (atestdata, fn);

			return GetCsv(atestdata, lng, fn, tk, sp);
		}
		/// <summary>
		/// Collects every row whose key contains tkn as a substring, in dictionary order. Empty
		/// cells stay empty here rather than becoming "***". A missing file gives an empty list.
		/// </summary>
		public static List<string> GetList(string fn,string tkn,bool sp = false)
		{
			List<string> ans = new List<string>();
			if (_data != null && _data.ContainsKey (fn)) {
				foreach (string tk in _data[fn].Keys) {
					if (tk.Contains (tkn)) {
						string fmd = "jp";
						if (_data [fn][tk].ContainsKey (_mode)) {
							fmd = _mode;
						}
						string txt = _data [fn][tk][fmd];
						if (sp && !string.IsNullOrEmpty(txt)) {
							txt = txt.Replace (";", "\n");
						}
						ans.Add (txt);
					}
				}
			}
			return ans;
		}
		/// <summary>
		/// Logs the md column of every row; a row lacking that column throws.
		/// </summary>
		public static void GetCheck(string fn,string md = "jp")
		{
			List<string> ans = new List<string>();
			if (_data != null && _data.ContainsKey (fn)) {
				foreach (string tk in _data[fn].Keys) {
					Debug.Log (tk + " = " + _data [fn][tk][md]);
				}
			}
		}
	}
}
