/*
 * Copies game values between debug input fields and GameDatas: OnGet fills fields from the user
 * data, OnSet parses field text back into it.
 */
using UnityEngine;

public class DebugGameDataHander : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.InputField[] _resource;

    [SerializeField]
    UnityEngine.UI.InputField[] _medals;


    [SerializeField]
    UnityEngine.UI.InputField[] _div;
    // Use this for initializations
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnGetResource()
    {
        // Slots 0 up to ForceData_RESOURCE hold force resources; slots 6 and 7 are reserved for
        // phase and turn.
        for (int i = 0; i < HDDataSetDef.ForceData_RESOURCE; i++)
            _resource[i].text = GameDatas.Instance.userData.forceData.resource[i].now.ToString();
        _resource[6].text = GameDatas.Instance.userData.gameData.phase.now.ToString();
        _resource[7].text = GameDatas.Instance.userData.gameData.turn.ToString();
    }

    /// <summary>
    /// int.Parse throws on empty or non-numeric text, and any values written before the failing
    /// field stay changed.
    /// </summary>
    public void OnSetResource()
    {
        for (int i = 0; i < 5; i++)
            GameDatas.Instance.userData.forceData.resource[i].now = int.Parse(_resource[i].text);
        GameDatas.Instance.userData.gameData.phase.now = int.Parse(_resource[6].text);
        GameDatas.Instance.userData.gameData.turn = int.Parse(_resource[7].text);
    }


    public void OnGetMedal()
    {
        // Field i mirrors medal entry i, for 41 entries.
        for (int i = 0; i < 41; i++)
        {
            _medals[i].text = GameDatas.Instance.userData.forceData.medals[i].ToString();
        }
    }

    public void OnSetMedal()
    {
        for (int i = 0; i < 41; i++)
        {
            GameDatas.Instance.userData.forceData.medals[i] = int.Parse(_medals[i].text);
        }
    }

    public void OnSetDiv()
    {
        // _div[0] picks a player division by index; _div[1] is the standby value copied to every
        // non-null unit slot in it.
        int n = int.Parse(_div[0].text);
        for (int i = 0; i < DataSet.DivisionData.UNITMAX; i++)
        {
            var div = GameDatas.Instance.userData.Divisions.player[n].unit[i];
            if (div != null)
            {
                div.standby = int.Parse(_div[1].text);
            }
        }
            
    }
}
