/*
 * Shows or hides the debug panel, toggled by releasing F12.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DebugWindowControl : MonoBehaviour
{
	[SerializeField]
	private GameObject _mainpanel;

    /// <summary>
    /// Static, so the open or closed state is shared by every instance and carried over when a new
    /// one starts.
    /// </summary>
    public static bool show = false;


	void Start()
	{
        _mainpanel.SetActive(show);
    }

	void Update() {
        if (Input.GetKeyUp(KeyCode.F12))
        {
            show = !show;
            _mainpanel.SetActive(show);
        }
    }

    public void OnResets()
    {
        
        Input.ResetInputAxes();
    }
}
