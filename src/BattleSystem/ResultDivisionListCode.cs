/*
 * Describes one division's line in a battle result (icons of both sides, hp values, a number,
 * veteran and damage counters, a result text, log entries and an optional bases result) and
 * converts it to and from a tagged option string. Encode rebuilds the inherited _options list in a
 * fixed order and passes it to Save. Decode runs Load, then fills the fields option by option,
 * matching on the text before '='. Lists are appended to, so Decode belongs on a new instance.
 */
using System.Linq;
using System.Collections.Generic;

namespace BattleSystem {
    /// <summary>
    /// Holds one division's result line; basesResult (占領, 防衛, 陥落) is written only when set.
    /// </summary>
    public class ResultDivisionListCode : OptionDecoder {
        public List<string> enemysIcon;
        public List<string> playerIcon;
        public List<int> hp;
        public int number;
        public int veteran;
        public int damage;
        public string resultText;
        public List<string> resultLog;
        /// <summary>
        /// Stays null unless set; Encode skips it when null or empty, and Decode then leaves it
        /// untouched.
        /// </summary>
        public string basesResult;

        public ResultDivisionListCode() {
            enemysIcon = new List<string>();
            playerIcon = new List<string>();
            hp = new List<int>();
            resultLog = new List<string>();
        }

        public string Encode() {
            _options.Clear();
            _options.Add("makeDivisionResult");
            // One is added to number here, so the result list shows the division counted from
            // one; Decode keeps it as written.
            _options.Add(string.Format("number={0}", number + 1));
            // Icon keys are joined by '/' unchanged, so a key must not itself contain '/'.
            _options.Add(string.Format("enemysIcon={0}", string.Join("/", enemysIcon.ToArray())));
            _options.Add(string.Format("playerIcon={0}", string.Join("/", playerIcon.ToArray())));
            // hp values are joined by '/', so 30 and 12 give "hp=30/12".
            _options.Add(string.Format("hp={0}", string.Join("/", hp.ConvertAll(n => n.ToString()).ToArray())));
            _options.Add(string.Format("veteran={0}", veteran));
            _options.Add(string.Format("damage={0}", damage));
            _options.Add(string.Format("resultText={0}", resultText));
            _options.Add(string.Format("resultLog={0}", string.Join("/", resultLog.ToArray())));
            if (!string.IsNullOrEmpty(basesResult)) _options.Add(string.Format("basesResult={0}", basesResult));

            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                // Keys are matched with Contains, so a new key that contains an existing one, or
                // is contained in it, needs care with the order of these tests.
                if (option.Split('=')[0].Contains("number")) {
                    number = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("enemysIcon")) {
                    string[] icons = option.Split('=')[1].Split('/');
                    foreach (string _k in icons) {
                        enemysIcon.Add(_k);
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("playerIcon")) {
                    string[] icons = option.Split('=')[1].Split('/');
                    foreach (string _k in icons) {
                        playerIcon.Add(_k);
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("hp")) {
                    string[] points = option.Split('=')[1].Split('/');
                    foreach (string _k in points) {
                        // An empty hp list is written as "hp=", whose single empty piece is
                        // skipped here, so the list comes back empty.
                        if (string.IsNullOrEmpty(_k)) {
                            continue;
                        }
                        hp.Add(int.Parse(_k));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("veteran")) {
                    veteran = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("damage")) {
                    damage = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("resultText")) {
                    // resultText and basesResult are taken whole after '=', without the '_' to
                    // space mapping used in other option classes.
                    resultText = option.Split('=')[1];
                    continue;
                }
                if (option.Split('=')[0].Contains("resultLog")) {
                    string[] logs = option.Split('=')[1].Split('/');
                    foreach (string _k in logs) {
                        resultLog.Add(_k);
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("basesResult")) {
                    basesResult = option.Split('=')[1];
                    continue;
                }
            }
        }
    }
}
