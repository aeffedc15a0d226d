/*
 * Shows one title in a list row: which of two positions it fits, its name, four status powers, a
 * special race icon, a divine icon and an attached passive skill. Set with data draws the row and
 * gives its toggle the title's index. Set with null hides the panel and sets the index to -1.
 * ReSet clears texts and values but leaves the panel visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class SingleTitleBlockHandler : ComponentsBase
{
    [NonSerialized]
    public TitleDataSet data;
    

    [SerializeField, SetComponent("panel/pos/pos{0}", 2)]
    private Image[] _pos = new Image[2];
    [SerializeField, SetComponent("panel/name")]
    private valueControl _name = null;
    [SerializeField, SetComponent("panel/status{0}", 4)]
    private valueControl[] _status = new valueControl[4];
    [SerializeField, SetComponent("panel/special")]
    private valueControl _special = null;
    [SerializeField, SetComponent("panel/speciali")]
    private Image _speciali = null;
    [SerializeField, SetComponent("panel/divine")]
    private valueControl _divine = null;
    [SerializeField, SetComponent("panel/divinei")]
    private Image _divinei = null;
    [SerializeField, SetComponent("panel/skill")]
    private valueControl _skill = null;
    [SerializeField, SetComponent("panel")]
    private GameObject _panel = null;



    // Use this for initialization
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void Set(TitleDataSet d)
    {
        if (d != null)
        {
            data = d;

            DataDaraw();

            // The toggle's buttonIndex carries the title index for click handlers.
            this.GetComponent<coreToggleExpander>().buttonIndex = data.index;
        }
        else
        {
            _panel.SetActive(false);

            this.GetComponent<coreToggleExpander>().buttonIndex = -1;
        }
    }

    public void DataDaraw()
    {
        if (data == null)
        {
            return;
        }

        _panel.SetActive(true);

        // pos 0 marks both positions, 1 only the first, 2 only the second; any other value marks
        // neither.
        _pos[0].enabled = (data.pos == 0 || data.pos == 1);
        _pos[1].enabled = (data.pos == 0 || data.pos == 2);

        _name.text = data.name;



        _status[0].value1 = data.status[0].power;
        _status[1].value1 = data.status[1].power;
        _status[2].value1 = data.status[2].power;
        _status[3].value1 = data.status[3].power;

        // The special is shown only as an icon, taken from a sprite sheet chosen by text mode, so
        // its text stays empty.
        _special.text = string.Empty;

        if (!string.IsNullOrEmpty(data.special))
        {
            _speciali.gameObject.SetActive(true);

            string key = "race_icon_48x5_white_" + TextResource.mode;

            _speciali.sprite = BinaryLoad.LoadSpriteMultiple(key, data.special.ToString());
        }
        else
        {
            _speciali.gameObject.SetActive(false);
        }

        _divine.text = string.Empty;
        if (data.divine != -1)
        {
            _divinei.gameObject.SetActive(true);

            // The icon number is divine plus one, so divine 0 loads "ui_icon_w01"; -1 hides the
            // icon.
            _divinei.sprite = BinaryLoad.LoadResources<Sprite>("ui_icon_w0"+ (data.divine+1).ToString());
        }
        else
        {
            _divinei.gameObject.SetActive(false);
        }

        _skill.text = string.Empty;
        // An empty attach id means no skill; otherwise the passive's name is shown with the
        // attached power.
        if (!string.IsNullOrEmpty(data.attach.id))
        {
            PassiveDataSet p = ExValue.GetPassiveDataSet(data.attach.id);
            _skill.text = DrawSkill(p.name, data.attach.power);
        }
    }

    public string DrawSkill(string s,int vl)
    {
        // Power above zero is shown in brackets, right-aligned to width 3, and padded to width 5
        // with two spaces after. For example, ("Guard", 12) gives "Guard[ 12]  ", and a power of 0
        // gives "Guard" followed by seven spaces.
        string vs = vl > 0 ? string.Format("[{0,3}]", vl) : "";
        return string.Format("{0}{1,-5}  ", s, vs);
    }

    public void ReSet()
    {
        _pos[0].enabled = false;
        _pos[1].enabled = false;

        _name.text = string.Empty;

        _status[0].value1 = 0;
        _status[1].value1 = 0;
        _status[2].value1 = 0;
        _status[3].value1 = 0;

        _special.text = string.Empty;
        _divine.text = string.Empty;
        _skill.text = string.Empty;
    }
}
