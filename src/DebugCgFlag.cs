/*
 * Ties a toggle to one entry in either the image log or the BGM log, chosen by _flagType, using
 * the GameObject's name as the key. SetInit renames the object and its Label text to that key,
 * fetches the Toggle and syncs it. OnChange reads the chosen log into the toggle, and OnSet writes
 * a toggle value into that log.
 */
using UnityEngine;
using UnityEngine.UI;


using AvgSystem;

public class DebugCgFlag : MonoBehaviour, IDebugFlagSet
{

    public enum FlagType
    {
        image,
        bgm
    }

    [SerializeField]
    private Toggle _toggle;

    [SerializeField]
    private FlagType _flagType;

    // Use this for initialization
    void Start()
    {
        // The serialized toggle is replaced by this object's own Toggle component.
        _toggle = this.GetComponent<Toggle>();
        OnChange();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInit(string s)
    {
        this.gameObject.name = s;
        this.transform.Find("Label").GetComponent<Text>().text = s;
        _toggle = this.GetComponent<Toggle>();
        OnChange();
    }

    public void OnChange()
    {
        switch (_flagType)
        {
            case FlagType.image:
                _toggle.isOn = GameDatas.Instance.systemData.avgDataControl.CheckImageLog2(this.gameObject.name);
                break;
            case FlagType.bgm:
                _toggle.isOn = GameDatas.Instance.systemData.avgDataControl.CheckBgmLog(this.gameObject.name);
                break;
        }
    }

    /// <summary>
    /// A true value adds the object's name to the log chosen by _flagType, and false removes it.
    /// </summary>
    public void OnSet(bool b)
    {
        avgDataControlSystem aData = GameDatas.Instance.systemData.avgDataControl;
        switch (_flagType)
        {
            case FlagType.image:
                if (b)
                {
                    aData.SetImageLog(this.gameObject.name);
                }
                else
                {
                    aData.RemoveImageLog(this.gameObject.name);
                }
                break;
            case FlagType.bgm:
                if (b)
                {
                    aData.SetBgmLog(this.gameObject.name);
                }
                else
                {
                    aData.RemoveBgmLog(this.gameObject.name);
                }
                break;
        }

    }

}
