/*
 * Turns a scenario script into a list of cut records in two passes. The preprocessing pass reads
 * the file line by line and follows IMPORT directives recursively. It expands `<?...?>` directives
 * (labels, jumps, conditional and plain events, subroutine calls and returns, quit) into `<Cut
 * type="control">` XML, and stamps each written Cut with its source line, file tag and subtitle.
 * The parsing pass joins those lines, loads them as an XmlDocument and builds one
 * avgViewControlDataLoad per Cut, applying each child element through parseStandard. The "over"
 * and "select" cuts start from a copy of the last plain cut, so state carries forward. Attribute
 * helpers keep the current value when an attribute is missing or empty, and vectors are written as
 * numbers joined by 'x'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using LitJson;
using UnityEngine;

namespace AvgSystem
{
	public class AvgXmlDecoder
	{
		static Dictionary<string, int> yp;
		public avgViewControlRoot cutdata;
		/// <summary>
		/// Offset added to the z of image, sprite-move and light positions read from "pos" (camera
		/// positions and rotations get 0 instead). It is also the divisor that turns a position z
		/// into a uniform scale. For example, "pos" "1x2x10" is stored as (1, 2, 999.092).
		/// </summary>
		private float m_zero = 989.092f;

		// リロード時の無限ループ防止
		private int m_importCount = 0;

		public AvgXmlDecoder()
		{
			cutdata = new avgViewControlRoot();
		}

		public bool logOutEnable = true;
		public bool isProg = true;

		private void logOut(string s)
		{
		}

		/// <summary>
		/// Builds a fresh root, fills it through setDecodeParsTxt and returns it. execParsing then
		/// resets fileName to the name with extension. Parse failures are not reported here: the
		/// returned root holds whatever cuts were stored before the error.
		/// </summary>
		public avgViewControlRoot getDecodeExec(string inFile)
		{
			avgViewControlRoot outControl = new avgViewControlRoot();

			outControl.fileName = Path.GetFileNameWithoutExtension(inFile);

			setDecodeParsTxt(inFile, outControl);
			logOut("onSaveAsBytes(" + cutdata.cuts.Count + ")=" + inFile);
			return outControl;
		}

		/// <summary>
		/// The preprocessed lines are joined with no separator, so text spread over several lines
		/// is run together. The parse result object itself is not kept; only outobj is filled.
		/// </summary>
		public void setDecodeParsTxt(string fn, avgViewControlRoot outobj)
		{
			List<string> preline = setPreDecodeTxt(fn);
			string xml = string.Empty;
			foreach (string s in preline) { xml += s; }
			execParsing(outobj, xml, fn);
		}

		/// <summary>
		/// Resetting the counter here gives each top-level file a fresh budget of 99 file reads
		/// across all of its nested imports. Only preline is returned; comps is filled by the
		/// preprocessing pass but stays local to this call.
		/// </summary>
		public List<string> setPreDecodeTxt(string fn)
		{
			List<string> preline = new List<string>();
			List<string> packedline = new List<string>();
			Dictionary<string, string[]> comps = new Dictionary<string, string[]>();

			// リロード時の無限ループ防止
			m_importCount = 0;

			setImportTxt(fn, preline, comps);
			return preline;
		}

		/// <summary>
		/// Double quotes are removed before matching, so `&lt;?GOTO "a"?&gt;` yields the label a.
		/// Only the first match is used. Index 0 is the whole match and the captured groups follow,
		/// each trimmed. For example, `&lt;?SET k=v?&gt;` gives ["&lt;?SET k=v?&gt;", "k", "v"],
		/// and an input with no match gives an empty array.
		/// </summary>
		public string[] GetXmlTags(string str, Regex regex)
		{
			List<string> list = new List<string>();
			str = str.Replace("\"", string.Empty);
			MatchCollection matche = regex.Matches(str);
			if (matche.Count > 0)
			{
				foreach (Capture cap in matche[0].Groups) { list.Add(cap.Value.Trim()); }
			}
			return list.ToArray();
		}

		/// <summary>
		/// Each physical line is tested in a fixed order: blank, comment, ENDLINE, open block,
		/// LINE, then directives from most to fewest arguments, then Cut lines. The first test that
		/// applies ends processing of that line. Output goes to the shared preline, so an imported
		/// file's lines land exactly where its IMPORT directive stood.
		/// </summary>
		public void setImportTxt(string fn, List<string> preline, Dictionary<string, string[]> comps)
		{
			// リロード時の無限ループ防止
			m_importCount++;
			// The 100th call in one preprocessing run and every later one return at once, so
			// deeper imports are skipped without any error.
			if (m_importCount > 99)
			{
				return;
			}

			logOut("setImportTxt= " + fn);

			List<string> packedline = new List<string>();
			string[] arr;
			int lineCount = 0;

			string tag = string.Empty;
			string subTitle = string.Empty;

			// A missing or unreadable file throws here. Nothing in this class catches it, so it
			// reaches the caller of setPreDecodeTxt or getDecodeExec.
			string[] test = File.ReadAllLines(fn);

			foreach (string line in test)
			{
				// Counts every physical line, blank and comment lines included, so the cutLine
				// attribute matches the 1-based line number in this file. Each imported file
				// counts from 1 again.
				lineCount++;
				// Blank lines are dropped even inside a LINE block, because this test comes before
				// the block check.
				if (string.IsNullOrEmpty(line)) { continue; }

				// コメントアウト対応
				if(line.IndexOf("<!--") != -1 && line.IndexOf("-->") != -1) { continue; }

				// The test is a substring match. The first entry of the block is its key and the
				// remaining lines become comps[key], replacing any earlier block with the same
				// key. ENDLINE needs an open block: with packedline empty, packedline[0] throws.
				if (line.IndexOf("ENDLINE") != -1)
				{
					string key = packedline[0];
					packedline.RemoveAt(0);
					comps[key] = packedline.ToArray();
					packedline.Clear();
					continue;
				}

				// Inside an open block, lines are stored raw, so directives and Cut lines there
				// are neither expanded nor stamped.
				if (packedline.Count > 0)
				{
					packedline.Add(line);
					continue;
				}

				// Any line containing LINE that is not an ENDLINE line opens a block. The key is
				// the second space-separated word: "LINE intro" gives "intro". "LINE  intro", with
				// two spaces, gives an empty key, and a lone "LINE" throws.
				if (line.IndexOf("LINE") != -1 && packedline.Count == 0)
				{
					arr = line.Trim().Split(' ');
					string key = arr[1].Trim();
					packedline.Add(key);
					continue;
				}

				// Stores a one-element entry. For example, `<?SET k=v?>` makes comps["k"] = {"v"},
				// replacing any earlier value.
				arr = GetXmlTags(line, new Regex(@"<\?SET\s+(.+)=(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					comps[arr[1]] = new string[] { arr[2] };
					continue;
				}
				// The path is taken relative to the directory of the importing file and joined
				// with '/'. The recursive call shares preline and comps, but FILETAG and SUBTITLE
				// start empty there.
				arr = GetXmlTags(line, new Regex(@"<\?IMPORT\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					string s = Path.GetDirectoryName(fn) + "/" + arr[1];
					logOut("setImportTxt.path= " + s);
					setImportTxt(s, preline, comps); continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?FILETAG\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					// Stamped on every later Cut line in this file only, until another FILETAG
					// replaces it.
					tag = arr[1]; continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?SUBTITLE\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					subTitle = arr[1]; continue;
				}
				// This pattern must be tried before the bare QUIT form. It emits a control cut
				// that jumps to the label QUIT and carries the argument as a JumpOption.
				arr = GetXmlTags(line, new Regex(@"<\?QUIT\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.QUIT= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add("<JumpLabel name=\"QUIT\"/>");
					preline.Add(string.Format("<JumpOption name=\"{0}\"/>", arr[1]));
					preline.Add("</Cut>");
					continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?\s*QUIT\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.QUIT= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add("<JumpLabel name=\"QUIT\"/>");
					preline.Add("</Cut>");
					continue;
				}
				// Becomes a LabelName element, which execParsing registers under the index of the
				// cut it is stored at.
				arr = GetXmlTags(line, new Regex(@"<\?LABEL\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.LABEL= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add(string.Format("<LabelName name=\"{0}\"/>", arr[1]));
					preline.Add("</Cut>");
					continue;
				}
				// The four-argument form must be tried first, because the three-group pattern also
				// matches four words by putting two of them in its first group. `<?IF f a L t?>`
				// gives func f, arg a, label L and test t. Extra words go into func, since the
				// first group is greedy. Only arg is escaped for the attribute.
				arr = GetXmlTags(line, new Regex(@"<\?IF\s+(.+)\s+(.+)\s+(.+)\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.IF= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"{1}\" label=\"{2}\" test=\"{3}\"/>", arr[1], SecurityElement.Escape(arr[2]), arr[3], arr[4]));
					preline.Add("</Cut>");
					continue;
				}
				// With a label present, parseStandard marks the PreEvent as returning and splits
				// the label on commas.
				arr = GetXmlTags(line, new Regex(@"<\?IF\s+(.+)\s+(.+)\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.IF= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"{1}\" label=\"{2}\"/>", arr[1], SecurityElement.Escape(arr[2]), arr[3]));
					preline.Add("</Cut>");
					continue;
				}
				// The two-word form is tried before the one-word form, which would otherwise take
				// "f a" as func. Commas in arg later become separate options. As with IF, `<?EXEC
				// f a b?>` gives func "f a" and arg "b".
				arr = GetXmlTags(line, new Regex(@"<\?EXEC\s+(.+)\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.EXEC= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"{1}\"/>", arr[1], SecurityElement.Escape(arr[2])));
					preline.Add("</Cut>");
					continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?EXEC\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.EXEC= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					// The empty arg attribute leaves the cut's existing option list unchanged in
					// parseStandard.
					preline.Add(string.Format("<PreEvent func=\"{0}\" arg=\"\"/>", arr[1]));
					preline.Add("</Cut>");
					continue;
				}
				// Label plus file. The one-word GOTO below emits only JumpLabel.
				arr = GetXmlTags(line, new Regex(@"<\?GOTO\s+(.+)\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.GOTO= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add(string.Format("<JumpLabel name=\"{0}\"/>", arr[1]));
					preline.Add(string.Format("<JumpFile name=\"{0}\"/>", arr[2]));
					preline.Add("</Cut>");
					continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?GOTO\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.GOTO= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add(string.Format("<JumpLabel name=\"{0}\"/>", arr[1]));
					preline.Add("</Cut>");
					continue;
				}
				// Like GOTO, but the cut is also marked with controlCall 1. RETURN below marks a
				// cut with controlCall 2.
				arr = GetXmlTags(line, new Regex(@"<\?GOSUB\s+(.+)\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.GOSUB= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add("<ControlCall type=\"1\"/>");
					preline.Add(string.Format("<JumpLabel name=\"{0}\"/>", arr[1]));
					preline.Add(string.Format("<JumpFile name=\"{0}\"/>", arr[2]));
					preline.Add("</Cut>");
					continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?GOSUB\s+(.+)\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.GOSUB= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add("<ControlCall type=\"1\"/>");
					preline.Add(string.Format("<JumpLabel name=\"{0}\"/>", arr[1]));
					preline.Add("</Cut>");
					continue;
				}
				arr = GetXmlTags(line, new Regex(@"<\?\s*RETURN\s*\?>"));
				if (arr.Length > 0)
				{
					logOut("setImportTxt.RETURN= " + arr[0]);
					preline.Add("<Cut type=\"control\">");
					preline.Add("<ControlCall type=\"2\"/>");
					preline.Add("</Cut>");
					continue;
				}
				arr = GetXmlTags(line, new Regex(@"<Cut\s+type="));
				if (arr.Length > 0)
				{
					string s = string.Format("<Cut cutLine=\"{0}\" filetag=\"{1}\" subtitle=\"{2}\"", lineCount, tag, subTitle);
					preline.Add(line.Replace(@"<Cut", s));
					logOut("setImportTxt.lineCount= " + s);
					continue;
				}
				// All other lines, the root element among them, pass through unchanged.
				preline.Add(line);
			}
		}

		/// <summary>
		/// With b true, underscores become spaces first; the cut's subtitle is decoded this way.
		/// Null and empty input are returned as given.
		/// </summary>
		public string HtmlDecode(string s, bool b = false)
		{
			if (!string.IsNullOrEmpty(s))
			{
				if(b) { s = s.Replace("_", " "); }
				s = s.Replace("&nbsp;", " ");
				s = s.Replace("&lt;", "<");
				s = s.Replace("&gt;", ">");
				s = s.Replace("&apos;", "'");
				s = s.Replace("&quot;", "\"");
				// "&amp;" is replaced last so "&amp;lt;" decodes to "&lt;" and not to "<".
				s = s.Replace("&amp;", "&");
				return s;
			}
			return s;
		}

		/// <summary>
		/// These overloads return the attribute's value, or the passed-in value when the attribute
		/// is absent or empty. Callers pass the current field, so an omitted attribute leaves the
		/// field unchanged.
		/// </summary>
		public string valueSetter(string s, string tg, XmlNode n)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				return n.Attributes[tg].Value;
			}

			return s;
		}

		/// <summary>
		/// bool.Parse accepts "true" or "false" in any letter case. Any other text throws, which
		/// ends execParsing with null.
		/// </summary>
		public bool valueSetter(bool s, string tg, XmlNode n)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				return bool.Parse(n.Attributes[tg].Value);
			}

			return s;
		}

		/// <summary>
		/// A value such as "1.5" or "abc" throws FormatException.
		/// </summary>
		public int valueSetter(int s, string tg, XmlNode n)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				return int.Parse(n.Attributes[tg].Value);
			}

			return s;
		}

		/// <summary>
		/// float.Parse follows the current culture's number format.
		/// </summary>
		public float valueSetter(float s, string tg, XmlNode n)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				return float.Parse(n.Attributes[tg].Value);
			}

			return s;
		}

		/// <summary>
		/// InnerText joins the text of all descendant nodes. A node without text gives an empty
		/// string.
		/// </summary>
		public string valueSetterInner(XmlNode n)
		{
			if (n.InnerText != null && !string.IsNullOrEmpty(n.InnerText))
			{
				return n.InnerText;
			}

			return string.Empty;
		}

		/// <summary>
		/// The id comes from the element name's suffix, and enable and label come from attributes.
		/// The HTML-decoded inner text becomes the choice text.
		/// </summary>
		public avgViewSelectData valueSetterSelecter(XmlNode n, int i)
		{
			avgViewSelectData s = new avgViewSelectData();

			s.id = i;
			s.enable = valueSetter(s.enable, "enable", n);
			s.jumplabel = valueSetter(s.jumplabel, "label", n);
			s.text = HtmlDecode(valueSetterInner(n));

			return s;
		}

		/// <summary>
		/// State across the loop is: outload, the cut being built; preLoad, a copy of the last cut
		/// that is neither control nor select, used as the base for "over" and "select" cuts; and
		/// num, the number of stored cuts. Any exception, such as a bad number or a missing
		/// attribute, returns null. Cuts stored before the error stay in outobj.
		/// </summary>
		public avgViewControlDataLoad execParsing(avgViewControlRoot outobj, string inobj, string fn)
		{
			int i = 0;

			try
			{
				avgViewControlDataLoad outload = null;
				// Clears the cuts so that re-parsing into the same root does not append to earlier
				// results.
				outobj.cuts.Clear();
				int num = 0;
				int cutnum = -1;
				bool isname = false;
				bool istext = false;
				avgViewControlDataLoad preLoad = null;
				char[] delimiterChars = { ',', ';' };

				outobj.fileName = System.IO.Path.GetFileName(fn);

				XmlDocument doc = new XmlDocument();
				doc.Load(new StringReader(inobj));

				XmlNode root = doc.DocumentElement;

				// The root element must have an "event" attribute, or this throws and the parse
				// returns null. An empty value leaves fileEvent unchanged.
				string b = root.Attributes["event"].Value;

				if(b != string.Empty)
				{
					outobj.fileEvent = b;
				}

				// Collects every Cut element in document order, at any depth.
				XmlNodeList list = doc.GetElementsByTagName("Cut");

				for (int i2 = 0; i2 < list.Count; i2++)
				{
					i = i2;
					XmlNode cutnode = list[i2];

					float progress = (i2 + 1.0f) / list.Count;

					bool exc = false;

					b = cutnode.Attributes["type"].Value;
					cutnum = -1;

					// An "exp" cut adds no new cut. Its children are applied to the previous cut's
					// object, which then replaces the stored cut (with its call) and is the base of
					// later cuts; the bookkeeping below is skipped.
					if (b == "exp")
					{
						exc = true;
						// An "exp" cut needs a stored cut before it. As the first Cut, outload is
						// still null and the parse fails with null. The stored cut's controlCall
						// is copied back because the live object had it reset after storing.
						outload.controlCall = outobj.cuts[num - 1].controlCall;
					}
					else
					{
						// "new" and "control" start from defaults, while "over" and "select" copy
						// preLoad. Any other type value keeps the previous cut's object and edits
						// it further.
						if (b == "new")
						{
							outload = new avgViewControlDataLoad();
						}
						else if (b == "over")
						{
							outload = new avgViewControlDataLoad(preLoad);
						}
						else if (b == "control")
						{
							outload = new avgViewControlDataLoad();
							outload.controlCut = true;
						}
						else if (b == "select")
						{
							outload = new avgViewControlDataLoad(preLoad);
							outload.select_enable = true;
						}

						outload.cutTag = valueSetter(outload.cutTag, "mode", cutnode);
						outload.cutLine = valueSetter(outload.cutLine, "cutLine", cutnode);
						i = outload.cutLine;
						outload.fileTag = valueSetter(outload.fileTag, "filetag", cutnode);
						// The subtitle's underscores become spaces, so "Act_1" becomes "Act 1".
						outload.subTitle = HtmlDecode(valueSetter(outload.subTitle, "subtitle", cutnode), true);

						Debug.Log("========== " + outload.subTitle);

						// These per-cut resets keep jumps, sounds, choices and moves from carrying
						// over through a copied base. Atoms and voice survive into the next cut
						// only when their next flag is set.
						outload.clearJump();
						if (!outload.audio.atoms.next) { outload.audio.atoms.Clear(); }
						outload.audio.sound.Clear();
						if (!outload.audio.voice.next) {outload.audio.voice.Clear();}
						outload.select.Clear();

						outload.clearMove();
						logOut("Cut= " + num);

						// Reset so that only a non-empty Name or Text in this cut counts.
						isname = false;
						istext = false;
					}

					XmlNodeList chid = cutnode.ChildNodes;

					// Children are applied in document order, so a later element overrides an
					// earlier one for the same field.
					foreach (XmlNode nd in chid)
					{
						parseStandard(outload, nd, ref isname, ref istext);
					}

					if (exc)
					{
						outobj.cuts[num - 1] = outload.Optimization();
						outload.controlCall = 0;
						if (!outload.controlCut && !outload.select_enable) { preLoad = new avgViewControlDataLoad(outload); }
						continue;
					}
					// A non-select cut that sets no name or text of its own gets them blanked, so
					// inherited dialogue is not repeated. A select cut keeps the name and text
					// inherited from preLoad.
					if(!outload.select_enable)
					{
						if (!isname) { outload.window.name = string.Empty; }
						if (!istext) { outload.window.text = string.Empty; }
					}
					// num is the index this cut is about to take, so the label points at this cut.
					if (!string.IsNullOrEmpty(outload.labelname)) { outobj.setLabel(num, outload.labelname); }
					if (cutnum >= 0)
					{
						outobj.cuts[cutnum] = outload.Optimization();
					}
					else
					{
						outobj.cuts.Add(outload.Optimization());
					}
					// Copied, so later edits to outload cannot change the base that "over" and
					// "select" cuts start from.
					if (!outload.controlCut && !outload.select_enable) { preLoad = new avgViewControlDataLoad(outload); }
					num++;
					outobj.count = num;

					// Cleared on the live object only after it has been stored. A following "exp"
					// cut restores it from the stored copy.
					outload.controlCall = 0;
				}
				// Returns the last cut object handled, or null when there are no Cut elements.
				return outload;
			}
			catch(Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Dispatches on the element name. Unknown names are ignored, and a numeric suffix selects
		/// a slot id.
		/// </summary>
		public void parseStandard(avgViewControlDataLoad stage, XmlNode nd,ref bool isname, ref bool istext)
		{
			char[] delimiterChars = { ',', ';' };
			switch (nd.Name)
			{
				case "SaveFileTag":
					// Appends on every occurrence, so two SaveFileTag elements add the marker
					// twice.
					stage.fileTag += "saveTagControl;"; break;
				case "ControlCall":
					stage.controlCall = valueSetter(stage.controlCall, "type", nd); break;

				// Clears the 3D background image name and all three sprite lists.
				case "SpriteClearALL":
					{
						stage.bg3dimage.image = string.Empty;
						stage.bgimage.Clear();
						stage.mainimage.Clear();
						stage.subimage.Clear();
					}
					break;
				case "BgSpriteClear":
					{
						stage.bgimage.Clear();
					}
					break;
				case "SpriteClear":
					{
						stage.mainimage.Clear();
					}
					break;
				case "SubSpriteClear":
					{
						stage.subimage.Clear();
					}
					break;

				// A slot created here gets pivot (0.5, 0.5), and an existing slot keeps its own
				// pivot. Background slots run 0 to 7.
				case "BgSprite_0":
					{
						SetViewImageData(stage.bgimage, nd, 0, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_1":
					{
						SetViewImageData(stage.bgimage, nd, 1, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_2":
					{
						SetViewImageData(stage.bgimage, nd, 2, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_3":
					{
						SetViewImageData(stage.bgimage, nd, 3, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_4":
					{
						SetViewImageData(stage.bgimage, nd, 4, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_5":
					{
						SetViewImageData(stage.bgimage, nd, 5, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_6":
					{
						SetViewImageData(stage.bgimage, nd, 6, 0.5f, 0.5f);
					}
					break;
				case "BgSprite_7":
					{
						SetViewImageData(stage.bgimage, nd, 7, 0.5f, 0.5f);
					}
					break;

				// Finds or creates the slot, then appends a move step whose position z is offset
				// by m_zero. A move on an absent slot creates an empty slot without the pivot that
				// SetViewImageData would give.
				case "BgSpriteM_0":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 0);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_1":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 1);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_2":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 2);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_3":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 3);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_4":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 4);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_5":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 5);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_6":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 6);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "BgSpriteM_7":
					{
						avgViewImageData vm = searchViewImageData(stage.bgimage, 7);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;

				// Main sprites use ten slots, 0 to 9, with a new slot getting pivot (0.5, 0).
				case "Sprite_0":
					{
						SetViewImageData(stage.mainimage, nd, 0, 0.5f, 0);
					}
					break;
				case "Sprite_1":
					{
						SetViewImageData(stage.mainimage, nd, 1, 0.5f, 0);
					}
					break;
				case "Sprite_2":
					{
						SetViewImageData(stage.mainimage, nd, 2, 0.5f, 0);
					}
					break;
				case "Sprite_3":
					{
						SetViewImageData(stage.mainimage, nd, 3, 0.5f, 0);
					}
					break;
				case "Sprite_4":
					{
						SetViewImageData(stage.mainimage, nd, 4, 0.5f, 0);
					}
					break;
				case "Sprite_5":
					{
						SetViewImageData(stage.mainimage, nd, 5, 0.5f, 0);
					}
					break;
				case "Sprite_6":
					{
						SetViewImageData(stage.mainimage, nd, 6, 0.5f, 0);
					}
					break;
				case "Sprite_7":
					{
						SetViewImageData(stage.mainimage, nd, 7, 0.5f, 0);
					}
					break;
				case "Sprite_8":
					{
						SetViewImageData(stage.mainimage, nd, 8, 0.5f, 0);
					}
					break;
				case "Sprite_9":
					{
						SetViewImageData(stage.mainimage, nd, 9, 0.5f, 0);
					}
					break;

				case "SpriteM_0":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 0);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_1":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 1);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_2":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 2);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_3":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 3);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_4":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 4);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_5":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 5);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_6":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 6);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_7":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 7);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_8":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 8);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;
				case "SpriteM_9":
					{
						avgViewImageData vm = searchViewImageData(stage.mainimage, 9);
						getAvgViewImageMoveData(vm, nd, m_zero);
					}
					break;

				case "SubSprite_0":
					{
						SetViewImageData(stage.subimage, nd, 0, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_1":
					{
						SetViewImageData(stage.subimage, nd, 1, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_2":
					{
						SetViewImageData(stage.subimage, nd, 2, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_3":
					{
						SetViewImageData(stage.subimage, nd, 3, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_4":
					{
						SetViewImageData(stage.subimage, nd, 4, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_5":
					{
						SetViewImageData(stage.subimage, nd, 5, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_6":
					{
						SetViewImageData(stage.subimage, nd, 6, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_7":
					{
						SetViewImageData(stage.subimage, nd, 7, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_8":
					{
						SetViewImageData(stage.subimage, nd, 8, 0.5f, 0.5f);
					}
					break;
				case "SubSprite_9":
					{
						SetViewImageData(stage.subimage, nd, 9, 0.5f, 0.5f);
					}
					break;

				// カメラ
				case "CameraPos":
					{
						// Camera position z gets no offset, unlike sprite positions.
						valueSetterVec(stage.camrrapos.transform.position, "pos", nd, 0);
						valueSetterVec(stage.camrrapos.transform.rotation, "rot", nd, 0);
					}
					break;
				case "CameraPosM":
					getAvgViewImageMoveData(stage.camrrapos, nd, 0);
					break;
				case "FollowCamera":
					stage.followCamera = valueSetter(stage.followCamera, "enable", nd);
					break;

				// ライト
				case "DirectLight":
					{
						// A light element without a "val" attribute turns that light off. See
						// getavgViewLightData.
						getavgViewLightData(stage.lights.direct, nd);
					}
					break;
				case "PointLight":
					{
						getavgViewLightData(stage.lights.point, nd);
					}
					break;
				case "SpotLightLeft":
					{
						getavgViewLightData(stage.lights.spotL, nd);
					}
					break;
				case "SpotLightRight":
					{
						getavgViewLightData(stage.lights.spotR, nd);
					}
					break;

				// イメージ
				case "FixImage":
					{
						// An empty or absent file attribute keeps the previous image, and the
						// enable flag follows whichever name is now stored.
						stage.window.fiximage = valueSetter(stage.window.fiximage, "file", nd);
						stage.window.fiximage_enable = !string.IsNullOrEmpty(stage.window.fiximage);
					}
					break;
				case "FaceImage":
					{
						stage.window.faceimage = valueSetter(stage.window.faceimage, "file", nd);
						stage.window.faceimage_enable = !string.IsNullOrEmpty(stage.window.faceimage);
					}
					break;

				// テキスト
				case "WindowImage":
					{
						stage.window.windowimage = valueSetter(stage.window.windowimage, "file", nd);
					}
					break;
				case "WindowEnable":
					stage.window_enable = valueSetter(stage.window_enable, "enable", nd);
					break;
				case "Name":
					{
						// An empty Name clears the name and leaves isname false, so execParsing
						// blanks it again at the end of the cut.
						stage.window.name = HtmlDecode(valueSetterInner(nd));
						if (!string.IsNullOrEmpty(stage.window.name))
						{
							isname = true;
						}
					}
					break;
				// Trailing whitespace and then trailing ',' and ';' are removed, so "Hello;; "
				// becomes "Hello". Non-empty text also turns the window on.
				case "Text":
					{
						string s = valueSetterInner(nd);
						if (!string.IsNullOrEmpty(s))
						{
							stage.window_enable = true;
							s = nd.InnerText.TrimEnd();
							s = s.TrimEnd(delimiterChars);
							istext = true;
							stage.window.text = HtmlDecode(s);
						}
					}
					break;

				// Trimmed like Text but not HTML-decoded. An empty element leaves the slot
				// unchanged.
				case "String0":
					{
						string s = valueSetterInner(nd);
						if (!string.IsNullOrEmpty(s))
						{
							s = nd.InnerText.TrimEnd();
							s = s.TrimEnd(delimiterChars);
							stage.window.str[0] = s;
						}
					}
					break;
				case "String1":
					{
						string s = valueSetterInner(nd);
						if (!string.IsNullOrEmpty(s))
						{
							s = nd.InnerText.TrimEnd();
							s = s.TrimEnd(delimiterChars);
							stage.window.str[1] = s;
						}
					}
					break;
				case "String2":
					{
						string s = valueSetterInner(nd);
						if (!string.IsNullOrEmpty(s))
						{
							s = nd.InnerText.TrimEnd();
							s = s.TrimEnd(delimiterChars);
							stage.window.str[2] = s;
						}
					}
					break;

				// エフェクト
				case "Trans":
					stage.effect.fixdis_enabled = valueSetter(stage.effect.fixdis_enabled, "enable", nd);
					break;
				case "TransTime":
					stage.effect.fixdis_time = valueSetter(stage.effect.fixdis_time, "time", nd);
					break;
				case "TransImage":
					stage.effect.fixeffect = valueSetter(stage.effect.fixeffect, "file", nd);
					break;

				// ラベル
				case "LabelName":
					stage.labelname = valueSetter(stage.labelname, "name", nd);
					break;
				case "JumpLabel":
					stage.jumplabel = valueSetter(stage.jumplabel, "name", nd);
					break;
				case "JumpFile":
					stage.jumpfile = valueSetter(stage.jumpfile, "name", nd);
					break;
				case "JumpOption":
					stage.jumpOtption = valueSetter(stage.jumpOtption, "name", nd);
					break;

				// プレイベント
				case "PreEventTxt":
					{
						stage.preEvent.func = valueSetter(stage.preEvent.func, "func", nd);
						if (!string.IsNullOrEmpty(nd.InnerText))
						{
							stage.preEvent.option = new List<string>(nd.InnerText.Split(','));
						}
						stage.preEvent.returnType = false;
					}
					break;
				// This is what the IF and EXEC directives produce. A non-empty label marks the
				// event as returning: label="A,B" gives ["A","B"], and "test" is read only in that
				// case.
				case "PreEvent":
					{
						string s = string.Empty;
						stage.preEvent.func = valueSetter(stage.preEvent.func, "func", nd);

						s = valueSetter(string.Empty, "arg", nd);
						if (!string.IsNullOrEmpty(s))
						{
							stage.preEvent.option = new List<string>(s.Split(','));
						}

						s = valueSetter(string.Empty, "label", nd);
						if (!string.IsNullOrEmpty(s))
						{
							stage.preEvent.returnType = true;
							stage.preEvent.label = new List<string>(s.Split(','));
							stage.preEvent.testMode = valueSetter(stage.preEvent.testMode, "test", nd);
						}
						else
						{
							stage.preEvent.returnType = false;
						}
					}
					break;

				// Like PreEvent without labels. It reads "test" even though returnType is false.
				case "SelectEvent":
					{
						string s = string.Empty;
						stage.preEvent.func = valueSetter(stage.preEvent.func, "func", nd);

						s = valueSetter(string.Empty, "arg", nd);
						if (!string.IsNullOrEmpty(s))
						{
							stage.preEvent.option = new List<string>(s.Split(','));
						}

						stage.preEvent.returnType = false;
						stage.preEvent.testMode = valueSetter(stage.preEvent.testMode, "test", nd);
					}
					break;

				// ポストウェイト
				case "PreWait":
					stage.preWait = valueSetter(stage.preWait, "time", nd);
					break;
				case "PostWait":
					stage.postWait = valueSetter(stage.postWait, "time", nd);
					break;

				// オーディオ
				case "Bgm":
					stage.audio.bgm.file = valueSetter(stage.audio.bgm.file, "file", nd);
					break;
				// "back" sets voice.next, and a missing or empty "back" sets it false. execParsing
				// keeps the voice for the next cut only while next is true.
				case "Voice":
					stage.audio.voice.file = valueSetter(stage.audio.voice.file, "file", nd);
					{
						string s = valueSetter(string.Empty, "back", nd);
						if (!string.IsNullOrEmpty(s))
						{
							stage.audio.voice.next = bool.Parse(s);
						}
						else
						{
							stage.audio.voice.next = false;
						}
					}
					break;

				// All five names append to one list in document order; the digit is not stored.
				case "Sound_0":
					SetSoundData(stage.audio.sound, nd);
					break;
				case "Sound_1":
					SetSoundData(stage.audio.sound, nd);
					break;
				case "Sound_2":
					SetSoundData(stage.audio.sound, nd);
					break;
				case "Sound_3":
					SetSoundData(stage.audio.sound, nd);
					break;
				case "Sound_4":
					SetSoundData(stage.audio.sound, nd);
					break;

				// next follows whether a file name is now stored, which decides whether
				// execParsing keeps atoms for the next cut.
				case "Atoms":
					{
						stage.audio.atoms.file = valueSetter(stage.audio.atoms.file, "file", nd);
						stage.audio.atoms.next = !string.IsNullOrEmpty(stage.audio.atoms.file);
					}
					break;

				//ポストfx
				case "CameraFxEnable":
					stage.effect.cam_efx_enable = valueSetter(stage.effect.cam_efx_enable, "enable", nd);
					break;
				case "Camfx_blur":
					stage.effect.cam_efx_blur = valueSetter(stage.effect.cam_efx_blur, "enable", nd);
					break;
				case "Camfx_gray":
					stage.effect.cam_efx_gray = valueSetter(stage.effect.cam_efx_gray, "enable", nd);
					break;
				case "Camfx_sepia":
					stage.effect.cam_efx_sepia = valueSetter(stage.effect.cam_efx_sepia, "enable", nd);
					break;
				case "Camfx_glow":
					stage.effect.cam_efx_glow = valueSetter(stage.effect.cam_efx_glow, "enable", nd);
					break;

				//セレクト
				case "Select_0":
					// Choices are appended in document order, each with the id taken from the
					// element name.
					stage.select.Add(valueSetterSelecter(nd, 0));
					break;
				case "Select_1":
					stage.select.Add(valueSetterSelecter(nd, 1));
					break;
				case "Select_2":
					stage.select.Add(valueSetterSelecter(nd, 2));
					break;
				case "Select_3":
					stage.select.Add(valueSetterSelecter(nd, 3));
					break;
				case "Select_4":
					stage.select.Add(valueSetterSelecter(nd, 4));
					break;
				case "Select_5":
					stage.select.Add(valueSetterSelecter(nd, 5));
					break;
				case "Select_6":
					stage.select.Add(valueSetterSelecter(nd, 6));
					break;
				case "Select_7":
					stage.select.Add(valueSetterSelecter(nd, 7));
					break;
			}
		}

		/// <summary>
		/// n of -1 returns null. Otherwise it returns the entry with that id, appending a new one
		/// with default pivot when none exists.
		/// </summary>
		public avgViewImageData searchViewImageData(List<avgViewImageData> d , int n)
		{
			if(n == -1)
			{
				return null;
			}

			avgViewImageData m = d.Find(delegate (avgViewImageData a){return a.id == n;});
			if (m == null)
			{
				m = new avgViewImageData();
				m.id = n;
				d.Add(m);
			}

			return m;
		}

		/// <summary>
		/// Find-or-create by id. The given pivot applies only to a newly created entry, and then
		/// the node's attributes are applied.
		/// </summary>
		public void SetViewImageData(List<avgViewImageData> d , XmlNode nd, int n, float pw, float ph)
		{
			avgViewImageData m = d.Find(delegate(avgViewImageData a) { return a.id == n; });
			if (m == null)
			{
				m = new avgViewImageData();
				m.pivot.x = pw;
				m.pivot.y = ph;
				m.id = n;
				d.Add(m);
			}
			getAvgViewImageData(m, nd);
		}

		/// <summary>
		/// Always appends a new entry, so repeated Sound elements stack.
		/// </summary>
		public void SetSoundData(List<avgViewAudioData.ValueData> d, XmlNode nd)
		{
			avgViewAudioData.ValueData m = new avgViewAudioData.ValueData();
			m.file = valueSetter(m.file, "file", nd);
			m.delay = valueSetter(m.delay, "delay", nd);
			d.Add(m);
		}

		/// <summary>
		/// The presence of "val" enables the light even if it is empty; an empty value then keeps
		/// the old intensity. Position z gets the m_zero offset, and rotation gets none.
		/// </summary>
		public void getavgViewLightData(avgViewLightData.ValueData d, XmlNode nd)
		{
			if (nd.Attributes["val"] == null)
			{
				d.enable = false;
				return;
			}

			d.enable = true;

			d.intensity = valueSetter(d.intensity, "val", nd);
			valueSetterVec(d.position, "pos", nd, m_zero);
			valueSetterColor(d.color, "color", nd);
			valueSetterVec(d.rotation, "rot", nd, 0);

			d.range = valueSetter(d.range, "range", nd);
			d.angle = valueSetter(d.angle, "angle", nd);
		}

		/// <summary>
		/// Pads or truncates to exactly 20 entries. Three inputs give those three followed by 17
		/// nulls, and entries past index 19 are dropped.
		/// </summary>
		public string[] getDataStringArray(string[] t)
		{
			string[] s = new string[20];

			for(int i = 0; i < 20; i++)
			{
				if(i < t.Length)
				{
					s[i] = t[i];
				}
				else
				{
					s[i] = null;
				}
			}

			return s;
		}

		private bool checkSplitText(string s)
		{
			if(string.IsNullOrEmpty(s) || s == "null" || s == "*")
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Needs at least two 'x'-separated parts, so "0.5x0" gives (0.5, 0); a single number
		/// throws.
		/// </summary>
		public void valueSetterVec2d(Vector2Serializer d, string tg, XmlNode n)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				float[] s = getXparse(n.Attributes[tg].Value);
				d.x = s[0];
				d.y = s[1];
			}
		}

		/// <summary>
		/// Needs three parts, and x is added to the third. With x = m_zero, "1x2x3" gives (1, 2,
		/// 992.092).
		/// </summary>
		public void valueSetterVec(Vector3Serializer d, string tg, XmlNode n, float x)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				float[] s = getXparse(n.Attributes[tg].Value);
				d.x = s[0];
				d.y = s[1];
				d.z = s[2] + x;
			}
		}

		/// <summary>
		/// When the third part is 0, the scale is uniform: z / m_zero, with the signs of the first
		/// two parts kept as flips and their size ignored. For example, "-1x1x0" with z 1978.184
		/// gives (-2, 2, 1). Otherwise the three parts are used as given.
		/// </summary>
		public void valueSetterVecScale(Vector3Serializer d, string tg, XmlNode n, float z)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				float[] s = getXparse(n.Attributes[tg].Value);
				if (s[2] == 0){
					d.x = (z / m_zero);
					d.y = (z / m_zero);
					d.z = 1f;
					if (s[0] < 0){ d.x *= -1; }
					if (s[1] < 0){ d.y *= -1; }
				}else{
					d.x = s[0];
					d.y = s[1];
					d.z = s[2];
				}
			}
		}

		/// <summary>
		/// Three or four parts, with alpha set to 1 when only three are given. "1x0.5x0" gives (1,
		/// 0.5, 0, 1).
		/// </summary>
		public void valueSetterColor(ColorSerializer d, string tg, XmlNode n)
		{
			if (n.Attributes[tg] != null && !string.IsNullOrEmpty(n.Attributes[tg].Value))
			{
				float[] s = getXparse(n.Attributes[tg].Value);
				d.r = s[0];
				d.g = s[1];
				d.b = s[2];
				if (s.Length > 3) { d.a = s[3]; }
				else { d.a = 1f; }
			}
		}

		/// <summary>
		/// A present "file" attribute sets the image even when empty, and an empty one disables the
		/// entry. Every other field changes only when its attribute is present.
		/// </summary>
		public void getAvgViewImageData(avgViewImageData d, XmlNode nd)
		{
			if (nd.Attributes["file"] != null)
			{
				d.image = nd.Attributes["file"].Value;
				d.enable = !string.IsNullOrEmpty(d.image);
			}

			valueSetterVec(d.transform.position, "pos", nd, m_zero);
			valueSetterVec(d.transform.rotation, "rot", nd, 0);
			// This must follow the position line, because the scale is derived from the z just
			// read, which includes the m_zero offset.
			valueSetterVecScale(d.transform.scale, "scale", nd, d.transform.position.z);
			valueSetterColor(d.color, "color", nd);

			d.bill = valueSetter(d.bill, "bill", nd);
			d.addimage[0] = valueSetter(d.addimage[0], "add0", nd);
			d.addimage[1] = valueSetter(d.addimage[1], "add1", nd);
			d.abs = valueSetter(d.abs, "abs", nd);
			valueSetterVec2d(d.pivot, "pivot", nd);
			d.flip = valueSetter(d.flip, "flip", nd);
		}

		/// <summary>
		/// Appends one move step to m and returns m. The "int" attribute names a typeString member,
		/// compared case-sensitively, and an unknown name falls back to easeOutQuad. Without that
		/// attribute moveMode keeps its default.
		/// </summary>
		public avgViewImageData getAvgViewImageMoveData(avgViewImageData m, XmlNode nd, float ex)
		{
			avgViewImageMoveData d = new avgViewImageMoveData();

			if (nd.Attributes["int"] != null)
			{
				string s = nd.Attributes["int"].Value;
				try
				{
					d.moveMode = (int)Enum.Parse(typeof(typeString), s);
				}
				catch
				{
					d.moveMode = (int)typeString.easeOutQuad;
				}
			}

			valueSetterVec(d.transform.position, "pos", nd, ex);
			valueSetterVec(d.transform.rotation, "rot", nd, 0);
			valueSetterVecScale(d.transform.scale, "scale", nd, d.transform.position.z);
			valueSetterColor(d.color, "color", nd);

			d.moveTime = valueSetter(d.moveTime, "time", nd);
			d.moveDelay = valueSetter(d.moveDelay, "delay", nd);
			d.moveLoop = valueSetter(d.moveLoop, "loop", nd);
			d.moveNext = valueSetter(d.moveNext, "next", nd);
			m.moveData.Add(d);

			return m;
		}

		/// <summary>
		/// Splits on lowercase 'x' only and parses each part as a float. "0.5x1" gives [0.5, 1],
		/// and null or empty input returns null.
		/// </summary>
		public float[] getXparse(string s)
		{
			if (string.IsNullOrEmpty(s)) { return null; }
			string[] f = s.Split('x');
			float[] d = new float[f.Length];

			for(int i=0;i<f.Length;i++)
			{
				d[i] = float.Parse(f[i]);
			}

			return d;
		}

		public enum loopString
		{
			none,
			loop,
			pingPong,
		}

		/// <summary>
		/// moveMode stores the position of the member, so linear is 21 and easeOutQuad is 1.
		/// Reordering these members changes what stored numbers mean.
		/// </summary>
		public enum typeString
		{
			easeInQuad,
			easeOutQuad,
			easeInOutQuad,
			easeInCubic,
			easeOutCubic,
			easeInOutCubic,
			easeInQuart,
			easeOutQuart,
			easeInOutQuart,
			easeInQuint,
			easeOutQuint,
			easeInOutQuint,
			easeInSine,
			easeOutSine,
			easeInOutSine,
			easeInExpo,
			easeOutExpo,
			easeInOutExpo,
			easeInCirc,
			easeOutCirc,
			easeInOutCirc,
			linear,
			spring,
			easeInBounce,
			easeOutBounce,
			easeInOutBounce,
			easeInBack,
			easeOutBack,
			easeInOutBack,
			easeInElastic,
			easeOutElastic,
			easeInOutElastic,
			shake,
			punch
		}
	}
}
