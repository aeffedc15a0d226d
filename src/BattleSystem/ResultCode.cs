/*
 * Collects the summary of a finished battle (battle entries, a view number, the damage, score and
 * reward lists, and the exp, gold, sale, valor and loyalty counters) and converts it to and from a
 * tagged option string. Encode writes every key each time, in a fixed order, through the inherited
 * _options list and Save. Decode runs Load, then assigns or appends each option by the text before
 * '='. Lists are appended to rather than replaced, so decoding belongs on a new instance.
 */
using System.Linq;
using System.Collections.Generic;

namespace BattleSystem {
    public class ResultCode : OptionDecoder {
        public List<string> battles = new List<string>();
        public int view = 0;
        public List<int> damages = new List<int>();
        public int exp = 0;
        public int gold = 0;
        public int sale= 0;
        public int valor = 0;
        public int loyalty = 0;
        public List<int> score = new List<int>();
        public List<int> reward = new List<int>();

        public ResultCode() {
            battles = new List<string>();
            damages = new List<int>();
            score = new List<int>();
            reward = new List<int>();
        }

        public string Encode() {
            _options.Clear();
            _options.Add("result");
            // battles entries are joined with '/' unchanged, so an entry containing '/' comes back
            // as two entries.
            _options.Add(string.Format("battles={0}", string.Join("/", battles.ToArray())));
            _options.Add(string.Format("view={0}", view));
            // An empty list writes "damages=", and Decode then skips the empty entry,
            // leaving the list empty; the same holds for score and reward.
            _options.Add(string.Format("damages={0}", string.Join("/", damages.ConvertAll(n => n.ToString()).ToArray())));
            // Counters are always written, so a zero still appears, as in "gold=0".
            _options.Add(string.Format("exp={0}", exp));
            _options.Add(string.Format("gold={0}", gold));
            _options.Add(string.Format("sale={0}", sale));
            _options.Add(string.Format("valor={0}", valor));
            _options.Add(string.Format("loyalty={0}", loyalty));
            _options.Add(string.Format("score={0}", string.Join("/", score.ConvertAll(n => n.ToString()).ToArray())));
            _options.Add(string.Format("reward={0}", string.Join("/", reward.ConvertAll(n => n.ToString()).ToArray())));
            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                // Keys are found with Contains on the text before '=', so a key that contains
                // another key must be tested before it; none of the current keys overlap.
                if (option.Split('=')[0].Contains("battles")) {
                    // Unlike the number lists, battles is split without removing empty pieces, so
                    // "battles=a//b" gives three entries with an empty one in the middle.
                    string[] dates = option.Split('=')[1].Split('/');
                    foreach (string _d in dates) {
                        battles.Add(_d);
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("view")) {
                    // Single numbers use int.Parse, so a missing or non-numeric value throws
                    // FormatException.
                    view = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("damages")) {
                    string[] damage = option.Split('=')[1].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string _d in damage) {
                        damages.Add(int.Parse(_d));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("exp")) {
                    exp = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("sale")) {
                    sale = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("gold")) {
                    gold = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("valor")) {
                    valor = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("loyalty")) {
                    loyalty = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("score")) {
                    // "score=10/20" appends 10 then 20, keeping their order.
                    string[] points = option.Split('=')[1].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string _k in points) {
                        score.Add(int.Parse(_k));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("reward")) {
                    string[] rwds = option.Split('=')[1].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string _k in rwds) {
                        reward.Add(int.Parse(_k));
                    }
                    continue;
                }
            }
        }
    }
}
