/*
 * Plays the battle scene from a stream of text cues. OnExecCue reads the first tag, decodes the
 * rest into a code object and starts a coroutine that animates units, status panels, plates,
 * cut-ins, field values or result screens. Twelve unit slots are shared by every handler: slots
 * 0–5 belong to side 0 and slots 6–11 to side 1. Cues build on earlier ones: make cues fill _make
 * before regist builds the field, regist fills _regist before open shows it, and the data cues
 * fill result fields before the result screens read them. Every handler calls EndSynchronized once
 * when its work ends, and most durations are scaled by the player's battle-speed options through
 * SetWait and SetMove.
 */
namespace BattleSystem
{
    using CoreSystem;
    using DG.Tweening;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The private code objects below keep decoded cue data between cues, so they live for the
    /// whole battle and are read by later handlers rather than passed along.
    /// </summary>
    public class BattleView : ViewBase
    {
        /// <summary>
        /// Fixed padding that SetWait and SetMove add when their flag is set. It is also the
        /// threshold below which moveTime counts as motion switched off, in CameraMotion and in the
        /// attack and defend moves.
        /// </summary>
        [UnityEngine.HideInInspector]
        public float miniWait = 0.1f;
        [UnityEngine.SerializeField]
        private BattleUiHandler m_battleUiHandler;
        [UnityEngine.SerializeField]
        private GameObject fadePanel;
        /// <summary>
        /// Its Camera component is cached in viewCamera at Start and handed to every script, plate
        /// and damage popup that places HUD elements over the units. CameraMotion tweens this
        /// transform directly.
        /// </summary>
        [UnityEngine.SerializeField, CheckComponent("Main Camera")]
        private GameObject MainCamera;
        /// <summary>
        /// Read only when attack or defend scripts are shown, to pick the speaking unit's unique
        /// name and attack line by division and unit index.
        /// </summary>
        [UnityEngine.SerializeField]
        private BattleCalc calc;
        [UnityEngine.SerializeField]
        private GameObject HUD;
        [UnityEngine.SerializeField]
        private GameObject HUD2;
        /// <summary>
        /// Builds the background through CreateStage and starts the battle music. BattleInit and
        /// ViewFinalResult reuse it with different scenery keys.
        /// </summary>
        [UnityEngine.SerializeField]
        private GameObject stage;
        /// <summary>
        /// A single image reused for the opening plate, the next-round plate and the encounter
        /// plate. Encount moves and resizes it, so NextRound puts it back at engagePos and makes it
        /// opaque again before sliding it.
        /// </summary>
        [UnityEngine.SerializeField]
        private GameObject engage;
        /// <summary>
        /// Parent of the instantiated status panels. Later handlers find a slot's panel here by its
        /// name statusNN, so Makes must have run for a slot before anything looks it up.
        /// </summary>
        [UnityEngine.SerializeField]
        private GameObject status;
        [UnityEngine.SerializeField]
        private GameObject round;
        [UnityEngine.SerializeField]
        private GameObject field;
        [UnityEngine.SerializeField]
        private GameObject difference;
        [UnityEngine.SerializeField]
        private GameObject cutin;
        [UnityEngine.SerializeField]
        private GameObject skillField;
        /// <summary>
        /// Holds the EncountControl that shows the encounter screen, its side totals, damage,
        /// killed units and result.
        /// </summary>
        [UnityEngine.SerializeField]
        private GameObject encountPanel;
        [UnityEngine.SerializeField]
        private GameObject basePanel;
        [UnityEngine.SerializeField]
        private GameObject ResultPanel;
        [UnityEngine.SerializeField]
        private GameObject FinalResultPanel;
        [UnityEngine.SerializeField]
        private GameObject encountExplosion;
        [UnityEngine.SerializeField]
        private GameObject battleScript;
        [UnityEngine.SerializeField]
        private GameObject divisionInfo;
        /// <summary>
        /// Two side panels for a surprise opening. Index 1 slides in when the surprise value is 0
        /// or 2, and index 0 slides in when it is 1 or 2.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<GameObject> surprisePanel;
        /// <summary>
        /// Status panel templates: entry 0 is cloned for side-0 units and entry 1 for side-1 units.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<GameObject> unitStatus;
        [UnityEngine.SerializeField]
        private List<Button> menuButton;
        [UnityEngine.SerializeField]
        private GameObject atheistPlate;
        /// <summary>
        /// The twelve unit objects, each with a UnitControl, indexed by slot = powered * 6 + unit.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<GameObject> m_sprite;
        private int _target;
        private Camera viewCamera;
        private bool register;
        /// <summary>
        /// One entry per side. Makes writes the surprise value of the latest unit made for that
        /// side.
        /// </summary>
        private List<int> surpriseSlider;
        private RegistCode _regist;
        /// <summary>
        /// Filled in cue order by make cues and read by index in BattleInit, so entry i is treated
        /// as slot i.
        /// </summary>
        private List<MakeCode> _make;
        /// <summary>
        /// Twelve status panel positions, filled by SetStatusPosion in slot order.
        /// </summary>
        private List<Vector3> statusPosion;
        private ResultCode _result;
        private GetItemCode _getItem;
        private ViewUnitOfBattleEnd _viewUnit;
        private List<ResultDivisionListCode> _diviList;
        private List<DiviSionInfoCode> _diviSionInfo;
        private FinalResultCode _finalResult;
        private GeographicCode _geographic;
        /// <summary>
        /// The engage plate's starting local position, captured in Start before any tween moves it.
        /// </summary>
        private Vector3 engagePos;
        /// <summary>
        /// Set once BattleInit has finished building the field.
        /// </summary>
        public bool makeEnd;
        public bool openEnd;
        /// <summary>
        /// Tracks whether the wait-button modal is active, so OnActiveWaitModal does not activate
        /// it twice. Delete and OnPassiveWaitModal clear it.
        /// </summary>
        public bool isWaitModal;
        /// <summary>
        /// When true, TrickCutin skips its cut-in. Attack resets it to false at the start of each
        /// attack.
        /// </summary>
        public bool skipFlag;
        public static List<bool> soundFlag;
        /// <summary>
        /// True while an engage, next-round or encounter plate sequence is running. Each sequence's
        /// last callback clears it, and ShowMotion and Encount poll it before they finish.
        /// </summary>
        private bool isPlateSliding;
        [UnityEngine.HideInInspector]
        public bool isClick;
        private static Dictionary<string, int> ahp;
        /// <summary>
        /// Twelve flags, one per slot. Start creates them and HitEffectClear resets them.
        /// </summary>
        public List<bool> hitEffect = new List<bool>();

        [UnityEngine.HideInInspector]
        public bool waitType
        {
            get
            {
                return GameDatas.Instance.optionData.battleOption.clickWait;
            }
        }

        [UnityEngine.HideInInspector]
        public float waitTime
        {
            // Multiplier for waits relative to a base of 1.5: at 1.5 a wait keeps its nominal
            // length, and at 3 it doubles.
            get
            {
                return GameDatas.Instance.optionData.battleOption.batttleSpeed;
            }
        }

        [UnityEngine.HideInInspector]
        public float moveTime
        {
            // Same scaling as waitTime, but for movement tweens. Values below miniWait disable
            // camera moves and attack or defend motions.
            get
            {
                return GameDatas.Instance.optionData.battleOption.batttleMoved;
            }
        }

        [UnityEngine.HideInInspector]
        public bool voice
        {
            get
            {
                return GameDatas.Instance.optionData.battleOption.voice;
            }
        }

        [UnityEngine.HideInInspector]
        public bool particle
        {
            get
            {
                return GameDatas.Instance.optionData.battleOption.particle;
            }
        }

        [UnityEngine.HideInInspector]
        public bool viewCutin
        {
            get
            {
                return GameDatas.Instance.optionData.battleOption.cutIn;
            }
        }

        [UnityEngine.HideInInspector]
        public int scriptEvent
        {
            get
            {
                return GameDatas.Instance.optionData.battleOption.script;
            }
        }

        /// <summary>
        /// Scales a nominal wait by waitTime / 1.5 and optionally pads it. For example, w = 0.5
        /// with waitTime 3 and sw = true gives 0.5 * 3 / 1.5 + 0.1 = 1.1 seconds.
        /// </summary>
        public float SetWait(float w, bool sw = false)
        {
            return ((w * this.waitTime) / 1.5f) + (sw ? this.miniWait : 0f);
        }

        /// <summary>
        /// Same formula as SetWait but scaled by moveTime. For example, w = 1 with moveTime 0.75
        /// and no padding gives 0.5 seconds.
        /// </summary>
        public float SetMove(float w, bool sw = false)
        {
            return ((w * this.moveTime) / 1.5f) + (sw ? this.miniWait : 0f);
        }

        /// <summary>
        /// Waits the scaled time, but never less than m. For example, w = 1 with waitTime 0.3
        /// scales to 0.2, which is below m = 0.5, so it waits 0.5.
        /// </summary>
        public IEnumerator WaitCoroutine(float w, float m)
        {
            if ((w * this.waitTime) / 1.5f < m)
            {
                yield return new WaitForSeconds(m);
            }
            else
            {
                yield return new WaitForSeconds((w * this.waitTime) / 1.5f);
            }
        }

        /// <summary>
        /// Recomputes the stand-by state every frame: the view is ready only while no dialog is
        /// open and no quit is in progress.
        /// </summary>
        private void Update()
        {
            isStandBy = !DialogControl.isDialog && !DialogControl.Quiting;
        }

        /// <summary>
        /// Resetting just re-runs SetControlComponents, which has no body here.
        /// </summary>
        public override void ResetControlComponents()
        {
            this.SetControlComponents();
        }

        public override void SetControlComponents()
        {
        }

        /// <summary>
        /// Builds every shared container before any cue can arrive. Handlers index _make,
        /// surpriseSlider, hitEffect and statusPosion without checking their size.
        /// </summary>
        private void Start()
        {
            this.viewCamera = this.MainCamera.GetComponent<Camera>();
            this._make = new List<MakeCode>();
            this._regist = new RegistCode();
            this.surpriseSlider = new List<int> { 0, 0 };
            // Captured here, before any slide moves the plate, so NextRound can restore it.
            this.engagePos = this.engage.GetComponent<RectTransform>().localPosition;
            this._result = new ResultCode();
            this._getItem = new GetItemCode();
            this._viewUnit = new ViewUnitOfBattleEnd();
            this._diviList = new List<ResultDivisionListCode>();
            this._finalResult = new FinalResultCode();
            this._diviSionInfo = new List<DiviSionInfoCode>();
            this._geographic = new GeographicCode();
            // The final result panel stays hidden until a finalResult cue activates it.
            this.FinalResultPanel.SetActive(false);
            // One flag per slot, matching the twelve entries HitEffectClear resets.
            for (int i = 0; i < 12; i++)
            {
                this.hitEffect.Add(false);
            }
            // Each surprise panel gets its sprite from the folder of the current text mode, so the
            // images follow the active language set.
            this.surprisePanel[0].GetComponent<Image>().sprite = UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/btl_chip02b"));
            this.surprisePanel[1].GetComponent<Image>().sprite = UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/btl_chip02a"));
            // The plate stays visible only when the user's game data has the atheist flag set.
            if (!GameDatas.Instance.userData.gameData.atheist)
            {
                this.atheistPlate.SetActive(false);
            }
            // Status positions must exist before any make cue, because Makes places each panel at
            // statusPosion[slot].
            this.SetStatusPosion();
        }

        /// <summary>
        /// Resets every slot's hit flag. It assumes Start has already created the twelve entries.
        /// </summary>
        public void HitEffectClear()
        {
            for (int i = 0; i < 12; i++)
            {
                this.hitEffect[i] = false;
            }
        }

        /// <summary>
        /// Lays out twelve panel positions in two mirrored halves. Slots 0–5 sit at positive x and
        /// slots 6–11 at negative x, with three rows 55 units apart starting at y = 27.
        /// </summary>
        private void SetStatusPosion()
        {
            this.statusPosion = new List<Vector3>();
            int x = 304;
            int top = 0x1b;
            for (int i = 0; i < 6; i++)
            {
                // Slots 0–2 use x = 304 and slots 3–5 use x = 524, each down the rows 27, -28 and
                // -83. Slot 4, for example, lands at (524, -28).
                this.statusPosion.Add(new Vector3((i < 3) ? x : (x + 220), (i < 3) ? (top - (i * 0x37)) : (top - ((i - 3) * 0x37)), 0f));
            }
            x = -304;
            top = 0x1b;
            for (int j = 0; j < 6; j++)
            {
                // Mirrors the first half: slots 6–8 use x = -304 and slots 9–11 use x = -524, so
                // slot 9 lands at (-524, 27).
                this.statusPosion.Add(new Vector3((j < 3) ? x : (x - 220), (j < 3) ? (top - (j * 0x37)) : (top - ((j - 3) * 0x37)), 0f));
            }
        }

        /// <summary>
        /// Creates the status panel for one unit and registers it on both the unit and the UI
        /// handler. The panel starts hidden and non-interactive until BattleInit or later handlers
        /// show it.
        /// </summary>
        private IEnumerator Makes(MakeCode _m)
        {
            // Slot index from side and unit. For example, powered 1 and unit 2 give slot 8, named
            // status08 and placed at (-304, -83).
            int uo = (_m.powered * 6) + _m.unit;
            // Side 0 clones the first template and every other side value clones the second.
            GameObject unitPanel = (_m.powered == 0) ? this.unitStatus[0] : this.unitStatus[1];
            // The clone is stored on the unit's UnitControl, which BattleInit, ViewResult and the
            // navigation setup later read through the unit rather than by name.
            this.m_sprite[uo].GetComponent<UnitControl>().status = UnityEngine.Object.Instantiate<GameObject>(unitPanel);
            this.m_sprite[uo].GetComponent<UnitControl>().status.transform.parent = this.status.transform;
            // The zero-padded name is the key used by status.transform.Find in DeadOrAlive,
            // Attack, Defend and EntryUpdate, so the format must stay in step with those lookups.
            this.m_sprite[uo].GetComponent<UnitControl>().status.name = string.Format("status{0:00}", uo);
            this.m_battleUiHandler.status.Add(this.m_sprite[uo].GetComponent<UnitControl>().status);
            this.m_sprite[uo].GetComponent<UnitControl>().status.GetComponent<StatusControl>().ButtonInteractive(false);
            this.m_sprite[uo].GetComponent<UnitControl>().status.GetComponent<StatusControl>().Hide();
            // Init receives the decoded unit data together with its slot position from
            // statusPosion.
            this.m_sprite[uo].GetComponent<UnitControl>().status.GetComponent<StatusControl>().Init(_m, this.statusPosion[uo]);
            // Each side keeps only one surprise value, so the last unit made for a side sets it.
            this.surpriseSlider[_m.powered] = _m.surprise;
            Debug.Log(string.Concat(new object[] { "ユニット作成[pow=", _m.powered, "]：", uo }));
            // A short scaled pause between unit creations before the cue is marked finished.
            yield return new WaitForSeconds(this.SetWait(0.5f, true));
            this.EndSynchronized();
        }

        /// <summary>
        /// Builds controller navigation between the visible status buttons and the menu buttons. It
        /// first lays out the buttons on a 3-row by 4-column grid of cells, then fills only the
        /// navigation links that are still empty.
        /// </summary>
        private void SetStatusNavigation()
        {
            // Cells 0–3 form the top row, 4–7 the middle row and 8–11 the bottom row. Empty cells
            // stay null.
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < 12; i++)
            {
                list.Add(null);
            }
            int cell = 0;
            for (int i = 0; i < 12; i++)
            {
                // Maps slots to grid cells, with columns running left to right in the order x =
                // -524, -304, 304, 524. For example, slot 9 at (-524, 27) goes to cell 0 and slot
                // 3 at (524, 27) goes to cell 3.
                switch (i)
                {
                    case 9:
                        cell = 0;
                        break;

                    case 6:
                        cell = 1;
                        break;

                    case 0:
                        cell = 2;
                        break;

                    case 3:
                        cell = 3;
                        break;

                    case 10:
                        cell = 4;
                        break;

                    case 7:
                        cell = 5;
                        break;

                    case 1:
                        cell = 6;
                        break;

                    case 4:
                        cell = 7;
                        break;

                    case 11:
                        cell = 8;
                        break;

                    case 8:
                        cell = 9;
                        break;

                    case 2:
                        cell = 10;
                        break;

                    case 5:
                        cell = 11;
                        break;
                }
                // Only buttons that are currently active take part in navigation. Inactive ones
                // leave their cell null.
                if (this.m_sprite[i].GetComponent<UnitControl>().status.GetComponent<StatusControl>().button.activeSelf)
                {
                    list[cell] = this.m_sprite[i].GetComponent<UnitControl>().status.GetComponent<StatusControl>().button;
                }
            }
            // Every menu button gets the same targets. Up goes to the first filled cell in the two
            // right-hand columns, and down goes to the first filled cell in the two left-hand
            // columns.
            for (int j = 0; j < this.menuButton.Count; j++)
            {
                UnityEngine.UI.Navigation navigation = this.menuButton[j].navigation;
                int index = this.CheckNavigation(true, list);
                navigation.selectOnUp = list[index].GetComponent<Selectable>();
                int downIndex = this.CheckNavigation(false, list);
                navigation.selectOnDown = list[downIndex].GetComponent<Selectable>();
                this.menuButton[j].navigation = navigation;
            }
            // check[c] becomes true for each empty cell. Because cells are visited in ascending
            // order, the entries for the rows above are already set when a lower row reads them.
            List<bool> check = new List<bool> {
                false, false, false, false, false, false, false, false, false, false,
                false, false
            };
            for (int i = 0; i < 12; i++)
            {
                if (list[i] == null)
                {
                    check[i] = true;
                }
                else
                {
                    // Up goes to menu button 2 when nothing sits above this cell in its column: it
                    // is in the top row, it is in the middle row with an empty cell above, or it
                    // is in the bottom row with both cells above empty. The short-circuit keeps
                    // index i - 8 from being read for the middle row.
                    if (((i < 4) || ((i < 8) && check[i - 4])) || (check[i - 4] && check[i - 8]))
                    {
                        UnityEngine.UI.Navigation navigation2 = list[i].GetComponent<Button>().navigation;
                        navigation2.selectOnUp = this.menuButton[2];
                        list[i].GetComponent<Button>().navigation = navigation2;
                    }
                    // The left link is filled only when the button does not already have one, and
                    // the fallback searches the same row towards the right.
                    if (list[i].GetComponent<Button>().navigation.selectOnLeft == null)
                    {
                        switch (i)
                        {
                            // From the leftmost column, left goes to the first filled cell among
                            // columns 3, 2 and 1 of the same row. For cell 4, for example, it
                            // tries cells 7, 6 and 5.
                            case 0:
                            case 4:
                            case 8:
                                {
                                    int[] order = new int[] { i + 3, i + 2, i + 1 };
                                    for (int k = 0; k < order.Length; k++)
                                    {
                                        if (list[order[k]] != null)
                                        {
                                            UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                            navigation3.selectOnLeft = list[order[k]].GetComponent<Selectable>();
                                            list[i].GetComponent<Button>().navigation = navigation3;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            // From column 1, left goes to column 3 and then column 2 of the same
                            // row.
                            case 1:
                            case 5:
                            case 9:
                                {
                                    int[] order = new int[] { i + 2, i + 1 };
                                    for (int k = 0; k < order.Length; k++)
                                    {
                                        if (list[order[k]] != null)
                                        {
                                            UnityEngine.UI.Navigation navigation4 = list[i].GetComponent<Button>().navigation;
                                            navigation4.selectOnLeft = list[order[k]].GetComponent<Selectable>();
                                            list[i].GetComponent<Button>().navigation = navigation4;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            // From column 2, left goes only to column 3 of the same row, if that
                            // cell is filled.
                            case 2:
                            case 6:
                            case 10:
                                if (list[i + 1] != null)
                                {
                                    UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                    navigation3.selectOnLeft = list[i + 1].GetComponent<Selectable>();
                                    list[i].GetComponent<Button>().navigation = navigation3;
                                }
                                break;
                        }
                    }
                    // The right link is filled only when it is still empty, and the search runs
                    // the other way, towards the left of the same row.
                    if (list[i].GetComponent<Button>().navigation.selectOnRight == null)
                    {
                        switch (i)
                        {
                            // From the rightmost column, right goes to the first filled cell among
                            // columns 0, 1 and 2. For cell 11, for example, it tries 8, 9 and 10.
                            case 3:
                            case 7:
                            case 11:
                                {
                                    int[] order = new int[] { i - 3, i - 2, i - 1 };
                                    for (int k = 0; k < order.Length; k++)
                                    {
                                        if (list[order[k]] != null)
                                        {
                                            UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                            navigation3.selectOnRight = list[order[k]].GetComponent<Selectable>();
                                            list[i].GetComponent<Button>().navigation = navigation3;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            // From column 2, right goes to column 0 and then column 1 of the same
                            // row.
                            case 2:
                            case 6:
                            case 10:
                                {
                                    int[] order = new int[] { i - 2, i - 1 };
                                    for (int k = 0; k < order.Length; k++)
                                    {
                                        if (list[order[k]] != null)
                                        {
                                            UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                            navigation3.selectOnRight = list[order[k]].GetComponent<Selectable>();
                                            list[i].GetComponent<Button>().navigation = navigation3;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            // From column 1, right goes only to column 0 of the same row.
                            case 1:
                            case 5:
                            case 9:
                                if (list[i - 1] != null)
                                {
                                    UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                    navigation3.selectOnRight = list[i - 1].GetComponent<Selectable>();
                                    list[i].GetComponent<Button>().navigation = navigation3;
                                }
                                break;
                        }
                    }
                    // Down is filled only when empty. Top-row cells get no fallback.
                    if (list[i].GetComponent<Button>().navigation.selectOnDown == null)
                    {
                        switch (i)
                        {
                            // From the bottom row, down goes to the top row first and then the
                            // middle row of the same column. For cell 9, for example, it tries 1
                            // and then 5.
                            case 8:
                            case 9:
                            case 10:
                            case 11:
                                {
                                    int[] order = new int[] { i - 8, i - 4 };
                                    for (int k = 0; k < order.Length; k++)
                                    {
                                        if (list[order[k]] != null)
                                        {
                                            UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                            navigation3.selectOnDown = list[order[k]].GetComponent<Selectable>();
                                            list[i].GetComponent<Button>().navigation = navigation3;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            // From the middle row, down goes to the top-row cell of the same
                            // column, if that cell is filled.
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                                if (list[i - 4] != null)
                                {
                                    UnityEngine.UI.Navigation navigation3 = list[i].GetComponent<Button>().navigation;
                                    navigation3.selectOnDown = list[i - 4].GetComponent<Selectable>();
                                    list[i].GetComponent<Button>().navigation = navigation3;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first filled cell in the right-hand columns (2, 3, 6, 7, 10, 11) when side
        /// is true, or in the left-hand columns (0, 1, 4, 5, 8, 9) when it is false. It returns -1
        /// when no such cell is filled.
        /// </summary>
        private int CheckNavigation(bool side, List<GameObject> btn)
        {
            if (side)
            {
                for (int i = 0; i < 12; i++)
                {
                    if (btn[i] != null)
                    {
                        if (((i == 2) || (i == 3)) || (((i == 6) || (i == 7)) || ((i == 10) || (i == 11))))
                        {
                            return i;
                        }
                        continue;
                    }
                }
                return -1;
            }
            // The false branch scans the left-hand columns in ascending cell order.
            for (int j = 0; j < 12; j++)
            {
                if (btn[j] != null)
                {
                    if (((j == 0) || (j == 1)) || (((j == 4) || (j == 5)) || ((j == 8) || (j == 9))))
                    {
                        return j;
                    }
                    continue;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds the field from the collected make data and the regist data. It sets each unit's
        /// sprite and active flag, sums both sides' stats, fades in, sets up the stage and music,
        /// then plays either the engage plate or the encounter screen.
        /// </summary>
        private IEnumerator BattleInit(List<MakeCode> _make, RegistCode _reg)
        {
            this.isShow = true;
            // Per-side totals of status entries 1–4, passed to the encounter panel: pl holds slots
            // 0–5 and en holds slots 6–11.
            List<int> pl = new List<int> { 0, 0, 0, 0 };
            List<int> en = new List<int> { 0, 0, 0, 0 };
            this.encountPanel.GetComponent<EncountControl>().HideEncount();
            Debug.Log("_make.Count=" + _make.Count);
            // Pairs _make[i] with slot i, so this loop relies on twelve make cues having arrived
            // in slot order.
            for (int i = 0; i < 12; i++)
            {
                this.m_sprite[i].GetComponent<UnitControl>().SetUnitActive(false);
                // A file value of "none" marks an empty slot. It gets no sprite and adds nothing
                // to the totals.
                if (_make[i].file != "none")
                {
                    this.m_sprite[i].GetComponent<UnitControl>().image.GetComponent<SpriteRenderer>().sprite = BinaryLoad.LoadSprite("unit/" + _make[i].file, 0.5f, 0f, BinaryLoad.LoadType.Auto, 100f);
                    // Only units whose first status value is positive are marked active, and
                    // ShowMotion later shows only those.
                    if (_make[i].status[0] > 0)
                    {
                        this.m_sprite[i].GetComponent<UnitControl>().active = true;
                    }
                    
                    // Adds status[1..4] into the matching side's total. For example, a side-1 unit
                    // with status {x, 10, 20, 30, 40} adds 10, 20, 30 and 40 to en[0..3].
                    for (int j = 1; j < 5; j++)
                    {
                        if (i < 6)
                        {
                            pl[j - 1] += _make[i].status[j];
                        }
                        else
                        {
                            en[j - 1] += _make[i].status[j];
                        }
                    }
                }
                else
                {
                    this.m_sprite[i].GetComponent<UnitControl>().image.GetComponent<SpriteRenderer>().sprite = null;
                }
                // Surprise positioning and the status panels apply only to a normal battle. An
                // encounter battle keeps the panels hidden.
                if ((_make[i].surprise > 0) && (_reg.encount != true))
                {
                    this.m_sprite[i].GetComponent<UnitControl>().SetSurprisePositon(i, _make[i].surprise);
                }
                if (_reg.encount != true)
                {
                    this.m_sprite[i].GetComponent<UnitControl>().status.GetComponent<StatusControl>().Show();
                }
            }
            // Fades the black cover to transparent over half a second and deactivates it once the
            // tween completes.
            yield return DG.Tweening.ShortcutExtensions46.DOFade(this.fadePanel.GetComponent<Image>(), 0f, 0.5f).OnComplete(delegate
            {
                this.fadePanel.SetActive(false);
            });
            // Division names come from the regist data before the stage is built.
            this.transform.Find("UiPanel/DivisionText").GetComponent<DivisionText>().SetDivisionName(_reg);
            Debug.Log("_reg.scenery:" + _reg.scenery);
            this.stage.GetComponent<StageData>().CreateStage(_reg.scenery);
            this.stage.GetComponent<StageData>().MusicPlay(_reg.music);
            // Normal battle: the engage plate slides in from the right while fading in, holds,
            // then slides out to the left while fading out.
            if (_reg.encount != true)
            {
                // The sprite choice depends only on whether weekTime.time is zero.
                this.engage.GetComponent<Image>().sprite = UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/" + ((GameDatas.Instance.userData.gameData.weekTime.time != 0) ? "btl_engageN" : "btl_engageD")));
                this.isPlateSliding = true;
                DG.Tweening.Sequence sequence = DOTween.Sequence();
                // From() makes the first pair of tweens start at x = 1408 and zero alpha and move
                // to the current values. The sound fires one second into the sequence, and the
                // last callback clears isPlateSliding for ShowMotion.
                sequence.AppendInterval(1f)
                    .Append(DG.Tweening.ShortcutExtensions.DOMoveX(this.engage.GetComponent<RectTransform>(), 1408f, this.SetMove(1f, true), false).SetEase(Ease.OutQuint).From())
                    .Join(DG.Tweening.ShortcutExtensions46.DOFade(this.engage.GetComponent<Image>(), 0f, this.SetMove(1f, true)).SetEase(Ease.OutQuint).From())
                    .InsertCallback(1f, delegate
                    {
                        CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0856_stagestart", 0f);
                    })
                    .AppendInterval(this.SetWait(1f, true))
                    .Append(DG.Tweening.ShortcutExtensions.DOMoveX(this.engage.GetComponent<RectTransform>(), -128f, this.SetMove(1f, true), false).SetEase(Ease.InQuint))
                    .Join(DG.Tweening.ShortcutExtensions46.DOFade(this.engage.GetComponent<Image>(), 0f, this.SetMove(1f, true)).SetEase(Ease.InQuint))
                    .AppendCallback(delegate
                    {
                        this.isPlateSliding = false;
                    });
            }
            else
            {
                // Encounter branch: the script array is split into two pairs, so it needs at least
                // four entries. Only the first pair is shown here, on the unit in _reg.num[0].
                List<string> script1 = _reg.script.ToList<string>().GetRange(0, 2);
                List<string> script2 = _reg.script.ToList<string>().GetRange(2, 2);
                // A negative unit number means no unit speaks.
                if (_reg.num[0] > -1)
                {
                    this.m_sprite[_reg.num[0]].GetComponent<UnitControl>().ViewScript(script1, this.viewCamera, this.HUD2);
                }
                this.engage.SetActive(false);
                this.m_battleUiHandler.Encount();
                this.encountPanel.GetComponent<EncountControl>().ShowEncount(_reg.flag);
                this.encountPanel.GetComponent<EncountControl>().ViewStatus(pl, en);
            }
            // makeEnd is raised even though the plate sequence may still be running. ShowMotion is
            // what waits for isPlateSliding.
            this.makeEnd = true;
            this.EndSynchronized();
        }

        /// <summary>
        /// Hides the shared engage plate without touching the running sequences.
        /// </summary>
        public void HideNextRound()
        {
            this.engage.SetActive(false);
        }

        /// <summary>
        /// Replays the plate slide with the next-round sprite. The cue is marked finished right
        /// away, while the sequence keeps running and holds isPlateSliding true until it ends.
        /// </summary>
        private IEnumerator NextRound()
        {
            Debug.Log("ネクストラウンド");
            this.isPlateSliding = true;
            this.engage.SetActive(true);
            // The sprite, opaque color and saved position are all reset because earlier sequences
            // leave the plate faded out and off to the side.
            this.engage.GetComponent<Image>().sprite = Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/enc_nextround"));
            this.engage.GetComponent<Image>().color = new UnityEngine.Color(1f, 1f, 1f, 1f);
            this.engage.GetComponent<RectTransform>().localPosition = this.engagePos;
            DG.Tweening.Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(this.SetWait(1f, true))
                .Append(DG.Tweening.ShortcutExtensions.DOMoveX(this.engage.GetComponent<RectTransform>(), 1408f, this.SetMove(1f, true), false).SetEase(Ease.OutQuint).From())
                .Join(DG.Tweening.ShortcutExtensions46.DOFade(this.engage.GetComponent<Image>(), 0f, this.SetMove(1f, true)).SetEase(Ease.OutQuint).From())
                .InsertCallback(1f, delegate
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0856_stagestart", 0f);
                })
                .AppendInterval(this.SetWait(0.5f, true))
                .Append(DG.Tweening.ShortcutExtensions.DOMoveX(this.engage.GetComponent<RectTransform>(), -128f, this.SetMove(1f, true), false).SetEase(Ease.InQuint))
                .Join(DG.Tweening.ShortcutExtensions46.DOFade(this.engage.GetComponent<Image>(), 0f, this.SetMove(1f, true)).SetEase(Ease.InQuint))
                .AppendCallback(delegate
                {
                    this.isPlateSliding = false;
                });
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Removes a side's tactics name when the code is flagged for deletion, and sets it from
        /// the code otherwise.
        /// </summary>
        private IEnumerator EntryTactics(TacticsCode _code)
        {
            if (_code.delete)
            {
                this.transform.Find("UiPanel/DivisionText").GetComponent<DivisionText>().DelDivisionTacticsName(_code.powered);
            }
            else
            {
                this.transform.Find("UiPanel/DivisionText").GetComponent<DivisionText>().SetDivisionTacticsName(_code);
            }
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Brings the units on stage after BattleInit. It plays the entry animation for each slot,
        /// waits until all units stop, plays the surprise slide if any, idles the units and waits
        /// for the engage plate to finish.
        /// </summary>
        private IEnumerator ShowMotion(RegistCode _reg)
        {
            Debug.Log("戦闘表示");
            this.isShow = true;
            // Encounter battles use shorter scaled waits: 0.25 and 0.5 instead of 1 and 1.
            yield return new WaitForSeconds(this.SetWait(_reg.encount ? 0.25f : 1f, true));
            CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, _reg.sound, 0f);
            // Every slot gets an entry call, but only slots that BattleInit marked active are
            // switched on.
            for (int i = 0; i < this.m_sprite.Count; i++)
            {
                if (this.m_sprite[i].GetComponent<UnitControl>().active)
                {
                    this.m_sprite[i].GetComponent<UnitControl>().SetUnitActive(true);
                }
                if (_reg.encount)
                {
                    this.m_sprite[i].GetComponent<UnitControl>().UnitEntryEncount(i);
                }
                else
                {
                    this.m_sprite[i].GetComponent<UnitControl>().UnitEntryNormal(i);
                }
            }
            yield return new WaitForSeconds(this.SetWait(_reg.encount ? 0.5f : 1f, false));
            // Polls each frame until no UnitControl reports isMove. The flags are turned into
            // strings and searched for "True", so one moving unit is enough to keep waiting.
            while (true)
            {
                List<string> comp = this.m_sprite.ConvertAll<string>(delegate(GameObject a)
                {
                    return a.GetComponent<UnitControl>().isMove.ToString();
                });
                if (comp.Contains("True"))
                {
                    yield return 0;
                    continue;
                }
                break;
            }
            // A negative surprise value means no surprise, and encounter battles never show one.
            if ((_reg.surprise > -1) && (_reg.encount != true))
            {
                // Surprise 0 brings in panel 1, surprise 1 brings in panel 0, and surprise 2
                // brings in both.
                if ((_reg.surprise == 0) || (_reg.surprise == 2))
                {
                    DG.Tweening.ShortcutExtensions46.DOAnchorPosX(this.surprisePanel[1].GetComponent<RectTransform>(), 128f, this.SetMove(0.8f, true), false).SetEase(Ease.OutExpo);
                }
                if ((_reg.surprise == 1) || (_reg.surprise == 2))
                {
                    DG.Tweening.ShortcutExtensions46.DOAnchorPosX(this.surprisePanel[0].GetComponent<RectTransform>(), 1152f, this.SetMove(0.8f, true), false).SetEase(Ease.OutExpo);
                }
                yield return new WaitForSeconds(this.SetWait(1f, true));
                // After the panels settle, every unit runs its surprise slide, and the loop below
                // waits for all of them to stop moving.
                for (int i = 0; i < this.m_sprite.Count; i++)
                {
                    this.m_sprite[i].GetComponent<UnitControl>().UnitSlider(i);
                }
                while (true)
                {
                    List<string> comp = this.m_sprite.ConvertAll<string>(delegate(GameObject a)
                    {
                        return a.GetComponent<UnitControl>().isMove.ToString();
                    });
                    if (comp.Contains("True"))
                    {
                        yield return 0;
                        continue;
                    }
                    break;
                }
                // Panels leave with slower tweens (1.5 versus 0.8) to the off-screen x values -128
                // and 1408.
                if ((_reg.surprise == 0) || (_reg.surprise == 2))
                {
                    DG.Tweening.ShortcutExtensions46.DOAnchorPosX(this.surprisePanel[1].GetComponent<RectTransform>(), -128f, this.SetMove(1.5f, true), false).SetEase(Ease.InExpo);
                }
                if ((_reg.surprise == 1) || (_reg.surprise == 2))
                {
                    DG.Tweening.ShortcutExtensions46.DOAnchorPosX(this.surprisePanel[0].GetComponent<RectTransform>(), 1408f, this.SetMove(1.5f, true), false).SetEase(Ease.InExpo);
                }
            }
            // Idle animations start only in normal battles.
            if (_reg.encount != true)
            {
                for (int i = 0; i < this.m_sprite.Count; i++)
                {
                    this.m_sprite[i].GetComponent<UnitControl>().Idle();
                }
            }
            // The opening plate sequence from BattleInit must finish before the units are
            // considered shown.
            while (this.isPlateSliding)
            {
                yield return 0;
            }
            this.field.GetComponent<FieldValueControl>().DelDamage();
            this.EndSynchronized();
        }

        /// <summary>
        /// Tweens the camera position and rotation. Nothing happens when the movement option is
        /// below miniWait, which is how camera moves are switched off.
        /// </summary>
        private void CameraMotion(float x, float z, Vector3 r)
        {
            if (this.moveTime < this.miniWait)
            {
                return;
            }
            // X and Z move over the scaled 0.5 plus padding, and rotation takes the slightly
            // longer scaled 0.75 plus padding.
            DG.Tweening.ShortcutExtensions.DOMoveX(this.MainCamera.transform, x, this.SetMove(0.5f, true), false).SetEase(DG.Tweening.Ease.OutCubic);
            DG.Tweening.ShortcutExtensions.DOMoveZ(this.MainCamera.transform, z, this.SetMove(0.5f, true), false).SetEase(DG.Tweening.Ease.OutCubic);
            DG.Tweening.ShortcutExtensions.DOLocalRotate(this.MainCamera.transform, r, this.SetMove(0.75f, true), DG.Tweening.RotateMode.Fast).SetEase(DG.Tweening.Ease.OutCubic);
        }

        /// <summary>
        /// Marks the view as hidden and finishes at once, with no animation.
        /// </summary>
        private IEnumerator CloseMotion()
        {
            this.isShow = false;
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Forces every running DOTween tween to its end state, passing false as its only argument.
        /// </summary>
        private IEnumerator AllComplete()
        {
            DG.Tweening.DOTween.CompleteAll(false);
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Plays an encounter exchange. It removes killed units, shows damage for both sides, shows
        /// the result, then slides the plate across and hides the unit scripts shown in BattleInit.
        /// </summary>
        private IEnumerator Encount(EncountCode _enc)
        {
            this.isPlateSliding = true;
            CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0332_thunder.magic10", 0f);
            this.encountExplosion.GetComponent<ParticleSystem>().Play();
            // Killed units are removed before the damage numbers appear.
            this.encountPanel.GetComponent<EncountControl>().DelUnits(_enc.killed);
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            // Damage entries 0 and 1 are shown for the two sides, in that order, so _enc.damages
            // needs at least two entries.
            this.encountPanel.GetComponent<EncountControl>().ViewDamage(_enc.damages[0], "damage72", this.viewCamera, this.HUD, 0);
            this.encountPanel.GetComponent<EncountControl>().ViewDamage(_enc.damages[1], "damage72", this.viewCamera, this.HUD, 1);
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.encountPanel.GetComponent<EncountControl>().ViewResult(_enc.result);
            // The plate is moved up and resized for the encounter display. NextRound later
            // restores only its position.
            this.engage.GetComponent<RectTransform>().localPosition = new Vector3(0f, 100f, 0f);
            this.engage.GetComponent<RectTransform>().sizeDelta = new Vector2(330f, 260f);
            this.engage.SetActive(true);
            Sequence _eng = DOTween.Sequence();
            _eng.Append(DG.Tweening.ShortcutExtensions.DOMoveX(this.engage.GetComponent<RectTransform>(), 1408f, this.SetMove(0.5f, true), false).SetEase(Ease.OutQuint).From())
                .Join(DG.Tweening.ShortcutExtensions46.DOFade(this.engage.GetComponent<Image>(), 0f, this.SetMove(0.5f, true)).SetEase(Ease.OutQuint).From())
                .AppendInterval(0.5f)
                .Append(DG.Tweening.ShortcutExtensions.DOMoveX(this.engage.GetComponent<RectTransform>(), -128f, this.SetMove(0.5f, true), false).SetEase(Ease.InQuint))
                .Join(DG.Tweening.ShortcutExtensions46.DOFade(this.engage.GetComponent<Image>(), 0f, this.SetMove(0.5f, true)).SetEase(Ease.InQuint))
                .AppendCallback(delegate
                {
                    this.isPlateSliding = false;
                });
            // Waits for the plate sequence's last callback before hiding scripts, so the scripts
            // stay visible while the plate moves.
            while (this.isPlateSliding)
            {
                yield return 0;
            }
            for (int i = 0; i < 12; i++)
            {
                this.m_sprite[i].GetComponent<UnitControl>().HideScript();
            }
            yield return new WaitForSeconds(this.SetWait(0.5f, true));
            this.EndSynchronized();
        }

        /// <summary>
        /// Fades the black cover away and deactivates it, then pads with a short scaled wait.
        /// </summary>
        public IEnumerator BlackIn()
        {
            Debug.Log("フェードイン");
            yield return DG.Tweening.ShortcutExtensions46.DOFade(this.fadePanel.GetComponent<Image>(), 0f, 0.5f).OnComplete(delegate
            {
                this.fadePanel.SetActive(false);
            });
            yield return new WaitForSeconds(this.SetWait(0.5f, true));
            this.EndSynchronized();
        }

        /// <summary>
        /// Activates the black cover and fades it to opaque.
        /// </summary>
        public IEnumerator BlackOut()
        {
            Debug.Log("フェードアウト");
            this.fadePanel.SetActive(true);
            // The flag is cleared in the fade's completion callback. Polling it keeps the cue
            // unfinished until the screen is fully black.
            bool isFade = true;
            yield return DG.Tweening.ShortcutExtensions46.DOFade(this.fadePanel.GetComponent<Image>(), 1f, 0.5f).OnComplete(delegate
            {
                isFade = false;
            });
            while (isFade)
            {
                yield return 0;
            }
            this.EndSynchronized();
        }

        /// <summary>
        /// Tears down per-action visuals between actions: the camera returns to the origin, each
        /// unit loses its damage numbers, plates and scripts, and any running move is completed. It
        /// then restores the modal once every unit is still.
        /// </summary>
        private IEnumerator Delete()
        {
            Debug.Log("終了消去処理 Delete()");
            // Zero position and zero rotation, which CameraMotion skips when movement is switched
            // off.
            this.CameraMotion(0f, 0f, Vector3.zero);
            for (int i = 0; i < 12; i++)
            {
                this.m_sprite[i].GetComponent<UnitControl>().DelDamage();
                this.m_sprite[i].GetComponent<UnitControl>().DelPlate();
                this.m_sprite[i].GetComponent<UnitControl>().HideScript();
                this.m_sprite[i].GetComponent<UnitControl>().MoveComplete();
            }
            this.field.GetComponent<FieldValueControl>().DelDamage();
            // MoveComplete runs first, but the loop still waits for every isMove flag to clear
            // before restoring the modal.
            while (true)
            {
                List<string> comp = this.m_sprite.ConvertAll<string>(delegate(GameObject a)
                {
                    return a.GetComponent<UnitControl>().isMove.ToString();
                });
                if (comp.Contains("True"))
                {
                    yield return 0;
                    continue;
                }
                break;
            }
            Debug.Log("移動終了+++");
            // Always restores the modal and clears isWaitModal, whether or not a wait modal was
            // active.
            CoreModalControl.Instance.restorModal();
            this.isWaitModal = false;
            this.EndSynchronized();
        }

        /// <summary>
        /// Activates the wait-button modal only if this view has not already done so.
        /// </summary>
        private void OnActiveWaitModal()
        {
            if (!this.isWaitModal)
            {
                CoreModalControl.Instance.activeModal("CanvasWaitButton");
                this.isWaitModal = true;
            }
            this.EndSynchronized();
        }

        /// <summary>
        /// Restores the modal unconditionally and clears the flag.
        /// </summary>
        private void OnPassiveWaitModal()
        {
            CoreModalControl.Instance.restorModal();
            this.isWaitModal = false;
            this.EndSynchronized();
        }

        /// <summary>
        /// Plays a trick cut-in only when cut-ins are enabled and skipFlag is not set. Otherwise it
        /// just marks the cue finished.
        /// </summary>
        private IEnumerator TrickCutin(TrickCode trick)
        {
            if (this.viewCutin && (this.skipFlag != true))
            {
                this.cutin.GetComponent<CutinControl>().InitTrick(trick.powered, trick.text, trick.file);
                // Plays, then waits for the cut-in's own wait step, then closes it. Each step
                // finishes before the next starts.
                yield return StartCoroutine(this.cutin.GetComponent<CutinControl>().PlayTrick(trick.powered));
                yield return StartCoroutine(this.cutin.GetComponent<CutinControl>().CutInWait());
                this.cutin.GetComponent<CutinControl>().Close();
            }
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Applies a life change to one slot. "death" and "resuscitation" update both the unit and
        /// its status panel, "recovery" animates healing, and "none" or any other value does
        /// nothing. It does not call EndSynchronized; Attack and Defend do so after awaiting it.
        /// </summary>
        private IEnumerator DeadOrAlive(string life, int num, int recovery, int damageCount, List<int> parameter, string scream)
        {
            Debug.Log("死亡蘇生再生処理:" + life);
            if (life != "none")
            {
                if (life == "death")
                {
                    this.m_sprite[num].GetComponent<UnitControl>().Death(scream);
                    // The status panel is found by the name Makes gave it, so the slot must have
                    // been made.
                    this.status.transform.Find(string.Format("status{0:00}", num)).GetComponent<StatusControl>().Death();
                }
                if (life == "resuscitation")
                {
                    this.m_sprite[num].GetComponent<UnitControl>().Revive();
                    this.status.transform.Find(string.Format("status{0:00}", num)).GetComponent<StatusControl>().Revive();
                }
                if (life == "recovery")
                {
                    // Recovery receives the slot's status panel, the new parameters and the
                    // amount, and its coroutine is awaited before the number is shown.
                    yield return StartCoroutine(this.m_sprite[num].GetComponent<UnitControl>().Recovery(this.status.transform.Find(string.Format("status{0:00}", num)).GetComponent<StatusControl>(), parameter, recovery, scream));
                    this.m_sprite[num].GetComponent<UnitControl>().DelDamage();
                    yield return new WaitForSeconds(this.SetWait(0.2f, true));
                    // The recovery number takes damageCount as its index, placing it after the
                    // damage numbers shown earlier for the same action.
                    this.m_sprite[num].GetComponent<UnitControl>().ViewDamage(recovery, "recovery", this.viewCamera, this.HUD, false, damageCount);
                    this.m_sprite[num].GetComponent<UnitControl>().ViewPlate(new List<string> { "J018" }, this.viewCamera, this.HUD, 2);
                }
            }
        }

        /// <summary>
        /// Animates the acting unit's side of an action. A cut-in action plays only its cut-in and
        /// whole-field effects. A normal action moves the units and camera, plays hit effects,
        /// shows script and plates, shows counter damage on the attacker, then applies ailments and
        /// any life change.
        /// </summary>
        private IEnumerator Attack(AttackCode _att)
        {
            Debug.Log("-攻撃側処理-");
            // Each new attack clears skipFlag, so a skip set earlier does not carry into this
            // action's trick cut-in.
            this.skipFlag = false;
            // A non-empty cut-in list makes this a cut-in action, and the whole normal branch is
            // skipped.
            if (_att.cutin.Count > 0)
            {
                Debug.Log(" -カットイン-");
                if (this.viewCutin)
                {
                    // A first entry of "unit" selects the unit cut-in. Any other value selects the
                    // graphic cut-in, both keyed by _att.unit[0].
                    if (_att.cutin[0] == "unit")
                    {
                        this.cutin.GetComponent<CutinControl>().InitUnit(_att.unit[0], _att.cutin);
                        yield return StartCoroutine(this.cutin.GetComponent<CutinControl>().PlayUnit(_att.unit[0]));
                    }
                    else
                    {
                        this.cutin.GetComponent<CutinControl>().InitGraphic(_att.unit[0], _att.cutin);
                        yield return StartCoroutine(this.cutin.GetComponent<CutinControl>().playGraphic(_att.unit[0]));
                    }
                    yield return StartCoroutine(this.cutin.GetComponent<CutinControl>().CutInWait());
                    this.cutin.GetComponent<CutinControl>().Close();
                }
                // Whole-field effects use kinds 10 and 11 on the attacker's slot, and each needs a
                // non-negative effect id and the particle option.
                if (_att.displayAll)
                {
                    Debug.Log("***全体効果***");
                    if ((_att.effectA > -1) && this.particle)
                    {
                        this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(10, _att.effectA, _att.soundA, new int[] { _att.num });
                    }
                    if ((_att.effectD > -1) && this.particle)
                    {
                        this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(11, _att.effectD, _att.soundD, new int[] { _att.num });
                    }
                }
            }
            else
            {
                Debug.Log(" -攻撃行動-");
                // The attack motion plays only when movement is enabled, while the cursor and
                // camera code below still runs.
                if (this.moveTime > this.miniWait)
                {
                    this.m_sprite[_att.num].GetComponent<UnitControl>().Attack();
                }
                // ano is the first slot of the attacker's side and dno the first slot of the other
                // side. An attacker in slot 8, for example, gives ano 6 and dno 0.
                int ano = (_att.num > 5) ? 6 : 0;
                int dno = (_att.num > 5) ? 0 : 6;
                // A friendly action makes the attacker's teammates play FriendlyAttack and the
                // other side hold their pose. All twelve battle cursors are cleared first.
                if (_att.friendly)
                {
                    for (int i = ano; i < (ano + 6); i++)
                    {
                        this.status.transform.Find(string.Format("status{0:00}", i)).GetComponent<StatusControl>().SetBattleCursor(-1);
                        if (i != _att.num)
                        {
                            this.m_sprite[i].GetComponent<UnitControl>().FriendlyAttack();
                        }
                    }
                    for (int i = dno; i < (dno + 6); i++)
                    {
                        this.status.transform.Find(string.Format("status{0:00}", i)).GetComponent<StatusControl>().SetBattleCursor(-1);
                        if (i != _att.num)
                        {
                            this.m_sprite[i].GetComponent<UnitControl>().AttackSaved(i);
                        }
                    }
                }
                else
                {
                    for (int i = ano; i < (ano + 6); i++)
                    {
                        this.status.transform.Find(string.Format("status{0:00}", i)).GetComponent<StatusControl>().SetBattleCursor(-1);
                        if (i != _att.num)
                        {
                            this.m_sprite[i].GetComponent<UnitControl>().AttackSaved(i);
                        }
                    }
                    if (this.moveTime > this.miniWait)
                    {
                        for (int i = dno; i < (dno + 6); i++)
                        {
                            this.status.transform.Find(string.Format("status{0:00}", i)).GetComponent<StatusControl>().SetBattleCursor(-1);
                            // Defender offsets by slot: 0–2 move 0.5, 3–5 move 2, 6–8 move -0.5
                            // and 9–11 move -2. They turn -45 degrees when the attacker is on side
                            // 0 and 45 otherwise.
                            this.m_sprite[i].GetComponent<UnitControl>().DefendMove((i < 3) ? 0.5f : ((i < 6) ? 2f : ((i < 9) ? -0.5f : -2f)), new Vector3(0f, (_att.num < 6) ? -45f : 45f, 0f));
                        }
                    }
                }
                // The camera shifts one unit towards the attacker's side and yaws 4.5 degrees the
                // same way.
                this.CameraMotion((_att.num < 6) ? -1f : 1f, 0f, new Vector3(0f, (_att.num < 6) ? -4.5f : 4.5f, 0f));
                // Effects wait until every unit has finished its attack or defend move.
                while (true)
                {
                    List<string> comp = this.m_sprite.ConvertAll<string>(delegate(GameObject a)
                    {
                        return a.GetComponent<UnitControl>().isMove.ToString();
                    });
                    if (comp.Contains("True"))
                    {
                        yield return 0;
                        continue;
                    }
                    break;
                }
                // Whole-field attacks play effect kind 10 once. Single-target attacks play kind 0
                // on the target list once per hit.
                if (_att.displayAll)
                {
                    Debug.Log("***攻撃：全体効果***");
                    if ((_att.effectA > -1) && this.particle)
                    {
                        this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(10, _att.effectA, _att.soundA, new int[] { _att.num });
                    }
                }
                else
                {
                    Debug.Log("***攻撃：個別効果***");
                    if ((_att.effectA > -1) && this.particle)
                    {
                        // With more than one hit, each effect is followed by a random scaled gap
                        // between 0.005 and 0.15 seconds plus padding.
                        for (int i = 0; i < _att.dmgCount; i++)
                        {
                            this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(0, _att.effectA, _att.soundA, _att.target.ToArray());
                            if (_att.dmgCount > 1)
                            {
                                yield return new WaitForSeconds(this.SetWait(UnityEngine.Random.Range(0.005f, 0.15f), true));
                            }
                        }
                    }
                }
                yield return new WaitForSeconds(this.SetMove(0.3f, false));
                // With two or more script entries, both are replaced before display. Entry 0
                // becomes the unit's unique text and entry 1 becomes an attack line chosen by
                // iMode on its integer value, so entry 1 must parse as an int.
                if (_att.script.Count > 1)
                {
                    _att.script[0] = this.calc.battleDivision[_att.unit[0]].unit[_att.unit[1]].unique;
                    _att.script[1] = this.calc.battleDivision[_att.unit[0]].unit[_att.unit[1]].unitDatas.attack[CoreSystem.TextResource.iMode(int.Parse(_att.script[1]), 3)];
                    this.m_sprite[_att.num].GetComponent<UnitControl>().ViewScript(_att.script, this.viewCamera, this.HUD);
                }
                if (_att.panelAtt.Count > 0)
                {
                    this.m_sprite[_att.num].GetComponent<UnitControl>().ViewPlate(_att.panelAtt, this.viewCamera, this.HUD, 1);
                }
                yield return new WaitForSeconds(this.SetMove(0.25f, false));
                // Marks the attacker's status with battle cursor 0. Defend uses 1 for the
                // defender.
                this.status.transform.Find(string.Format("status{0:00}", _att.num)).GetComponent<StatusControl>().SetBattleCursor(0);
                // Shows damage taken by the attacker, for example from a counter, one entry at a
                // time. The same WaitForSeconds instance is reused for every step.
                if (_att.viewDamage)
                {
                    WaitForSeconds wait = new WaitForSeconds(this.SetWait(0.3f, false));
                    for (int i = 0; i < _att.damage.Count; i++)
                    {
                        bool down = false;
                        if (this.particle)
                        {
                            // Plate V008 or J017 among the defence plates plays the parry effect.
                            // A negative value means healing, so the heal motion plays instead of
                            // the parry.
                            if ((_att.panelDef.FindIndex((string a) => a == "V008") > -1) || (_att.panelDef.FindIndex((string a) => a == "J017") > -1))
                            {
                                // The effect target id joins the two unit indices as text and
                                // parses them. For example, unit {1, 3} gives "13", which is 13,
                                // while {0, 3} gives "03", which is 3.
                                this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(1, 2, "SE0046_armshoot_sword03", new int[] { int.Parse(string.Format("{0}{1}", _att.unit[0], _att.unit[1])) });
                                if (_att.damage[i] < 0)
                                {
                                    this.m_sprite[_att.num].GetComponent<UnitControl>().HeelMotion();
                                }
                                else
                                {
                                    this.m_sprite[_att.num].GetComponent<UnitControl>().ParryingMotion();
                                }
                            }
                            else if ((_att.panelDef.Find((string a) => a == "J016") != null) && (_att.damage[i] == 0))
                            {
                                // Plate J016 with zero damage plays the avoid effect. Any other
                                // value falls through to the heal or hit branches.
                                this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(1, 0x2f, "SE0102_knuckle_air06", new int[] { int.Parse(string.Format("{0}{1}", _att.unit[0], _att.unit[1])) });
                                if (_att.damage[i] < 0)
                                {
                                    this.m_sprite[_att.num].GetComponent<UnitControl>().HeelMotion();
                                }
                                else
                                {
                                    this.m_sprite[_att.num].GetComponent<UnitControl>().AvoidMotion();
                                }
                            }
                            else if (_att.damage[i] < 0)
                            {
                                // Negative damage without those plates plays the heal effect and
                                // motion.
                                this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(1, 40, "SE0378_healingmagic.01", new int[] { int.Parse(string.Format("{0}{1}", _att.unit[0], _att.unit[1])) });
                                this.m_sprite[_att.num].GetComponent<UnitControl>().HeelMotion();
                            }
                            else
                            {
                                if (_att.effectD > -1)
                                {
                                    this.m_sprite[_att.num].GetComponent<UnitControl>().PlayEffect(1, _att.effectD, _att.soundD, new int[] { int.Parse(string.Format("{0}{1}", _att.unit[0], _att.unit[1])) });
                                }
                                // A hit shakes the unit harder above 999 damage (0.75 versus 0.5)
                                // and with a different second value for positive damage than for
                                // zero.
                                this.m_sprite[_att.num].GetComponent<UnitControl>().ShakeMotion((_att.damage[i] > 999) ? 0.75f : 0.5f, (_att.damage[i] > 0) ? 0.75f : 0.5f, 0);
                            }
                        }
                        // Every number except the last is flagged down, which the unit's
                        // ViewDamage receives for stacking.
                        if (i < (_att.damage.Count - 1))
                        {
                            down = true;
                        }
                        // Non-negative values use the "counter" style and negative values use
                        // "recovery".
                        this.m_sprite[_att.num].GetComponent<UnitControl>().ViewDamage(_att.damage[i], (_att.damage[i] > -1) ? "counter" : "recovery", this.viewCamera, this.HUD, down, i);
                        // The status panel animates on every hit here, while Defend animates once
                        // after its loop.
                        this.status.transform.Find(string.Format("status{0:00}", _att.num)).GetComponent<StatusControl>().Anims(_att.status, _att.damage, _att.barrier);
                        yield return wait;
                    }
                }
                if (_att.panelDef.Count > 0)
                {
                    this.m_sprite[_att.num].GetComponent<UnitControl>().ViewPlate(_att.panelDef, this.viewCamera, this.HUD, 0);
                }
                if (_att.panelEnv.Count > 0)
                {
                    this.m_sprite[_att.num].GetComponent<UnitControl>().ViewPlate(_att.panelEnv, this.viewCamera, this.HUD, 2);
                }
                // Item plate I013 among the attack plates adds an explosion and sound, but only
                // when particles are enabled.
                if (_att.panelAtt.FindIndex((string a) => a == "I013") != -1 && particle)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0172_bomb05", 0f);
                    this.encountExplosion.GetComponent<ParticleSystem>().Play();
                }
                // Ailments are applied and then checked before the life change, so a dying unit
                // still gets its ailment state.
                this.m_sprite[_att.num].GetComponent<UnitControl>().Ailment(_att.ailment);
                this.m_sprite[_att.num].GetComponent<UnitControl>().AilmentCheck();
                // Awaited, so the cue is not marked finished until any death, revival or recovery
                // animation completes.
                yield return StartCoroutine(this.DeadOrAlive(_att.life, _att.num, _att.recovery, _att.damage.Count, _att.status, _att.scream));
            }
            this.EndSynchronized();
        }
        /// <summary>
        /// Animates the defending side of an action after the attacker's moves. It plays counter
        /// effects, script and plates, any protection effect, then the damage numbers, status
        /// animation, ailments and life change.
        /// </summary>
        private IEnumerator Defend(DefendCode _def)
        {
            Debug.Log("-防御側行動(.wait" + _def.wait + ")");
            // Waits until no unit is moving, so the defence starts after the attack and defend
            // moves have settled.
            while (true)
            {
                List<string> comp = this.m_sprite.ConvertAll<string>(delegate(GameObject a)
                {
                    return a.GetComponent<UnitControl>().isMove.ToString();
                });
                if (comp.Contains("True"))
                {
                    yield return 0;
                    continue;
                }
                break;
            }
            // The counter effect plays once per damage entry, all at the same time, on the single
            // target slot _def.target.
            if (_def.viewDamage && particle && _def.effectA > -1)
            {
                Debug.Log("***反撃：個別効果***");
                for (int i = 0; i < _def.damage.Count; i++)
                {
                    this.m_sprite[_def.num].GetComponent<UnitControl>().PlayEffect(0, _def.effectA, _def.soundA, new int[] { _def.target });
                }
            }
            yield return new WaitForSeconds(this.SetMove(0.5f, false));
            if (_def.script.Count > 1)
            {
                _def.script[0] = this.calc.battleDivision[_def.unit[0]].unit[_def.unit[1]].unique;
                _def.script[1] = this.calc.battleDivision[_def.unit[0]].unit[_def.unit[1]].unitDatas.attack[CoreSystem.TextResource.iMode(int.Parse(_def.script[1]), 3)];
                this.m_sprite[_def.num].GetComponent<UnitControl>().ViewScript(_def.script, this.viewCamera, this.HUD);
            }
            if (_def.panelAtt.Count > 0)
            {
                this.m_sprite[_def.num].GetComponent<UnitControl>().ViewPlate(_def.panelAtt, this.viewCamera, this.HUD, 1);
            }
            // A non-negative protection value names the protecting unit on the defender's side:
            // side 0 keeps the index and other sides add 6. The effect id joins side and
            // protection index, as in Attack.
            if (_def.protection > -1)
            {
                int pno = (_def.unit[0] == 0) ? _def.protection : (_def.protection + 6);
                if (this.particle)
                {
                    this.m_sprite[pno].GetComponent<UnitControl>().PlayEffect(1, 1, string.Empty, new int[] { int.Parse(string.Format("{0}{1}", _def.unit[0], _def.protection)) });
                }
            }
            // When this step follows a cut-in, it waits for the cut-in to stop playing before
            // showing damage.
            if (_def.cutin && this.viewCutin)
            {
                Debug.Log("-カットイン待機-");
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            this.status.transform.Find(string.Format("status{0:00}", _def.num)).GetComponent<StatusControl>().SetBattleCursor(1);
            if (_def.viewDamage)
            {
                WaitForSeconds wait = new WaitForSeconds(this.SetWait(0.3f, false));
                for (int i = 0; i < _def.damage.Count; i++)
                {
                    if (this.particle)
                    {
                        // Plates J009 or J017 play the parry effect here, unlike the V008 or J017
                        // pair in Attack.
                        if ((_def.panelDef.FindIndex((string a) => a == "J009") > -1) || (_def.panelDef.FindIndex((string a) => a == "J017") > -1))
                        {
                            this.m_sprite[_def.num].GetComponent<UnitControl>().PlayEffect(1, 2, "SE0046_armshoot_sword03", new int[] { int.Parse(string.Format("{0}{1}", _def.unit[0], _def.unit[1])) });
                            if (_def.damage[i] < 0)
                            {
                                this.m_sprite[_def.num].GetComponent<UnitControl>().HeelMotion();
                            }
                            else
                            {
                                this.m_sprite[_def.num].GetComponent<UnitControl>().ParryingMotion();
                            }
                        }
                        else if ((_def.panelDef.Find((string a) => a == "J010") != null) || ((_def.panelDef.Find((string a) => a == "J016") != null) && (_def.damage[i] == 0)))
                        {
                            // J010 always gives the avoid effect, and J016 gives it only for zero
                            // damage.
                            this.m_sprite[_def.num].GetComponent<UnitControl>().PlayEffect(1, 0x2f, "SE0102_knuckle_air06", new int[] { int.Parse(string.Format("{0}{1}", _def.unit[0], _def.unit[1])) });
                            if (_def.damage[i] < 0)
                            {
                                this.m_sprite[_def.num].GetComponent<UnitControl>().HeelMotion();
                            }
                            else
                            {
                                this.m_sprite[_def.num].GetComponent<UnitControl>().AvoidMotion();
                            }
                        }
                        else if (_def.damage[i] < 0)
                        {
                            // Healing on the defender uses a different sound from healing on the
                            // attacker in Attack.
                            this.m_sprite[_def.num].GetComponent<UnitControl>().PlayEffect(1, 40, "SE0335_light.magic01", new int[] { int.Parse(string.Format("{0}{1}", _def.unit[0], _def.unit[1])) });
                            this.m_sprite[_def.num].GetComponent<UnitControl>().HeelMotion();
                        }
                        else
                        {
                            if (_def.effectD > -1)
                            {
                                this.m_sprite[_def.num].GetComponent<UnitControl>().PlayEffect(1, _def.effectD, _def.soundD, new int[] { int.Parse(string.Format("{0}{1}", _def.unit[0], _def.unit[1])) });
                            }
                            this.m_sprite[_def.num].GetComponent<UnitControl>().ShakeMotion((_def.damage[i] > 999) ? 0.75f : 0.5f, (_def.damage[i] > 0) ? 0.75f : 0.5f, 0);
                        }
                    }
                    bool down = false;
                    if (i < (_def.damage.Count - 1))
                    {
                        down = true;
                    }
                    this.m_sprite[_def.num].GetComponent<UnitControl>().ViewDamage(_def.damage[i], (_def.damage[i] > -1) ? "damage" : "recovery", this.viewCamera, this.HUD, down, i);
                    yield return wait;
                }
                // The status panel animates once, with the full damage list, after every number
                // has been shown.
                this.status.transform.Find(string.Format("status{0:00}", _def.num)).GetComponent<StatusControl>().Anims(_def.status, _def.damage, _def.barrier);
            }
            if (_def.panelDef.Count > 0)
            {
                this.m_sprite[_def.num].GetComponent<UnitControl>().ViewPlate(_def.panelDef, this.viewCamera, this.HUD, 0);
            }
            if (_def.panelEnv.Count > 0)
            {
                this.m_sprite[_def.num].GetComponent<UnitControl>().ViewPlate(_def.panelEnv, this.viewCamera, this.HUD, 2);
            }
            // Bomb爆破演出
            if (_def.panelAtt.FindIndex((string a) => a == "I013") != -1)
            {
                CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0172_bomb05", 0f);
                this.encountExplosion.GetComponent<ParticleSystem>().Play();
            }
            // Pads the step before ailments and the life change, so plates stay readable.
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.m_sprite[_def.num].GetComponent<UnitControl>().Ailment(_def.ailment);
            this.m_sprite[_def.num].GetComponent<UnitControl>().AilmentCheck();
            yield return StartCoroutine(this.DeadOrAlive(_def.life, _def.num, _def.recovery, _def.damage.Count, _def.status, _def.scream));
            this.EndSynchronized();
        }

        /// <summary>
        /// Updates the round display, first waiting for any cut-in when the code asks for it. When
        /// a plate is set, it plays a sound effect and shows the plate in category 5.
        /// </summary>
        private IEnumerator EntryRound(RoundCode _code)
        {
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            this.round.GetComponent<RoundControl>().RoundInit(_code);
            // A null or empty plate shows nothing and plays no sound.
            if (!string.IsNullOrEmpty(_code.plate))
            {
                if (_code.plate == "P001")
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0007_tick-tock.vintage", 0f);
                }
                else
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0007_tick-tock.vintage", 0f);
                }
                this.round.GetComponent<RoundControl>().ViewPlate(_code.plate, this.viewCamera, this.HUD, 5, -1);
            }
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Updates one side's stat icons in the skill field. For each stat, a value of 0 removes
        /// its icon, 100 leaves it unchanged, and any other value creates an icon labelled with
        /// that value.
        /// </summary>
        private IEnumerator EntryField(FieldCode _code)
        {
            Debug.Log("戦術スキル効果表示処理[" + _code.powered + "]");
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            SkillField sk = this.skillField.GetComponent<SkillField>();
            // Removal looks up the icon id by sprite key and deletes it only when GetIcons does
            // not return -1.
            if (_code.pow == 0)
            {
                int id, tmp;
                int ssk = id = tmp = sk.GetIcons(_code.powered, "ste22");
                if (ssk != -1)
                {
                    sk.DelIcons(_code.powered, id);
                }
            }
            else if (_code.pow == 100)
            {

            }
            else
            {
                // "+##;-##" labels positive values with a plus sign and negative ones with a
                // minus. For example, 15 shows "+15" and -20 shows "-20".
                bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/ste22")), _code.pow.ToString("+##;-##"));
                // The gain or loss sound plays only when CreateIcon reports success, but the
                // scaled pause below follows every attempt.
                if (flag)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/" + ((_code.pow > 0) ? "SE0360_drain.magic02" : "SE0424_erasermasic.04"), 0f);
                }
                yield return new WaitForSeconds(this.SetWait(0.25f, false));
            }
            if (_code.def == 0)
            {
                int id, tmp;
                int ssk = id = tmp = sk.GetIcons(_code.powered, "ste23");
                if (ssk != -1)
                {
                    sk.DelIcons(_code.powered, id);
                }
            }
            else if (_code.def == 100)
            {

            }
            else
            {
                bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/ste23")), _code.def.ToString("+##;-##"));
                if (flag)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/" + ((_code.def > 0) ? "SE0360_drain.magic02" : "SE0424_erasermasic.04"), 0f);
                }
                yield return new WaitForSeconds(this.SetWait(0.25f, false));
            }
            if (_code.spd == 0)
            {
                int id, tmp;
                int ssk = id = tmp = sk.GetIcons(_code.powered, "ste24");
                if (ssk != -1)
                {
                    sk.DelIcons(_code.powered, id);
                }
            }
            else if (_code.spd == 100)
            {

            }
            else
            {
                bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/ste24")), _code.spd.ToString("+##;-##"));
                if (flag)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/" + ((_code.spd > 0) ? "SE0360_drain.magic02" : "SE0424_erasermasic.04"), 0f);
                }
                yield return new WaitForSeconds(this.SetWait(0.25f, false));
            }
            if (_code.wis == 0)
            {
                int id, tmp;
                int ssk = id = tmp = sk.GetIcons(_code.powered, "ste25");
                if (ssk != -1)
                {
                    sk.DelIcons(_code.powered, id);
                }
            }
            else if (_code.wis == 100)
            {

            }
            else
            {
                bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/ste25")), _code.wis.ToString("+##;-##"));
                if (flag)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/" + ((_code.wis > 0) ? "SE0360_drain.magic02" : "SE0424_erasermasic.04"), 0f);
                }
                yield return new WaitForSeconds(this.SetWait(0.25f, false));
            }
            if (_code.fool == 0)
            {
                int id, tmp;
                int ssk = id = tmp = sk.GetIcons(_code.powered, "ste21");
                if (ssk != -1)
                {
                    sk.DelIcons(_code.powered, id);
                }
            }
            else if (_code.fool == 100)
            {

            }
            else
            {
                // The "x#" format writes a literal x before the number, so 150 shows "x150".
                bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/ste21")), _code.fool.ToString("x#"));
                if (flag)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0427_defensedownmagic.01", 0f);
                }
                yield return new WaitForSeconds(this.SetWait(0.25f, false));
            }
            if (_code.cure == 0)
            {
                int id, tmp;
                int ssk = id = tmp = sk.GetIcons(_code.powered, "ste26");
                if (ssk != -1)
                {
                    sk.DelIcons(_code.powered, id);
                }
            }
            else if (_code.cure == 100)
            {

            }
            else
            {
                bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>((CoreSystem.TextResource.mode + "/battles/ste26")), _code.cure.ToString("x#"));
                if (flag)
                {
                    CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0392_treatmentmagic.04", 0f);
                }
                yield return new WaitForSeconds(this.SetWait(0.25f, false));
            }
            // The sp entries map by index to sprite keys ste00, ste01 and so on, with the same 0
            // and 100 rules.
            for (int i = 0; i < _code.sp.Count; i++)
            {
                if (_code.sp[i] == 0)
                {
                    int id, tmp;
                    int ssk = id = tmp = sk.GetIcons(_code.powered, string.Format("ste{0:00}", i));
                    if (ssk != -1)
                    {
                        sk.DelIcons(_code.powered, id);
                    }
                }
                else if (_code.sp[i] == 100)
                {

                }
                else
                {
                    bool flag = sk.CreateIcon(_code.powered, UnityEngine.Resources.Load<Sprite>(string.Format(CoreSystem.TextResource.mode + "/battles/ste{0:00}", i)), _code.sp[i].ToString("x#"));
                    if (flag)
                    {
                        CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0372_gravity.magic04", 0f);
                    }
                    yield return new WaitForSeconds(this.SetWait(0.25f, false));
                }
            }
            // A last scaled pause after all icon changes before the cue is marked finished.
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Waits for any cut-in if asked, then hands the whole code to the difference display.
        /// </summary>
        private IEnumerator EntryDifference(DifferenceCode _code)
        {
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            this.difference.GetComponent<DifferenceControl>().Set(_code);
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Waits for any cut-in if asked, then passes the force values to the field display,
        /// logging both ends of the range and the skill value.
        /// </summary>
        private IEnumerator EntryForce(ForceValueCode _code)
        {
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            Debug.Log("フォース値：" + _code.value[0] + "～" + _code.value[1]);
            Debug.Log("補助妨害値：" + _code.skill);
            this.field.GetComponent<FieldValueControl>().Set(_code);
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Updates the walls value and, when the first game-data result entry is zero, shows a
        /// plate for the change.
        /// </summary>
        private IEnumerator EntryWalls(WallsValueCode _code)
        {
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            this.field.GetComponent<FieldValueControl>().Set(_code);
            // Plates and sounds appear only when gameData.result[1] is zero. Otherwise only the
            // value is set.
            if (GameDatas.Instance.userData.gameData.result[1] == 0)
            {
                string plate = string.Empty;
                // Going from 0 to a positive value selects D002, and going from a positive value
                // to 0 selects D001. Any other change selects no plate unless the code supplies
                // one.
                if ((_code.value[0] == 0) && (_code.value[1] > 0))
                {
                    plate = "D002";
                }
                if ((_code.value[0] > 0) && (_code.value[1] == 0))
                {
                    plate = "D001";
                }
                // A plate named in the code replaces the one derived from the values.
                if (!string.IsNullOrEmpty(_code.panel))
                {
                    plate = _code.panel;
                }
                if (!string.IsNullOrEmpty(plate))
                {
                    if (plate == "D001")
                    {
                        CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0187_bomb20", 0f);
                    }
                    // Only D001 plays a sound, and the plate is shown in category 4 for the code's
                    // side.
                    this.field.GetComponent<FieldValueControl>().ViewPlate(plate, this.viewCamera, this.HUD, 4, _code.powered);
                }
            }
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Updates the barrier value the same way as EntryWalls, with the plates D003 and V009 and
        /// category 3. It also shows the difference between the two values as damage or recovery.
        /// </summary>
        private IEnumerator EntryBarrier(BarrierValueCode _code)
        {
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            this.field.GetComponent<FieldValueControl>().Set(_code);
            if (GameDatas.Instance.userData.gameData.result[1] == 0)
            {
                string plate = string.Empty;
                if ((_code.value[0] == 0) && (_code.value[1] > 0))
                {
                    plate = "D003";
                }
                if ((_code.value[0] > 0) && (_code.value[1] == 0))
                {
                    plate = "V009";
                }
                if (!string.IsNullOrEmpty(_code.panel))
                {
                    plate = _code.panel;
                }
                if (!string.IsNullOrEmpty(plate))
                {
                    if (plate == "D003")
                    {
                        CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0438_generalmagic_se.02", 0f);
                    }
                    else
                    {
                        CoreSystem.SoundManager5.Instance.PlaySound(string.Empty, "se/SE0445_generalmagic_se.09", 0f);
                    }
                    this.field.GetComponent<FieldValueControl>().ViewPlate(plate, this.viewCamera, this.HUD, 3, _code.powered);
                }
                // The number is the first value minus the second. For example, {50, 20} shows 30
                // as damage and {0, 30} shows -30 as recovery. Zero shows nothing.
                int value = _code.value[0] - _code.value[1];
                if (value != 0)
                {
                    this.field.GetComponent<FieldValueControl>().ViewDamage(value, (value > -1) ? "damage" : "recovery", _code.powered);
                }
            }
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Refreshes one slot's status panel and ailments. It waits for any cut-in and then for the
        /// scaled code wait when that wait is positive.
        /// </summary>
        private IEnumerator EntryUpdate(UpdateCode _code)
        {
            Debug.Log("-ステータス更新処理(_code.wait" + _code.wait + ")-");
            // Real time since startup is read here and again after EndSynchronized, only to log
            // how long the update took.
            float check_time = UnityEngine.Time.realtimeSinceStartup;
            if (_code.cutin && viewCutin)
            {
                while (this.cutin.GetComponent<CutinControl>().isPlay)
                {
                    yield return null;
                }
            }
            if (_code.wait > 0f)
            {
                yield return new WaitForSeconds(this.SetWait(_code.wait, true));
            }
            // The slot is powered * 6 + unit. The panel animates with no damage list and zero
            // barrier.
            this.status.transform.Find(string.Format("status{0:00}", (_code.powered * 6) + _code.unit)).GetComponent<StatusControl>().Anims(_code.status, null, 0);
            this.m_sprite[(_code.powered * 6) + _code.unit].GetComponent<UnitControl>().Ailment(_code.ailment);
            this.m_sprite[(_code.powered * 6) + _code.unit].GetComponent<UnitControl>().AilmentCheck();
            // Marks the cue finished before the timing is logged.
            this.EndSynchronized();
            check_time = UnityEngine.Time.realtimeSinceStartup - check_time;
            Debug.Log("<b>ステータス更新処理時間[" + ((_code.powered * 6) + _code.unit) + "] : " + check_time.ToString("0.00000") + "</b>");
            yield break;
        }

        /// <summary>
        /// Switches to the result screen. It initialises the panel with data decoded from the
        /// result, makeGetItem and makeViewUnit cues, moves the units off stage, hides the battle
        /// UI and then plays the result animation.
        /// </summary>
        private IEnumerator ViewResult()
        {
            Debug.Log("戦闘結果表示");
            this.engage.SetActive(false);
            // The item and unit data come from the makeGetItem and makeViewUnit cues, so those
            // must arrive before the result cue.
            this.ResultPanel.GetComponent<ResultControl>().Init(this._result, this._getItem, this._viewUnit);
            this.skillField.GetComponent<SkillField>().AllClear();
            for (int i = 0; i < this.m_sprite.Count; i++)
            {
                // Side-0 units move to x = 16.5 and side-1 units to -16.5, each starting 0.05
                // seconds after the previous slot, so slot 11 starts after 0.55 seconds.
                DG.Tweening.ShortcutExtensions.DOMoveX(this.m_sprite[i].transform, (i > 5) ? -16.5f : 16.5f, 1f, false).SetDelay(i * 0.05f).SetEase(Ease.OutBounce);
            }
            this.m_battleUiHandler.Encount();
            GameObject.Find("DivisionText").GetComponent<DivisionText>().Hide();
            for (int i = 0; i < 12; i++)
            {
                this.m_sprite[i].GetComponent<UnitControl>().status.GetComponent<StatusControl>().Hide();
            }
            // The base panel moves down to y = -250 over one second.
            yield return DG.Tweening.ShortcutExtensions46.DOAnchorPosY(this.basePanel.GetComponent<RectTransform>(), -250f, 1f, false);
            yield return StartCoroutine(this.ResultPanel.GetComponent<ResultControl>().ShowResult(this._result, this._getItem, this._viewUnit));
            // The wait-button modal stays active after the result is shown, until the resultEnd
            // cue restores it.
            CoreModalControl.Instance.activeModal("CanvasWaitButton");
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Stops the music, plays the result panel's hide animation and restores the modal opened
        /// by ViewResult.
        /// </summary>
        private IEnumerator HideResult()
        {
            Debug.Log("戦闘結果消去");
            CoreSystem.SoundManager5.Instance.bgm.Stop();
            yield return StartCoroutine(this.ResultPanel.GetComponent<ResultControl>().HideResult());
            CoreModalControl.Instance.restorModal();
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Shows the final result screen. It sets a fixed background, snaps units and panels to
        /// their off-stage positions at once, lists the divisions, waits until each entry ends,
        /// then shows rewards, items and a log in the current language.
        /// </summary>
        public IEnumerator ViewFinalResult()
        {
            this.engage.SetActive(false);
            // The background key depends only on whether weekTime.time is zero.
            this.stage.GetComponent<StageData>().CreateStage((GameDatas.Instance.userData.gameData.weekTime.time != 0) ? "bg_007_a" : "bg_007");
            this.FinalResultPanel.GetComponent<FinalResultControl>().Init();
            this.skillField.GetComponent<SkillField>().AllClear();
            for (int i = 0; i < this.m_sprite.Count; i++)
            {
                // Zero durations make these the same positions as ViewResult, reached without
                // animation.
                DG.Tweening.ShortcutExtensions.DOMoveX(this.m_sprite[i].transform, (i > 5) ? -16.5f : 16.5f, 0f, false);
            }
            this.m_battleUiHandler.Encount();
            this.transform.Find("UiPanel/DivisionText").GetComponent<DivisionText>().Hide();
            yield return DG.Tweening.ShortcutExtensions46.DOAnchorPosY(this.basePanel.GetComponent<RectTransform>(), -250f, 0f, false);
            Debug.Log("師団リスト数：" + this._diviList.Count);
            this.FinalResultPanel.GetComponent<FinalResultControl>().ViewDiviList(this._diviList);
            // Waits while any entry of isEnd is still false.
            while (this.FinalResultPanel.GetComponent<FinalResultControl>().isEnd.Contains(false))
            {
                yield return null;
            }
            this.FinalResultPanel.GetComponent<FinalResultControl>().ViewReward(this._finalResult);
            this.FinalResultPanel.GetComponent<FinalResultControl>().GetItemView(this._getItem);
            // Only the jp, cn and us text modes write a result log. Any other mode skips it.
            switch (CoreSystem.TextResource.mode)
            {
                case "jp":
                    this.FinalResultPanel.GetComponent<FinalResultControl>().ResultLogJP(this._diviList);
                    break;

                case "cn":
                    this.FinalResultPanel.GetComponent<FinalResultControl>().ResultLogCN(this._diviList);
                    break;

                case "us":
                    this.FinalResultPanel.GetComponent<FinalResultControl>().ResultLogUS(this._diviList);
                    break;

                default:
                    break;
            }
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Restores the modal, hides the final panel and clears the stored final view data in game
        /// data.
        /// </summary>
        private IEnumerator HideFinalResult()
        {
            CoreModalControl.Instance.restorModal();
            this.FinalResultPanel.GetComponent<FinalResultControl>().HideResult();
            GameDatas.Instance.userData.gameData.ClearFinalViewData();
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Shows one script page in a modal and then switches to the wait-button modal.
        /// </summary>
        public IEnumerator BattleScript(ScriptCode _sc)
        {
            // The script object becomes the active modal only when it is not already showing, so
            // consecutive script cues keep the same modal.
            if (this.battleScript.GetComponent<ScriptControl>().isShow != true)
            {
                CoreModalControl.Instance.activeModal(this.battleScript);
            }
            yield return StartCoroutine(this.battleScript.GetComponent<ScriptControl>().ViewScript(_sc));
            CoreModalControl.Instance.activeModal("CanvasWaitButton");
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Restores the modal and hides the script panel.
        /// </summary>
        public IEnumerator BattleScriptEnd()
        {
            CoreModalControl.Instance.restorModal();
            this.battleScript.GetComponent<ScriptControl>().HideScript();
            this.EndSynchronized();
            yield break;
        }

        /// <summary>
        /// Shows division information in a modal.
        /// </summary>
        public IEnumerator ViewDiviInfo()
        {
            // Init runs only when the panel is not already showing. Data added by later
            // makeDiviInfo or makeGeographic cues is picked up only the next time the panel opens.
            if (this.divisionInfo.GetComponent<SkillCheckControl>().isShow != true)
            {
                CoreModalControl.Instance.activeModal(this.divisionInfo);
                this.divisionInfo.GetComponent<SkillCheckControl>().Init(this._diviSionInfo, this._geographic);
            }
            yield return StartCoroutine(this.divisionInfo.GetComponent<SkillCheckControl>().ShowMotion());
            CoreModalControl.Instance.activeModal("CanvasWaitButton");
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            Debug.Log("--終了同期(ViewDiviInfo)--");
            yield break;
        }

        /// <summary>
        /// Restores the modal and plays the info panel's hide animation before the scaled pause.
        /// </summary>
        public IEnumerator HideDiviInfo()
        {
            CoreModalControl.Instance.restorModal();
            yield return StartCoroutine(this.divisionInfo.GetComponent<SkillCheckControl>().HideMotion());
            yield return new WaitForSeconds(this.SetWait(0.5f, false));
            this.EndSynchronized();
            Debug.Log("--終了同期(HideDiviInfo)--");
            yield break;
        }

        /// <summary>
        /// Dispatches on tag[0]. Each known tag decodes the whole tag array into its code object
        /// and starts the matching coroutine, or stores the data and finishes at once. An unknown
        /// tag does nothing and never calls EndSynchronized.
        /// </summary>
        public override void OnExecCue(string[] tag)
        {
            switch (tag[0])
            {
                case "open":
                    // Uses the regist data stored earlier, so a regist cue must come before open.
                    StartCoroutine(this.ShowMotion(this._regist));
                    break;

                case "close":
                    StartCoroutine(this.CloseMotion());
                    break;

                case "make":
                    {
                        // Each make cue gets a new MakeCode that is appended to _make, whose order
                        // BattleInit reads as slot order.
                        MakeCode _m = new MakeCode();
                        _m.Decode(tag);
                        this._make.Add(_m);
                        StartCoroutine(this.Makes(_m));
                        Debug.Log("<b>[make]ユニット作成</b>");
                        break;
                    }
                case "regist":
                    {
                        // _regist is one shared instance decoded in place, so BattleInit and later
                        // open cues read the latest regist data.
                        this._regist.Decode(tag);
                        StartCoroutine(this.BattleInit(this._make, this._regist));
                        Debug.Log("<b>[regist]戦場作成</b>");
                        break;
                    }

                case "tactics":
                    {
                        TacticsCode _code = new TacticsCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryTactics(_code));
                        break;
                    }
                case "round":
                    {
                        RoundCode _code = new RoundCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryRound(_code));
                        break;
                    }
                case "field":
                    {
                        FieldCode _code = new FieldCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryField(_code));
                        break;
                    }
                case "difference":
                    {
                        DifferenceCode _code = new DifferenceCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryDifference(_code));
                        break;
                    }
                case "force":
                    {
                        ForceValueCode _code = new ForceValueCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryForce(_code));
                        break;
                    }
                case "walls":
                    {
                        WallsValueCode _code = new WallsValueCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryWalls(_code));
                        break;
                    }
                case "barrier":
                    {
                        BarrierValueCode _code = new BarrierValueCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryBarrier(_code));
                        break;
                    }
                case "update":
                    {
                        UpdateCode _code = new UpdateCode();
                        _code.Decode(tag);
                        StartCoroutine(this.EntryUpdate(_code));
                        break;
                    }
                case "nextRound":
                    {
                        StartCoroutine(this.NextRound());
                        break;
                    }
                case "delete":
                    {
                        StartCoroutine(this.Delete());
                        break;
                    }
                case "modal":
                    {
                        this.OnActiveWaitModal();
                        break;
                    }
                case "restore":
                    {
                        this.OnPassiveWaitModal();
                        break;
                    }
                case "attack":
                    {
                        AttackCode _attack = new AttackCode();
                        _attack.Decode(tag);
                        StartCoroutine(this.Attack(_attack));
                        break;
                    }
                case "defend":
                    {
                        DefendCode _difend = new DefendCode();
                        _difend.Decode(tag);
                        StartCoroutine(this.Defend(_difend));
                        break;
                    }
                case "encount":
                    {
                        EncountCode _encount = new EncountCode();
                        _encount.Decode(tag);
                        StartCoroutine(this.Encount(_encount));
                        break;
                    }
                case "result":
                    {
                        // _result is decoded in place and read by ViewResult together with the
                        // item and unit data stored earlier.
                        this._result.Decode(tag);
                        StartCoroutine(this.ViewResult());
                        break;
                    }
                case "resultEnd":
                    {
                        StartCoroutine(this.HideResult());
                        break;
                    }
                // Data-only cues store what they decode and finish at once, without any animation.
                case "makeGetItem":
                    {
                        this._getItem.Decode(tag);
                        this.EndSynchronized();
                        break;
                    }
                case "makeViewUnit":
                    {
                        this._viewUnit.Decode(tag);
                        this.EndSynchronized();
                        break;
                    }
                case "makeDivisionResult":
                    {
                        // Each division result is appended to _diviList, which ViewFinalResult
                        // lists and logs.
                        ResultDivisionListCode _diviList = new ResultDivisionListCode();
                        _diviList.Decode(tag);
                        this._diviList.Add(_diviList);
                        this.EndSynchronized();
                        break;
                    }
                case "finalResult":
                    {
                        // The panel hidden in Start is activated before ViewFinalResult
                        // initialises it.
                        this.FinalResultPanel.SetActive(true);
                        this._finalResult.Decode(tag);
                        StartCoroutine(this.ViewFinalResult());
                        break;
                    }
                case "finalResultEnd":
                    {
                        StartCoroutine(this.HideFinalResult());
                        break;
                    }
                case "script":
                    {
                        ScriptCode _sc = new ScriptCode();
                        _sc.Decode(tag);
                        StartCoroutine(this.BattleScript(_sc));
                        break;
                    }
                case "scriptEnd":
                    {
                        StartCoroutine(this.BattleScriptEnd());
                        break;
                    }
                case "makeGeographic":
                    {
                        // A geographic cue replaces the stored object rather than decoding into
                        // the old one.
                        this._geographic = new GeographicCode();
                        this._geographic.Decode(tag);
                        this.EndSynchronized();
                        break;
                    }
                case "clearDiviInfo":
                    {
                        // Clearing only empties the list. The panel's Init reads it the next time
                        // ViewDiviInfo opens the panel.
                        this._diviSionInfo.Clear();
                        this.EndSynchronized();
                        break;
                    }
                case "makeDiviInfo":
                    {
                        DiviSionInfoCode _info = new DiviSionInfoCode();
                        _info.Decode(tag);
                        this._diviSionInfo.Add(_info);
                        this.EndSynchronized();
                        break;
                    }
                case "viewDiviInfo":
                    {
                        StartCoroutine(this.ViewDiviInfo());
                        break;
                    }
                case "diviInfoEnd":
                    {
                        StartCoroutine(this.HideDiviInfo());
                        break;
                    }
                case "trickCutin":
                    {
                        TrickCode _trick = new TrickCode();
                        _trick.Decode(tag);
                        StartCoroutine(this.TrickCutin(_trick));
                        break;
                    }
                case "blackin":
                    {
                        StartCoroutine(this.BlackIn());
                        break;
                    }
                case "blackout":
                    {
                        StartCoroutine(this.BlackOut());
                        break;
                    }
            }
        }

        /// <summary>
        /// Initialization data is ignored, and everything is set up in Start and by cues.
        /// </summary>
        public override void SetInitialize(object obj)
        {
        }

        /// <summary>
        /// Nothing is drawn per update here. Animation is driven by the cue coroutines and tweens.
        /// </summary>
        public override void DrawUpdate()
        {
        }

    }
}
