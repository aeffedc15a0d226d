using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Loads the music gallery rows from the ExtraBgmData CSV: column 0 is the track, the key of the
/// music log.
/// </summary>
public class ExtraBgmDataHandler : MonoBehaviour
{
    [Serializable]
    public class TrackData
    {
        public string track;
    }

    [NonSerialized]
    public int nowCount = 0;
    public int maxCount = 0;
    public List<TrackData> trakData = new List<TrackData>();

    public void DataLoad()
    {
        nowCount = 0;
        trakData = new List<TrackData>();
        BinaryLoad.LoadCsv("ExtraBgmData", dat => {
            TrackData d = new TrackData();
            d.track = dat[0];
            trakData.Add(d);
        });
        maxCount = trakData.Count;
    }
}
