using System.Collections.Generic;

namespace AvgSystem
{
    /// <summary>
    /// ノベルの既読・回想ログ (saved with the system data): read cuts per file, seen images, heard
    /// BGM and the scene log.
    /// </summary>
    [System.Serializable]
    public class avgDataControlSystem
    {
        public Dictionary<string, List<int>> readLog = new Dictionary<string, List<int>>();
        public List<string> imageLog = new List<string>();
        public List<string> bgmLog = new List<string>();
        public Dictionary<string, bool> scenarioLog = new Dictionary<string, bool>();

        #region read log
        /// <summary>
        /// Marks cut idx of file as read; returns true when it was read already.
        /// </summary>
        public bool SetReadLog(string file, int idx)
        {
            List<int> l;
            if (!readLog.TryGetValue(file, out l))
            {
                l = new List<int>();
                readLog[file] = l;
            }
            if (l.Contains(idx))
            {
                return true;
            }
            l.Add(idx);
            return false;
        }

        public bool GetReadLog(string file, int idx)
        {
            List<int> l;
            return readLog.TryGetValue(file, out l) && l.Contains(idx);
        }

        public void ClearReadLog()
        {
            readLog.Clear();
        }
        #endregion

        #region image log
        public void SetImageLog(string s)
        {
            if (!imageLog.Contains(s))
            {
                imageLog.Add(s);
            }
        }

        public void RemoveImageLog(string s)
        {
            imageLog.Remove(s);
        }

        /// <summary>
        /// This exact image.
        /// </summary>
        public bool CheckImageLog(string s)
        {
            return imageLog.Contains(s);
        }

        /// <summary>
        /// Any image whose name starts with s (a gallery entry and its variations).
        /// </summary>
        public bool CheckImageLog2(string s)
        {
            return imageLog.Exists(a => a.StartsWith(s, System.StringComparison.Ordinal));
        }

        /// <summary>
        /// Any image whose name contains s.
        /// </summary>
        public bool CheckImageLog3(string s)
        {
            return imageLog.Exists(a => a.IndexOf(s, System.StringComparison.Ordinal) != -1);
        }

        /// <summary>
        /// How many of the names pass CheckImageLog2.
        /// </summary>
        public int GetImageLogCount2(string[] s)
        {
            int n = 0;
            foreach (string a in s)
            {
                if (CheckImageLog2(a)) n++;
            }
            return n;
        }
        #endregion

        #region bgm log
        public void SetBgmLog(string s)
        {
            if (!bgmLog.Contains(s))
            {
                bgmLog.Add(s);
            }
        }

        public void RemoveBgmLog(string s)
        {
            bgmLog.Remove(s);
        }

        public bool CheckBgmLog(string s)
        {
            return bgmLog.Contains(s);
        }
        #endregion

        #region scene log
        public void SetSceneLog(string s)
        {
            scenarioLog[s] = true;
        }

        public void RemoveSceneLog(string s)
        {
            scenarioLog.Remove(s);
        }

        /// <summary>
        /// This exact scene.
        /// </summary>
        public bool GetSceneLogCheck(string s)
        {
            return scenarioLog.ContainsKey(s);
        }

        /// <summary>
        /// Any scene whose key starts with s.
        /// </summary>
        public bool CheckSceneLog2(string s)
        {
            foreach (string k in scenarioLog.Keys)
            {
                if (k.StartsWith(s, System.StringComparison.Ordinal)) return true;
            }
            return false;
        }
        #endregion

        #region scene skip
        /// <summary>
        /// Whether the cuts of scene fileTag are jumped over: a scene already in the scene log,
        /// with sceneSkipS on ("H_" scenes: sceneSkipH on); with sceneSkipT, H scenes also when
        /// not seen yet.
        /// </summary>
        public bool sceneSkipCheck(string fileTag, AvgOptionDataSet op)
        {
            string key = fileTag.Replace("saveTagControl;", string.Empty);
            if (string.IsNullOrEmpty(key)) return false;
            if (key.StartsWith("H_", System.StringComparison.Ordinal))
            {
                return op.sceneSkipH > 0 && (op.sceneSkipT || GetSceneLogCheck(key));
            }
            return op.sceneSkipS > 0 && GetSceneLogCheck(key);
        }

        /// <summary>
        /// Leaving a scene's save point (a "saveTagControl;" cut): the scene goes into this log
        /// and into the user's.
        /// </summary>
        public void sceneSkipSave(string fileTag, AvgOptionDataSet op)
        {
            string key = fileTag.Replace("saveTagControl;", string.Empty);
            if (string.IsNullOrEmpty(key)) return;
            SetSceneLog(key);
            GameDatas.Instance.avgDataUser.SetSceneLog(key);
        }
        #endregion
    }
}
