/*
 * Loads a CSV text asset from Resources and appends, as textViewControlData pages, the rows of the
 * block whose first column equals a given id. Each row's columns give three pairs of image name
 * and placement, then a sound, a name and the text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class textViewCsvDecoder{

  public string loadPath;
  string[] initPos = {
    "440x0x0x1x1x1",
    "340x0x0x1x1x1",
    "240x0x0x1x1x1",
    "140x0x0x1x1x1",
    "0x0x0x1x1x1",
    "-140x0x0x1x1x1",
    "-240x0x0x1x1x1",
    "-340x0x0x1x1x1",
    "-440x0x0x1x1x1"
  };
  public textViewCsvDecoder(){
  }
  public void setDecode(List<textViewControlData> ar, string fn, string id){
    Debug.Log("setDecode("+fn+")= "+id);
    bool flg = false;
    TextAsset csvFile = Resources.Load(fn) as TextAsset;
    char[] separator = {'\r','\n'};
    string[] tbl = csvFile.text.Split(separator);
    string idc = string.Empty;

    // Lines are split on both CR and LF, so CRLF files yield empty entries, which are skipped. Any
    // line containing // anywhere is treated as a comment.
    for (int i = 0; i < tbl.Length; i++){
      string str = tbl[i];
      string[] wrk1;

      if(string.IsNullOrEmpty(str)){
        continue;
      }
      if(str.IndexOf("//") != -1){
        continue;
      }
      wrk1 = str.Split(new char[]{','});
      string ids = wrk1[0].Replace("\"", string.Empty);
      // A row with an empty first column continues the current block. Collecting starts at the
      // first row whose id matches and stops at the next row with a different non-empty id, so
      // only the first matching block is read.
      if(!string.IsNullOrEmpty(ids)){
        Debug.Log("idc "+ids+" = "+id);
        if(ids == id && flg == false){
          idc = ids;
          flg = true;
        }else if(idc != ids && flg == true){
          break;
        }
      }
      if(flg == true){
        ar.Add(setDecodeLine(str));
      }
    }
  }
  public textViewControlData setDecodeLine(string ln){
    textViewControlData d = new textViewControlData();
    // Quotes are stripped and the row is split on every comma, so the text column cannot contain
    // commas. Each row needs at least ten columns: id, three image and placement pairs, sound,
    // name and text.
    string ln2 = ln.Replace("\"", string.Empty);
    string[] wrk = ln2.Split(',');

    d.image[0].image = wrk[1];
    // An empty placement keeps the defaults: zero position, unit scale and posover false.
    if(!string.IsNullOrEmpty(wrk[2])){
      splitPositions(d.image[0], wrk[2]);
    }

    d.image[1].image = wrk[3];
    if(!string.IsNullOrEmpty(wrk[4])){
      splitPositions(d.image[1], wrk[4]);
    }
    
    d.image[2].image = wrk[5];
    if(!string.IsNullOrEmpty(wrk[6])){
      splitPositions(d.image[2], wrk[6]);
    }
    
    d.sound = wrk[7];
    
    d.name = wrk[8];
    
    d.text = wrk[9];

    return d;

  }
  /// <summary>
  /// The placement string is "posX x posY x scaleX x scaleY x rot", for example "140x0x1x1x0".
  /// float.Parse uses the invariant culture and throws on bad input.
  /// </summary>
  void splitPositions(textViewControlData.textViewControlDataImage p, string s){
    string[] wrk = s.Split('x');
    p.pos = new Vector3(float.Parse(wrk[0], CultureInfo.InvariantCulture), float.Parse(wrk[1], CultureInfo.InvariantCulture), 0.0f);
    p.scale = new Vector3(float.Parse(wrk[2], CultureInfo.InvariantCulture), float.Parse(wrk[3], CultureInfo.InvariantCulture), 0.0f);
    p.rot = float.Parse(wrk[4], CultureInfo.InvariantCulture);
    p.posover = true;
  }
}
