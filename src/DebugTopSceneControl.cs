/*
 * Routes debug buttons to RootManager node jumps, by fixed name, by passed name or number, or by
 * the name of the currently selected UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DebugTopSceneControl : MonoBehaviour
{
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
        RootManagers.RootManager.GoRootNode("next");
    }

    public void OnJump()
    {
        RootManagers.RootManager.GoRootNode("jump");
    }

    public void OnJump(string s)
    {
        RootManagers.RootManager.GoRootNode(s);
    }

    public void OnJump(int n)
    {
        RootManagers.RootManager.GoRootNode(n);
    }

    public void OnJumpId(string s)
    {
        RootManagers.RootManager.GoRootNode(int.Parse(s));
    }

    public void OnJumpNext()
    {
        // Uses the selected UI object's name as the node name, so the button raising the event
        // must be the one selected; with nothing selected obj is null.
        var obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

        RootManagers.RootManager.GoRootNode(obj.name);
    }

   
    public void OnJumpName()
    {
        var obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

        // Here the selected object's name must be an integer node id, or int.Parse throws.
        RootManagers.RootManager.GoRootNode(int.Parse(obj.name));
    }
}
