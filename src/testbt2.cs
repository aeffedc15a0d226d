/*
 * Test button handlers that fill a textViewControl and show it, either with two pages built in
 * code or with data read from a file by id.
 */
using CoreSystem;
using RootManagers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テキスト表示テスト用ボタン
/// </summary>
public class testbt2 : MonoBehaviour
{
    [SerializeField]
    private textViewControl textview;

    /// <summary>
    /// Passed with idname to setViewDataFile in onTestbt2.
    /// </summary>
    public string filename;
    public string idname;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void onTestbt()
    {
        // Called first in both handlers, before any data is set.
        textview.clearViewData();

        textViewControlData viewdat = new textViewControlData();
        viewdat.text = "テストメッセージ;見たいな感じですよ;あああああいいいいいうううううえええええおおおおおあああああいいいいい;";
        // Uses image slots 0 and 1 directly, so textViewControlData must already hold at least two
        // image entries.
        viewdat.image[0].image = "advChars/cn03_111";
        viewdat.image[0].pos.x = 100;
        viewdat.image[0].posover = true;
        viewdat.image[1].image = "advChars/cn07_a110";
        // Each setViewData call adds one page; a new data object is built for the second page.
        textview.setViewData(viewdat);

        //---------------------------
        viewdat = new textViewControlData();
        viewdat.text = "テストメッセージ２２２;あああああいいいいい;うううううえええええ;おおおおおあああああいいいいい;";
        viewdat.image[0].image = "advChars/cn08_130";
        viewdat.image[0].pos.x = 0;
        viewdat.image[0].scale.x = 0.5f;
        // The second page also sets scale and rotation on slot 0.
        viewdat.image[0].rot = 45;
        viewdat.image[0].posover = true;
        viewdat.image[1].image = "advChars/cn09_110";
        textview.setViewData(viewdat);

        // Called after both pages are set, with a null argument.
        textview.showTextData(null);
    }
    public void onTestbt2()
    {
        textview.clearViewData();

        // The file name and id come from the serialized fields.
        textview.setViewDataFile(filename, idname);
        textview.showTextData(null);
    }
}
