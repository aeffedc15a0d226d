/*
 * Represents one script line (speaking side, speaker name, image, voice, the line text and whether
 * it is the last line) and converts it to and from a space-separated option tag. Encode writes the
 * optional fields only when they differ from their defaults. Decode(string) splits on spaces
 * before calling Decode(string[]), which is why spaces in name and lines travel as '_'. Decode
 * does not reset fields first, so an absent key keeps whatever the instance already holds.
 */
using UnityEngine;

namespace BattleSystem
{
    public class ScriptCode : OptionDecoder
    {
        /// <summary>
        /// 2 is the default and is never written; only values below 2 appear in the tag, so side 0
        /// gives "side=0".
        /// </summary>
        public int side = 2;
        public string name = string.Empty;
        public string image = string.Empty;
        public string voice = string.Empty;
        public string lines;
        public bool end = false;

        public void View() {
            Debug.Log("### Script Data Class ###");
            Debug.Log(" [side]　　表示サイド:" + side);
            Debug.Log(" [name]　　名称:" + name);
            Debug.Log(" [image]　　表示画像:" + image);
            Debug.Log(" [voice]　　再生音声:" + voice);
            Debug.Log(" [lines]　　台詞文:" + lines);
            Debug.Log(" [end] 　　最終行:" + end);
        }

        public string Encode() {
            _options.Clear();
            _options.Add("script");
            if (side < 2) {
                _options.Add(string.Format("side={0}", side));
            }
            if (name != string.Empty) {
                _options.Add(string.Format("name={0}", name.Replace(' ', '_')));
            }
            if (image != string.Empty) {
                _options.Add(string.Format("image={0}", image));
            }
            if (voice != string.Empty) {
                _options.Add(string.Format("voice={0}", voice));
            }
            if (end) {
                // end is written as "end=True", but Decode sets end to true whenever the key is
                // present, whatever its value.
                _options.Add(string.Format("end={0}", end));
            }
            // lines is always written and must be set first, since calling Replace on a null
            // string throws NullReferenceException.
            _options.Add(string.Format("lines={0}", lines.Replace(' ', '_')));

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
                if (option.Split('=')[0].Contains("side")) {
                    side = int.Parse(option.Split('=')[1]);
                    continue;
                }
                if (option.Split('=')[0].Contains("name")) {
                    name = option.Split('=')[1].Replace('_', ' ');
                    continue;
                }
                if (option.Split('=')[0].Contains("image")) {
                    image = option.Split('=')[1];
                    continue;
                }
                if (option.Split('=')[0].Contains("voice")) {
                    voice = option.Split('=')[1];
                    continue;
                }
                if (option.Split('=')[0].Contains("lines")) {
                    lines = option.Split('=')[1].Replace('_', ' ');
                    continue;
                }
                if (option.Split('=')[0].Contains("end")) {
                    end = true;
                    continue;
                }
            }
        }
    }
}
