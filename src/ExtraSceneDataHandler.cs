/*
 * Holds the scene gallery table as three parallel lists (scene id, title and mode), loaded from a
 * named CSV with the title column picked by text language. Counts are derived on each read. The
 * GetData variants wrap rows in SDATA records that keep their original index. The rows are either
 * filtered by one mode, returned all in order, or grouped by mode with null padding.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;
using CoreSystem;
using AvgSystem;

public class ExtraSceneDataHandler : MonoBehaviour
{
    public List<string> scneData;
    public List<string> scneTitle;
    public List<int> smode;
    /// <summary>
    /// Recounted on every read by checking each scene against the scene log.
    /// </summary>
    public int nowCount { get
        {
            var c = 0;
            for (var i = 0; i < maxCount; i ++)
            {
                if (GameDatas.Instance.systemData.avgDataControl.CheckSceneLog2(scneData[i]))
                    c++;
            }
            return c;
        }
    }
    public int maxCount { get
        {
            return scneData.Count;
        }
    }
    void Start()
    {
    }
    void Update()
    {

    }
    public void DataLoad(string fn)
    {
        scneData = new List<string>();
        scneTitle = new List<string>();
        smode = new List<int>();
        BinaryLoad.LoadCsv(fn, dat => {
            scneData.Add(dat[0]);
            smode.Add(int.Parse(dat[1]));
            // The title column depends on language: column 3 for "us", column 4 for "cn",
            // otherwise column 2.
            if(TextResource.IsMode("us"))
                scneTitle.Add(dat[3]);
            else if(TextResource.IsMode("cn"))
                scneTitle.Add(dat[4]);
            else
                scneTitle.Add(dat[2]);
        });
    }
    public void DataLoads(string fn,int nn)
    {
        
        scneData = new List<string>();
        scneTitle = new List<string>();
        smode = new List<int>();
        BinaryLoad.LoadCsv(fn, dat =>{
            var mode = int.Parse(dat[1]);
            // Rows with a mode above nn are skipped entirely, so the three lists stay the same
            // length.
            if (mode <= nn)
            {
                scneData.Add(dat[0]);
                smode.Add(int.Parse(dat[1]));
                if (TextResource.IsMode("us"))
                    scneTitle.Add(dat[3]);
                else if(TextResource.IsMode("cn"))
                    scneTitle.Add(dat[4]);
                else
                    scneTitle.Add(dat[2]);
            }
        });
    }
    public List<SDATA> GetData(int nn)
    {
        List<SDATA> ret = new List<SDATA>();
        for(var i = 0;i < scneData.Count;i++)
        {
            // An nn of -1 returns every row; otherwise only rows of exactly that mode are
            // returned.
            if(nn == -1 || smode[i] == nn)
            {
                SDATA dat = new SDATA();
                dat.scneData = scneData[i];
                dat.scneTitle = scneTitle[i];
                dat.smode = smode[i];
                dat.idx = i;
                ret.Add(dat);
            }
        }
        return ret;
    }
    public List<SDATA> GetData2()
    {
        List<SDATA> ret = new List<SDATA>();
        for (var i = 0; i < scneData.Count; i++)
        {
            SDATA dat = new SDATA();
            dat.scneData = scneData[i];
            dat.scneTitle = scneTitle[i];
            dat.smode = smode[i];
            dat.idx = i;
            ret.Add(dat);
        }
        return ret;
    }
    public List<SDATA> GetData3(int nn)
    {
        List<SDATA> ret = new List<SDATA>();
        List<SDATA> ret0 = new List<SDATA>();
        List<SDATA> ret1 = new List<SDATA>();
        for (var i = 0; i < scneData.Count; i++)
        {
            SDATA dat = new SDATA();
            dat.scneData = scneData[i];
            dat.scneTitle = scneTitle[i];
            dat.smode = smode[i];
            dat.idx = i;
            // Only modes 0 and 1 are collected; any other mode is left out of the result.
            switch(smode[i])
            {
                case 0:
                    ret0.Add(dat);
                    break;
                case 1:
                    ret1.Add(dat);
                    break;
            }
        }
        Debug.Log("ret0= " + ret0.Count + " ret1= " + ret1.Count);
        // Each group is padded with nulls up to nn but never cut. With nn 432, 40 mode-0 rows and
        // 10 mode-1 rows give 864 entries, with mode-1 starting at 432.
        for (var i = ret0.Count; i < nn; i ++)
        {
            ret0.Add(null);
        }
        for (var i = ret1.Count; i < nn; i++)
        {
            ret1.Add(null);
        }
        ret.AddRange(ret0);
        ret.AddRange(ret1);

        return ret;
    }
    public int[] GetData3c()
    {
        int [] ret = new int[2];
        for (var i = 0; i < smode.Count; i++)
        {
            // Each mode value is used as an index into a two-slot array, so only modes 0 and 1
            // fit.
            ret[smode[i]]++;
        }
        Debug.Log("ret[0]= " + ret[0] + " ret[1]= " + ret[1]);
        return ret;
    }
    public class SDATA
    {
        public string scneData;
        public string scneTitle;
        /// <summary>
        /// idx is the row's position in the source lists, kept so that a padded or filtered list
        /// can still refer back to it.
        /// </summary>
        public int smode;
        public int idx;
    }
}
