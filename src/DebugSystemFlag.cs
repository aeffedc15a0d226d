/*
 * Shows and edits one integer flag, slot index of the system or user Flags table as isSystem
 * picks; OnSet parses the text, stores it and redraws the field from storage.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DebugSystemFlag : MonoBehaviour , IDebugFlagSet
{
    [SerializeField]
    InputField _inputField;

    public bool isSystem;
    public int index;

    // Use this for initialization
    void Start()
    {
        OnChange();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInit(string s)
    {

    }

    public void OnChange()
    {
        if(isSystem) _inputField.text = GameDatas.Instance.systemData.Flags[index].ToString();
        else _inputField.text = GameDatas.Instance.userData.Flags[index].ToString();
    }

    public void OnSet(string s)
    {
        // int.Parse throws on empty or non-numeric text, so the flag keeps its old value and the
        // field is not refreshed.
        if (isSystem) GameDatas.Instance.systemData.Flags[index] = int.Parse(s);
        else GameDatas.Instance.userData.Flags[index] = int.Parse(s);
        OnChange();
    }
}
