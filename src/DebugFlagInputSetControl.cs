/*
 * Spawns _count copies of a prefab under this object, each driving flag slot i of the system or
 * user flag table (chosen by _sysflag) through its DebugSystemFlag component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DebugFlagInputSetControl : MonoBehaviour
{
    [SerializeField]
    GameObject _prefab;

    [SerializeField]
    int _count;

    [SerializeField]
    bool _sysflag;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void CreatePrefabs()
    {
        for (int i = 0; i < _count; i++)
        {
            var obj = GameObject.Instantiate(_prefab) as GameObject;
            obj.transform.parent = this.transform;
            obj.name = "#" + i;
            // Set right after Instantiate and before the copy's Start runs, so its first OnChange
            // already reads the right slot and table.
            obj.GetComponent<DebugSystemFlag>().index = i;
            obj.GetComponent<DebugSystemFlag>().isSystem = _sysflag;

            var text = obj.transform.Find("Index");
            if (text != null)
            {
                // Writes the number into an optional child named Index; copies without that child
                // just go unlabelled.
                text.GetComponent<Text>().text = i.ToString();
            }
        }
    }
}
