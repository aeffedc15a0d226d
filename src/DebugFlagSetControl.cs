/*
 * Rebuilds a list of child entries, one per file matching _files under a folder inside
 * Application.dataPath, naming and labelling each entry by its file name without extension.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DebugFlagSetControl : MonoBehaviour
{
    [SerializeField]
    GameObject _prefab;

    [SerializeField]
    string _directory = "GameBundles/advEvents";

    [SerializeField]
    string _files = "*.bytes";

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
        // Walks from the last child down because DestroyImmediate removes each child at once and
        // would shift the indices a forward loop still has to visit.
        for(int i= gameObject.transform.childCount-1;i >= 0;i--)
        {
            DestroyImmediate(gameObject.transform.GetChild(i).gameObject);
        }

        
        var path = Application.dataPath + "/" + _directory;

        // Subfolders are searched too, so equal file names in different folders give entries with
        // the same name.
        var filePath = Directory.GetFiles(path, _files, SearchOption.AllDirectories);

        Debug.Log("filePath= "+ filePath.Length);

        foreach (var s in filePath)
        {
            var obj = GameObject.Instantiate(_prefab) as GameObject;
            obj.transform.parent = this.transform;
            obj.name = Path.GetFileNameWithoutExtension(s);

        
            var text = obj.transform.Find("Label");
            if (text != null)
            {
                text.GetComponent<Text>().text = obj.name;
            }
        }
    }
}
