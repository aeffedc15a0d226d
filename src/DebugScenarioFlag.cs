/*
 * Binds a Toggle to whether the user's scene log holds this GameObject's name; OnSet adds or
 * removes it, then OnChange re-reads the log so the toggle reflects what was stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugScenarioFlag : MonoBehaviour {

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
        _toggle.isOn = GameDatas.Instance.avgDataUser.CheckSceneLog(gameObject.name);
    }

    public void OnSet(bool b)
    {
        if (b) GameDatas.Instance.avgDataUser.SetSceneLog(gameObject.name);
        else GameDatas.Instance.avgDataUser.RemoveSceneLog(gameObject.name);
        OnChange();
    }
}
