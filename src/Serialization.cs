/*
 * Wrappers that let Unity's serializer handle a bare list or a dictionary through a serialized
 * field. The dictionary form copies keys and values into two parallel lists before serialization
 * and rebuilds the dictionary afterwards by pairing entries by index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class Serialization<T>
{
    [SerializeField]
    List<T> target;
    public List<T> ToList() { return target; }

    public Serialization(List<T> target)
    {
        this.target = target;
    }
}
[Serializable]
public class Serialization
{
    [SerializeField]
    private List<object> target;
    public List<object> ToList() {  return target;  }

    public Serialization(List<object> target)
    {
        this.target = target;
    }
}
[Serializable]
public class SerializationObj
{
    [SerializeField]
    private object target;
    public object ToList() { return target; }

    public SerializationObj(object target)
    {
        this.target = target;
    }
}


[Serializable]
public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> keys;
    [SerializeField]
    List<TValue> values;

    Dictionary<TKey, TValue> target;
    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public Serialization(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public void OnBeforeSerialize()
    {
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // Entries beyond the shorter list are dropped. A repeated key makes Add throw
        // ArgumentException.
        var count = Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
