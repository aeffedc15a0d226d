/*
 * Lets controls step through the cuts of an AvgDataModel. setNum shifts the model's shared index
 * by an offset, keeps it within range and asks the model to show that cut, while setNext passes a
 * plain advance to the model.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;

namespace AvgSystem
{
    public class AvgPlayerSetting : MonoBehaviour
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
            // Clamped to 0 … indexMax−1: with indexNum 3 and indexMax 5, n = 4 gives 4 and n = −10
            // gives 0.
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
    }
}
