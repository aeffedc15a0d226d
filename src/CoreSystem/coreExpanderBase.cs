/*
 * A hub placed beside a Selectable of type T that turns click, enter, exit, submit, select and
 * deselect into coreButtonEvent calls with coreButtonEventData. Pointer handlers check that the
 * Selectable is active and interactable, their own enable flag and enabledEvent. Handlers that
 * pass may play a clip through the SoundManager5 instance taken in Awake, then invoke listeners.
 * Enter and exit also show and hide a helper object, and enter moves CoreModalControl's selection
 * here. Select records this object in the statics selectTarget and backupSelectTarget. Submit goes
 * to its own event or falls back to the click path. Other helpers set the Image's override sprite
 * for a SelectionState and enable or disable the Selectable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CoreSystem
{

	// 各イベントを繋げるハブ(オープンプラグ クローズプラグに近い感じ)
    // また、イベントのタイミングで演出指示を制御している。
	public class coreExpanderBase<T> : coreExpanderEventBase, 
			IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, ISubmitHandler,
			ISelectHandler, IDeselectHandler, 
			ICallButtonEvent 
    where T : Selectable
	{
		/// <summary>
		/// Its state gates the pointer handlers, and its image and SpriteState drive
		/// SetButtonState; SetControlComponents fills it from the same object when empty.
		/// </summary>
		[SerializeField]
        protected T m_ButtonTarget = null;

		/// <summary>
		/// Add and Remove methods need these assigned first, by serialization or by a Set or Reset
		/// method.
		/// </summary>
		[SerializeField]
        protected coreButtonEvent m_OnClick = null;
        [SerializeField]
        protected coreButtonEvent m_OnEnter = null;
        [SerializeField]
        protected coreButtonEvent m_OnExit = null;
        [SerializeField]
        protected coreButtonEvent m_OnSelect = null;
        [SerializeField]
        protected coreButtonEvent m_OnDeselect = null;
        [SerializeField]
        protected coreButtonEvent m_OnSubmit = null;
        /// <summary>
        /// Set when code adds a submit listener, which GetPersistentEventCount does not count.
        /// </summary>
        private bool m_codeSubmit;

		/// <summary>
		/// A null clip means the event plays no sound.
		/// </summary>
		[SerializeField]
        protected AudioClip m_OnClickSound;
        [SerializeField]
        protected AudioClip m_OnEnterSound;
        [SerializeField]
        protected AudioClip m_OnExitSound;
        [SerializeField]
        protected AudioClip m_OnSelectSound;

		/// <summary>
		/// ResetControlComponents turns click on and enter and exit off.
		/// </summary>
		[SerializeField]
        protected bool        m_enableClick;
		[SerializeField]
        protected bool        m_enableEnter;
		[SerializeField]
        protected bool        m_enableExit;
		[SerializeField]
        protected bool        m_enableSelect;
		[SerializeField]
        protected bool        m_enableSubmit;

		/// <summary>
		/// When true, a click that passes the checks calls CoreModalControl.Instance.setLock(false)
		/// before listeners run.
		/// </summary>
		public bool ClickLock;
        /// <summary>
        /// Under touch input, the first tap on an object only remembers it; a later tap on the same
        /// object goes through.
        /// </summary>
        [SerializeField]
        protected bool        m_DoubleTap;

		protected int m_pointerId;

		/// <summary>
		/// When false, click, enter, exit, submit and select stop at their checks; deselect does
		/// not check it.
		/// </summary>
		public bool enabledEvent = true;

		public T ButtonTarget { get { return m_ButtonTarget; } }
			
		public void AddClick(UnityAction<coreButtonEventData> ev) { m_OnClick.AddListener(ev); }
		/// <summary>
		/// RemoveAllListeners clears only listeners added in code, so inspector listeners still run
		/// beside the new one.
		/// </summary>
		public void SetClick(UnityAction<coreButtonEventData> ev) { m_OnClick.RemoveAllListeners(); m_OnClick.AddListener(ev); }
		/// <summary>
		/// Replacing the event object discards listeners added in code.
		/// </summary>
		public void SetClick(coreButtonEvent ev) { m_OnClick = ev; }
		public void RemoveClick(UnityAction<coreButtonEventData> ev) { m_OnClick.RemoveListener(ev); }
		public coreButtonEvent GetClick() { return m_OnClick; }
		/// <summary>
		/// A fresh event has no listeners from the inspector or from code.
		/// </summary>
		public void ResetClick() { m_OnClick = new coreButtonEvent(); }
			
		public void AddEnter(UnityAction<coreButtonEventData> ev) { m_OnEnter.AddListener(ev); }
		public void RemoveEnter(UnityAction<coreButtonEventData> ev) { m_OnEnter.RemoveListener(ev); }
		public void SetEnter(coreButtonEvent ev) { m_OnEnter = ev; }
		public void ResetEnter() { m_OnEnter = new coreButtonEvent(); }

		public void AddExit(UnityAction<coreButtonEventData> ev) { m_OnExit.AddListener(ev); }
		public void RemoveExit(UnityAction<coreButtonEventData> ev) { m_OnExit.RemoveListener(ev); }
		public void SetExit(coreButtonEvent ev) { m_OnExit = ev; }
		public void ResetExit() { m_OnExit = new coreButtonEvent(); }

		public void AddOnSelect(UnityAction<coreButtonEventData> ev) { m_OnSelect.AddListener(ev); }
		public void SetOnSelect(UnityAction<coreButtonEventData> ev) { m_OnSelect.RemoveAllListeners(); m_OnSelect.AddListener(ev); }
		public void SetOnSelect(coreButtonEvent ev) { m_OnSelect = ev; }
		public void RemoveOnSelect(UnityAction<coreButtonEventData> ev) { m_OnSelect.RemoveListener(ev); }
		public void ResetSelect() { m_OnSelect = new coreButtonEvent(); }
		public coreButtonEvent GetOnSelect() { return m_OnSelect; }

		/// <summary>
		/// Setting m_codeSubmit makes OnSubmit invoke m_OnSubmit instead of falling back to the
		/// click path.
		/// </summary>
		public void AddOnSubmit(UnityAction<coreButtonEventData> ev) { m_OnSubmit.AddListener(ev); m_codeSubmit = true; }
		public void SetOnSubmit(UnityAction<coreButtonEventData> ev) { m_OnSubmit.RemoveAllListeners(); m_OnSubmit.AddListener(ev); m_codeSubmit = true; }
		/// <summary>
		/// Clears the flag, so only the new event's inspector listener count decides where submit
		/// goes.
		/// </summary>
		public void SetOnSubmit(coreButtonEvent ev) { m_OnSubmit = ev; m_codeSubmit = false; }
		/// <summary>
		/// Leaves m_codeSubmit set, so submit still goes to m_OnSubmit after the listener is
		/// removed.
		/// </summary>
		public void RemoveOnSubmit(UnityAction<coreButtonEventData> ev) { m_OnSubmit.RemoveListener(ev); }
		public coreButtonEvent GetOnSubmit() { return m_OnSubmit; }

        public AudioClip OnClickSound { get { return m_OnClickSound; } set { m_OnClickSound = value; } }
        public AudioClip OnEnterSound { get { return m_OnEnterSound; } set { m_OnEnterSound = value; } }
        public AudioClip OnExitSound { get { return m_OnExitSound; } set { m_OnExitSound = value; } }
        public AudioClip OnSelectSound { get { return m_OnSelectSound; } set { m_OnSelectSound = value; } }

        public bool enableClick      { get { return m_enableClick; } set { m_enableClick = value; } }
        public bool enableEnter      { get { return m_enableEnter; } set { m_enableEnter = value; } }
        public bool enableExit       { get { return m_enableExit; } set { m_enableExit = value; } }
        public bool enableSelect     { get { return m_enableSelect; } set { m_enableSelect = value; } }
        public bool enableSubmit     { get { return m_enableSubmit; } set { m_enableSubmit = value; } }

        /// <summary>
        /// The setter switches this component and the Selectable together; the getter reads only
        /// this component.
        /// </summary>
        public bool ButtonEnabled      { get { return enabled; } set {
				enabled = value;
				m_ButtonTarget.enabled = enabled;
			}
		}
        public bool interactable     { get { return m_ButtonTarget.interactable; } set { m_ButtonTarget.interactable = value;
			}
		}
        /// <summary>
        /// True when the button cannot take input; every handler returns early
        /// when it is true.
        /// </summary>
        private bool IsInactiveButton { get { return (
					m_ButtonTarget.IsActive() == false || 
					m_ButtonTarget.IsInteractable()==false
				); } }

        public void EventSubmit()
        {
            CoreModalControl.ExecuteEventSubmit(gameObject);
        }
		/// <summary>
		/// Clears no listeners; only the click, enter and exit flags change.
		/// </summary>
		public virtual void ResetControlComponents() {
			m_enableClick = true;
			m_enableEnter = false;
			m_enableExit = false;
		}

		/// <summary>
		/// GetComponent returns null when the object has no T.
		/// </summary>
		public virtual void SetControlComponents() {
			if(m_ButtonTarget == null)
				m_ButtonTarget = GetComponent<T>();
		}

		protected override void Awake ()
		{
			base.Awake();

			// Taken once here; each handler checks it for null before playing.
			m_SoundTarget = SoundManager5.Instance;
		}

        void Update() {
        }


        /// <summary>
        /// Static and per constructed type, so a tap on any other button with the same T replaces
        /// the remembered one.
        /// </summary>
        public static GameObject m_DoubleTapTarget = null;

		/// <summary>
		/// With double tap on under touch: a tap on A stores A and returns, a second tap on A
		/// passes, and a tap on B in between stores B so A needs two more taps; A stays stored, so
		/// later taps on A pass at once.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {
			
			if(m_DoubleTap)
			if(CoreModalControl.IsTouch)
			{
				CoreModalControl.SetTouch();
				if(m_DoubleTapTarget == null || m_DoubleTapTarget!=gameObject){
					m_DoubleTapTarget = gameObject;
					return;
				}
			}

			// The left-button check applies only when not in touch mode.
			if(CoreModalControl.IsTouch==false)
            if(eventData.button != PointerEventData.InputButton.Left) return;

            // A release at the end of a drag does not count as a click.
            if(IsInactiveButton || m_enableClick == false || eventData.dragging) return;
			
            if(enabledEvent==false) return;

			if(ClickLock)
			{
				CoreModalControl.Instance.setLock(false);
			}
			
			if(m_OnClickSound != null)
			if(m_SoundTarget!=null)
			{
				m_SoundTarget.PlaySystem("bExp", m_OnClickSound);
			}
			
			// The original pointer data is passed through unchanged.
			m_OnClick.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
		}
		
		public void OnSubmit(BaseEventData eventData) {
            if(this.enabledEvent==false) return;

			// A left-button pointer event that is not dragging, so the fallback click passes the
			// button and drag checks.
			PointerEventData tmp = new PointerEventData(EventSystem.current);
			tmp.button = PointerEventData.InputButton.Left;
			// With no submit listener, set in the inspector or added by code, submit falls back to
			// the click path with its checks and sound.
			if(this.m_OnSubmit.GetPersistentEventCount() > 0 || m_codeSubmit)
			{
				m_OnSubmit.Invoke(new coreButtonEventData(gameObject, null, tmp, buttonIndex));
			}
			else
			{
				OnPointerClick(tmp);
				
			}
		}

		/// <summary>
		/// The selection update runs before the inactive and enable checks, so hovering moves
		/// CoreModalControl's selection even to an inactive button, unless m_SingleMode is set.
		/// </summary>
		public virtual void OnPointerEnter(PointerEventData eventData) {
            // マウスがボタン内に入ったらコントローラーを更新し、ポインターをわかりやすく(太く)する
			if(m_SingleMode==false)
	        	CoreModalControl.Instance.SetSelect(gameObject);
            
			if(IsInactiveButton || m_enableEnter == false) return;

			if(enabledEvent==false) return;

			if(m_OnEnterSound != null)
			if(m_SoundTarget!=null)
			{
				m_SoundTarget.PlaySystem("bExp", m_OnEnterSound);
			}
			
			m_OnEnter.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
			
			// Shown after listeners run on enter and hidden again on exit.
			if(m_HelperTarget != null)
	           m_HelperTarget.SetActive(true);
		}
		
		public void OnPointerExit(PointerEventData eventData) {
			if(IsInactiveButton || m_enableExit == false) return;

			if(enabledEvent==false) return;

			if(m_OnExitSound != null)
			if(m_SoundTarget!=null)
			{
				m_SoundTarget.PlaySystem("bExp", m_OnExitSound);
			}
			
			m_OnExit.Invoke(new coreButtonEventData(gameObject, null, eventData, buttonIndex));
			
			if(m_HelperTarget != null)
	           m_HelperTarget.SetActive(false);
		}

		/// <summary>
		/// GetComponentsInChildren includes tr's own Image; with no override, each Image shows its
		/// assigned sprite.
		/// </summary>
		public static void buttonAllOverride(Transform tr)
		{
		    var a = tr.GetComponentsInChildren<UnityEngine.UI.Image>();
		    foreach(var b in a)
		    {
		        b.overrideSprite = null;
		    }
		}

		public void SetButtonStateReset()
		{
			m_ButtonTarget.image.overrideSprite = null;
		}
		
		public void SetButtonDisable()
		{
			SetButtonDisable(coreExpanderEventBase.SelectionState.Normal);
		}
		
		/// <summary>
		/// The chosen look is applied first, then the Selectable is switched off.
		/// </summary>
		public void SetButtonDisable(SelectionState st)
		{
			SetButtonState(st);
			m_ButtonTarget.enabled = false;
		}
		
		public void SetButtonEnable()
		{
			SetButtonState(coreExpanderEventBase.SelectionState.Normal);
			m_ButtonTarget.enabled = true;
		}

		/// <summary>
		/// Normal clears the override so the Image shows its own sprite; the others use the
		/// target's SpriteState, and values outside the switch leave the sprite as it is.
		/// </summary>
		public void SetButtonState(SelectionState st)
		{
			switch(st)
			{
			case SelectionState.Normal		:
					m_ButtonTarget.image.overrideSprite = null;
				break;
			case SelectionState.Highlighted	:
					m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.highlightedSprite;
				break;
				
			case SelectionState.Pressed		:
					m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.pressedSprite;
				break;
			case SelectionState.Disabled	:
					m_ButtonTarget.image.overrideSprite = m_ButtonTarget.spriteState.disabledSprite;
				break;
			}
		}
		
        /// <summary>
        /// Runs without the inactive check, unlike the pointer handlers.
        /// </summary>
        public virtual void OnSelect(BaseEventData eventData) {
            if(enabledEvent==false) return;
			if(m_OnSelectSound != null)
			if(m_SoundTarget!=null)
			{
				m_SoundTarget.PlaySystem("bExp", m_OnSelectSound);
			}
			
			m_OnSelect.Invoke(new coreButtonEventData(gameObject, null, new PointerEventData(EventSystem.current), buttonIndex));

			// Shared through coreExpanderEventBase with the drag code, which also reads and clears
			// it.
			selectTarget = gameObject;

			// An active, focusable object becomes the fallback selection; otherwise
			// CoreModalControl is sent back to the last such object.
			if(Defocus == false && gameObject.activeSelf == true)
			{
				backupSelectTarget = gameObject;
			}
			else
			{
				CoreModalControl.Instance.SetSelect(backupSelectTarget);
			}
        }

        /// <summary>
        /// Always invokes, with fresh pointer data and no enable checks.
        /// </summary>
        public virtual void OnDeselect(BaseEventData eventData) {
			m_OnDeselect.Invoke(new coreButtonEventData(gameObject, null, new PointerEventData(EventSystem.current), buttonIndex));
        }
		public void OnPointerDown(PointerEventData eventData) {
        }

        // ... call this from your event system code to trigger a click event
        public void TriggerEvent() {
            // TriggerEvent and ExecuteClick both route the click through CoreModalControl for this
            // object.
            CoreModalControl.ExecuteEventClick(gameObject);
        }

        public void ExecuteClick() {
            CoreModalControl.ExecuteEventClick(gameObject);
        }

        public void ExecuteEnter() {
            // Routes a pointer-enter through CoreModalControl for this object.
            CoreModalControl.ExecuteEventEnter(gameObject);
        }
        
        public void SetBaseColor(Color c)
        {
            // Sets the target graphic's color directly, with no Selectable transition.
            m_ButtonTarget.targetGraphic.color = c;
        }

	}
}
