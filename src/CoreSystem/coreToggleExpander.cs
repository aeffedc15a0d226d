/*
 * Extends coreExpanderBase for a Toggle and adds static helpers for reading and setting toggle
 * groups. Each frame, a toggle that belongs to a ToggleGroup has enabledEvent kept equal to the
 * opposite of isOn, unless m_SetUnlock is set. SetSelectOn turns the toggle on as soon as it is
 * selected. The helpers find toggles with GetComponentsInChildren, so their indices follow
 * hierarchy order. They pick a toggle by name, by position, by a number inside the name, or by a
 * bool mapped to index 0 or 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

namespace CoreSystem
{
    [AddComponentMenu("Core/Expander/coreToggleExpander")]
    [RequireComponent(typeof(Toggle))]
    [DisallowMultipleComponent]

    public class coreToggleExpander : coreExpanderBase<Toggle>
    {

        [SerializeField]
        private bool SetSelectOn;


        [SerializeField]
        protected bool m_SetUnlock;
        public bool IsToggle
        {
            get
            {
                // True for a standalone toggle; only grouped toggles get the enabledEvent syncing
                // in Update.
                return this.m_ButtonTarget.group == null;




            }


        }




        public bool isOn
        {
            get { return this.m_ButtonTarget.isOn; }
            set { this.m_ButtonTarget.isOn = value; }
        }


        protected virtual void Update()
        {
            if (!IsToggle)
            {
                if (!m_SetUnlock)
                {

                    // Assigns only when the value differs, so the property setter does not run
                    // every frame.
                    if (enabledEvent != !m_ButtonTarget.isOn)
                        this.enabledEvent = !m_ButtonTarget.isOn;

                }




            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (SetSelectOn)
            {
                this.m_ButtonTarget.isOn = true;

            }


        }


        /// <summary>
        /// Returns the first child toggle with that GameObject name, or null when there is no match
        /// or tg is null.
        /// </summary>
        public static Toggle GetToggle(ToggleGroup tg, string nm)
        {
            if (tg == null)
            {
                return null;

            }
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();
            return defaultOption.FirstOrDefault(toggle => toggle.gameObject.name == nm);


        }
        /// <summary>
        /// Sets every toggle explicitly, on for the matching name and off for the rest, so an
        /// unmatched name leaves all off.
        /// </summary>
        public static void SetToggleGroup(ToggleGroup tg, string nm)
        {
            if (tg == null)
            {
                return;

            }
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();

            foreach (Toggle opt in defaultOption)
            {
                if (opt.gameObject.name == nm)
                {
                    opt.isOn = true;
                    Debug.Log("SetToggleGroup= " + nm);
                }
                else
                {
                    opt.isOn = false;
                }
            }

        }
        /// <summary>
        /// True only when the second toggle in hierarchy order is on; the group needs at least two
        /// child toggles or indexing throws.
        /// </summary>
        public static bool GetToggleGroupBool(ToggleGroup tg)
        {
            if (tg == null)
            {
                return false;

            }

            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();

            if (defaultOption[1].isOn)return true;
            
                return false;
            
        }

        /// <summary>
        /// ts is a child path under tf, and that child must carry a ToggleGroup. Only the first
        /// toggle with the matching name is turned on, and no match leaves them all off.
        /// </summary>
        public static void SetToggleGroup(Transform tf, string ts, string nm)
        {

            if (tf == null)
            {
                return;

            }

            if (string.IsNullOrEmpty(ts))
            {
                return;
            }
            var b = tf.Find(ts);
            if (b == null)
            {
                return;
            }

            b.GetComponent<ToggleGroup>().SetAllTogglesOff();
            Toggle[] defaultOption = b.GetComponentsInChildren<Toggle>();
            Debug.Log("SetToggleGroup(" + b.name + ").get= " + defaultOption.Length);
            foreach (var opt in defaultOption)
            {
                if (opt.gameObject.name == nm)
                {
                    opt.isOn = true;
                    return;
                }

            }
            return;

        }

        /// <summary>
        /// Returns the hierarchy index of the first toggle that is on, or -1 when none is on or tg
        /// is null.
        /// </summary>
        public static int GetToggle(ToggleGroup tg)
        {
            if (tg == null)
            {
                return -1;

            }
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();
            for (int n = 0; n < defaultOption.Length; n++)
            {
                if (defaultOption[n].isOn)
                {

                    return n;
                }
            }
            return -1;


        }

        /// <summary>
        /// An nm at or beyond the toggle count leaves every toggle off; nm must not be negative.
        /// </summary>
        public static void SetToggleGroup(ToggleGroup tg, int nm)
        {
            if (tg == null)
            {
                return;

            }
            tg.SetAllTogglesOff();
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();

            Debug.Log("SetToggleGroup(" + tg.name + ").get= " + defaultOption.Length);

            if (defaultOption.Length > 0)
            {
                if (nm < defaultOption.Length)
                {
                    defaultOption[nm].isOn = true;
                }
            }



        }

        /// <summary>
        /// Expects names like "Tab_2", where the text after the first '_' is an integer; nm 2 turns
        /// that toggle on. A name without '_' or without a number there throws.
        /// </summary>
        public static void SetToggleGroup2(ToggleGroup tg, int nm)
        {
            if (tg == null)
            {
                return;

            }
            tg.SetAllTogglesOff();
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();

            Debug.Log("SetToggleGroup(" + tg.name + ").get= " + defaultOption.Length);

            foreach (Toggle option in defaultOption)
            {
                string[] strData = option.name.Split('_'); //將name根據“_”分離放入strData陣列
                if (nm == int.Parse(strData[1]))
                {
                    option.isOn = true;

                    return;
                }

            }
            return;

        }


        /// <summary>
        /// false picks index 0 and true picks index 1. Unlike the other overloads, inactive toggles
        /// are included in the list.
        /// </summary>
        public static void SetToggleGroup(ToggleGroup tg, bool nm)
        {
            if (tg == null)
            {
                return;

            }
            tg.SetAllTogglesOff();
            var d = nm ? 1 : 0;
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>(true);

            if (defaultOption.Length > 0)
            {
                if (d < defaultOption.Length)
                {
                    defaultOption[d].isOn = true;
                }
            }


        }
        /// <summary>
        /// str maps the number to a toggle name, so nm must be a valid index into str.
        /// </summary>
        public static void SetToggleGroup(ToggleGroup tg, int nm, string[] str)
        {
            if (tg == null)
            {
                return;

            }
            tg.SetAllTogglesOff();
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();


            foreach (var opt in defaultOption)
            {
                if (opt.gameObject.name == str[nm])
                {
                    opt.isOn = true;
                    return;
                }

            }
            return;


        }

        /// <summary>
        /// Same name lookup as above, with false reading str[0] and true reading str[1].
        /// </summary>
        public static void SetToggleGroup(ToggleGroup tg, bool nm, string[] str)
        {
            if (tg == null)
            {
                return;

            }
            tg.SetAllTogglesOff();
            var d = nm ? 1 : 0;
            Toggle[] defaultOption = tg.GetComponentsInChildren<Toggle>();

            foreach (var opt in defaultOption)
            {
                if (opt.gameObject.name == str[d])
                {
                    opt.isOn = true;
                    return;
                }

            }
            return;


        }





    }
}
