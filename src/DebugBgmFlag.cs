/*
 * Keeps a toggle in line with whether this GameObject's name is recorded in the BGM log. OnSet
 * adds or removes the name, and OnChange reads the log back into the toggle.
 */
using UnityEngine;
using UnityEngine.UI;


using AvgSystem;

public class DebugBgmFlag : MonoBehaviour
{
    [SerializeField]
    private Toggle _toggle;

    // Use this for initialization
    void Start()
    {
        OnChange();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnChange()
    {
        _toggle.isOn = GameDatas.Instance.systemData.avgDataControl.CheckBgmLog(this.gameObject.name);
    }

    public void OnSet(bool b)
    {
        avgDataControlSystem aData = GameDatas.Instance.systemData.avgDataControl;
        if (b)
        {
            aData.SetBgmLog(this.gameObject.name);
        }
        else
        {
            aData.RemoveBgmLog(this.gameObject.name);
        }
        OnChange();

    }
}
