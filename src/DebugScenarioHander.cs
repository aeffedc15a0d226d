/*
 * Lists the keys of the user's scenario log, marking the key typed in _addInput in bold and any
 * key containing _findInput text in red; OnAddLog and OnRemoveLog change that log and redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DebugScenarioHander : MonoBehaviour {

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
        
        foreach (var kvp in GameDatas.Instance.avgDataUser.scenarioLog)
        {
            // Each key is left-aligned in a 15-character field so entries line up; longer keys are
            // not cut.
            var r = string.Format("{0,-15}", kvp.Key);
            if(r == _addInput.text) r = "<b>"+ r+ "</b>";
            // An empty find box highlights nothing; the color tag wraps any bold tag already
            // added.
            if(!string.IsNullOrEmpty(_findInput.text) && r.IndexOf(_findInput.text) != -1) r = "<color=red>" + r + "</color>";
            _text.text += r;
        }
    }

    public void OnAddLog()
    {
        GameDatas.Instance.avgDataUser.SetSceneLog(_addInput.text);
        OnChange();
    }

    public void OnRemoveLog()
    {
        GameDatas.Instance.avgDataUser.RemoveSceneLog(_addInput.text);
        OnChange();
    }
}
