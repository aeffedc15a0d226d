/*
 * Drives the adventure screen's button layer. SetModes records the current mode and switches two
 * canvas groups, the control buttons and the system buttons, between clickable and blocked. Child
 * references are bound through SetComponent paths, and SetControlComponents resolves the two
 * groups with CheckComponents. Awake reads the static AvgDataControl.sceneRecollectionMode flag
 * and, when it is set, turns off the save, load, quick-save and quick-load buttons.
 */
using UnityEngine;
using UnityEngine.UI;


namespace AvgSystem
{
    public class AvgCanvasUIHandler : ComponentsBase
    {
        //--ボタン系
		[SetComponent("ControlButton/SkipButton")]
		public Button SkipButton ;
        [SetComponent("ControlButton/AutoButton")]
        public Button AutoButton;
        [SetComponent("ControlButton/SkipImage")]
		public GameObject SkipImage;
		[SetComponent("ControlButton/AutoImage")]
		public GameObject AutoImage;

        [SetComponent("SkipMarkImage")]
		private GameObject SkipMarkImage ;
		[SetComponent("AutoMarkImage")]
		private GameObject AutoMarkImage ;


		[SetComponent("ControlButton")]
        [SerializeField] private CanvasGroup m_ControlButtons ;

		[SetComponent("SystemButton")]
		[SerializeField] private CanvasGroup m_SystemButtons ;

		[SetComponent("SystemButton/SaveButton")]
		[SerializeField] private Button m_SaveButton ;
		[SetComponent("SystemButton/LoadButton")]
		[SerializeField] private Button m_LoadButton ;
		[SetComponent("SystemButton/QSaveButton")]
		[SerializeField] private Button m_QSaveButton ;
		[SetComponent("SystemButton/QLoadButton")]
		[SerializeField] private Button m_QLoadButton ;

        public ModeType mode ;

        /// <summary>
        /// The numbers are explicit and are not in declaration order: None is 5, while Text to
        /// Select use 0 to 4. Any code that stores or casts the integer depends on these exact
        /// values.
        /// </summary>
        public enum ModeType{
			None = 5 ,

			Text = 0 ,
			Wait = 4 ,
			Skip = 1 ,
			Auto = 2 ,
			Select = 3
		}

        public void selectReset()
        {
            
        }
		/// <summary>
		/// Drops the cached button, mark and group references, then calls SetControlComponents so
		/// the two canvas groups are looked up again.
		/// </summary>
		public override void ResetControlComponents(){
            SkipButton = null;
            AutoButton = null;
            SkipMarkImage = null;
            AutoMarkImage = null;

            m_ControlButtons = null;
            m_SystemButtons = null;
            SetControlComponents();
        }

		public override void SetControlComponents(){
			m_ControlButtons = CheckComponents<CanvasGroup>(m_ControlButtons , "ControlButton") ;
			m_SystemButtons = CheckComponents<CanvasGroup>(m_SystemButtons , "SystemButton") ;
        }

        void Awake(){
            var f = AvgDataControl.sceneRecollectionMode;
		    // Button.enabled false switches off the component itself, so in recollection mode
		    // these four buttons ignore clicks whatever the group state is.
		    m_SaveButton.enabled = !f;
            m_LoadButton.enabled = !f;
            m_QSaveButton.enabled = !f;
            m_QLoadButton.enabled = !f;
        }

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		/// <summary>
		/// Each mode sets both flags on both groups. Wait opens both groups, None and Text close
		/// both, and Select opens only the system buttons.
		/// </summary>
		public void SetModes( ModeType m ){
            mode = m;
			switch( mode ){
				case ModeType.None:{
					m_ControlButtons.interactable = false;
					m_ControlButtons.blocksRaycasts = false;
					m_SystemButtons.interactable = false;
					m_SystemButtons.blocksRaycasts = false;
				break;
				}
				case ModeType.Text:{
					m_ControlButtons.interactable = false;
					m_ControlButtons.blocksRaycasts = false;
					m_SystemButtons.interactable = false;
					m_SystemButtons.blocksRaycasts = false;
					break;
				}
				case ModeType.Wait:{
					m_ControlButtons.interactable = true;
					m_ControlButtons.blocksRaycasts = true;
					m_SystemButtons.interactable = true;
					m_SystemButtons.blocksRaycasts = true;
					break;
				}
				case ModeType.Skip:{
					// Skip and Auto keep the control buttons interactable but stop them blocking
					// raycasts, so they keep their enabled look while pointer clicks pass through
					// them.
					m_ControlButtons.interactable = true;
					m_ControlButtons.blocksRaycasts = false;
					m_SystemButtons.interactable = false;
					m_SystemButtons.blocksRaycasts = false;
					break;
				}
				case ModeType.Auto:{
					m_ControlButtons.interactable = true;
					m_ControlButtons.blocksRaycasts = false;
					m_SystemButtons.interactable = false;
					m_SystemButtons.blocksRaycasts = false;
					break;
				}
				case ModeType.Select:{
					m_ControlButtons.interactable = false;
					m_ControlButtons.blocksRaycasts = false;
					m_SystemButtons.interactable = true;
					m_SystemButtons.blocksRaycasts = true;
					break;
				}
			}
		}


    }
}
