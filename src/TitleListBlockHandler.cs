/*
 * Fills a column of ten title rows. DrawData shows the first ten titles and hides the remaining
 * rows. It switches on only the toggle of the title whose index equals ix and shows that title's
 * name as the header. Titles past the tenth are not shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class TitleListBlockHandler : ComponentsBase
{
    [SerializeField, SetComponent("name")]
    private valueControl _name = null;

    [SerializeField, SetComponent("List/list{0}", 10)]
    private SingleTitleBlockHandler[] _titles = new SingleTitleBlockHandler[10];

    private int _counts;

    private DataSet.MedalDataSet _data;

	// Use this for initialization
	void Start ()
    {
        // Every row starts hidden, with button index -1, until DrawData runs.
        for (int i = 0; i < 10; i++)
        {
            _titles[i].Set(null);
        }
	}

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void DrawData(int ix,List<DataSet.TitleDataSet> d)
    {
        _name.text = string.Empty;

        for (int i = 0; i < 10; i++)
        {
            // Every toggle is switched off first, so at most the matching title stays on. If no
            // index matches, the header stays empty.
            _titles[i].GetComponent<Toggle>().isOn = false;
            if (i < d.Count)
            {
                _titles[i].Set(d[i]);
                if(ix == d[i].index)
                {
                    _name.text = d[i].name;
                    _titles[i].GetComponent<Toggle>().isOn = true;
                }
            }
            else
            {
                _titles[i].Set(null);
            }
        }
    }
}
