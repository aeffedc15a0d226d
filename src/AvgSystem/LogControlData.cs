/*
 * Holds one backlog line: the speaker name, text and voice given to the constructor, stored
 * unchanged.
 */
namespace AvgSystem
{
    /// <summary>
    /// バックログ1行
    /// </summary>
    public class LogControlData
    {
        public string name;
        public string text;
        public string voice;

        public LogControlData(string name, string text, string voice)
        {
            this.name = name;
            this.text = text;
            this.voice = voice;
        }
    }
}
