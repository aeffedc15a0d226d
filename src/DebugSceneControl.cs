using UnityEngine;

public class DebugSceneControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Goes back to the title screen through the root manager.
    /// </summary>
    public void OnReturnTitle()
    {
        RootManagers.RootManager.OnReturnTitle();
    }
}
