/*
 * Builds and draws a 5×5 research grid for one of nine pages. SetupMatrixData ticks the page
 * toggle and turns the user's research entries for that page into a 25-slot list that records each
 * cell's neighbours. SetMatrixEnable then marks the neighbours of entries whose IsNextOpen is set
 * as open. DrawData pushes the slots into the 25 cell handlers and wires selection navigation.
 * OnCallUpdareDraw reruns opening, drawing, the level display and the page toggles, all on the
 * shared _datas list that SetupMatrixData fills. SetLevelUp, GetExp and GetData index that same
 * list by cell number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using Conditions;
using DataSet;

public class ResearchListHandler :  ComponentsBase ,ICallUpdareDraw
{
    [SerializeField,SetComponent("top/level")]
    private valueControl _level=null;
    [SerializeField,SetComponent("top/levelbar")]
    private valueControl _levelbar=null;
    [SerializeField, SetComponent("top/pages/Toggle{0}",9)]
    private Toggle[] _Toggle = null;
    [SerializeField, SetComponent("matrix/Res{0}",25)]
    private ResUnitHandler[] _Res = null;
    [SerializeField, SetComponent("matrix")]
    private coreSelectedEventExpander _reciever = null;

    /// <summary>
    /// Cell list for the current page: 25 slots indexed by each entry's row, with null where the
    /// page has no entry.
    /// </summary>
    private List<matrixDatas> _datas = null;
    private ResearchMatrixFunctions _function = new ResearchMatrixFunctions();
    /// <summary>
    /// One occupied grid cell: its research entry plus the cell indices (0–24) of its four
    /// neighbours, where -1 means there is no usable neighbour in that direction.
    /// </summary>
    public class matrixDatas
    {
        public int right =-1;
        public int left = -1;
        public int down = -1;
        public int up = -1;
        public ResearchMatrixSet data = null;
    }

    void Start()
    {
    }

	void Update ()
    {
        
	}

    /// <summary>
    /// ドラワー用オープン
    /// </summary>
    public void SetPageOpen()
    {
        ResearchMatrixConditions cond = new ResearchMatrixConditions();
        // Each of the nine page toggles is enabled by the condition with the same index.
        for (int i = 0; i < 9; i++)
        {
            _Toggle[i].interactable = cond.GetConditions(i);
        }
    }

    public void DrawDataLevel()
    {
        // Lab experience gives both values. With 37 exp, the level is 37/10+1 = 4 and the bar
        // shows 37%10 = 7.
        _level.value1 = (_userData.forceData.labExp/10)+1;
        _levelbar.value1 = _userData.forceData.labExp % 10;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="d"></param>
    public void DrawData(List<matrixDatas> d )
    {

        // A null list leaves the cells and _datas as they were.
        if (d == null)
        {
            return;
        }

        _datas = d;

        // d is read as exactly 25 slots, one per cell handler, in row-major order. An empty slot
        // hides its handler.
        for (int i=0;i<25;i++)
        {
            if (d[i] != null)
            {
                _Res[i].Set(d[i].data);
                _Res[i].SetActive(true, i);
            }
            else
            {
                _Res[i].SetActive(false, i);
            }
        }

        // Navigation is built over all 25 handlers, hidden ones included. The 5 is the grid width,
        // and the side setter links the outer edges to the matrix receiver's navigation.
        var arr = NavigationSetters.ConvertArray<Selectable, ResUnitHandler>(_Res);

        NavigationSetters.SetterSelectable(arr, 5);
        NavigationSetters.SideSetterSelectable(arr, _reciever.navigation);
    }
    public void OnCallUpdareDraw()
    {
        // Opening runs before drawing, so neighbours opened in this pass are already marked when
        // the cells are drawn.
        SetMatrixEnable(_datas);
        DrawData(_datas);
        DrawDataLevel();
        SetPageOpen();
    }

    /// <summary>
    /// ページを検索・リストに追加する
    /// </summary>
    /// <param name="n">ページ数</param>
    /// <returns>リスト情報</returns>
    private List<ResearchMatrixSet> GetPage(int n)
    {
        List<ResearchMatrixSet> ret = new List<ResearchMatrixSet>();
        // The entry's row field doubles as its cell index 0–24 on that page.
        foreach(var v in _userData.ResearchMatrixData)
        {
            if (v.page == n)
            {
                ret.Add(v);
            }
        }
        return ret;
    }

    /// <summary>
    /// 関係図の設定
    /// </summary>
    /// <param name="n"></param>
    public void SetupMatrixData(int n)
    {
        _Toggle[n].isOn = true;
        // Replaces _datas with the new page. Nothing is redrawn until DrawData or OnCallUpdareDraw
        // runs.
        _datas = SetMatrixData(n);
    }
    private List<matrixDatas> SetMatrixData(int n)
    {
        List<matrixDatas> ret = new List<matrixDatas>();
        for (int i = 0; i < 25; i++)
        {
            ret.Add(null);
        }

        var page = GetPage(n);
        foreach (var s in page)
        {
            matrixDatas mat = new matrixDatas();
            // Edges come from the 5-column layout. For row 9, 9%5 == 4 puts it on the right edge,
            // so right = -1, left = 8, down = 14 and up = 4.
            mat.right = (s.row % 5 == 4)? -1: s.row + 1;
            mat.left = (s.row % 5 == 0)? -1: s.row - 1;
            mat.down = (s.row >= 20)? -1: s.row + 5;
            mat.up = (s.row <= 4)? -1: s.row - 5;
            mat.data = s;

            // If two entries share a row, the later one overwrites the earlier one.
            ret[s.row] = mat;
        }

        // Runs only after every entry is placed, so each link can be checked against the full
        // grid. Links to empty cells become -1, and opening then follows only occupied cells.
        foreach (var a in ret)
        {
            if (a == null)
            {
                continue;
            }

            if (a.right != -1 && ret[a.right] == null)
            {
                a.right = -1;
            }
            if (a.left != -1 && ret[a.left] == null)
            {
                a.left = -1;
            }
            if (a.down != -1 && ret[a.down] == null)
            {
                a.down = -1;
            }
            if (a.up != -1 && ret[a.up] == null)
            {
                a.up = -1;
            }
        }

        return ret;
    }

    /// <summary>
    /// 関係図の可否判定
    /// </summary>
    public void SetupMatrixEnable()
    {
        SetMatrixEnable(_datas);
    }


    /// <summary>
    /// 関係図の可否判定
    /// </summary>
    private void SetMatrixEnable(List<matrixDatas> mat)
    {

        //可否判定
        foreach (var d in mat)
        {
            if (d == null)
            {
                continue;
            }
                
            // open is only ever set to true here. Repeated calls therefore only add opened cells,
            // and a cell opened in this pass can open its own neighbours only if its IsNextOpen is
            // already true.
            if (d.data.IsNextOpen)
            {//完了している

                if (d.right != -1)
                {
                    mat[d.right].data.open = true;
                }

                if (d.left != -1)
                {
                    mat[d.left].data.open = true;
                }

                if (d.down != -1)
                {
                    mat[d.down].data.open = true;
                }

                if (d.up != -1)
                {
                    mat[d.up].data.open = true;
                }
            }


        }
    }

    public void SetLevelUp(int n)
    {
        // Acts only on a cell that is open and not yet complete. The entry's function runs with
        // the entry as its sole argument, and then the entry's exp is added to lab experience.
        if (_datas[n].data.open && !_datas[n].data.IsComp)
        {//発見されていて、未完了

            _function.callFunction(_datas[n].data.GetFunction(), new object[] { _datas[n].data }, null);
            _userData.forceData.labExp += _datas[n].data.exp;
        }
    }

    public int GetExp(int n)
    {
        // An empty cell reports 0 exp.
        if (_datas[n] != null)
        {
            return _datas[n].data.exp;
        }
        return 0;
    }

    public ResearchMatrixSet GetData(int n)
    {
        return _datas[n].data;  
    }
}
