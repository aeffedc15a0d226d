using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataSet;

namespace BattleSystem
{
    public class FieldSelecter : MonoBehaviour
    {
        public BattleSelecter BS;
        public Image backs;
        List<GeographDataSet> geographDataSet =  new List<GeographDataSet>();
        List<int> optionIndex = new List<int>();

        void Start()
        {
            Init();
        }
        // Use this for initialization
        public void Init()
        {
            GetComponent<Dropdown>().options.Clear();
            optionIndex.Clear();

            geographDataSet = BinaryLoad.ReadDataSet<GeographDataSet>();

            // Field data is split into two blocks of 100 entries, chosen by BS.time. The data set
            // must hold at least 200 entries when time is set.
            int x = BS.time ? 100 : 0;
            for (int i = x; i < x + 100; i++){
                // Entries with an empty name are skipped; optionIndex keeps the data index of
                // each dropdown position.
                if (geographDataSet[i].name != string.Empty)
                {
                    GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(string.Format("[{0:000}]{1}", i, geographDataSet[i].name)));
                    optionIndex.Add(i);
                }
            }
            GetComponent<Dropdown>().RefreshShownValue();
        }

        public void OnValueChanged(int result)
        {
            // Looks up the data index recorded in Init for the chosen dropdown position.
            result = optionIndex[result];
            Debug.Log("戦場選択結果(" + geographDataSet[result].image[0] + ")：" + result);
            BS.fields = result;
            backs.sprite = BinaryLoad.LoadSprite("advBgs/" + geographDataSet[result].image[0], 0.5f, 0.5f, BinaryLoad.LoadType.Auto);
        }
    }
}
