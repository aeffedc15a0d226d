using UnityEngine;
using UnityEngine.UI;

public class DebugLevelDropdown : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Syncs the dropdown to the shared static level so it shows the current value on open.
        this.GetComponent<Dropdown>().value = GameDatas.debugLevel;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Changes the static level for every reader, not just this panel.
    /// </summary>
    public void OnChengeLevel(int i)
    {
        GameDatas.debugLevel = i;
    }
}
