/*
 * A toggle that turns raw input into UnityEvents while it is the EventSystem's current selection.
 * Each Update runs the base toggle logic, then OnKeyCheck when isKeyEnable is set. OnKeyCheck
 * polls inputs in a fixed priority: up, down, left, right, HomeMode, ResetMode, LeftButton,
 * RightButton. It invokes only the first matching event. m_KeyLock makes each press fire once: it
 * is set when an event fires and cleared only on a frame where no input is active, so holding an
 * input does not repeat.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreToggleKeyExpander")]
    [RequireComponent(typeof(Toggle))]

    [DisallowMultipleComponent]
    public class coreToggleKeyExpander : coreToggleExpander
    {
        [SerializeField]
        protected GameObject m_ParentControl;
        [SerializeField]
        protected UnityEvent m_OnUpKey;
        [SerializeField]
        protected UnityEvent m_OnDownKey;
        [SerializeField]
        protected UnityEvent m_OnLeftKey;
        [SerializeField]
        protected UnityEvent m_OnRightKey;

        [SerializeField]
        protected UnityEvent m_OnHomeKey;
        [SerializeField]
        protected UnityEvent m_OnResetKey;
        [SerializeField]
        protected UnityEvent m_OnLKey;
        [SerializeField]
        protected UnityEvent m_OnRKey;
        private bool m_KeyLock;
        public bool isKeyEnable = true;

        /// <summary>
        /// Axis values within ±0.1 count as released; 0.05 is ignored, 0.3 counts as pressed.
        /// </summary>
        private float KeyDeadZone=0.1f;

	    /// <summary>
	    /// The override has an empty body and does not call base.Start, so the base class's Start
	    /// logic is skipped here.
	    /// </summary>
	    protected override void Start()
	    {

		}



        protected override void Update()
        {
            base.Update();
            if (isKeyEnable)
            {
                OnKeyCheck();
            }
        }
        public void OnKeyCheck()
        {


            // While another object is selected the lock is neither set nor cleared. A lock left
            // set when focus moved away therefore stays until a released frame happens while this
            // object is selected.
            if (EventSystem.current.currentSelectedGameObject == gameObject)
            {
                    // Trace: with Vertical at 0.8 the lock is set and m_OnUpKey fires once. While
                    // it is held, later frames return early. When all inputs are at rest, the else
                    // branch clears the lock.
                    if (Input.GetAxisRaw("Vertical") > KeyDeadZone)
                    {
                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;
                     m_OnUpKey.Invoke();




                    }
                    else if (Input.GetAxisRaw("Vertical") < -KeyDeadZone)
                    {
                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;
                        m_OnDownKey.Invoke();








                    }
                    else if (Input.GetAxisRaw("Horizontal") < -KeyDeadZone)
                    {
                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;
                        m_OnLeftKey.Invoke();



                    }
                    else if (Input.GetAxisRaw("Horizontal") > KeyDeadZone)
                    {

                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;
                        m_OnRightKey.Invoke();


                    }

                    else if (Input.GetButton("HomeMode"))
                    {

                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;

                        m_OnHomeKey.Invoke();
                    }

                    else if (Input.GetButton("ResetMode"))
                    {

                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;
                        m_OnResetKey.Invoke();
                    }

                    else if (Input.GetButton("LeftButton"))
                    {

                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;

                        m_OnLKey.Invoke();


                    }
                    else if (Input.GetButton("RightButton"))
                    {

                        if (m_KeyLock)
                        {
                            return;
                        }
                        m_KeyLock = true;

                        m_OnRKey.Invoke();
                    }

                    else
                    {



                        // Reached only when every polled input is at rest, re-arming the next
                        // press.
                        m_KeyLock = false;



                    }


            }
        }
    }
}
