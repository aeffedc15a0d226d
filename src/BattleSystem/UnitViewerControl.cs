/*
 * Fills a detail panel for one of twelve battle units. Start loads the passive-skill table and
 * hides the panel, and a coroutine waits for the battle view's makeEnd flag before copying the
 * player and enemy divisions into units, with slots 0-5 for the player and 6-11 for the enemy.
 * ShowPanel calls Init, which clears every widget and then writes the portrait, stats, equipment,
 * rank, tribe text or icons, dialogue line, status-ailment animations and three parallel skill
 * columns, and then slides the panel into view. HidePanel stops the ailment coroutines that Init
 * started and moves the panel off to y 730. Update closes the panel whenever BattleCalc's
 * unLockFlag is false while the panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem
{
    public class UnitViewerControl : MonoBehaviour
    {
        /// <summary>
        /// SetUnitList polls this view, and its makeEnd flag decides when the unit list can be
        /// built.
        /// </summary>
        [SerializeField]
        private BattleView m_ViewBase;
        /// <summary>
        /// Supplies the H101 power and target values that grey out skills in ViewSkillList, and the
        /// unLockFlag that Update watches.
        /// </summary>
        [SerializeField]
        private BattleCalc bc;

        /// <summary>
        /// Holds twelve entries once CreateUnitList has run. Indices 0-5 are the player division's
        /// slots and 6-11 the enemy's, and empty slots hold a blank UnitData so each index lines up
        /// with its slot.
        /// </summary>
        public List<DataSet.UnitData> units;

        public GameObject panel;
        public GameObject status;
        public GameObject skills;
        public GameObject clause;
        public GameObject battleStart;

        public RectTransform imageRect;
        public Image image;
        public List<GameObject> divines;
        public Text title;
        public Image job;
        public Text unique;
        public GameObject leader;
        public Text division;
        public Text parameter;

        /// <summary>
        /// Ten ailment indicators, each driven by a SpriteAnims coroutine. Init maps ailment flags
        /// to these slots in a fixed order that differs from the flag indices.
        /// </summary>
        public List<GameObject> abnormals;
        /// <summary>
        /// Holds the coroutines Init starts on the ailment indicators so HidePanel can stop them.
        /// </summary>
        public List<Coroutine> abnormalCoroutine;

        public Text skillName;
        public Text skillValue;
        public Text skillText;

        public Text level;
        public GameObject hp;
        public List<GameObject> items;
        public Text rank;
        public Text exp;

        public Text tribe;
        public Text tribeText;
        public List<Image> tribeIcons;
        public Text special;
        public Text specialText;
        public List<Image> specialIcons;

        public Text script;
        public Text comment;

        public Text cost;
        public Text loyalty;
        public Text categorize;

        /// <summary>
        /// True between ShowPanel and HidePanel. Update only auto-closes the panel while this is
        /// set.
        /// </summary>
        public bool isShow;

        /// <summary>
        /// Applied to the portrait of a unit with DEATH set. Every other unit gets null, the
        /// default material.
        /// </summary>
        public Material grayscale;
        /// <summary>
        /// Indexed by the integer value of HDDataSetDef.ENUMTRIBE. In the "us" text mode it
        /// supplies both the tribe icons and the special icons.
        /// </summary>
        public List<Sprite> tribeIconsList;
        /// <summary>
        /// Start replaces this with the table read by BinaryLoad. ViewSkillList looks up each
        /// skill's name and comment here by id.
        /// </summary>
        private List<DataSet.PassiveDataSet> passive = new List<DataSet.PassiveDataSet>();
        private Material normal;

        /// <summary>
        /// The skill name, value and description columns. Init creates fresh builders for each
        /// unit, and ViewSkillList prepends to all three together so their rows stay aligned.
        /// </summary>
        private System.Text.StringBuilder sk;
        private System.Text.StringBuilder sv;
        private System.Text.StringBuilder st;
        
        // Use this for initialization
        void Start()
        {
            // Both lists are created before HidePanel runs, because HidePanel iterates
            // abnormalCoroutine.
            units = new List<DataSet.UnitData>();
            abnormalCoroutine = new List<Coroutine>();

            passive = BinaryLoad.ReadDataSet<DataSet.PassiveDataSet>();

            HidePanel();
            // The list is built in a coroutine because it must wait for the battle view to finish
            // setting up. Init indexes units, so it needs this coroutine to have completed.
            StartCoroutine(SetUnitList());
        }

        private IEnumerator SetUnitList()
        {
            // Yields one frame per pass until the view reports makeEnd.
            while (!m_ViewBase.makeEnd)
            {
                yield return 0;
            }

            CreateUnitList();
        }

        /// <summary>
        /// u is an index into units, and indexes above 5 are enemy slots.
        /// </summary>
        private void SetFlip(int u)
        {
            Vector2 v = image.GetComponent<RectTransform>().pivot;
            // Enemy portraits are mirrored with a -1 x scale on imageRect, shifted 50 to the left,
            // and have their pivot moved right by 0.1. For example, a sprite whose pivot x is 256
            // gets a normalised pivot of 0.5 on the player side and 0.6 on the enemy side.
            if (u > 5)
            {
                imageRect.localScale = new Vector3(-1f, 1f, 1f);
                image.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50f, image.GetComponent<RectTransform>().anchoredPosition.y);
                v.x = ((float)image.GetComponent<Image>().sprite.pivot.x / 512f) + 0.1f;
            }
            else
            {
                imageRect.localScale = new Vector3(1f, 1f, 1f);
                image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, image.GetComponent<RectTransform>().anchoredPosition.y);
                v.x = ((float)image.GetComponent<Image>().sprite.pivot.x / 512f);
            }
            // The pivot y is left as it was, and only x is replaced.
            image.GetComponent<RectTransform>().pivot = v;
        }

        /// <summary>
        /// Expects eight values: the pow, def, spd and wis values Init passes in 0-3, and the
        /// matching base values in 4-7. Each line shows the current value padded to three columns
        /// and its difference from base. For example, 120 over a base of 100 gives [120 (+20)], and
        /// 95 over 100 gives [ 95 ( -5)]. The labels come from the scene_battle text resource.
        /// </summary>
        private string SetParams(params int[] sta)
        {
            string a = CoreSystem.TextResource.Get("scene_battle", "攻撃");
            string d = CoreSystem.TextResource.Get("scene_battle", "防御");
            string s = CoreSystem.TextResource.Get("scene_battle", "速度");
            string w = CoreSystem.TextResource.Get("scene_battle", "知力");
            // The format's zero section prints a padded 0 with no sign, so an unchanged stat shows
            // neither + nor -.
            string sb = string.Format("<color=red>" + a + "[{0,3} ({1,3})]</color>\n", sta[0], (sta[0] - sta[4]).ToString("+###;-###; ##0"));
            sb += string.Format("<color=orange>" + d + "[{0,3} ({1,3})]</color>\n", sta[1], (sta[1] - sta[5]).ToString("+###;-###; ##0"));
            sb += string.Format("<color=lime>" + s + "[{0,3} ({1,3})]</color>\n", sta[2], (sta[2] - sta[6]).ToString("+###;-###; ##0"));
            return sb += string.Format("<color=cyan>" + w + "[{0,3} ({1,3})]</color>\n", sta[3], (sta[3] - sta[7]).ToString("+###;-###; ##0"));
        }

        private void CreateUnitList()
        {
            // battling[0] indexes the player division list and battling[1] the enemy list. Each of
            // the two loops always adds exactly six entries.
            DataSet.DivisionData s = GameDatas.Instance.userData.Divisions.player[GameDatas.Instance.userData.gameData.battling[0]];
            for(int i = 0; i < 6; i++)
            {
                // An empty slot still adds a blank UnitData, so enemy units start at index 6
                // however many player slots are filled.
                if(!s.CheckUnit(i))
                {
                    units.Add(new DataSet.UnitData());
                }
                else
                {
                    units.Add(s.unit[i]);
                }
            }
            s = GameDatas.Instance.userData.Divisions.enemy[GameDatas.Instance.userData.gameData.battling[1]];
            for (int i = 0; i < 6; i++)
            {
                if (!s.CheckUnit(i))
                {
                    units.Add(new DataSet.UnitData());
                }
                else
                {
                    units.Add(s.unit[i]);
                }
            }
        }

        /// <summary>
        /// Resets every widget Init writes, so anything a unit leaves unset, such as unused divine
        /// or equipment slots, does not keep the previous unit's values.
        /// </summary>
        private void Clear()
        {
            image.sprite = null;
            foreach(GameObject o in divines)
            {
                o.GetComponent<Image>().sprite = null;
                o.SetActive(false);
            }
            title.text = string.Empty;
            job.sprite = null;
            unique.text = string.Empty;
            leader.SetActive(false);
            division.text = string.Empty;
            // All-zero input makes every stat read 0 with no difference.
            parameter.text = SetParams(new int[8]);
            foreach(GameObject o in abnormals)
            {
                // Stops the indicator animations. HidePanel separately stops the coroutines and
                // deactivates the objects.
                o.GetComponent<SpriteAnims>().Stop();
            }
            skillName.text = string.Empty;
            level.text = "Lv.0";
            hp.transform.Find("gauge").GetComponent<Image>().fillAmount = 0f;
            hp.transform.Find("text").GetComponent<Text>().text = string.Format("HP:{0,5}", 0);
            foreach(GameObject o in items)
            {
                o.GetComponent<Image>().sprite = null;
                o.transform.Find("text").GetComponent<Text>().text = string.Empty;
                o.SetActive(false);
            }
            rank.text = "E";
            exp.text = string.Format("Ex:{0,8}", 0);
            script.text = string.Empty;
            comment.text = string.Empty;
            cost.text = string.Empty;
            loyalty.text = string.Empty;
            categorize.text = string.Empty;
        }

        /// <summary>
        /// The unit's division is found by matching the unit's division field against each
        /// division's index, in the enemy list when u is above 5 and in the player list otherwise.
        /// </summary>
        public void Init(int u)
        {
            Clear();
            DataSet.UnitData unit = units[u];
            DataSet.DivisionData divisionData = u > 5 ? GameDatas.Instance.userData.Divisions.enemy.Find(a => a.index == unit.division)
                : GameDatas.Instance.userData.Divisions.player.Find(a => a.index == unit.division);
            // The portrait path uses the first entry of image1.
            image.sprite = BinaryLoad.LoadSprite("unit/" + unit.unitDatas.image1[0], 0.5f, 0.5f, BinaryLoad.LoadType.Auto);

            // SetFlip runs after this and sets anchoredPosition again, keeping the y set here and
            // changing only x.
            ChangeScale(unit.unitDatas.id);

            // Dead units are drawn with the grayscale material. Others get null, which restores
            // the default UI material.
            if (unit.DEATH)
            {
                image.material = grayscale;
            }
            else
            {
                image.material = null;
            }
            SetFlip(u);
            unique.text = unit.unique;
            job.sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/job0" + unit.job);
            // A divine value of -1 marks an empty slot. Any other value picks the matching divine0
            // sprite and shows divines[i].
            for (int i = 0; i < unit.divine.Count; i++)
            {
                if (unit.divine[i] == -1)
                {
                    continue;
                }

                divines[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/divine0" + unit.divine[i]);
                divines[i].SetActive(true);
            }
            parameter.text = SetParams(
                unit.status.pow,
                unit.status.def,
                unit.status.spd,
                unit.status.wis,
                unit.battle.baseStatus[0],
                unit.battle.baseStatus[1],
                unit.battle.baseStatus[2],
                unit.battle.baseStatus[3]
            );
            division.text = divisionData.unique;
            // The division's leader is a slot index within its own six, so an enemy index is
            // reduced by 6 first; for example, u 8 is compared with slot 2. The resulting active
            // state of leader also decides later whether leader skills are listed.
            if (divisionData.leader == (u > 5 ? u - 6 : u))
            {
                leader.SetActive(true);
            }
            level.text = "Lv." + unit.level;
            exp.text = string.Format("Ex:{0,8}", unit.exp);
            hp.transform.Find("gauge").GetComponent<Image>().fillAmount = unit.hp.Per;
            hp.transform.Find("text").GetComponent<Text>().text = string.Format("HP:{0,5}", unit.hp.now);
            // Equipment with equipID -1 is skipped. The label prefers the name of the itemDatas
            // entry with the same id and falls back to the equip's own name. The icon uses equipID
            // padded to two digits, so 7 loads ui_icon_item07.
            for (int i = 0; i < unit.equip.Count; i++)
            {
                if (unit.equip[i].equipID == -1)
                {
                    continue;
                }
                string eText = unit.equip[i].name;

                if (GameDatas.Instance.userData.itemDatas.Find(a => a.id == unit.equip[i].id) is DataSet.ItemDataSet ds)
                {
                    eText = ds.name;
                }

                items[i].GetComponent<Image>().sprite = Resources.Load<Sprite>(CoreSystem.TextResource.mode + "/battles/ui_icon_item" + unit.equip[i].equipID.ToString("00"));
                items[i].transform.Find("text").GetComponent<Text>().text = eText;
                items[i].SetActive(true);
            }
            cost.text = "cost：" + unit.cost;
            string mo = CoreSystem.TextResource.Get("scene_battle", "士気");
            string kunsho = CoreSystem.TextResource.Get("scene_battle", "武勲");
            // A loyalty under 250 is shown in red, and 250 or above in white.
            loyalty.text = mo + ":" + string.Format("<color={0}>{1}</color>", unit.loyalty < 250 ? "red" : "white", unit.loyalty) + "　" + kunsho + ":" + unit.valor;
            rank.text = SetRank(unit.rank);
            // All tribe and special icons are disabled and both texts emptied first, so a text
            // mode that matches neither case leaves this section blank.
            for (int i = 0; i < tribeIcons.Count; i++)
            {
                tribeIcons[i].enabled = false;
            }
            for (int i = 0; i < specialIcons.Count; i++)
            {
                specialIcons[i].enabled = false;
            }
            tribeText.text = string.Empty;

            specialText.text = string.Empty;
            switch (CoreSystem.TextResource.mode)
            {
                // Each character of the tribe and special strings is parsed as an ENUMTRIBE member
                // name, and its value picks a sprite from tribeIconsList. Icon i shows character
                // i, so neither string may be longer than its icon list.
                case "us":
                    for (int i = 0; i < unit.tribe.Length; i++)
                    {
                            tribeIcons[i].enabled = true;
                            tribeIcons[i].sprite = tribeIconsList[(int)System.Enum.Parse(typeof(HDDataSetDef.ENUMTRIBE), unit.tribe.Substring(i, 1))];
                    }
                    for(int i = 0; i < unit.special.Length; i++)
                    {
                            specialIcons[i].enabled = true;
                            specialIcons[i].sprite = tribeIconsList[(int)System.Enum.Parse(typeof(HDDataSetDef.ENUMTRIBE), unit.special.Substring(i, 1))];
                    }
                    break;
                // In these modes each character is instead used as a key into the scene_battle
                // text resource and appended after the leading separator.
                case "jp":
                case "cn":
                    tribeText.text = "：";
                    specialText.text = "：";

                    for(int i = 0; i < unit.tribe.Length; i++)
                    {
                        tribeText.text += CoreSystem.TextResource.Get("scene_battle", unit.tribe.Substring(i, 1));
                    }

                    Debug.Log("特攻：" + unit.special + " / " + unit.special.Length);

                    for (int i = 0; i < unit.special.Length; i++)
                    {
                        specialText.text += CoreSystem.TextResource.Get("scene_battle", unit.special.Substring(i, 1));
                    }
                    break;
            }
            // title must hold at least two entries, and their names are joined with a space.
            title.text = unit.title[0].name + " " + unit.title[1].name;
            // Both the dialogue line chosen by loyalty and the comment have semicolons and
            // full-width spaces stripped.
            script.text = GetScriptText(unit);
            script.text = script.text.Replace(";", string.Empty);
            script.text = script.text.Replace("　", string.Empty);
            comment.text = unit.comment.Replace(";", string.Empty);
            comment.text = comment.text.Replace("　", string.Empty);
            string t = CoreSystem.TextResource.Get("scene_battle", unit.unitDatas.type);
            categorize.text = t + " : " + unit.unitDatas.name;

            // ailment is read by fixed index. The checks below map indexes 4, 3, 2, 1, 6, 5, 7, 8,
            // 9 and 10 to indicator slots 0 through 9, in that order.
            List<int> ailment = unit.skills.skills.GetAilment();
            int h = 0;
            // h is the sum of power over every skill entry returned for id H103, and it is passed
            // to the indicator driven by ailment[1]. With two entries of power 10 and 15, the
            // indicator gets 25.
            List<SkillConfig.SkillBase> k = unit.skills.skills.GetSkillId("H103");
            foreach(SkillConfig.SkillBase y in k)
            {
                h += y.power;
            }
            if(ailment[4] == 1)
            {
                // Each started coroutine is recorded so HidePanel can stop it. The second argument
                // is the number handed to the indicator: a value from the unit's battle data, h,
                // or 0.
                abnormalCoroutine.Add(StartCoroutine(abnormals[0].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "魅"), unit.battle.CalcH106)));
            }     
            if(ailment[3] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[1].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "呪"), 0)));
            }
            if(ailment[2] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[2].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "痺"), unit.battle.CalcH104)));
            }
            if(ailment[1] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[3].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "毒"), h)));
            }
            if(ailment[6] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[4].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "解"), 0)));
            }
            if(ailment[5] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[5].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "封"), 0)));
            }
            if(ailment[7] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[6].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "攻"), unit.battle.CalcH109)));
            }
            if(ailment[8] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[7].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "防"), unit.battle.CalcH110)));
            }
            if(ailment[9] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[8].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "速"), unit.battle.CalcH111)));
            }
            if(ailment[10] == 1)
            {
                abnormalCoroutine.Add(StartCoroutine(abnormals[9].GetComponent<SpriteAnims>().Play(CoreSystem.TextResource.Get("scene_battle", "知"), unit.battle.CalcH112)));
            }
            // The builders are recreated on each call, so a previous unit's rows never carry over.
            sk = new System.Text.StringBuilder();
            sv = new System.Text.StringBuilder();
            st = new System.Text.StringBuilder();
            int c = 0;
            // d is 0 for a player unit and 1 for an enemy, and it is passed only with the base
            // skill list. The title, equipment and leader lists pass -2 instead.
            int d = u > 5 ? 1 : 0;
            // c counts the rows written so far and is threaded through each call. The order base,
            // title, equipment, leader matters because ViewSkillList prepends, so the last list
            // called appears at the top.
            c = ViewSkillList(d, c, unit.unitDatas.skillBase, "#fffacd", unit);
            c = ViewSkillList(-2, c, unit.skillTitle, "magenta", unit);
            c = ViewSkillList(-2, c, unit.skillEquip, "cyan", unit);
            if(leader.activeSelf)
            {
                c = ViewSkillList(-2, c, unit.unitDatas.leader, "red", unit);
            }
            skillText.text = st.ToString();
            skillName.text = sk.ToString();
            skillValue.text = sv.ToString();
        }

        /// <summary>
        /// Adds one row per skill with a non-empty id to the three builders and returns c increased
        /// by the number of rows added. Rows are inserted at the front, so later skills appear
        /// above earlier ones. For rows A then B, the name column becomes B, a newline, then A. br
        /// is empty only for the very first row overall (c is 0), which ends up at the bottom with
        /// no trailing newline.
        /// </summary>
        private int ViewSkillList(int d, int c, List<DataSet.SkillData> skill, string color, DataSet.UnitData u)
        {
            string s = color;
            for (int i = 0; i < skill.Count; i++)
            {
                // Empty ids are skipped and do not count toward c.
                if (skill[i].id == string.Empty)
                {
                    continue;
                }
                List<SkillConfig.SkillBase> ce = u.skills.skills.GetSkillId(skill[i].id);
                // A row is greyed when its position i is below bc.GetPowerH101() and d equals
                // bc.GetTargetH101(), when the unit is dead, or when the unit has no skill entry
                // for this id. Otherwise it takes the list colour, which is restored from s on
                // each pass because color is reassigned.
                if((i < bc.GetPowerH101() && d == bc.GetTargetH101()) || u.DEATH || ce.Count == 0)
                {
                    color = "#808080";
                }
                else
                {
                    color = s;
                }
                // Find returns null when no passive entry has this id, so every non-empty id shown
                // here needs an entry in the table.
                string n = passive.Find(a =>  a.id == skill[i].id).name;
                string o = passive.Find(a =>  a.id == skill[i].id).comment;
                string br = c == 0 ? string.Empty : "\n";
                // A power of 0 shows [---] in the value column, and any other power is
                // right-aligned to three characters.
                if (skill[i].power == 0)
                {
                    sk.Insert(0, string.Format("<color={0}>{1,-5}</color>{2}", color, n, br));
                    sv.Insert(0, string.Format("<color={0}>[---]</color>{1}", color, br));
                }
                else
                {
                    sk.Insert(0, string.Format("<color={0}>{1,-5}</color>{2}", color, n, br));
                    sv.Insert(0, string.Format("<color={0}>[{1,3}]</color>{2}", color, skill[i].power, br));
                }
                // When the unit has no entry for the id, the description row is left empty but
                // still takes a line, so the three columns stay aligned.
                if (ce.Count > 0)
                {
                    st.Insert(0, color == "#808080" ? "<color=#808080>" + o + "</color>" + br : o + br);
                }
                else
                {
                    st.Insert(0, string.Empty + br);
                }
                c++;
            }
            return c;
        }

        /// <summary>
        /// Picks a line from script by loyalty band: above 750, above 550, above 350, above 150,
        /// and otherwise the lowest band. Each band number, 4 down to 0, goes through
        /// TextResource.iMode with 5. A loyalty of exactly 750 falls in the above-550 band and
        /// gives iMode(3, 5).
        /// </summary>
        private string GetScriptText(DataSet.UnitData un)
        {
            if(un.loyalty > 750)
            {
                return un.script[CoreSystem.TextResource.iMode(4, 5)];
            }
            if(un.loyalty > 550)
            {
                return un.script[CoreSystem.TextResource.iMode(3, 5)];
            }
            if(un.loyalty > 350)
            {
                return un.script[CoreSystem.TextResource.iMode(2, 5)];
            }
            if(un.loyalty > 150)
            {
                return un.script[CoreSystem.TextResource.iMode(1, 5)];
            }
            return un.script[CoreSystem.TextResource.iMode(0, 5)];
        }

        /// <summary>
        /// Maps 0-17 to E, E+, E++ up through S++, three steps per letter, so 10 gives B+. Any
        /// other value, including a negative one, gives R.
        /// </summary>
        private string SetRank(int r)
        {
            string rank;
            switch(r)
            {
                case 0:
                    rank = "E";
                    break;
                case 1:
                    rank = "E+";
                    break;
                case 2:
                    rank = "E++";
                    break;
                case 3:
                    rank = "D";
                    break;
                case 4:
                    rank = "D+";
                    break;
                case 5:
                    rank = "D++";
                    break;
                case 6:
                    rank = "C";
                    break;
                case 7:
                    rank = "C+";
                    break;
                case 8:
                    rank = "C++";
                    break;
                case 9:
                    rank = "B";
                    break;
                case 10:
                    rank = "B+";
                    break;
                case 11:
                    rank = "B++";
                    break;
                case 12:
                    rank = "A";
                    break;
                case 13:
                    rank = "A+";
                    break;
                case 14:
                    rank = "A++";
                    break;
                case 15:
                    rank = "S";
                    break;
                case 16:
                    rank = "S+";
                    break;
                case 17:
                    rank = "S++";
                    break;
                default:
                    rank = "R";
                    break;
            }
            return rank;
        }

        /// <summary>
        /// Units whose id is in this list get a 384 by 384 portrait placed at y 50. All others get
        /// 512 by 512 at y 105.
        /// </summary>
        private void ChangeScale(string id)
        {
            bool flag = false;
            switch (id)
            {
                case "m0043":
                case "m0282":
                case "m0288":
                case "m0291":
                case "m0303":
                case "m0309":
                case "m0489":
                case "m0008":
                case "m0162":
                case "m0340":
                case "m0345":
                case "m0382":
                case "m0504":
                case "m1034":
                case "m0157":
                case "m0310":
                case "m0081":
                case "m0082":
                case "m0220":
                case "m0292":
                case "m0293":
                case "m0304":
                case "m0512":
                case "m0158":
                case "m0179":
                case "m0181":
                case "m0380":
                case "m0383":
                case "m0384":
                case "m0388":
                case "m0389":
                case "m0486":
                case "m0498":
                case "m0515":
                case "m0546":
                case "m0553":
                case "m0521":
                case "m1019":
                case "m0054":
                case "m0128":
                case "m0259":
                case "m0264":
                case "m0271":
                case "m0287":
                case "m0305":
                case "m0297":
                case "m0298":
                case "m0301":
                case "m0308":
                case "m0354":
                case "m0506":
                case "m0532":
                case "m0536":
                case "m0548":
                case "m0618":
                case "m1058":
                case "m1059":
                    {
                        flag = true;
                        break;
                    }

            }
            if (flag)
            {
                image.GetComponent<RectTransform>().sizeDelta = new Vector2(384f, 384f);
                image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 50f);
            }
            else
            {
                image.GetComponent<RectTransform>().sizeDelta = new Vector2(512f, 512f);
                image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 105f);
            }
        }
        
        /// <summary>
        /// Init runs before the panel is moved to the origin, so the panel appears already filled.
        /// </summary>
        public void ShowPanel(int u)
        {
            isShow = true;
            Init(u);
            panel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// Called from Start and from OnClose. The panel is moved off to y 730 rather than
        /// deactivated.
        /// </summary>
        public void HidePanel()
        {
            foreach (Coroutine c in abnormalCoroutine)
            {
                StopCoroutine(c);
            }
            foreach (GameObject o in abnormals)
            {
                o.SetActive(false);
            }
            panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 730f);
            isShow = false;
            Debug.Log("ユニット詳細パネル消去");
        }
        /// <summary>
        /// Hands modal selection back to battleStart before hiding. Update calls this with null
        /// event data.
        /// </summary>
        public void OnClose(CoreSystem.coreButtonEventData b)
        {
            CoreModalControl.Instance.SetSelect(battleStart);
            HidePanel();
        }
        private void Update()
        {
            // Closes the panel as soon as bc.unLockFlag turns false while the panel is shown.
            if(isShow && !bc.unLockFlag)
            {
                OnClose(null);
            }
        }
    }
}
