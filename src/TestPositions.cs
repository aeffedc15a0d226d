/*
 * Debug overlay that rewrites screen size, mouse, touch and axis readings plus the current root
 * node every frame, keeps a dropdown matched to GameDatas.debugLevel, and offers node jumps and a
 * reset of the user save.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestPositions : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.Text _text;

    [SerializeField]
    UnityEngine.UI.Text _text2;

    [SerializeField]
    UnityEngine.UI.Dropdown _debugLevel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        UpdateDraw();
        // Shows the current node's file and id from the saved root manager state.
        _text2.text= string.Format("NodeID {0}={1}", GameDatas.Instance.rootManagerSave.currentNode.file, GameDatas.Instance.rootManagerSave.currentNode.id);
        
        // Assigns only when the values differ, so the dropdown is not reset each frame yet follows
        // changes made elsewhere.
        if (_debugLevel.value != GameDatas.debugLevel)
        {
            _debugLevel.value = GameDatas.debugLevel;
        }
    }

    public void OnJump(string s)
    {
        RootManagers.RootManager.GoRootNode(s);
    }

    public void OnJumpId(string s)
    {
        RootManagers.RootManager.GoRootNode(int.Parse(s));
    }

    public void OnChengeLevel(int i)
    {
        GameDatas.debugLevel = i;
    }

    public void OnPlus(int e)
    {
    }

    /// <summary>
    /// Rebuilt from empty each call, so the text always shows only the latest readings.
    /// </summary>
    private void UpdateDraw()
    {
        _text.text = string.Empty;
        _text.text += string.Format("Screen={0}x{1}\n", Screen.width, Screen.height);
        _text.text += string.Format("mousePosition={0}x{1}\ntouchSupported={2}\ntouchCount={3}\n", Input.mousePosition.x, Input.mousePosition.y, Input.touchSupported, Input.touchCount);
        // Reads the Horizontal2 and Vertical2 axes too, which must exist in the input settings.
        _text.text += string.Format("pad={0}x{1}\npad2={2}x{3}",Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"), Input.GetAxis("Horizontal2"), Input.GetAxis("Vertical2"));
    }

    /// <summary>
    /// Resets the user data first, then saves it as the initial user save.
    /// </summary>
    public void OnInitSaveSave()
    {
        Debug.Log("init Save...startuser");
        GameDatas.Instance.userData.OnDataReset();
        GameDatas.Instance.saveInitUserDatas();
    }
}
