using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 使い方
/// 親オブジェクトの
/// GameObject parent;
/// var allChildren = parent.GetAll();
/// </summary>

public static class GetAllChildren
{
    /// <summary>
    /// GameObjectが持つ子のGameObjectをすべて取得する
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static List<GameObject> GetAll(this GameObject obj)
    {
        List<GameObject> allChildren = new List<GameObject>();
        GetChildren(obj, ref allChildren);
        return allChildren;
    }

    /// <summary>
    /// 子のGameObjectを再帰で取得
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="allChildren"></param>
    public static void GetChildren(GameObject obj, ref List<GameObject> allChildren)
    {
        // GetComponentInChildren checks the object itself first, so this is obj's own Transform.
        Transform children = obj.GetComponentInChildren<Transform>();

        if (children.childCount == 0)
            return;


        // Enumerating a Transform yields direct children only. The recursion goes deeper, so each
        // parent comes before its descendants, and obj itself is left out.
        foreach (Transform child in children)
        {           
            allChildren.Add(child.gameObject);

            GetChildren(child.gameObject, ref allChildren);
        }
    }
}
