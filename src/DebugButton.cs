/*
 * Debug buttons that send RootManager to the next node, to a jump, or to a chosen node. OnNextWin
 * and OnNextLose set the battle result flag before moving to next.
 */
using UnityEngine;
using UnityEngine.UI;

using RootManagers;
using BattleSystem;

public class DebugButton : MonoBehaviour
{
    public string title = string.Empty;
    public bool numeric = true;
    public string id = string.Empty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnNext()
    {
        RootManager.GoRootNode("next");
    }

    public void OnNextWin()
    {

        defaultNodeEventClass.EventBattleRes = true;

        RootManager.GoRootNode("next");
    }

    public void OnNextLose()
    {

        defaultNodeEventClass.EventBattleRes = false;

        RootManager.GoRootNode("next");
    }

    public void OnJump()
    {
        RootManager.GoRootNode("jump");
    }

    public void OnJump(int n)
    {
        RootManager.GoRootNode(n);
    }

    public void OnJumpID()
    {
        // With numeric set, id must be an integer string because int.Parse throws on anything
        // else. Otherwise id is passed on as a string.
        if (numeric)
        {
            RootManager.GoRootNode(int.Parse(id));
        }
        else
        {
            RootManager.GoRootNode(id);
        }
    }
}
