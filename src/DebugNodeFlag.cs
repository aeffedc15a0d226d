/*
 * Binds a Toggle to whether the image log in the system data's avgDataControl contains this
 * GameObject's name; OnSet adds or removes the name and then re-reads the log, so the toggle shows
 * the stored state.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugNodeFlag : MonoBehaviour {

    [SerializeField]
    Toggle _toggle;

    // Use this for initialization
    void Start () {
        OnChange();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnChange()
    {
        _toggle.isOn = GameDatas.Instance.systemData.avgDataControl.CheckImageLog2(gameObject.name);
    }

    public void OnSet(bool b)
    {
        var avgControl = GameDatas.Instance.systemData.avgDataControl;
        if(b) avgControl.SetImageLog(gameObject.name);
        else avgControl.RemoveImageLog(gameObject.name);
        OnChange();
    }
}
