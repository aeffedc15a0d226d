/*
 * Battle option page of the options window. It copies the shared battle option data into its
 * toggle, sliders and side selectors, and OnSetParam writes selector changes back by name. The
 * data set is fetched from GameDatas on first use and cached, so every read and write goes to the
 * same object. OnOpen refreshes the widgets from the data before showing the panel. Keyboard input
 * goes to the parent OptionControl, and a right-click acts as a click on the return button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
[SelectionBase]
public class OptionBattle2Control : ControlBase, IOptionHandler
{
    [SerializeField]
    OptionControl m_OptionControl = null;
    [SerializeField, CheckComponent("Panel")]
    GameObject m_Panel = null;
    [SerializeField, SetComponent("Panel/Confirmation")]
    ToggleSelector m_Toggle;
    [SerializeField, CheckComponent("Panel/BattleSpeed")]
    SliderSelector m_BattleSpeed = null;
    [SerializeField, CheckComponent("Panel/BattleMoved")]
    SliderSelector m_BattleMoved = null;

    [SerializeField, CheckComponent("Panel/BattleSpeed/WaitText")]
    Text m_WaitText = null;
    [SerializeField, CheckComponent("Panel/BattleMoved/MoveText")]
    Text m_MoveText = null;

    [SerializeField, CheckComponent("Panel/BattleCry")]
    SideSelector m_BattleCry = null;
    [SerializeField, CheckComponent("Panel/Cutin")]
    SideSelector m_Cutin = null;
    [SerializeField, CheckComponent("Panel/Particle")]
    SideSelector m_Particle = null;
    [SerializeField, CheckComponent("Panel/Script")]
    SideSelector m_Scripts = null;
    

    /// <summary>
    /// The first read fetches the battle data set from GameDatas and caches it; later reads reuse
    /// that reference without fetching again.
    /// </summary>
    public BattleOptionDataSet battleOption
    {
        get
        {
            if (m_battleOption == null)
            {
                m_battleOption = GameDatas.Instance.optionData.battleOption;
                
            }
            return m_battleOption;
        }
    }
    public DungeonOptionDataSet dungeonOption
    {
        get
        {
            if (m_dungeonOption == null)
            {
                m_dungeonOption = GameDatas.Instance.optionData.dungeonOption;
                
            }
            return m_dungeonOption;
        }
    }

    BattleOptionDataSet m_battleOption = null;
    DungeonOptionDataSet m_dungeonOption = null;

    public override void ResetControlComponents()
    {
        this.SetControlComponents();
    }
    public override void SetControlComponents()
    {

    }
    // Use this for initialization
    void Start()
    {
        
        // The panel starts hidden and is turned on only by OnOpen.
        m_Panel.SetActive(false);
        CoreModalControl.Instance.addModal(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Restores the battle defaults, then redraws the widgets from the reset data. OptionControl's
    /// reset callback looks up an object named OptionBattle and calls this through IOptionHandler.
    /// </summary>
    public void ResetOptionValue()
    {
        
        this.battleOption.ResetValue();
        SetOptionViewValue();
        SetOptionValueSet();
    }

    #region Control
    /// <summary>
    /// Takes a selector name and a value. Boolean options treat any value above zero as on, so 1
    /// sets clickWait true and 0 or a negative value sets it false. An unknown name matches no case
    /// and changes nothing.
    /// </summary>
    public void OnSetParam(string s, float b)
    {

        switch (s)
        {
            case "Confirmation_0":
                this.battleOption.clickWait = b > 0;
                break;
            case "BattleSpeed":
                this.battleOption.batttleSpeed = b;
                // The label is rebuilt from the stored value with two decimals, so a speed of 1.5
                // reads as 1.50.
                m_WaitText.text = string.Format("{0:0.00}",this.battleOption.batttleSpeed);
                break;
            case "BattleMoved":
                this.battleOption.batttleMoved = b;
                m_MoveText.text = string.Format("{0:0.00}", this.battleOption.batttleMoved);
                break;

            case "BattleCry":
                this.battleOption.voice = b > 0;
                
                break;
            case "Cutin":
                this.battleOption.cutIn = b > 0;
                break;
            case "Particle":
                this.battleOption.particle = b > 0;
                break;
            case "Script":
                // The script choice is an index, so the float is truncated: 2.0 gives 2.
                this.battleOption.script = (int)b;
                break;
           
        }
    }

    /// <summary>
    /// Writes each stored battle value into its widget and rewrites both numeric labels, so the
    /// view matches the data after an open or a reset.
    /// </summary>
    public void SetOptionViewValue()
    {
        m_Toggle.SetSelect(0, this.battleOption.clickWait);
        m_BattleSpeed.SetSelect(this.battleOption.batttleSpeed);
        m_BattleMoved.SetSelect(this.battleOption.batttleMoved);
        m_WaitText.text = string.Format("{0:0.00}", this.battleOption.batttleSpeed);
        m_MoveText.text = string.Format("{0:0.00}", this.battleOption.batttleMoved);

        m_BattleCry.SetSelect(this.battleOption.voice);
        m_Cutin.SetSelect(this.battleOption.cutIn);
        m_Particle.SetSelect(this.battleOption.particle);
        m_Scripts.SetSelect(this.battleOption.script);

    }

    public void SetOptionValueSet()
    {

    }



    #endregion
    /// <summary>
    /// Fades the page in over 0.1 seconds and waits the same time before it unlocks input and ends
    /// the modal event.
    /// </summary>
    IEnumerator ShowMotion()
    {
        GetComponent<CanvasGroup>().alpha = 0;
        m_Panel.SetActive(true);
        GetComponent<CanvasGroup>().DOFade(1f, 0.1f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.1f);
        OnUnlockInputFirst();
        this.EndModelEvent();
        yield break;
    }
    /// <summary>
    /// The widgets are refreshed before the panel turns on, so stale values never show. There is no
    /// animation, so the modal event ends at once.
    /// </summary>
    public override void OnOpen()
    {
        this.isShow = true;
        this.SetOptionViewValue();
        m_Panel.SetActive(true);
        OnUnlockInputFirst();
        this.EndModelEvent();
    }
    public override void OnClose()
    {
        m_Panel.SetActive(false);
        this.EndModelEvent();
    }
    /// <summary>
    /// The keyboard shortcuts are shared with the whole window, so the parent OptionControl handles
    /// them.
    /// </summary>
    public override void OnKeyUpdate()
    {
        this.m_OptionControl.OnKeyUpdate();
    }

    /// <summary>
    /// Sends a pointer click to the return button, so a right-click behaves like pressing it. The
    /// child path Panel/ButtonPanels/ReturnButton must exist under this object.
    /// </summary>
    public override void OnRightClick()
    {
        ExecuteEvents.Execute<IPointerClickHandler>(
            this.transform.Find("Panel/ButtonPanels/ReturnButton").gameObject, 
            new PointerEventData(EventSystem.current), 
            ExecuteEvents.pointerClickHandler);

    }
}
