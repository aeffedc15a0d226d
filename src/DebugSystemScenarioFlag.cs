using UnityEngine;
using UnityEngine.UI;

public class DebugSystemScenarioFlag : MonoBehaviour {

    [SerializeField]
    Text _text;

    // Use this for initialization
    void Start () {
        OnChange();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Lists the system scenario log keys as one comma-separated line, with a comma after the last
    /// key too.
    /// </summary>
    public void OnChange()
    {
        _text.text = string.Empty;
        
        foreach (var kvp in GameDatas.Instance.systemData.avgDataControl.scenarioLog)
        {
            _text.text += string.Format("{0},",kvp.Key);
        }
    }
}
