/*
 * Loads the CG gallery table and keeps three parallel lists per row: the entry name, its mode, and
 * a semicolon-separated list of image names. It also counts images. maxCount is the total number
 * of images listed, and nowCount is the number that pass the image log check. A flat list of all
 * names is built lazily on first use.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using CoreSystem;

public class ExtraCgDataHandler : MonoBehaviour
{
    [NonSerialized]
    public int nowCount = 0;
    public int maxCount = 0;
    public List<string> Images;
    public List<string> ImageList = new List<string>();
    public List<int> ImageMode = new List<int>();
    List<string> _ImageListList;
    [SerializeField]
    string _advImages = "advImages";
    
    public List<string> ImageListList
    {
        get
        {
            // Built on first access and cached; later loads do not rebuild it.
            _ImageListList = _ImageListList ?? GetImageList();
            return _ImageListList;
        }
    }
    void Awake()
    {
        // Runs before any Start, so it counts the ImageList present before DataLoads runs in
        // ExtraCgControl.Start.
        GetMaxCount();
    }
    void Start()
    {
    }
    void Update()
    {

    }
    public void DataLoad()
    {
        var nn = 0;
        maxCount = 0;
        Images = new List<string>();
        ImageMode = new List<int>();
        ImageList = new List<string>();
        BinaryLoad.LoadCsv("ExtraCgData", dat => {
            Images.Add(dat[0]);
            ImageMode.Add(int.Parse(dat[1]));
            ImageList.Add(dat[2]);
            var imageLd = dat[2].TrimEnd(';').Split(';');
            maxCount += imageLd.Length;
        });
    }
    public void DataLoads(int nn)
    {
        // Every list is recreated, so a reload never appends to older rows.
        maxCount = 0;
        Images = new List<string>();
        ImageMode = new List<int>();
        ImageList = new List<string>();
        BinaryLoad.LoadCsv("ExtraCgData", dat => {
            var mode = int.Parse(dat[1]);
            // Only rows whose mode is at most nn are kept; with nn 1, modes 0 and 1 load and mode
            // 2 is skipped.
            if (mode <= nn)
            {
                Images.Add(dat[0]);
                ImageMode.Add(int.Parse(dat[1]));
                ImageList.Add(dat[2]);
                var imageLd = dat[2].TrimEnd(';').Split(';');
                // maxCount adds each row's image count; for example, "a;b;c;" is trimmed and split
                // into 3 names.
                maxCount += imageLd.Length;
            }
        });
    }
    public void GetImageLists()
    {
        //assetbundleのファイル検索。アクセスあんまりしたくないんだが仕様がわからないから放置。
        //アクセスしてたら遅いのでアイテムを増やしすぎない方向で
        string filePath = null;
        filePath = BinaryLoad.dataRootAs + "/" + _advImages;
        string[] files = Directory.GetFiles(filePath, "*.bytes", SearchOption.AllDirectories);
        var a = new List<string>(files);
        Debug.Log("filePath= " + files.Length);
        maxCount = 0;

        ImageList.Clear();
        foreach (var img in Images)
        {
            // Matches by substring of the full path, so an entry name also matches any file whose
            // path contains it.
            var aa = a.FindAll(f => f.IndexOf(img) != -1);
            maxCount += aa.Count;
            var imgList = string.Empty;
            foreach (var imgs in aa)
            {
                imgList += Path.GetFileNameWithoutExtension(imgs) + ";";
            }
            imgList = imgList.TrimEnd(';');
            ImageList.Add(imgList);
        }
    }
    public void GetCount()
    {
        nowCount = 0;
        foreach (var value in ImageList)
        {
            // Trimming the trailing ';' keeps an empty last name out of the check.
            string[] values = value.TrimEnd(';').Split(';');
            foreach (var img in values)
            {
                if (GameDatas.Instance.systemData.avgDataControl.CheckImageLog3(img))
                    nowCount++;
            }
        }
    }
    public void GetMaxCount()
    {
        maxCount = ImageListList.Count;
    }
    public List<string> GetImageList()
    {
        List<string> ret = new List<string>();
        for (int i = 0; i < ImageList.Count; i++)
        {
            var values = ImageList[i].TrimEnd(';').Split(';');
            for (int n = 0; n < values.Length; n++)
            {
                // Empty names, such as the one an empty row produces, are skipped.
                if (!string.IsNullOrEmpty(values[n]))
                    ret.Add(values[n]);
            }
        }
        return ret;
    }
}
