/*
 * Lists the keys of the system data's scenario log in padded columns, bolding the key typed in
 * _addInput and reddening keys containing the _findInput text; OnAddLog and OnRemoveLog change
 * that system log and redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DebugSystemScenarioHander : MonoBehaviour {

    [SerializeField]
    Text _text;

    [SerializeField]
    InputField _addInput;

    [SerializeField]
    InputField _findInput;

    string _finds = string.Empty;

    // Use this for initialization
    void Start () {
        OnChange();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnChange()
    {
        _text.text = string.Empty;
        
        foreach (var kvp in GameDatas.Instance.systemData.avgDataControl.scenarioLog)
        {
            // Keys are left-aligned in a 15-character field so columns line up; longer keys stay
            // whole.
            var r = string.Format("{0,-15}", kvp.Key);
            if(r == _addInput.text) r = "<b>"+ r+ "</b>";
            // Red marking needs non-empty find text and wraps any bold tag added just before.
            if(!string.IsNullOrEmpty(_findInput.text) && r.IndexOf(_findInput.text) != -1) r = "<color=red>" + r + "</color>";
            _text.text += r;
        }
    }

    public void OnAddLog()
    {
        GameDatas.Instance.systemData.avgDataControl.SetSceneLog(_addInput.text);
        OnChange();
    }

    public void OnRemoveLog()
    {
        GameDatas.Instance.systemData.avgDataControl.RemoveSceneLog(_addInput.text);
        OnChange();
    }
}
