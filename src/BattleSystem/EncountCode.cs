/*
 * Records the outcome of one encounter (damage on each side, the killed units and a result number)
 * and converts it to and from a tagged option string through the inherited _options list, Save and
 * Load. Encode always writes the damages pair, writes killed only when it has entries, and writes
 * result last. Decode reads each option back by its key. player and enemy are not written by
 * Encode.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem {
    public class EncountCode : OptionDecoder
    {
        public List<int> damages = new List<int>();
        public List<int> player = new List<int>();
        public List<int> enemy = new List<int>();
        public List<int> killed = new List<int>();
        public int result = 0;

        public EncountCode () {
            damages = new List<int>();
            player = new List<int>();
            enemy = new List<int>();
            killed = new List<int>();
        }

        public void View() {
            Debug.Log("### Encount Data Class ###");
            // View and Encode both read damages[0] and damages[1], so damages needs at least two
            // entries first, or the indexer throws.
            Debug.Log(" [damages]  ダメージ:自軍=" + damages[0] + " 敵軍=" + damages[1]);
            string key = null;
            for (int i = 0; i < killed.Count; i++) {
                key += string.Format("[{0}]", killed[i]);
            }
            Debug.Log(" [killed]   死亡ユニット:" + key);
            Debug.Log(" [result]   戦闘結果:" + result);
        }
        public string Encode () {
            _options.Clear();
            _options.Add("encount");
            // Only the first two damage values are written, so damages 120 and 35 give
            // "damages=120/35".
            _options.Add(string.Format("damages={0}/{1}", damages[0], damages[1]));
            if (killed.Count > 0) {
                _options.Add(string.Format("killed={0}", string.Join("/", killed.ConvertAll(n => n.ToString()).ToArray())));
            }
            _options.Add(string.Format("result={0}", result));
            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                if (option.Split('=')[0].Contains("damages")) {
                    string[] damage = option.Split('=')[1].Split('/');
                    foreach (string _d in damage) {
                        // Each value is appended, so decoding into an instance that already holds
                        // damages adds them after the old ones.
                        damages.Add(int.Parse(_d));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("killed")) {
                    string[] dead = option.Split('=')[1].Split('/');
                    foreach (string _k in dead) {
                        killed.Add(int.Parse(_k));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("result")) {
                    result = int.Parse(option.Split('=')[1]);
                    continue;
                }
            }
        }
    }
}
