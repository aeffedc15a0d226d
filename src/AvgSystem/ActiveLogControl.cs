/*
 * Keeps a capped, newest-first list of log lines, each stamped with the current turn plus mission
 * count read from the shared game data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AvgSystem
{
    [System.Serializable]
    public class ActiveLogControl
    {
        [SerializeField]
        List<string> _ActiveLog;
        int MaxLine = 20;
        public ActiveLogControl()
        {
            _ActiveLog = new List<string>();
        }
        public ActiveLogControl(int n)
        {
            MaxLine = n;
            _ActiveLog = new List<string>();
        }
        public List<string> ActiveLog
        {
            get
            {
                return _ActiveLog;
            }
        }
        public int Count
        {
            get
            {
                return _ActiveLog.Count;
            }
        }
        public void AddActiveLog(string s)
        {
            var tt = GameDatas.Instance.userData.gameData;
            int n = tt.turn + tt.missions;
            var ss = string.Format("{0}>{1}", n, s);
            // Inserting at index 0 keeps the newest entry first; with turn 3 and missions 2, "hit"
            // is stored as "5>hit".
            _ActiveLog.Insert(0, ss);
            // Only one line is added per call, so dropping the single entry at index MaxLine is
            // enough to trim the list back to the cap.
            if (_ActiveLog.Count > MaxLine)
                _ActiveLog.RemoveAt(MaxLine);
        }
        public void ClearActiveLog()
        {
            _ActiveLog.Clear();
        }
    }
}
