using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

/// <summary>
/// One gallery cell: the entry's thumbnail, its unlocked count and the entry index its button sends.
/// </summary>
public class ExtraCgButtonHandler : MonoBehaviour
{
    [SerializeField]
    Image _Image;
    [SerializeField]
    Text _Count;
    /// <summary>
    /// Thumbnails are loaded from this folder as name + fix.
    /// </summary>
    [SerializeField]
    string _imageDir = "extraImages/";

    public string dataName = string.Empty;
    public int index = -1;

    /// <summary>
    /// An empty name clears the cell. A count below 0 shows no count, otherwise "count/max".
    /// The index goes to the button, -1 for none.
    /// </summary>
    public void SetData(string nm, int count, int max, int idx, string fix)
    {
        dataName = nm;
        index = idx;
        GetComponent<coreExpanderEventBase>().buttonIndex = idx;
        BinaryLoad.updatePng2Image(_Image, string.IsNullOrEmpty(nm) ? string.Empty : _imageDir + nm + fix, .5f, .5f, BinaryLoad.LoadType.Auto);
        _Count.text = (string.IsNullOrEmpty(nm) || count < 0) ? string.Empty : string.Format("{0}/{1}", count, max);
    }
}
