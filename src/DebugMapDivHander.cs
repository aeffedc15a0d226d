/*
 * Dumps game state into fixed-width text columns for a debug view. OnSetPage stores a page number
 * and calls OnChange, which clears all four texts and fills them from the page's table in
 * GameDatas. Table pages spread rows over three Text components, 100 rows each, and pad names with
 * GetSpace so columns line up. Page 5 writes system values and queued dialog and screen flags into
 * _text0 only.
 */
using UnityEngine;

public class DebugMapDivHander : MonoBehaviour
{
    [SerializeField]
    UnityEngine.UI.Text _text0;

    [SerializeField]
    UnityEngine.UI.Text _text1;

    [SerializeField]
    UnityEngine.UI.Text _text2;

    [SerializeField]
    UnityEngine.UI.Text _infotext;

    /// <summary>
    /// 0 enemy units, 1 enemy divisions, 2 active map entries, 3 player units in a division, 4
    /// player divisions, 5 flags; any other value leaves every text empty.
    /// </summary>
    int _page;
    // Use this for initialization
    void Start()
    {
        _text0.text = string.Empty;
        _text1.text = string.Empty;
        _text2.text = string.Empty;
        _infotext.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnSetPage(int n)
    {
        _page = n;
        OnChange();
    }

    /// <summary>
    /// Pads or cuts a name to exactly 10 characters using ideographic spaces, e.g. "abc" becomes
    /// "abc" plus seven of them, and a 12-character name loses its last two; a null name yields ten
    /// spaces.
    /// </summary>
    public string GetSpace(string s)
    {
        s += "　　　　　　　　　　";
        return s.Substring(0, 10);
    }

    public void OnChange()
    {
        _text0.text = string.Empty;
        _text1.text = string.Empty;
        _text2.text = string.Empty;
        _infotext.text = string.Empty;

        int n = 0;
        switch(_page)
        {
            case 0: //unit
                // The header goes into _text0 only, so _text0 shows one line more than the other
                // columns.
                _text0.text = "index unique　　　　　　　 locat standby\n";
                foreach (var d in GameDatas.Instance.userData.UnitData.enemy)
                {
                    string s = string.Format("{0,5} {1} {2,5} {3,7}\n", d.index, GetSpace(d.unique), d.location, d.standby);
                    // Rows 0 to 99 go to _text0, 100 to 199 to _text1, 200 to 299 to _text2; later
                    // rows are counted but not shown.
                    if (n < 100) _text0.text += s;
                    else if (n < 200) _text1.text += s;
                    else if (n < 300) _text2.text += s;
                    n++;
                }
                break;
            case 1: //div
                _text0.text = "index unique　　　　　　　 domin posit standby reinf sta [ai /pr /epr] divs\n";
                foreach (var d in GameDatas.Instance.userData.Divisions.enemy)
                {
                    string s = string.Format("{0,5} {1} {2,5} {3,5} {4,7} {5,5} {6,3} ", d.index, GetSpace(d.unique), d.dominion, d.position, d.GetStandby(), d.reinforcements, d.state);
                    // Bracketed group shows the division's AI value, its own progress and its
                    // enemyDivision progress.
                    s += string.Format("[{0,3}/{1,3}/{2,3}] ", d.enemyDivision.ai, d.progress, d.enemyDivision.progress);
                    s += string.Format("[{0},{1},{2},{3},{4},{5}]\n", d.divs[0], d.divs[1], d.divs[2], d.divs[3], d.divs[4], d.divs[5]);
                    
                    if (n < 100) _text0.text += s;
                    else if (n < 200) _text1.text += s;
                    else if (n < 300) _text2.text += s;
                    n++;
                }
                break;
            case 2: //map
                _text0.text = "index name　　　　　　　　 domin condi divs\n";
                foreach (var d in GameDatas.Instance.userData.fieldMap.GetActiveMapBase())
                {
                    string s = string.Format("{0,5} {1} {2,5} {3,5} [{4},{5},{6},{7},{8},{9},{10},{11},{12},{13}]\n", d.id, GetSpace(d.name), d.dominion, d.condition, d.corps[0], d.corps[1], d.corps[2], d.corps[3], d.corps[4], d.corps[5], d.corps[6], d.corps[7], d.corps[8], d.corps[9]);
                    if (n < 100) _text0.text += s;
                    else if (n < 200) _text1.text += s;
                    else if (n < 300) _text2.text += s;
                    n++;
                }
                break;
            case 3: //userunit
                _text0.text = "index unique　　　　　　　 locat divis standby\n";
                foreach (var d in GameDatas.Instance.userData.UnitData.player)
                {
                    // Units outside any division are skipped and do not advance n, so they take no
                    // row.
                    if (d.division == -1) continue;
                    string s = string.Format("{0,5} {1} {2,5} {3,5} {4,7}", d.index, GetSpace(d.unique), d.location, d.division, d.standby);
                    var skill = d.GetSkillAll().ToArray();
                    // Skill entries 20 to 33 are read as seven name/value pairs, name at i and
                    // value at i+1, which needs an array of at least 34 entries; empty names are
                    // skipped.
                    for (int i = 20; i < 34; i += 2)
                    {
                        if (string.IsNullOrEmpty(skill[i])) continue;
                        s += string.Format("{0}[{1}] ", skill[i], skill[i + 1]);
                    }
                    s += "\n";
                    if (n < 100) _text0.text += s;
                    else if (n < 200) _text1.text += s;
                    else if (n < 300) _text2.text += s;
                    n++;
                }
                break;
            case 4: //userdiv
                _text0.text = "index unique　　　　　　　 domin posit standby sta divs\n";
                foreach (var d in GameDatas.Instance.userData.Divisions.player)
                {
                    string s = string.Format("{0,5} {1} {2,5} {3,5} {4,7} {5,3} ", d.index, GetSpace(d.unique),  d.dominion, d.position, d.GetStandby(), d.state);
                    s += string.Format("[{0},{1},{2},{3},{4},{5}]\n", d.divs[0], d.divs[1], d.divs[2], d.divs[3], d.divs[4], d.divs[5]);
                    if (n < 100) _text0.text += s;
                    else if (n < 200) _text1.text += s;
                    else if (n < 300) _text2.text += s;
                    n++;
                }
                break;
            case 5: //flag
                // Built in a local string and assigned once, since this page fills only _text0.
                string s1 = string.Empty;
                s1 += string.Format("SystemInfo={0}\n", GameDatas.Instance.systemData.systemInfo);
                s1 += string.Format("SystemInfo2={0}\n",GameDatas.Instance.systemData.systemInfo2);
                s1 += string.Format("fieldMap.selectID={0}\n", GameDatas.Instance.userData.fieldMap.selectID);
                s1 += string.Format("fieldMap.selectBgm={0}\n", GameDatas.Instance.userData.fieldMap.selectBgm);
                foreach (var q in GameDatas.Instance.userData.DialogQueue)
                {
                    s1 += string.Format("userData.DialogQueue={0}\n", q.text);
                }
                foreach (var q in GameDatas.Instance.systemData.defaultScreenSet.screenFlag)
                {
                    s1 += string.Format("defaultScreenSet.screenFlag={0}\n", q);
                }
                _text0.text = s1;
                break;
        }
    }
}
