/*
 * Draws two title columns, one per medal slot. For each non-null medal it lists the titles whose
 * first medal equals that medal's index. With the all switch on it lists every such title;
 * otherwise it lists only those for that column's position (i+1) or position 0. The medals, switch
 * and selections are stored, so OnCallUpdareDraw and DrawData(int[]) redraw with the same state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DataSet;

public class TitleListHandler : ComponentsBase,ICallUpdareDraw
{
    [SerializeField, SetComponent("TitleList{0}", 2)]
    private TitleListBlockHandler[] _titleLists = new TitleListBlockHandler[2];

    private bool _allSwitch;

    private DataSet.MedalDataSet[] _data = new DataSet.MedalDataSet[2];

    private int[] _selectTitle = { -1, -1 };




    // Use this for initialization
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    public void DrawDataClear()
    {
        // Clears both columns with null medals and no selection.
        DrawData(new DataSet.MedalDataSet[2], false, new int[] { -1, -1 });
    }

    public void DrawData(int[] sel)
    {
        DrawData(_data, _allSwitch, sel);
    }

    public void DrawData(DataSet.MedalDataSet[] d,bool al)
    {
        DrawData(d, al, new int[] { -1, -1 });
    }

    public void DrawData(DataSet.MedalDataSet[] d, bool al, int[] sel)
    {
        _allSwitch = al;

        for (int i = 0; i < 2; i++)
        {
            // d and sel must each have at least two entries; they are stored before drawing so
            // later redraws reuse them.
            _data[i] = d[i];
            _selectTitle[i] = sel[i];
            
            // A null medal gives an empty list, but the selection index is still passed on.
            if (d[i] == null)
            {//未選択
                _titleLists[i].DrawData(_selectTitle[i] ,new List<TitleDataSet>());
                continue;
            }

            var titledata = _userData.titelData;
            var param = _data[i];
            //称号リスト
            List<TitleDataSet> title = new List<TitleDataSet>();

            if (_allSwitch)
            {
                title = titledata.FindAll(a => a.medal[0] == param.index);
            }
            else
            {
                // Column 0 gets titles with pos 1 or 0, and column 1 gets pos 2 or 0, matching the
                // position marks in SingleTitleBlockHandler.
                title = titledata.FindAll(a => a.medal[0] == param.index && (a.pos == (i + 1) || a.pos == 0));   
            }
            _titleLists[i].DrawData(_selectTitle[i], title);
        }
        
    }

    public void OnCallUpdareDraw()
    {
        // Redraws from the stored medals, switch and selections.
        DrawData(_data, _allSwitch, _selectTitle);
    }
}
