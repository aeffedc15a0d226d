/*
 * Turns a line-based scene script into an avgViewControlRoot of cuts, and turns such a root back
 * into script text. On the load side, setImportTxt reads the file and its IMPORTs recursively. It
 * collects SET and LINE…ENDLINE definitions and rewrites the words for labels, IF, EXEC, GOTO,
 * GOSUB, RETURN, QUIT and SUBTITLE into small control cuts. setPreDecodeTxt then substitutes the
 * definitions and splits every line into a fixed 20-slot token row. execParsing walks those rows
 * as a state machine: Cut opens a cut, the commands after it fill it, Cutend stores it, and later
 * cuts can inherit from the last normal one. On the save side, execEcoding writes each stored cut
 * as an explicit block filtered by three flags, while convDecodeTxt rescales coordinate tokens in
 * script lines.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AvgSystem
{
	public class AvgTxtDecoder
	{
		/// <summary>
		/// Created in the constructor and only read here for its cut count in log messages;
		/// decoding returns a fresh root instead of filling this one.
		/// </summary>
		public avgViewControlRoot cutdata;
		/// <summary>
		/// Created empty in the constructor; getDecodeExec and setPreDecodeTxt build their own
		/// local lists of the same name rather than using this field.
		/// </summary>
		public List<string[]> parse;
		/// <summary>
		/// Added to the z of every position parsed for image layers and their move steps, but not
		/// to camera positions.
		/// </summary>
		private float m_zero = 989.092f;
		/// <summary>
		/// Counts setImportTxt calls; setPreDecodeTxt resets it and setImportTxt stops once it
		/// passes 99, so at most 99 files, the top file and all nested IMPORTs together, are read
		/// per decode.
		/// </summary>
		private int m_importCount = 0;

		/// <summary>
		/// Gates logOut only; Debug.Log calls made directly still print.
		/// </summary>
		public bool logOutEnable = true;

		private static Dictionary<string,int> yn;

		public AvgTxtDecoder()
		{
			parse = new List<string[]>();
			cutdata = new avgViewControlRoot();
		}

		private void logOut(string s)
		{
			if (logOutEnable) {
				Debug.Log(s);
			}
		}

		/// <summary>
		/// Whole load path: preprocess the file into token rows, then parse them into a new root.
		/// No starting cut is passed, so the script must open a Cut before any command that writes
		/// cut data.
		/// </summary>
		public avgViewControlRoot getDecodeExec(string inFile)
		{
			avgViewControlRoot outobj = new avgViewControlRoot();

			List<string[]> parse = setPreDecodeTxt(inFile);
			execParsing(outobj,parse,null,inFile);

			logOut ("onSaveAsBytes(" + cutdata.cuts.Count + ")=" + inFile);
			return outobj;
		}

		/// <summary>
		/// Maps the viewport corners to world space at distance v.z from the main camera and
		/// divides the visible world width and height by v.x and v.y. Example: if 12.8 units are
		/// visible across at that depth and v.x is 1280, x becomes 0.01. z is always 1, and
		/// Camera.main must exist.
		/// </summary>
		public Vector3 GetScaleScreen(Vector3 v)
		{
			Vector3 v0 = Camera.main.ViewportToWorldPoint (new Vector3 (0f, 0f, v.z));
			Vector3 v1 = Camera.main.ViewportToWorldPoint (new Vector3 (1f, 1f, v.z));

			return new Vector3 () {
				x = (v1.x - v0.x) / v.x,
				y = (v1.y - v0.y) / v.y,
				z = 1f
			};
		}

		/// <summary>
		/// Expects three 'x'-separated numbers: x and y are multiplied by 100 and z by 50, with
		/// 1000 subtracted when b is true. Example: "1x2x3" gives "100x200x-850" with b true and
		/// "100x200x150" with b false. Fewer than three parts throws.
		/// </summary>
		public string convDecodeTxtClac(string t,bool b)
		{
			// Logs through Debug.Log directly, so logOutEnable does not silence it.
			Debug.Log ("convDecodeTxtClac= " + t);
			string[] spb = t.Split ('x');
			Vector3 val;
			val = new Vector3 ();
			val.x = float.Parse (spb [0]);
			val.y = float.Parse (spb [1]);
			val.z = float.Parse (spb [2]);
			val.x *= 100f;
			val.y *= 100f;
			if (b) {
				val.z *= 50f;
				val.z -= 1000f;
			} else {
				val.z *= 50f;
			}
			return string.Format ("{0}x{1}x{2}",val.x,val.y,val.z);
		}
		/// <summary>
		/// Rejoins tokens with single spaces and prefixes one tab. Example: {"Sprite","1","a",""}
		/// becomes "\tSprite 1 a", because the trailing space left by the empty token is removed by
		/// Trim.
		/// </summary>
		public string convDecodeTxtAdd(string[] t)
		{
			string s = string.Empty;
			foreach (string p in t) {
				s += p + " ";
			}
			s = "\t" + s.Trim ();
			return s;
		}

		/// <summary>
		/// Rewrites a script line by line, converting only the coordinate token of BgSprite,
		/// BgSpriteM, Sprite, SpriteM, CameraPos and CameraPosM lines through convDecodeTxtClac.
		/// Every other line is kept exactly as read, and converted lines are rebuilt as one tab
		/// plus single-space-joined tokens.
		/// </summary>
		public List<string> convDecodeTxt(string fn)
		{
			List<string> tdata = new List<string>();
			FileStream fp = new FileStream(fn, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fp);

			if (sr != null) {
				while (sr.EndOfStream == false) {
					string data = sr.ReadLine();
					string[] sp = data.Split(' ');

					// Whitespace is trimmed only for this match, so indented command lines are
					// still recognised.
					switch (sp [0].Trim ()) {
					case "BgSprite":
					case "BgSpriteM":
						// Only rows with at least six tokens are rewritten, since the position
						// sits at token 3 and the scale at token 5; shorter rows pass through
						// unchanged.
						if (sp.Length > 5) {
							// Layer 0 gets a fixed position and a scale whose z is 0, which
							// getAvgViewImageData treats as fit-to-screen; other layers have their
							// position converted with the -1000 shift.
							if (sp [1] == "0") {
								sp [3] = "0x0x4000";
								sp [5] = "1x1x0";
							} else {
								sp [3] = convDecodeTxtClac (sp [3], true);
							}
							data = convDecodeTxtAdd (sp);
						}
						break;
					case "Sprite":
					case "SpriteM":
						if (sp.Length > 3) {
							sp [3] = convDecodeTxtClac (sp [3], true);
							data = convDecodeTxtAdd (sp);
						}
						break;
					case "CameraPos":
						// CameraPos has its position at token 1 and CameraPosM at token 2, after
						// the move mode; both use the variant without the shift, and neither case
						// checks that the token exists.
						sp [1] = convDecodeTxtClac (sp [1], false);
						data = convDecodeTxtAdd (sp);

						break;
					case "CameraPosM":
						sp [2] = convDecodeTxtClac (sp [2], false);
						data = convDecodeTxtAdd (sp);
						break;
					}
					tdata.Add (data);
				}
				sr.Close();
			}
			return tdata;
		}

		public List<string[]> setDecodeTxt(string fn)
		{
			List<string[]> tdata = new List<string[]>();
			FileStream fp = new FileStream(fn, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fp);

			if (sr != null) {
				while (sr.EndOfStream == false) {
					string data = sr.ReadLine().Trim();
					if (string.IsNullOrEmpty(data))
						continue;
					// A line containing // anywhere is dropped whole, not just the part after it.
					if (data.IndexOf("//") != -1)
						continue;

					tdata.Add (getDataStringArray (data.Split (' ')));
				}
				sr.Close();
			}
			return tdata;
		}

		/// <summary>
		/// Runs the import pass into a flat line list and a definition table, then expands
		/// definitions and tokenises. The table covers the whole import tree, so a name defined in
		/// an imported file applies to lines from every file, and a later definition of the same
		/// name replaces the earlier one.
		/// </summary>
		public List<string[]> setPreDecodeTxt(string fn)
		{
			List<string> tdatax = new List<string>();
			List<string> tdata = new List<string>();
			Dictionary<string,string[]> comps = new Dictionary<string, string[]> ();

			// Reset before the top call so the 99-file limit counts per decode.
			m_importCount = 0;
			setImportTxt (fn,tdatax,comps);

			// Only logs the collected definitions: single values as SET, multi-line blocks one
			// line at a time.
			foreach (KeyValuePair<string,string[]> a in comps) {
				if (a.Value.Length == 1) {
					logOut ("SET(" + a.Key + ")= " + a.Value [0]);
				} else {
					for (int i = 0; i < a.Value.Length; i++) {
						logOut ("LEN(" + a.Key + ")= "+i+":" + a.Value [i]);
					}
				}
			}

			for (int i = 0; i < tdatax.Count; i++) {
				string dataw = tdatax [i];
				bool match = false;
				// Keys are tried in dictionary order and matched as plain, case-sensitive
				// substrings anywhere in the line.
				foreach (KeyValuePair<string,string[]> a in comps) {
					int ix = dataw.IndexOf (a.Key);
					if (ix == -1)
						continue;

					// A multi-line block whose name starts the line replaces the whole line with
					// its stored lines, which are not substituted further. The rest of the line
					// and any replacements already made to it are dropped. Example: a LINE intro
					// block with two lines turns a line "intro" into those two lines.
					if (ix == 0 && a.Value.Length > 1) {
						foreach (string s in a.Value) {
							tdata.Add (s);
						}
						match = true;
						break;
					}
					// Otherwise every occurrence is replaced by the first value, and later keys
					// see the replaced text. Example: SET HERO=Alice turns "Name HERO" into "Name
					// Alice". A LINE block with exactly one line also ends up here, as an inline
					// substitution rather than an expansion.
					logOut ("REPLACE(" + a.Key + ")= " + a.Value [0]);
					dataw = dataw.Replace (a.Key, a.Value [0]);
				}
				if (!match) {
					tdata.Add (dataw);
				}
			}

			List<string[]> parse = new List<string[]> ();
			foreach(string data in tdata)
			{
				// Splitting on a single space keeps empty tokens for repeated spaces, so arguments
				// must be separated by exactly one space.
				parse.Add (getDataStringArray (data.Split (' ')));
			}
			return parse;
		}

		/// <summary>
		/// Reads one file into preline, appending plain lines and generated control cuts in file
		/// order, and stores SET and LINE definitions into comps. Blocks and definitions are looked
		/// up only later, in setPreDecodeTxt.
		/// </summary>
		private void setImportTxt(string fn,List<string> preline,Dictionary<string,string[]> comps)
		{
			m_importCount++;
			// The counter is never decremented, so the limit applies to total files read, which
			// also ends an IMPORT cycle.
			if (m_importCount > 99)
				return;
			
			logOut ("setImportTxt= "+fn);
			List<string> ax = new List<string> ();
			// Counts every physical line, blank and comment lines included, so the @@CutLine@@
			// marker records the 1-based line number in the file being read.
			int lineCount = 0;

			StreamReader sr = new StreamReader(fn);
			if (sr != null) {
				while (sr.EndOfStream == false) {
					lineCount++;
					string data = sr.ReadLine().Trim();
					if (string.IsNullOrEmpty(data))
						continue;
					// Same whole-line comment rule as in setDecodeTxt.
					if (data.IndexOf("//") != -1)
						continue;

					// ENDLINE is tested first because it also contains LINE. It closes the open
					// block: the first stored entry is the block name and the rest become its
					// lines. A block must be open, since ax[0] is read.
					if (data.IndexOf ("ENDLINE") != -1) {
						string aa = ax[0];
						ax.RemoveAt (0);
						comps [aa] = ax.ToArray();
						ax.Clear ();
					}
					else if (ax.Count > 0) {
						// While a block is open, lines are stored as they are, so SET, IMPORT and
						// control keywords inside a block are not acted on here.
						ax.Add (data);
					}
					else if (data.IndexOf ("LINE") != -1 && ax.Count == 0) {
						// Any line containing LINE while no block is open starts one named by its
						// second token.
						string[] sp = data.Split (' ');
						string bbx = sp [1].Trim ();
						ax.Add (bbx);
					}
					else {
						// The pattern is unanchored, so any line containing SET, whitespace and an
						// = defines a name: the text up to the first = is the key and everything
						// after it is the value, both trimmed.
						Regex regex = new Regex("SET\\s(.*?)=(.*)");
						MatchCollection match = regex.Matches (data);
						if (match.Count > 0) {
							comps [match[0].Groups[1].Value.Trim ()] = new string[]{ match [0].Groups [2].Value.Trim () };
						}
						else if (data.IndexOf ("QUIT") == 0) {
							// From here on, keywords are prefix matches at the start of the line,
							// so a longer word that begins with one is handled as that keyword.
							// Except for IMPORT, each becomes its own control cut between Cut
							// control and Cutend; QUIT jumps to the label QUIT with its argument
							// as the jump option.
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.QUIT= "+sp[1]);
							preline.Add ("Cut control");
							preline.Add ("JumpLabel QUIT");
							preline.Add ("JumpOption " + sp [1]);
							preline.Add ("Cutend");
						}
						else if(data.IndexOf(":") == 0)
						{
							// Example: ":start" gives a control cut with LabelName start, which
							// execParsing registers under that cut's index.
							string[] sp = data.Split (':');
							logOut ("setImportTxt.Label= "+sp[1]);
							preline.Add ("Cut control");
							preline.Add ("LabelName " + sp[1]);
							preline.Add ("Cutend");
						}
						else if (data.IndexOf ("IF") == 0) {
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.IF= "+sp[1]);
							preline.Add ("Cut control");
							// Exactly four tokens give a three-argument PreEvent; any other count
							// reads a fifth token. Example: "IF f a L 1" yields "PreEvent f a L
							// 1", which execParsing reads as function, options, labels and test
							// mode.
							if(sp.Length == 4)
								preline.Add (string.Format ("PreEvent {0} {1} {2}",sp[1],sp[2],sp[3]));
							else
								preline.Add (string.Format ("PreEvent {0} {1} {2} {3}",sp[1],sp[2],sp[3],sp[4]));
							preline.Add ("Cutend");
						}
						else if (data.IndexOf ("EXEC") == 0) {
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.EXEC= "+sp[1]);
							preline.Add ("Cut control");
							// EXEC always emits exactly two PreEvent arguments, so it needs a
							// function and an option token, and execParsing sets returnType false
							// for it.
							preline.Add (string.Format ("PreEvent {0} {1}",sp[1],sp[2]));
							preline.Add ("Cutend");
						}
						else if (data.IndexOf ("SUBTITLE") == 0) {
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.SUBTITLE= "+sp[1]);
							preline.Add ("Cut control");
							preline.Add ("SubSaveTitle " + sp[1]);
							preline.Add ("Cutend");
						}
						else if (data.IndexOf ("IMPORT") == 0) {
							string[] sp = data.Split (' ');
							// Imported paths are relative to the directory of the file being read,
							// joined with a forward slash.
							string path = Path.GetDirectoryName (fn) + "/" + sp [1];
							logOut ("setImportTxt.path= "+path);
							// Passes the same preline and comps, so the imported file's lines land
							// at this point and its definitions join the shared table.
							setImportTxt (path,preline,comps);
						}
						else if (data.IndexOf ("GOTO") == 0) {
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.GOTO= "+sp[1]);
							preline.Add ("Cut control");
							preline.Add ("JumpLabel " + sp[1]);
							if (sp.Length > 2)
								preline.Add ("JumpFile " + sp[2]);
							preline.Add ("Cutend");
						}
						else if (data.IndexOf ("GOSUB") == 0) {
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.GOSUB= "+sp[1]);
							preline.Add ("Cut control");
							// execParsing stores this 1 as the cut's controlCall alongside the
							// jump target set by the lines below; RETURN emits 2 with no target.
							preline.Add ("@@ControlCall@@ 1");
							preline.Add ("JumpLabel " + sp[1]);
							if (sp.Length > 2)
								preline.Add ("JumpFile " + sp[2]);
							preline.Add ("Cutend");
						}
						else if (data.IndexOf ("RETURN") == 0) {
							string[] sp = data.Split (' ');
							logOut ("setImportTxt.RETURN");
							preline.Add ("Cut control");
							preline.Add ("@@ControlCall@@ 2");
							preline.Add ("Cutend");
						}
						else {
							if (data.IndexOf ("Cut ") == 0) {
								// A Cut line is preceded by a marker carrying its line number,
								// which execParsing copies into that cut's cutLine.
								preline.Add ("@@CutLine@@ " + lineCount);
								logOut ("setImportTxt.lineCount= " + lineCount + "= " + data);
							}
							preline.Add (data);
						}
					}
				}
				sr.Close();
			}
		}

		/// <summary>
		/// Loads a serialized root from inFile, converts it to script lines with the three section
		/// flags passed to execEcoding, and writes them to outFile as UTF-8, replacing any existing
		/// file.
		/// </summary>
		public void setEcodeExec(string inFile,string outFile,bool o1,bool o2,bool o3)
		{
			avgViewControlRoot root = BinaryLoad.LoadFromBinaryFile<avgViewControlRoot>(inFile);
			List<string> tdata = execEcoding (root, o1, o2, o3);

			Encoding ec = Encoding.GetEncoding("UTF-8");

			StreamWriter fp = new StreamWriter(outFile, false,ec);
			for (int i = 0; i < tdata.Count; i++) {
				fp.WriteLine (tdata[i]);
			}
			fp.Close();
			logOut ("setEcodeExec(" + cutdata.cuts.Count + ")=" + outFile);
		}

		/// <summary>
		/// dataload is the cut being built and starts as adds; Cut replaces it, the commands after
		/// it set its fields, and Cutend stores its Optimization() result in outobj and counts it.
		/// preData holds a copy of the last stored cut that was neither a control nor a select cut.
		/// Returns the last cut object in use.
		/// </summary>
		public avgViewControlDataLoad execParsing(avgViewControlRoot outobj,List<string[]> inobj,avgViewControlDataLoad adds,string fn)
		{
			avgViewControlDataLoad dataload = adds;
			// The root is emptied first, so its cuts and count describe this script only.
			outobj.cuts.Clear ();

			int cc = 0;
			int dccc = -1;
			int cutline = 0;
			bool w_namemode = false;
			bool w_textmode = false;
			avgViewControlDataLoad preData = null;
			outobj.fileName = Path.GetFileName (fn);
			// fileTag and subtitle persist across cuts until changed, and each Cutend stamps their
			// current values; savetagcontrol is cleared at every Cut and Cutend, so SaveFileTag
			// must sit inside the cut it marks.
			string fileTag = string.Empty;
			bool savetagcontrol = false;
			string subtitle = string.Empty;

			// Used to strip trailing commas and semicolons from Text.
			char[] tdiv = new char[]{ ',', ';' };

			for (int i = 0; i < inobj.Count; i++) {
				float fcount = (float)(i + 1) / (float)inobj.Count;
				string[] tinobj = inobj [i];

				// Rows are padded with nulls to 20 slots, so an absent argument reads as null
				// instead of throwing; unknown first tokens fall through the switch and are
				// ignored.
				switch (tinobj [0]) {
				case "FILETAG":
					fileTag = tinobj [1];
					break;
				case "SaveFileTag":
					savetagcontrol = true;
					break;
				case "SUBTITLE":
				case "SubSaveTitle":
					subtitle = tinobj [1];
					break;
				case "@@CutLine@@":
					cutline = int.Parse (tinobj [1]);
					break;
				case "Cut":
					dccc = -1;
					// new starts blank; over and select start from a copy of preData; control
					// starts blank and is flagged so it never becomes preData. Example: Cut new a,
					// Cut control b, Cut over c gives c the state of a.
					if (tinobj [1] == "new")
						dataload = new avgViewControlDataLoad ();
					else if (tinobj [1] == "over")
						dataload = new avgViewControlDataLoad ((avgViewControlData)preData);
					else if (tinobj [1] == "control")
					{
						dataload = new avgViewControlDataLoad ();
						dataload.controlCut = true;
					}
					else if (tinobj [1] == "select")
					{
						dataload = new avgViewControlDataLoad ((avgViewControlData)preData);
						dataload.select_enable = true;
					}

					// Token 2 is the cut tag; jump and move state is cleared so an inherited cut
					// does not repeat them.
					dataload.cutTag = tinobj [2];

					dataload.clearJump ();

					// Atoms and voice carry into this cut only when their next flag is set, while
					// sounds and select entries are always cleared. Example: Atoms a sets next
					// true, so a stays until a bare Atoms line sets next false and the following
					// Cut clears it.
					if (dataload.audio.atoms.next == false)
						dataload.audio.atoms.Clear ();

					dataload.audio.sound.Clear ();
					if(dataload.audio.voice.next == false)
						dataload.audio.voice.Clear ();
					
					dataload.select.Clear ();

					dataload.clearMove ();
					// Takes the line number from the preceding @@CutLine@@ marker, or 0 for
					// control cuts generated by the import pass, which have no marker.
					dataload.cutLine = cutline;

					logOut ("Cut= "+cc);
					w_namemode = false;
					w_textmode = false;
					savetagcontrol = false;
					break;
				case "Cutend":
					// Outside select cuts, a name or text not set in this cut is blanked so
					// inherited window text is not shown again; select cuts keep the inherited
					// name and text.
					if (!dataload.select_enable) {
						if (w_namemode == false)
							dataload.window.name = string.Empty;
						if (w_textmode == false)
							dataload.window.text = string.Empty;
					}
					dataload.subTitle = subtitle;
					// Example: with FILETAG ch1 and SaveFileTag in this cut, fileTag becomes
					// "saveTagControl;ch1".
					if (savetagcontrol)
						dataload.fileTag = "saveTagControl;" + fileTag;
					else
						dataload.fileTag = fileTag;

					savetagcontrol = false;

					// cc equals the index this cut takes when appended, so a label maps to its
					// cut's position in outobj.cuts.
					if (!string.IsNullOrEmpty (dataload.labelname))
						outobj.setLabel (cc, dataload.labelname);

					if (dccc >= 0) {
						outobj.cuts [dccc] = dataload.Optimization ();
					} else {
						outobj.cuts.Add (dataload.Optimization ());
					}

					// Only normal cuts update preData, so over and select never inherit from a
					// control or select cut.
					if (!dataload.controlCut && !dataload.select_enable) {
						preData = new avgViewControlDataLoad ((avgViewControlData)dataload);
					}


					cc++;
					outobj.count = cc;
					// Reset so a following cut without its own marker records 0; controlCall is
					// cleared after the cut is stored.
					cutline = 0;
					dataload.controlCall = 0;
					break;
				case "@@ControlCall@@":
					dataload.controlCall = int.Parse (tinobj [1]);
					break;
				case "SpriteClearALL":
					dataload.bg3dimage.image = string.Empty;
					dataload.bgimage.Clear ();
					dataload.mainimage.Clear ();
					dataload.subimage.Clear ();
					break;
				case "BgSpriteClear":
					dataload.bgimage.Clear ();
					break;
				case "SpriteClear":
					dataload.mainimage.Clear ();
					break;
				case "SubSpriteClear":
					dataload.subimage.Clear ();
					break;
				case "Bg3D":
					// A bare Bg3D clears the image. With arguments, a fresh image object replaces
					// the old one, so its earlier moves are gone, and fields are read from token
					// 1.
					if (tinobj [1] == null) {
						dataload.bg3dimage.image = string.Empty;
					} else {
						dataload.bg3dimage = new avgViewImageData ();
						getAvgViewImageData (dataload.bg3dimage, tinobj, 1);
					}
					break;
				case "Bg3DM":
					getAvgViewImageMoveData (tinobj, 1, dataload.bg3dimage);
					break;
				case "BgSprite":
					SetViewImageData (dataload.bgimage, tinobj);
					break;
				case "BgSpriteM":
					// Token 1 is the layer id and move fields start at token 2; a missing layer is
					// created, so a move line may come before its sprite line.
					getAvgViewImageMoveData (tinobj, 2, searchViewImageData (dataload.bgimage, int.Parse (tinobj [1])));
					break;
				case "Sprite":
					SetViewImageData (dataload.mainimage, tinobj);
					break;
				case "SpriteM":
					getAvgViewImageMoveData (tinobj, 2, searchViewImageData (dataload.mainimage, int.Parse (tinobj [1])));
					break;
				case "SubSprite":
					SetViewImageData (dataload.subimage, tinobj);
					break;
				case "CameraPos":
					// A new object each time, so camera moves added earlier in this cut are
					// dropped; position and rotation may be skipped with null or *, and no m_zero
					// is added.
					dataload.camrrapos = new avgViewImageData ();
					if (checkSplitText (tinobj [1])) {
						float[] vec = getXparse (tinobj [1]);
						dataload.camrrapos.transform.position = new Vector3Serializer (vec [0], vec [1], vec [2]);
					}
					if (checkSplitText (tinobj [2])) {
						float[] vec = getXparse (tinobj [2]);
						dataload.camrrapos.transform.rotation = new Vector3Serializer (vec [0], vec [1], vec [2]);
					}
					break;
				case "CameraPosM":
					getAvgViewCameraMoveData (tinobj, dataload.camrrapos);
					break;
				case "FollowCamera":
					dataload.followCamera = int.Parse (tinobj [1]);
					break;
				case "DirectLight":
					// A bare keyword disables the light; otherwise intensity is required and a
					// color group is optional.
					if (tinobj [1] == null) {
						dataload.lights.direct.enable = false;
					} else {
						dataload.lights.direct.enable = true;
						dataload.lights.direct.intensity = float.Parse (tinobj [1]);
						if (checkSplitText (tinobj [2])) {
							float[] vec = getXparse (tinobj [2]);
							dataload.lights.direct.color = new ColorSerializer (vec [0], vec [1], vec [2], 1f);
						}
					}
					break;
				case "PointLight":
					// Token order: intensity, position, color, range; null or * skips a field and
					// leaves its old value.
					if (tinobj [1] == null) {
						dataload.lights.point.enable = false;
					} else {
						dataload.lights.point.enable = true;
						dataload.lights.point.intensity = float.Parse (tinobj [1]);
						float[] vec;
						if (checkSplitText (tinobj [2])) {
							vec = getXparse (tinobj [2]);
							dataload.lights.point.position = new Vector3Serializer (vec [0], vec [1], vec [2]);
						}
						if (checkSplitText (tinobj [3])) {
							vec = getXparse (tinobj [3]);
							dataload.lights.point.color = new ColorSerializer (vec [0], vec [1], vec [2], 1f);
						}
						if (checkSplitText (tinobj [4])) {
							dataload.lights.point.range = float.Parse (tinobj [4]);
						}
					}
					break;
				// Token order: intensity, position, color, range, rotation, angle, each optional
				// after the intensity.
				case "SpotLightLeft":
					if (tinobj [1] == null) {
						dataload.lights.spotL.enable = false;
					} else {
						dataload.lights.spotL.enable = true;
						dataload.lights.spotL.intensity = float.Parse (tinobj [1]);
						float[] vec;
						if (checkSplitText (tinobj [2])) {
							vec = getXparse (tinobj [2]);
							dataload.lights.spotL.position = new Vector3Serializer (vec [0], vec [1], vec [2]);
						}
						if (checkSplitText (tinobj [3])) {
							vec = getXparse (tinobj [3]);
							dataload.lights.spotL.color = new ColorSerializer (vec [0], vec [1], vec [2], 1f);
						}
						if (checkSplitText (tinobj [4])) {
							dataload.lights.spotL.range = float.Parse (tinobj [4]);
						}
						if (checkSplitText (tinobj [5])) {
							vec = getXparse (tinobj [5]);
							dataload.lights.spotL.rotation = new Vector3Serializer (vec [0], vec [1], vec [2]);
						}
						if (checkSplitText (tinobj [6])) {
							dataload.lights.spotL.angle = float.Parse (tinobj [6]);
						}
					}
					break;
				// Same layout as SpotLightLeft.
				case "SpotLightRight":
					if (tinobj [1] == null) {
						dataload.lights.spotR.enable = false;
					} else {
						dataload.lights.spotR.enable = true;
						dataload.lights.spotR.intensity = float.Parse (tinobj [1]);
						float[] vec;
						if (checkSplitText (tinobj [2])) {
							vec = getXparse (tinobj [2]);
							dataload.lights.spotR.position = new Vector3Serializer (vec [0], vec [1], vec [2]);
						}
						if (checkSplitText (tinobj [3])) {
							vec = getXparse (tinobj [3]);
							dataload.lights.spotR.color = new ColorSerializer (vec [0], vec [1], vec [2], 1f);
						}
						if (checkSplitText (tinobj [4])) {
							dataload.lights.spotR.range = float.Parse (tinobj [4]);
						}
						if (checkSplitText (tinobj [5])) {
							vec = getXparse (tinobj [5]);
							dataload.lights.spotR.rotation = new Vector3Serializer (vec [0], vec [1], vec [2]);
						}
						if (checkSplitText (tinobj [6])) {
							dataload.lights.spotR.angle = float.Parse (tinobj [6]);
						}
					}
					break;
				case "FixImage":
					if (tinobj [1] == null) {
						dataload.window.fiximage_enable = false;
						dataload.window.fiximage = string.Empty;
					} else {
						dataload.window.fiximage_enable = true;
						dataload.window.fiximage = tinobj [1];
					}
					break;
				case "FaceImage":
					if (tinobj [1] == null) {
						dataload.window.faceimage_enable = false;
						dataload.window.faceimage = string.Empty;
					} else {
						dataload.window.faceimage_enable = true;
						dataload.window.faceimage = tinobj [1];
					}
					break;
				case "WindowImage":
					if (tinobj [1] == null) {
						dataload.window.windowimage = string.Empty;
					} else {
						dataload.window.windowimage = tinobj [1];
					}
					break;
				case "WindowEnable":
					dataload.window_enable = bool.Parse (tinobj [1]);
					break;
				// Setting a name marks it so Cutend keeps it.
				case "Name":
					if (tinobj [1] == null) {
						dataload.window.name = string.Empty;
					} else {
						dataload.window.name = tinobj [1];
						w_namemode = true;
					}
					break;
				// Only token 1 is used and rows are split at spaces, so text after the first space
				// is lost; a Text line also turns the window on. Example: "Hello;World;" is stored
				// as Hello, a line break, World.
				case "Text":
					if (tinobj [1] == null) {
						dataload.window.text = string.Empty;
					} else {
						dataload.window_enable = true;
						dataload.window.text = tinobj [1].TrimEnd (); 
						dataload.window.text = dataload.window.text.TrimEnd (tdiv);
						dataload.window.text = dataload.window.text.Replace (";", "\n");
						w_textmode = true;
					}
					break;
				case "Trans":
					dataload.effect.fixdis_enabled = bool.Parse (tinobj [1]);
					break;
				case "TransTime":
					dataload.effect.fixdis_time = float.Parse (tinobj [1]);
					break;
				case "TransImage":
					if (tinobj.Length < 2) {
						dataload.effect.fixeffect = string.Empty;
					} else {
						dataload.effect.fixeffect = tinobj [1];
					}
					break;
				case "LabelName":
					dataload.labelname = tinobj [1];
					break;
				case "JumpLabel":
					dataload.jumplabel = tinobj [1];
					break;
				case "JumpFile":
					dataload.jumpfile = tinobj [1];
					break;
				case "JumpOption":
					dataload.jumpOtption = tinobj [1];
					break;
				// Layout: function, comma-separated options, comma-separated labels, test mode.
				// Any fourth token, even the word null or *, sets returnType true, but labels are
				// read only from a real value. Example: "PreEvent f a,b L1,L2 1" gives options a
				// and b, labels L1 and L2, and testMode 1.
				case "PreEvent":
					dataload.preEvent.func = tinobj [1];
					if (tinobj [2] != null && tinobj [2] != "null" && tinobj [2] != "*") {
						dataload.preEvent.option = new List<string> (tinobj [2].Split (','));
					}
					if (tinobj [3] != null) {
						dataload.preEvent.returnType = true;
						if (tinobj [3] != null && tinobj [3] != "null" && tinobj [3] != "*") {
							dataload.preEvent.label = new List<string> (tinobj [3].Split (','));
						}
						if (tinobj [4] != null) {
							dataload.preEvent.testMode = int.Parse (tinobj [4]);
						}
					} else {
						dataload.preEvent.returnType = false;
					}
					break;
				// Like PreEvent without labels: returnType is always false and token 3 is the test
				// mode.
				case "SelectEvent":
					dataload.preEvent.func = tinobj [1];
					if (tinobj [2] != null && tinobj [2] != "null" && tinobj [2] != "*") {
						dataload.preEvent.option = new List<string> (tinobj [2].Split (','));
					}
					dataload.preEvent.returnType = false;
					if (tinobj [3] != null) {
						dataload.preEvent.testMode = int.Parse (tinobj [3]);
					}
					break;
				case "PreWait":
					dataload.preWait = float.Parse (tinobj [1]);
					break;
				case "PostWait":
					dataload.postWait = float.Parse (tinobj [1]);
					break;
				case "Bgm":
					if (tinobj [1] == null) {
						dataload.audio.bgm.file = string.Empty;
					} else {
						dataload.audio.bgm.file = tinobj [1];
					}
					break;
				case "Voice":
					// Without a second token next is false, so the voice is dropped at the next
					// Cut; True keeps it.
					if (tinobj [2] == null) {
						dataload.audio.voice.file = tinobj [1];
						dataload.audio.voice.next = false;
					} else {
						dataload.audio.voice.file = tinobj [1];
						dataload.audio.voice.next = bool.Parse (tinobj [2]);
					}
					break;
				case "Sound":
					// The delay in token 2 is optional and defaults to 0; each Sound line appends
					// to the list, which every Cut empties.
					if (tinobj [2] != null) {
						avgViewAudioData.ValueData value = new avgViewAudioData.ValueData ();
						value.file = tinobj [1];
						value.delay = float.Parse (tinobj [2]);
						dataload.audio.sound.Add (value);
					}
					else if (tinobj [1] != null)
					{
						avgViewAudioData.ValueData value = new avgViewAudioData.ValueData ();
						value.file = tinobj [1];
						value.delay = 0f;
						dataload.audio.sound.Add (value);
					}
					break;
				case "Atoms":
					// Setting a file always sets next true, so the atoms track carries from cut to
					// cut until a bare Atoms line.
					if (tinobj [1] == null) {
						dataload.audio.atoms.file = string.Empty;
						dataload.audio.atoms.next = false;
					} else {
						dataload.audio.atoms.file = tinobj [1];
						dataload.audio.atoms.next = true;
					}
					break;
				case "CameraFxEnable":
					dataload.effect.cam_efx_enable = bool.Parse (tinobj [1]);
					break;
				case "Camfx_blur":
					dataload.effect.cam_efx_blur = bool.Parse (tinobj [1]);
					break;
				case "Camfx_gray":
					dataload.effect.cam_efx_gray = bool.Parse (tinobj [1]);
					break;
				case "Camfx_sepia":
					dataload.effect.cam_efx_sepia = bool.Parse (tinobj [1]);
					break;
				case "Camfx_glow":
					dataload.effect.cam_efx_glow = bool.Parse (tinobj [1]);
					break;
				case "AnimeEnable":
					dataload.anime_enable = bool.Parse (tinobj [1]);
					break;
				case "CameraAnime":
					dataload.anime.camera_anime = tinobj [1];
					dataload.anime.camera_anime_loop = bool.Parse(tinobj [2]);
					break;
				case "BgAnime":
					dataload.anime.bg_anime = tinobj [1];
					dataload.anime.bg_anime_loop = bool.Parse(tinobj [2]);
					break;
				case "SpriteAnime":
					dataload.anime.sprite_anime = tinobj [1];
					dataload.anime.sprite_anime_loop = bool.Parse(tinobj [2]);
					break;
				case "AnimeWait":
					dataload.anime.anime_wait = int.Parse (tinobj [1]);
					break;
				// Layout: id, enable, text, optional jump label; the text is a single token, as
				// with Text.
				case "Select":
					avgViewSelectData select = new avgViewSelectData ();
					select.id = int.Parse (tinobj [1]);
					select.enable = bool.Parse (tinobj [2]);
					select.text = tinobj [3];
					if (tinobj [4] != null) {
						select.jumplabel = tinobj [4];
					}
					dataload.select.Add (select);
					break;
				}
			}
			return dataload;
		}

		/// <summary>
		/// Returns the first entry with id n. Because a missing entry is added to d, callers always
		/// get one back, and a layer list can grow from move lines alone.
		/// </summary>
		public avgViewImageData searchViewImageData(List<avgViewImageData> d, int n)
		{
			// 指定のレイヤーを検索
			avgViewImageData ret = d.Find (delegate(avgViewImageData a) {
				return a.id == n;
			});

			if (ret == null) {																									// 無い場合は新規作成
				ret = new avgViewImageData ();
				ret.id = n;
				d.Add (ret);
			}
			return ret;
		}

		/// <summary>
		/// Row layout: t[1] is the layer id and the image fields start at t[2]. Without an id
		/// nothing happens. An id with no image blanks and disables the layer but leaves it in the
		/// list, so execEcoding still writes it.
		/// </summary>
		public void SetViewImageData(List<avgViewImageData> d,string[] t)
		{
			if (t[1] == null)
				return;

			int val = int.Parse(t [1]);
			avgViewImageData sc = searchViewImageData (d, val);

			if (t [2] == null) {
				sc.image = string.Empty;
				sc.enable = false;
			} else {
				getAvgViewImageData (sc, t, 2);
			}
		}

		/// <summary>
		/// Writes position, rotation and scale as three 'x'-joined groups, the form getXparse reads
		/// back. Example: position (1,2,3), zero rotation and unit scale give "1x2x3 0x0x0 1x1x1".
		/// </summary>
		public string encAvgTransform(TransformSerializer d)
		{
			return string.Format ("{0}x{1}x{2} {3}x{4}x{5} {6}x{7}x{8}",d.position.x,d.position.y,d.position.z,d.rotation.x,d.rotation.y,d.rotation.z,d.scale.x,d.scale.y,d.scale.z);
		}
		/// <summary>
		/// Four groups, r, g, b and a, matching the four values getAvgViewImageData reads for
		/// color.
		/// </summary>
		public string encAvgColor(ColorSerializer d)
		{
			return string.Format ("{0}x{1}x{2}x{3}",d.r,d.g,d.b,d.a);
		}

		public string encAvgViewImageData(avgViewImageData d)
		{
			return string.Format ("{0} {1} {2} {3}",d.image,encAvgTransform(d.transform),encAvgColor(d.color),d.bill);
		}

		/// <summary>
		/// Same column order as a BgSpriteM row after its id: mode name, transform groups, color,
		/// time, delay, loop.
		/// </summary>
		public string encAvgViewImageMoveData(avgViewImageMoveData d)
		{
			return string.Format ("{0} {1} {2} {3} {4} {5}",
				System.Enum.GetName(typeof(AvgMoveHandler.typeString),d.moveMode),
				encAvgTransform(d.transform),
				encAvgColor(d.color),
				d.moveTime,
				d.moveDelay,
				d.moveLoop);
		}

		public string encAvgViewImageDataCam(avgViewImageData d)
		{
			return string.Format ("CameraPos {0}x{1}x{2} {3}x{4}x{5}",
				d.transform.position.x,
				d.transform.position.y,
				d.transform.position.z,
				d.transform.rotation.x,
				d.transform.rotation.y,
				d.transform.rotation.z);
		}
		/// <summary>
		/// Matches the CameraPosM layout getAvgViewCameraMoveData reads: mode, position, rotation,
		/// time, delay, loop.
		/// </summary>
		public string encAvgViewImageMoveDataCam(avgViewImageMoveData d)
		{
			return string.Format ("CameraPosM {0} {1}x{2}x{3} {4}x{5}x{6} {7} {8} {9}",
				System.Enum.GetName(typeof(AvgMoveHandler.typeString),d.moveMode),
				d.transform.position.x,
				d.transform.position.y,
				d.transform.position.z,
				d.transform.rotation.x,
				d.transform.rotation.y,
				d.transform.rotation.z,
				d.moveTime,
				d.moveDelay,
				d.moveLoop);
		}

		/// <summary>
		/// Writes each cut as its own Cut new block named by its index, so the text does not depend
		/// on over or select inheritance. imgo adds image layers, camera and FollowCamera; txto
		/// adds transitions, window and selections; etco adds labels, jumps, waits, camera effects,
		/// animations and audio.
		/// </summary>
		public List<string> execEcoding(avgViewControlRoot ct,bool imgo,bool txto,bool etco)
		{
			List<string> _data = new List<string> ();

			for (int i = 0; i < ct.cuts.Count; i++) {
				avgViewControlData cut = ct.cuts [i];
				_data.Add(string.Format ("Cut new {0}",i));
				if (imgo) {
					if (cut.bg3dimage != null) {
						// Bg3D is written with image and transform only, without color or bill
						// columns.
						_data.Add (string.Format ("\tBg3D {0} {1}",cut.bg3dimage.image,encAvgTransform(cut.bg3dimage.transform)));
						for (int ix = 0; ix < cut.bg3dimage.moveData.Count; ix++) {
							_data.Add (string.Format ("\tBg3DM {0} {1} {2} {3} {4} {5}",
								System.Enum.GetName(typeof(AvgMoveHandler.typeString),cut.bg3dimage.moveData[ix].moveMode),
								encAvgTransform(cut.bg3dimage.moveData[ix].transform),
								encAvgColor(cut.bg3dimage.moveData[ix].color),
								cut.bg3dimage.moveData[ix].moveTime,
								cut.bg3dimage.moveData[ix].moveDelay,
								cut.bg3dimage.moveData[ix].moveLoop
							));
						}
					}
					// The layer lists hold only the layers set, each with its id.
					for (int x = 0; x < cut.bgimage.Count; x++) {
						if (cut.bgimage [x] != null) {
							// The bill column of background and sub layers is always written as
							// False.
							_data.Add (string.Format ("\tBgSprite {0} {1} {2} {3} {4}",cut.bgimage [x].id,cut.bgimage [x].image, encAvgTransform (cut.bgimage [x].transform),encAvgColor(cut.bgimage [x].color),"False"));
							for (int ix = 0; ix < cut.bgimage [x].moveData.Count; ix++) {
								_data.Add (string.Format ("\tBgSpriteM {0} {1} {2} {3} {4} {5} {6}",
									cut.bgimage [x].id,
									System.Enum.GetName (typeof(AvgMoveHandler.typeString), cut.bgimage [x].moveData [ix].moveMode),
									encAvgTransform (cut.bgimage [x].moveData [ix].transform),
									encAvgColor (cut.bgimage [x].moveData [ix].color),
									cut.bgimage [x].moveData [ix].moveTime,
									cut.bgimage [x].moveData [ix].moveDelay,
									cut.bgimage [x].moveData [ix].moveLoop
								));
							}
						}
					}
					for (int x = 0; x < cut.mainimage.Count; x++) {
						if (cut.mainimage [x] != null) {
							_data.Add (string.Format ("\tSprite {0} {1} {2} {3} {4}",cut.mainimage [x].id,cut.mainimage [x].image, encAvgTransform (cut.mainimage [x].transform),encAvgColor(cut.mainimage [x].color),cut.mainimage [x].bill));
							for (int ix = 0; ix < cut.mainimage [x].moveData.Count; ix++) {
								_data.Add (string.Format ("\tSpriteM {0} {1} {2} {3} {4} {5} {6}",
									cut.mainimage [x].id,
									System.Enum.GetName (typeof(AvgMoveHandler.typeString), cut.mainimage [x].moveData [ix].moveMode),
									encAvgTransform (cut.mainimage [x].moveData [ix].transform),
									encAvgColor (cut.mainimage [x].moveData [ix].color),
									cut.mainimage [x].moveData [ix].moveTime,
									cut.mainimage [x].moveData [ix].moveDelay,
									cut.mainimage [x].moveData [ix].moveLoop
								));
							}
						}
					}
					for (int x = 0; x < cut.subimage.Count; x++) {
						if (cut.subimage [x] != null) {
							_data.Add (string.Format ("\tSubSprite {0} {1} {2} {3} {4}",cut.subimage [x].id,cut.subimage [x].image, encAvgTransform (cut.subimage [x].transform),encAvgColor(cut.subimage [x].color),"False"));
						}
					}
					_data.Add ("\t" + encAvgViewImageDataCam (cut.camrrapos));
					for (int x = 0; x < cut.camrrapos.moveData.Count; x++) {
						_data.Add ("\t" + encAvgViewImageMoveDataCam (cut.camrrapos.moveData[x]));
					}
					_data.Add (string.Format ("\tFollowCamera {0}",cut.followCamera));
				}

				if (txto) {
					_data.Add (string.Format("\tTrans {0}",cut.effect.fixdis_enabled));
					if (cut.effect.fixdis_enabled) {
						// TransTime is written only when it differs from 0.5, and TransImage only
						// when set.
						if(cut.effect.fixdis_time != 0.5f)
							_data.Add (string.Format("\tTransTime {0}",cut.effect.fixdis_time));
						if(string.IsNullOrEmpty(cut.effect.fixeffect) != true)
							_data.Add (string.Format("\tTransImage {0}",cut.effect.fixeffect));
					}
				}

				if (etco) {
					if (string.IsNullOrEmpty (cut.labelname) != true)
						_data.Add (string.Format ("\tLabelName {0}", cut.labelname));
					if (string.IsNullOrEmpty (cut.jumpfile) != true)
						_data.Add (string.Format ("\tJumpFile {0}",cut.jumpfile));
					if (string.IsNullOrEmpty (cut.jumplabel) != true)
						_data.Add (string.Format ("\tJumpLabel {0}",cut.jumplabel));
					if (cut.preWait != 0f)
						_data.Add (string.Format ("\tPreWait {0}", cut.preWait));
					if (cut.postWait != 0f)
						_data.Add (string.Format ("\tPostWait {0}", cut.postWait));
				}

				if (etco) {
					_data.Add (string.Format ("\tCameraFxEnable {0}",cut.effect.cam_efx_enable));
					if (cut.effect.cam_efx_enable) {
						_data.Add (string.Format ("\tCamfx_blur {0}",cut.effect.cam_efx_blur));
						_data.Add (string.Format ("\tCamfx_gray {0}",cut.effect.cam_efx_gray));
						_data.Add (string.Format ("\tCamfx_sepia {0}",cut.effect.cam_efx_sepia));
						_data.Add (string.Format ("\tCamfx_glow {0}",cut.effect.cam_efx_glow));
					}
				}

				if (etco) {
					if (string.IsNullOrEmpty (cut.anime.camera_anime) != true) {
						_data.Add (string.Format ("\tCameraAnime {0} {1}", cut.anime.camera_anime, cut.anime.camera_anime_loop));
					}
					if (string.IsNullOrEmpty (cut.anime.bg_anime) != true) {
						_data.Add (string.Format ("\tBgAnime {0} {1}", cut.anime.bg_anime, cut.anime.bg_anime_loop));
					}
					if (string.IsNullOrEmpty (cut.anime.sprite_anime) != true) {
						_data.Add (string.Format ("\tSpriteAnime {0} {1}", cut.anime.sprite_anime, cut.anime.sprite_anime_loop));
					}
					if (cut.anime.anime_wait != 0) {
						_data.Add (string.Format ("\tAnimeWait {0}", cut.anime.anime_wait));
					}
				}

				if (string.IsNullOrEmpty (cut.audio.bgm.file) != true && etco) {
					_data.Add (string.Format ("\tBgm {0}",cut.audio.bgm.file));
				}

				for (int x = 0; x < cut.audio.sound.Count; x++) {
					if (string.IsNullOrEmpty (cut.audio.sound [x].file) != true && etco) {
						_data.Add (string.Format ("\tSound {0}",cut.audio.sound[x].file));
					}
				}

				if (string.IsNullOrEmpty (cut.audio.atoms.file) != true && etco) {
					_data.Add (string.Format ("\tAtoms {0} {1}", cut.audio.atoms.file , cut.audio.atoms.next));
				}

				// Voice is written when either txto or etco is set.
				if (string.IsNullOrEmpty (cut.audio.voice.file) != true) {
					if(txto || etco)
						_data.Add (string.Format ("\tVoice {0}",cut.audio.voice.file));
				}
				if (txto) {
					_data.Add (string.Format("\tWindowEnable {0}",cut.window_enable));
					if (cut.window_enable) {
						_data.Add(string.Format ("\tName {0}",cut.window.name));
						// Written only when none of r, g and b equals 1.
						if(cut.window.namecolor.r != 1f && cut.window.namecolor.g != 1f && cut.window.namecolor.b != 1f){
							_data.Add(string.Format ("\tNameColor {0}x{1}x{2}",cut.window.namecolor.r,cut.window.namecolor.g,cut.window.namecolor.b));
						}
						// Line breaks go back to semicolons, the reverse of the Text parse.
						// Example: "Hi\nThere" becomes "Text Hi;There".
						string name = cut.window.text.Replace ("\n", ";");
						_data.Add(string.Format ("\tText {0}",name));
						// Speed and size are written only when they differ from 1.03 and 24.
						if(cut.window.textspeed != 1.03f){
							_data.Add(string.Format ("\tTextSpeed {0}",cut.window.textspeed));
						}
						if(cut.window.textsize != 24){
							_data.Add(string.Format ("\tTextSize {0}",cut.window.textsize));
						}
						if(cut.window.textcolor.r != 1f && cut.window.textcolor.g != 1f && cut.window.textcolor.b != 1f){
							_data.Add(string.Format ("\tTextColor {0}x{1}x{2}",cut.window.textcolor.r,cut.window.textcolor.g,cut.window.textcolor.b));
						}
						if(string.IsNullOrEmpty(cut.window.windowimage) != true){
							_data.Add (string.Format ("\tWindowImage {0}",cut.window.windowimage));
						}
					}
				}
				if (txto) {
					_data.Add (string.Format("\tSelectEnable {0}",cut.select_enable));
					if (cut.select_enable) {
						for (int x = 0; x < cut.select.Count; x++) {
							if (cut.select [x] != null) {
								// A missing jump label is written as the word null, and the fifth
								// column is always null.
								string jumlab = "null";
								string jumlibs = "null";
								if (!string.IsNullOrEmpty (cut.select [x].jumplabel)) {
									jumlab = cut.select [x].jumplabel;
								}
								_data.Add (string.Format ("\tSelect {0} {1} {2} {3} {4}", cut.select [x].id, cut.select [x].enable, cut.select [x].text, jumlab, jumlibs));
							}
						}
					}
				}
				// Each block ends with Cutend and an empty line.
				_data.Add ("Cutend");
				_data.Add (string.Empty);
			}
			return _data;
		}

		/// <summary>
		/// Copies up to 20 tokens into a fixed 20-slot array and fills the rest with null, so
		/// execParsing can index up to 19 without length checks. Example: {"Sprite","1","a"} gives
		/// those three and 17 nulls; tokens past the twentieth are dropped.
		/// </summary>
		public string[] getDataStringArray(string[] t)
		{
			string[] ret = new string[20];
			for(int i = 0;i < 20;i++)
			{
				if (i < t.Length) {
					ret [i] = t [i];
				} else {
					ret [i] = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// null, empty, the word null and * all mean "leave this field unchanged".
		/// </summary>
		private bool checkSplitText(string s)
		{
			return !string.IsNullOrEmpty (s) && s != "null" && s != "*";
		}

		/// <summary>
		/// Reads eight optional fields from t starting at offset: image, position, rotation, scale,
		/// color, bill and two extra images. Everything but image, bill and extra images is an
		/// 'x'-separated group. Bg3D calls it with offset 1 and layer rows with offset 2.
		/// </summary>
		public void getAvgViewImageData(avgViewImageData d,string[] t,int offset)
		{
			if(checkSplitText(t[offset + 0]))
			{
				d.image = t [offset + 0];
			}
			if(checkSplitText(t[offset + 1]))
			{
				float[] ret = getXparse(t[offset + 1]);
				d.transform.position.x = ret [0];
				d.transform.position.y = ret [1];
				d.transform.position.z = ret [2];
				// The stored z is the given z plus m_zero. With no position, z becomes 5000 and x
				// and y keep their old values.
				d.transform.position.z = ret [2] + m_zero;
			} else {
				d.transform.position.z = 5000f;
			}
			if(checkSplitText(t[offset + 2]))
			{
				float[] ret = getXparse(t[offset + 2]);
				d.transform.rotation.x = ret [0];
				d.transform.rotation.y = ret [1];
				d.transform.rotation.z = ret [2];
			}
			if(checkSplitText(t[offset + 3]))
			{
				float[] ret = getXparse(t[offset + 3]);
				// A scale whose z is 0 means fit to screen: x and y come from GetScaleScreen for
				// 1280 by 720 at this layer's z. Example: "1x1x0" ignores its 1s and uses the
				// computed scale.
				if (ret [2] == 0f) {
					Vector3 scale = GetScaleScreen (new Vector3 (1280f, 720f, d.transform.position.z));
					d.transform.scale.x = scale.x;
					d.transform.scale.y = scale.y;
					d.transform.scale.z = 1f;
				} else {
					d.transform.scale.x = ret [0];
					d.transform.scale.y = ret [1];
					d.transform.scale.z = ret [2];
				}
			}
			// Color needs four groups, r, g, b and a; fewer than four throws.
			if(checkSplitText(t[offset + 4]))
			{
				float[] ret = getXparse(t[offset + 4]);
				d.color.r = ret [0];
				d.color.g = ret [1];
				d.color.b = ret [2];
				d.color.a = ret [3];
			}
			if (checkSplitText (t [offset + 5])) {
				d.bill = bool.Parse (t [offset + 5]);
			}
			for (int i = 0; i < 2; i++) {
				if (checkSplitText (t [offset + 6 + i])) {
					d.addimage [i] = t [offset + 6 + i];
				}
			}
			// The layer is enabled whenever this runs, even if every field was skipped.
			d.enable = true;
		}

		/// <summary>
		/// Builds one move step from t at offset and appends it to m's moves. Layout: mode,
		/// position, rotation, scale, color, time, delay, loop count, next flag. Returns m.
		/// </summary>
		public avgViewImageData getAvgViewImageMoveData(string[] t,int offset,avgViewImageData m)
		{
			avgViewImageMoveData d = new avgViewImageMoveData ();
			if(checkSplitText(t[offset + 0]))
			{
				try
				{
					// Names are matched case-sensitively against AvgMoveHandler.typeString; an
					// unknown name falls back to mode 1.
					d.moveMode = (int)(AvgMoveHandler.typeString)Enum.Parse(typeof(AvgMoveHandler.typeString), t[offset + 0], false);
				}
				catch
				{
					d.moveMode = 1;
				}
			}
			if(checkSplitText(t[offset + 1]))
			{
				float[] ret = getXparse(t[offset + 1]);
				d.transform.position.x = ret [0];
				d.transform.position.y = ret [1];
				d.transform.position.z = ret [2];
				// As for layers, m_zero is added to z, but there is no default z when the position
				// is skipped.
				d.transform.position.z = ret [2] + m_zero;

			}
			if(checkSplitText(t[offset + 2]))
			{
				float[] ret = getXparse(t[offset + 2]);
				d.transform.rotation.x = ret [0];
				d.transform.rotation.y = ret [1];
				d.transform.rotation.z = ret [2];
			}
			if(checkSplitText(t[offset + 3]))
			{
				float[] ret = getXparse(t[offset + 3]);
				if (ret [2] == 0f) {
					// Fit-to-screen uses this step's z rather than the layer's.
					Vector3 scale = GetScaleScreen (new Vector3 (1280f, 720f, d.transform.position.z));
					d.transform.scale.x = scale.x;
					d.transform.scale.y = scale.y;
					d.transform.scale.z = 1f;
				} else {
					d.transform.scale.x = ret [0];
					d.transform.scale.y = ret [1];
					d.transform.scale.z = ret [2];
				}
			}
			if(checkSplitText(t[offset + 4]))
			{
				float[] ret = getXparse(t[offset + 4]);
				d.color.r = ret [0];
				d.color.g = ret [1];
				d.color.b = ret [2];
				d.color.a = ret [3];
			}
			if(checkSplitText(t[offset + 5]))
			{
				d.moveTime = float.Parse (t [offset + 5]);
			}
			if(checkSplitText(t[offset + 6]))
			{
				d.moveDelay = float.Parse (t [offset + 6]);
			}
			if(checkSplitText(t[offset + 7]))
			{
				d.moveLoop = int.Parse (t [offset + 7]);
			}
			if(checkSplitText(t[offset + 8]))
			{
				d.moveNext = bool.Parse (t [offset + 8]);
			}
			m.moveData.Add (d);
			return m;
		}

		/// <summary>
		/// Camera move reader with a fixed offset of 1: mode, position, rotation, time, delay,
		/// loop, next. Positions are taken as given, with no m_zero, and there is no scale or
		/// color.
		/// </summary>
		public avgViewImageData getAvgViewCameraMoveData(string[] t,avgViewImageData m)
		{
			int offset = 1;
			avgViewImageMoveData d = new avgViewImageMoveData ();
			if(checkSplitText(t[offset + 0]))
			{
				try
				{
					d.moveMode = (int)(AvgMoveHandler.typeString)Enum.Parse(typeof(AvgMoveHandler.typeString), t[offset + 0], false);
				}
				catch
				{
					d.moveMode = 1;
				}
			}
			if(checkSplitText(t[offset + 1]))
			{
				float[] ret = getXparse(t[offset + 1]);
				d.transform.position.x = ret [0];
				d.transform.position.y = ret [1];
				d.transform.position.z = ret [2];
			}
			if(checkSplitText(t[offset + 2]))
			{
				float[] ret = getXparse(t[offset + 2]);
				d.transform.rotation.x = ret [0];
				d.transform.rotation.y = ret [1];
				d.transform.rotation.z = ret [2];
			}
			if(checkSplitText(t[offset + 3]))
			{
				d.moveTime = float.Parse (t [offset + 3]);
			}
			if(checkSplitText(t[offset + 4]))
			{
				d.moveDelay = float.Parse (t [offset + 4]);
			}
			if(checkSplitText(t[offset + 5]))
			{
				d.moveLoop = int.Parse (t [offset + 5]);
			}
			if(checkSplitText(t[offset + 6]))
			{
				d.moveNext = bool.Parse (t [offset + 6]);
			}
			m.moveData.Add (d);
			return m;
		}

		/// <summary>
		/// Splits on 'x' and parses each part as a float, returning as many values as there are
		/// parts; callers index 0 to 2 or 3 without checking the length. Example: "1x2.5x-3" gives
		/// {1, 2.5, -3}. Null or empty input gives null.
		/// </summary>
		public float[] getXparse(string s)
		{
			if (string.IsNullOrEmpty(s))
				return null;
			
			string[] tb = s.Split ('x');
			float[] ta = new float[tb.Length];
			for (int i = 0; i < tb.Length; i++) {
				ta [i] = float.Parse (tb [i]);
			}
			return ta;
		}
	}
}
