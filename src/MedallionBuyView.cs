/*
 * Plays the slide-in or slide-out motion for the panel when the control runs the "open" or "close"
 * cue; this switch ignores any other tag.
 */
using CoreSystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MedallionBuyView:ViewStandardBase
        {
        // Use this for initialization
        void Start()
            {
            }

        public override void OnExecCue(string[] tag)
            {
            switch(tag[0])
                {
                case "open":
                    StartCoroutine(ShowSlideMotionStandard());
                    break;
                case "close":
                    StartCoroutine(CloseSlideMotionStandard());
                    break;
                }
            }
        }
