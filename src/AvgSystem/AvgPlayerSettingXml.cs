/*
 * Steps through cuts of an AvgDataModel like the other player setting, with setNum clamping the
 * shared index and setNext advancing. It also exposes public view flags and a way to clear the
 * read log kept in the global game data.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;

namespace AvgSystem
{
    public class AvgPlayerSettingXml : MonoBehaviour
    {
        #region variable
        [SerializeField]
        private string m_filename;
        [SerializeField]
        private string m_jumplabel;
        [SerializeField]
        private int m_indexNum;

        public int viewIndexNum;
        public int viewIndexMax;
        public int viewIndexLine;
        public bool stopSnap;
        public bool r18mode;
        private int m_setIndexNum = -1;
        AvgDataModel       avgDataModel;
        #endregion
        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void setNum(int n)
        {
            // Clamped to 0 … indexMax−1: with indexMax 5 and indexNum 2, n = 9 gives 4, and
            // cutsNext then shows that cut.
            int idx = avgDataModel.controlData.indexNum + n;
            if (idx>avgDataModel.controlData.indexMax-1)            
            {
                idx = avgDataModel.controlData.indexMax-1;
            }
            if (idx<0)
            {
                idx=0;
            }
            avgDataModel.controlData.indexNum = idx;
            avgDataModel.cutsNext();
        }
        public void setNext()
        {
            avgDataModel.onNexts();
        }

        /// <summary>
        /// 已讀記錄を解除します。
        /// </summary>
        public void clearLog()
        {
            // Calls ClearReadLog on the control data reached through the GameDatas singleton's
            // system data.
            GameDatas.Instance.systemData.avgDataControl.ClearReadLog();
        }
    }
}
