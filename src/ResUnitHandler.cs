/*
 * Draws one research matrix entry as a UI cell. The cell shows up to five unit icons shaded by the
 * level reached, the current level, a completion mark, the resource cost, up to three medal costs,
 * and a lock overlay. Set stores the entry and calls DataDaraw, which redraws everything from the
 * stored data. GetImageName and GetImageFile choose each slot's icon. SetActive and SetEnable
 * switch visibility and click handling through the shared coreButtonExpander, and OnShowInfo
 * passes a clicked slot's unit to the ShowInfo object.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class ResUnitHandler : ComponentsBase
{
    [System.NonSerialized]
    public DataSet.ResearchMatrixSet data;


    [SerializeField, SetComponent("panel/back/icons/icon{0}", 5)]
    private Image[] _icon = new Image[5];
    [SerializeField, SetComponent("panel/back/icons/icon{0}/job", 5)]
    private Image[] _Jobicon = new Image[5];
    [SerializeField, SetComponent("panel/back/comment")]
    private valueControl _comment = null;
    [SerializeField, SetComponent("panel/back/comp")]
    private GameObject _comp = null;
    [SerializeField, SetComponent("panel/back/etc/costimage")]
    private valueControl _cost  = null;
    [SerializeField, SetComponent("panel/back/etc/level")]
    private valueControl _level = null;
    [SerializeField, SetComponent("panel/back/costs/cost{0}", 3)]
    private valueControl[] _status = new valueControl[3];
    [SerializeField, SetComponent("panel/back/costs/cost{0}/Text", 3)]
    private valueControl[] _costtext = new valueControl[3];

    [SerializeField, SetComponent("block")]
    private Image _block = null;
    [SerializeField, SetComponent("this")]
    private Button _button = null;
    [SerializeField, SetComponent("panel")]
    private GameObject _panel = null;

    [SerializeField, SetComponent("panel/back")]
    private GameObject _back = null;
    [SerializeField, SetComponent("this")]
    private coreButtonExpander _coreButtonExpander = null;

    
    /// <summary>
    /// Object expected to carry an IShowInfo component; OnShowInfo does nothing while this is null.
    /// </summary>
    public GameObject ShowInfo;

    private int _standby;

    // Use this for initialization
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    /// <summary>
    /// A null entry is ignored, so the previous data and drawing stay on screen.
    /// </summary>
    public void Set(DataSet.ResearchMatrixSet d)
    {
        if (d != null)
        {
            data = d;

            DataDaraw();
        }
    }

    public void DataDaraw()
    {
        // The block tint is reset to half-transparent white before the null check, so the blue
        // completed tint from an earlier draw is always cleared.
        _block.color = new Color(1,1,1,0.5f);
        if (data == null)
        {
            return;
        }
        
        // There are five fixed slots. A slot below levelmax is shown: white if below level, gray
        // otherwise. Example: levelmax 3 and level 1 give slot 0 white, slots 1 and 2 gray, and
        // slots 3 and 4 hidden.
        for (int i =0;i < 5;i++)
        {
            if (i < data.levelmax)
            {
                // The Image's object name caches the icon name, so the sprite and job icon are
                // reloaded only when the slot's image name changes.
                if (_icon[i].name != GetImageName(data, i))
                {
                    _icon[i].sprite = GetImageFile(data, i);
                    _icon[i].name = GetImageName(data, i);

                    //Jobアイコン
                    UnitData u = data.GetUnit(i);

                    // The job icon is replaced only when the slot has a unit; otherwise the
                    // previous job sprite is kept.
                    if(u != null)_Jobicon[i].sprite = BinaryLoad.Load<Sprite>(ExValue.jobImage[u.job]);

                }
                _icon[i].gameObject.SetActive(true);

                if (i < data.level)
                {
                    _icon[i].color = Color.white;
                }
                else
                {
                    _icon[i].color = Color.gray;
                }
            }
            else
            {
                _icon[i].gameObject.SetActive(false);
            }
        }
        
        _level.value1 = data.level;

        _comp.SetActive(data.IsComp);

        // A completed entry shows no comment, a cost of zero and no medal slots, but still shows
        // the resource type image.
        if (data.IsComp)
        {
            _comment.text = string.Empty;
            _cost.value1 = 0;
            _cost.SetImage(ExValue.resourceImage[data.pay]);

            for (int i = 0; i < 3; i++)
            {
                _status[i].gameObject.SetActive(false);
            }
        }
        else
        {
            _comment.text = data.comment;
            _cost.value1 = data.GetPay();
            _cost.SetImage(ExValue.resourceImage[data.pay]);

            for (int i = 0; i < 3; i++)
            {
                // A medalion id of -1 marks an unused medal slot, and that slot is hidden.
                if (data.medalions[i] != -1)
                {
                    int point = data.GetMedal(i);
                    if (point > 0)
                    {
                        _status[i].value1 = point;
                        _costtext[i].text = "";
                        // key names the sprite sheet for the current text mode; s names the sprite
                        // in that sheet, built from the medal's symbol.
                        string key = "medalion_" + TextResource.mode;
                        
                        string s = "medalion_"+_userData.medalData[data.medalions[i]].symbol + "_"+TextResource.mode;
                        _status[i].targetImage.sprite = BinaryLoad.LoadSpriteMultiple(key, s);

                        // With auto medal buying on, the required count p is 0, so the icon never
                        // turns red. Otherwise it turns red when owned medals are fewer than the
                        // cost, e.g. 2 owned against 3 needed.
                        int p = _userData.defaultScreenSet.toAutoMedalBuy ? 0 : point;
                        _status[i].targetImage.color = _userData.forceData.medals[data.medalions[i]] < p ? Color.red : Color.white;
                    }

                    // A slot whose cost is zero or negative is hidden.
                    _status[i].gameObject.SetActive(point > 0);
                }
                else
                {
                    _status[i].gameObject.SetActive(false);
                }
            }
        }

        // A locked entry shows the block overlay, hides the back panel and refuses clicks. The
        // blue completed tint can only be seen while the block is enabled.
        _block.enabled = !data.open;
        _back.SetActive(data.open);
        if (data.IsComp)
        {
            _block.color = new Color(0,0.5f,1, 0.5f);
        }

        _coreButtonExpander.enableClick = data.open;
    }

    /// <summary>
    /// A hidden cell gets button index -1, which the click handlers in ResearchControl treat as no
    /// cell.
    /// </summary>
    public void SetActive(bool b,int n)
    {
        _panel.SetActive(b);
        if (b)
        {
            _coreButtonExpander.buttonIndex = n;
        }
        else
        {
            _coreButtonExpander.buttonIndex = -1;
        }
    }
    
    /// <summary>
    /// A slot whose opendata is -1 uses the placeholder openimage[1]; otherwise it uses the unit's
    /// image1[4]. This must match what GetImageFile loads, or the name cache in DataDaraw goes
    /// stale.
    /// </summary>
    public string GetImageName(DataSet.ResearchMatrixSet d, int i)
    {
        if (d.opendata[i] != -1)
        {
            UnitData u = d.GetUnit(i);
            return u.image1[4];
        }

        return d.openimage[1];
    }

    /// <summary>
    /// Unit icons come from the "ics" sprite sheet, while placeholders are loaded as single
    /// sprites.
    /// </summary>
    public Sprite GetImageFile(DataSet.ResearchMatrixSet d, int i)
    {
        if (d.opendata[i] != -1)
        {
            UnitData u = d.GetUnit(i);

            return BinaryLoad.LoadSpriteMultiple("ics",u.image1[4]);
        }
        else
        {
            return BinaryLoad.Load<Sprite>(d.openimage[1]);
        }
    }

    /// <summary>
    /// 個人情報を表示
    /// </summary>
    /// <param name="e"></param>
    public void OnShowInfo(coreButtonEventData e)
    {
        // The event's buttonIndex picks which slot's unit is sent to the info panel.
        if(data != null && ShowInfo != null)
        {
            ShowInfo.GetComponent<IShowInfo>().InfomationDrawData(data.GetUnit((int)e.buttonIndex));
        }
    }

    public void ReSet()
    {

    }

    /// <summary>
    /// The two flags are set opposite: showing the block disables the button expander, and hiding
    /// it enables the expander.
    /// </summary>
    public void SetEnable(bool b)
    {
        _block.enabled = b;
        _coreButtonExpander.enabled = !b;
    }
}
