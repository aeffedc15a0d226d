/*
 * Holds item keys with counts in a dictionary and converts them to and from a tagged option string
 * under one gets key. A count of 1 is written as the bare key and read back as 1, which keeps the
 * tag short. Other counts are written as key;count.
 */
using System.Linq;
using System.Collections.Generic;

namespace BattleSystem {
    public class GetItemCode : OptionDecoder {
        public Dictionary<string, int> gets;

        public GetItemCode() {
            gets = new Dictionary<string, int>();
        }

        public string Encode() {
            _options.Clear();
            _options.Add("makeGetItem");
            string name = "gets=";
            List<string> _sts = new List<string>();
            foreach (KeyValuePair<string, int> _ds in gets) {
                // Entries follow the dictionary's enumeration order, so a with 1 and b with 3 give
                // the pieces "a" and "b;3" joined by '/'.
                if (_ds.Value == 1) {
                    _sts.Add(_ds.Key);
                } else {
                    _sts.Add(_ds.Key + ";" + _ds.Value);
                }
            }
            _options.Add(string.Format("{0}{1}", name, string.Join("/", _sts.ToArray())));
            
            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                if (option.Split('=')[0].Contains("gets")) {
                    string[] _gs = option.Split('=')[1].Split('/');
                    List<string> _gls = new List<string>();
                    _gls.AddRange(_gs);
                    foreach (string _g in _gls) {
                        string[] sts = _g.Split(';');
                        // An empty "gets=" yields one empty piece, which this check skips;
                        // Dictionary.Add throws on a key already present, so a repeated key, or
                        // decoding into a filled dictionary, fails.
                        if (!string.IsNullOrEmpty(sts[0])) {
                            if (sts.Length == 1) {
                                gets.Add(sts[0], 1);
                            } else {
                                gets.Add(sts[0], int.Parse(sts[1]));
                            }
                        }
                    }
                    continue;
                }
            }
        }
    }
}
