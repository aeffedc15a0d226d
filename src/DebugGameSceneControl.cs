using UnityEngine;

public class DebugGameSceneControl : MonoBehaviour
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
    /// Starts the normal load path instead of jumping to a node.
    /// </summary>
    public void OnNormalStart()
    {
        GameDatas.Instance.loadProcessStart();
    }

    /// <summary>
    /// Moves the root manager by node name; the strings must match node names it knows.
    /// </summary>
    public void OnAvgSingle()
    {
        RootManagers.RootManager.GoRootNode("avgsingle");
    }

    public void OnReturn()
    {
        RootManagers.RootManager.GoRootNode("back");
    }
}
