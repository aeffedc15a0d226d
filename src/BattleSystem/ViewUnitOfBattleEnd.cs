/*
 * Holds what to show at battle end (a file, a list of names and a script text) and converts it to
 * and from a tagged option string. Spaces in names and script are written as '_', and Decode turns
 * every '_' back into a space. file is written and read unchanged.
 */
using System.Linq;
using System.Collections.Generic;

namespace BattleSystem {
    public class ViewUnitOfBattleEnd : OptionDecoder {
        public string file;
        public List<string> name;
        public string script;

        public ViewUnitOfBattleEnd() {
            name = new List<string>();
        }

        public string Encode() {
            _options.Clear();
            _options.Add("makeViewUnit");
            _options.Add(string.Format("file={0}", file));
            _options.Add(string.Format("name={0}", string.Join("/", name.Select(n => n.Replace(' ', '_')).ToArray())));
            // script must be set before Encode, since Replace on null throws; names are joined by
            // '/', so a name must not contain that character.
            _options.Add(string.Format("script={0}", script.Replace(" ", "_")));

            return(Save(_options.ToArray()));
        }
        public void Decode (string[] _tag) {
            Load(_tag);
            foreach (string option in _options) {
                if (option == null) {
                    continue;
                }
                if (option.Split('=')[0].Contains("file")) {
                    file = option.Split('=')[1];
                    continue;
                }
                if (option.Split('=')[0].Contains("name")) {
                    string[] n = option.Split('=')[1].Split('/');
                    foreach (string _n in n) {
                        name.Add(_n.Replace("_", " "));
                    }
                    continue;
                }
                if (option.Split('=')[0].Contains("script")) {
                    script = option.Split('=')[1].Replace("_", " ");
                    continue;
                }
            }
        }
    }
}
