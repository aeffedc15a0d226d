/*
 * Sets up the extras menu toggles and leaves the extras screen, either by loading a named scene or
 * by returning to the title once the modal stack is restored.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.SceneManagement;
using CoreSystem;
using AvgSystem;

public class ExtraMainControl : ComponentsBase
{
    [SerializeField]
    bool[] _switch;
    [SerializeField]
    GameObject[] _toggle;
    static System.Action ys;
    void Start()
    {
        List<GameObject> a = new List<GameObject>();
        for (int i = 0; i < _switch.Length; i ++)
        {
            if(_switch[i])
            {
                a.Add(_toggle[i].gameObject);
            }
            else
            {
                // A switched-off entry has its toggle forced on.
                _toggle[i].GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            }
        }
        a.Add(_toggle[4].gameObject);
        _toggle[2].gameObject.SetActive(true);
    }
    void Update()
    {

    }
    public void SetPages(string s)
    {
        // The scene load waits until the modal restore calls back.
        CoreModalControl.Instance.restorModalEvent(()=> {
            SceneManager.LoadScene(s);
        });
    }
    public void OnReturnTitle(coreButtonEventData ev)
    {
        // The recollection flag is cleared before the title return is queued.
        AvgDataControl.sceneRecollectionMode = false;
        CoreModalControl.Instance.restorModalEvent(()=> {
            RootManagers.RootManager.OnReturnTitle();
        });
    }
}
