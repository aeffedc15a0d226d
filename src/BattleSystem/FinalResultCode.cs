/*
 * Carries the final reward and totals number lists and converts them to and from a tagged option
 * string through the inherited _options list, Save and Load. Encode always writes both keys,
 * joining values with '/'. Decode parses the numbers and appends them to the lists, so it belongs
 * on a fresh instance.
 */
using System.Linq;
using System.Collections.Generic;

namespace BattleSystem {
    public class FinalResultCode : OptionDecoder {
        public List<int> reward;
        public List<int> totals;

        public FinalResultCode() {
            reward = new List<int>();
            totals = new List<int>();
        }

        public string Encode() {
            // Clearing first keeps repeated Encode calls from stacking entries.
            _options.Clear();
            _options.Add("finalResult");
            // An empty list writes "reward=" or "totals=", which Decode reads back as an empty list.
            _options.Add(string.Format("reward={0}", string.Join("/", reward.ConvertAll(n => n.ToString()).ToArray())));
            _options.Add(string.Format("totals={0}", string.Join("/", totals.ConvertAll(n => n.ToString()).ToArray())));

            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                if (option.Split('=')[0].Contains("reward")) {
                    // RemoveEmptyEntries drops the empty piece left by "reward=", so an empty list
                    // round-trips; "reward=3/7" adds 3 then 7.
                    string[] rwds = option.Split('=')[1].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string _k in rwds) {
                        reward.Add(int.Parse(_k));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("totals")) {
                    string[] tls = option.Split('=')[1].Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string _k in tls) {
                        totals.Add(int.Parse(_k));
                    }
                    continue;
                }
            }
        }
    }
}
