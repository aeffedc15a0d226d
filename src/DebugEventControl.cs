using UnityEngine;
using UnityEngine.UI;

using AvgSystem;
using RootManagers;

public class DebugEventControl : MonoBehaviour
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
    /// Returns to the title through the route manager.
    /// </summary>
    public void OnReturnTitle()
    {
        RootManager.OnReturnTitle();
    }


}
