using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// ノベルの進行位置 (saved with the user data): current file and cut, pending jumps, the
    /// GOSUB call stack and the user's scene log.
    /// </summary>
    [System.Serializable]
    public class avgDataControlUser
    {
        [System.Serializable]
        public class CALLSTACKS
        {
            public string file;
            public int index;

            public CALLSTACKS(string f, int i)
            {
                file = f;
                index = i;
            }
        }

        public string filename = string.Empty;
        public string jumplabel = string.Empty;
        public string jumpfile = string.Empty;
        public int indexNum = 0;
        public int indexMax = 0;
        public bool onLoaded = false;

        public List<CALLSTACKS> callStacks = new List<CALLSTACKS>();
        public Dictionary<string, bool> scenarioLog = new Dictionary<string, bool>();

        public void stackCall(string file, int index)
        {
            callStacks.Add(new CALLSTACKS(file, index));
        }

        /// <summary>
        /// Pops the last call; with an empty stack it stays in the current file and cut.
        /// </summary>
        public CALLSTACKS returnCall()
        {
            if (callStacks.Count == 0)
            {
                return new CALLSTACKS(string.Empty, indexNum);
            }
            int n = callStacks.Count - 1;
            CALLSTACKS c = callStacks[n];
            callStacks.RemoveAt(n);
            return c;
        }

        public bool CheckSceneLog(string s)
        {
            return scenarioLog.ContainsKey(s);
        }

        public void SetSceneLog(string s)
        {
            scenarioLog[s] = true;
        }

        public void RemoveSceneLog(string s)
        {
            scenarioLog.Remove(s);
        }
    }
}
