/*
 * Shows a wait panel as a ControlBase. OnOpen activates the panel, calls OnUnlockInputFirst and
 * ends the model event, and OnClose hides the panel and ends the event. A right click is routed to
 * the Panel/WaitButton button through CoreModalControl.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BattleSystem
{
    public class WaitButtonControl : ControlBase
    {
        [SerializeField]
        private BattleView m_ViewBase;
        [SerializeField]
        [CheckComponent("Panel")]
        private GameObject m_Panel;

        private bool _type;
        private float _wait;
        private UnityAction _callBack;

        private bool rclick;

        // Use this for initialization
        void Start()
        {
            // The panel starts hidden until OnOpen.
            m_Panel.SetActive(false);
            rclick = false;
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnNext()
        {
            // Input is locked first, and then the battle view's wait is released.
            OnlockInput();
            m_ViewBase.WaitReleaser();
        }
        #region ControlBase

        public override void OnOpen()
        {
            Debug.Log("<color=red><b>WaitButtonControl.OnOpen()</b></color>");
            isShow = true;
            m_Panel.SetActive(true);
            OnUnlockInputFirst();
            EndModelEvent();
        }

        public override void OnClose()
        {
            isShow = false;
            m_Panel.SetActive(false);
            EndModelEvent();
        }

        public override void OnKeyUpdate()
        {

        }

        public override void OnRightClick()
        {
            CoreModalControl.ExecuteEventClick("Panel/WaitButton");
        }

        #endregion
    }
}
