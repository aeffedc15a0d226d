/*
 * Keeps terrain cells as two parallel lists, name and value, where entry i of each forms one cell,
 * and converts them to and from a tagged option string. Encode packs every pair as name;value
 * under a single cell key. Decode clears both lists before Load and rebuilds them, so decoding
 * again replaces the cells rather than appending.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem {
    public class GeographicCode : OptionDecoder
    {
        public List<string> name;
        public List<int> value;

        public GeographicCode () {
            name = new List<string>();
            value = new List<int>();
        }

        public void View() {
            Debug.Log("### Geographic Class ###");
            string text = "[Geographic]";
            for (int i = 0; i < name.Count; i++) {
                // value[i] is read for each name here and in Encode, so value must be at least as
                // long as name; the format shows the sign, so 3 prints as "+3" and -2 as "-2".
                text += string.Format("【{0}:{1}】", name[i], value[i].ToString("+##;-##"));
            }
            Debug.Log(text);
        }

        public string Encode() {
            _options.Clear();
            _options.Add("makeGeographic");
            List<string> cellStrs = new List<string>();
            for (int i = 0; i < name.Count; i++) {
                // Two cells give, for example, "cell=hill;2/river;-1".
                cellStrs.Add(name[i] + ";" + value[i]);
            }
            _options.Add(string.Format("cell={0}", string.Join("/", cellStrs.ToArray())));
            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            name.Clear();
            value.Clear();
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                if (option.Split('=')[0].Contains("cell")) {
                    string[] cells = option.Split('=')[1].Split('/');
                    foreach (string _cell in cells) {
                        if (_cell.Length == 0) {
                            continue;
                        }
                        string[] sts = _cell.Split(';');
                        name.Add(sts[0]);
                        // Every non-empty cell needs a ';' and a number; an empty "cell=" adds nothing.
                        value.Add(int.Parse(sts[1]));
                    }
                    continue;
                }
            }
        }
    }
}
