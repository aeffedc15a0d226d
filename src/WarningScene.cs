/*
 * Shows the attention screen in the language selected by TextResource.mode. All three language
 * groups are hidden, then the one for "us" or "cn" is shown, with Japanese for any other mode. The
 * title and body text are written into the chosen group.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningScene : ComponentsBase {
	[SerializeField] private Text[] _jp;
	[SerializeField] private GameObject _jps;
	[SerializeField] private Text[] _us;
	[SerializeField] private GameObject _uss;
	[SerializeField] private Text[] _cn;
    [SerializeField] private GameObject _cns;
    // Start is called before the first frame update
    void Start()
    {
        _jps.SetActive(false);
        _uss.SetActive(false);
        _cns.SetActive(false);
        Text[] c;
        GameObject d;
        switch(CoreSystem.TextResource.mode){
	        case "us":c=_us;d=_uss;break;
	        case "cn":c=_cn;d=_cns;break;
	        // Any mode other than "us" or "cn" falls back to the Japanese group.
	        default:c=_jp;d=_jps;break;
        }
        d.SetActive(true);
        // The chosen Text array needs at least two entries: index 0 gets the title and index 1 the
        // body.
        c[0].text = CoreSystem.TextResource.Get("system_attention","attention_title");
        c[1].text = CoreSystem.TextResource.Get("system_attention","attention",true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
