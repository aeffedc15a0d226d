/*
 * Holds file name, jump label and index fields set in the inspector; the class has no logic of its
 * own, as its Unity message methods are empty.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;

namespace AvgSystem
{
    public class AvgPlayerSetting2 : MonoBehaviour
    {
        #region variable
        [SerializeField]
        private string m_filename;
        [SerializeField]
        private string m_jumplabel;
        [SerializeField]
        private int m_indexNum;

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
    }
}
