/*
 * Holds one division's display data (a powerd number, a list of icon keys and a list of skills)
 * and converts it to and from a tagged option string. Encode rebuilds the inherited _options list
 * from the fields and hands it to Save. Decode runs Load on the tag parts, then refills the fields
 * by matching the text before '=' in each option. Decode appends to icon and skills rather than
 * replacing them, so it belongs on a freshly constructed instance. Skills holds one colored entry
 * and can format itself as rich text with SetText.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem 
{
    public class DiviSionInfoCode : OptionDecoder
    {
        public int powerd = 0;
        public List<string> icon;
        public List<Skills> skills;

        public DiviSionInfoCode() {
            icon = new List<string>();
            skills = new List<Skills>();
        }

        public void View() {
            Debug.Log("### DiviSion Information Class ###");
            Debug.Log(" [powerd]　　表示サイド:" + powerd);
            // key starts as null, and concatenating onto null yields just the appended text, so
            // icons "a" and "b" log as "[a][b]".
            string key = null;
            for (int i = 0; i < icon.Count; i++) {
                key += string.Format("[{0}]", icon[i]);
            }
            Debug.Log(" [icon]   アイコン：" + key);
            foreach (Skills _s in skills) {
                Debug.Log(" [" + _s.name + "] 色番号：" + _s.color + "値：" + _s.value);
            }
        }

        public string Encode() {
            // Clearing first lets Encode run more than once on the same instance without repeating
            // entries.
            _options.Clear();
            _options.Add("makeDiviInfo");
            _options.Add(string.Format("powerd={0}", powerd));
            _options.Add(string.Format("icon={0}", string.Join("/", icon.ConvertAll(a => a.ToString()).ToArray())));
            List<string> mySkils = new List<string>();
            foreach (Skills _s in skills) {
                // Each skill becomes color;id;name;value, with spaces in the name turned into '_'
                // because a tag passed to Decode(string) is split on spaces; color 2, id "s1",
                // name "Fire Bolt", value 40 gives "2;s1;Fire_Bolt;40".
                mySkils.Add(string.Format("{0};{1};{2};{3}", _s.color, _s.id, _s.name.Replace(" ", "_"), _s.value));
            }
            // The skills option is left out when there are none, so Decode then adds nothing to
            // skills.
            if (mySkils.Count > 0) {
                _options.Add(string.Format("skills={0}", string.Join("/", mySkils.ToArray())));
            }
            return(Save(_options.ToArray()));
        }
        public void Decode (string _tag) {
            Decode(_tag.Split(' '));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                // Keys are matched by substring, so a new key that contains an existing one must
                // be tested before it.
                if (option.Split('=')[0].Contains("powerd")) {
                    powerd = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("icon")) {
                    string[] icons = option.Split('=')[1].Split('/');
                    foreach (string _k in icons) {
                        icon.Add(_k);
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("skills")) {
                    string[] sstr = option.Split('=')[1].Split('/');
                    foreach (string _k in sstr) {
                        string[] fields = _k.Split(';');
                        // Every '_' in the name field becomes a space again, and the color and
                        // value fields go through int.Parse, which throws on non-numeric text.
                        skills.Add(new Skills(int.Parse(fields[0]), fields[1], fields[2].Replace("_", " "), int.Parse(fields[3])));
                    }
                    continue;
                }
            }
        }

        public class Skills {
            public int color;
            public string id;
            public string name;
            public int value;

            public Skills(int c, string d, string n, int v) {
                color = c;
                id = d;
                name = n;
                value = v;
            }

            public string SetText() {
                string tag;
                // Colors 1 to 6 each pick a fixed tag, and any other number, including 0, falls
                // back to the default tag.
                switch(color) {
                case 1:
                    tag = "<color=#ffd700>";
                    break;
                case 2:
                    tag = "<color=#00bfff>";
                    break;
                case 3:
                    tag = "<color=#fa8072>";
                    break;
                case 4:
                    tag = "<color=#90ee90>";
                    break;
                case 5:
                    tag = "<color=#00fa9a>";
                    break;
                case 6:
                    tag = "<color=#ffc0cb>";
                    break;
                default:
                    tag = "<color=#EEEEEE>";
                    break;
                }
                // The value is right-aligned in three characters, so name "Atk" with value 5 gives
                // "Atk：  5" followed by the closing tag, after the chosen color tag.
                return tag += string.Format("{0}：{1,3}</color>", name, value);
            }
        }
    }
}
