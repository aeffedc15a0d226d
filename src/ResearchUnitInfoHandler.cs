/*
 * Fills a unit detail panel and a message line. DrawData(u, s) stores both values, and the
 * parameterless overload redraws from those stored values. With a unit it shows script text picked
 * by loyalty band, plus the name, comment, portrait, up to two divine icons and a job icon, and
 * makes the panel 600 high. With null it hides the panel and shrinks to 150 high. The message is
 * shown in both cases.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class ResearchUnitInfoHandler : ComponentsBase{	
    [SerializeField, SetComponent("unitpanel/Text/Script")]
    private valueControl _spri=null;
    [SerializeField, SetComponent("unitpanel/Text/Comment")]
    private valueControl _com = null;
    [SerializeField, SetComponent("unitpanel/Mask/Image")]
    private Image _unitImage=null;
    [SerializeField, SetComponent("unitpanel/Name/Divine{0}",2)]
    private Image[] _divine=null;
    [SerializeField, SetComponent("unitpanel/Name/Job")]
    private Image _job=null;
    [SerializeField, SetComponent("unitpanel/Name")]
    private valueControl _Name = null;
    [SerializeField, SetComponent("Text2")]
    private valueControl _Text2 = null;
    [SerializeField, SetComponent("unitpanel")]
    private GameObject _unitpanel=null;

    private UnitData _data = null;
    private string _mes = null;

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void DrawData()
    {
        DrawData(_data, _mes);
    }
    
    public void DrawData(UnitData u ,string s)
    {
        _data = u;
        _mes = s;
        if (_data!=null)
        {
            var sta = _data.GetStatus();
            // The loyalty bands are below 150, 150–349, 350–549, 550–749, and 750 or more. They
            // pass 0–4 as the first argument to TextResource.iMode with 5, so loyalty 400 passes
            // 2.
            if (_data.loyalty < 150)
            {
                _spri.text = _data.script[TextResource.iMode(0, 5)];
            }else if (_data.loyalty < 350)
            {
                _spri.text = _data.script[TextResource.iMode(1, 5)];
            }else if (_data.loyalty < 550)
            {
                _spri.text = _data.script[TextResource.iMode(2, 5)];
            }else if (_data.loyalty < 750)
            {
                _spri.text = _data.script[TextResource.iMode(3, 5)];
            }else
            {
                _spri.text = _data.script[TextResource.iMode(4, 5)];
            }
            _Name.text = _data.unique;
            // Semicolons are stripped from the comment before it is displayed.
            _com.text = _data.comment.Replace(";", string.Empty);
            _unitImage.sprite = BinaryLoad.Load<Sprite>(_data.image1[0]);

            for (int i = 0; i < 2; i++)
            {
                // -1 marks an empty divine slot, and its icon is hidden. Any other value indexes
                // ExValue.divineImage.
                if (_data.divine[i] != -1)
                {
                    _divine[i].sprite = BinaryLoad.Load<Sprite>(ExValue.divineImage[_data.divine[i]]);
                    _divine[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    _divine[i].transform.gameObject.SetActive(false);
                }
            }
            
            _job.sprite = BinaryLoad.Load<Sprite>(ExValue.jobImage[_data.job]);

            // sizeDelta is a Vector2 struct, so it is copied, changed and assigned back. Only the
            // height changes and the width is kept.
            var v = GetComponent<RectTransform>().sizeDelta;
            v.y = 600;
            GetComponent<RectTransform>().sizeDelta=v;
            _unitpanel.SetActive(true);

        }
        else
        {
            var v = GetComponent<RectTransform>().sizeDelta;
            v.y = 150;
            GetComponent<RectTransform>().sizeDelta = v;

            _unitpanel.SetActive(false);
        }
        // Set after both branches, so the message shows with or without a unit.
        _Text2.text = _mes;

    }
}
