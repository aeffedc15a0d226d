/*
 * Receives pointer clicks through the event system and singles out right-button clicks, while
 * ResetControlComponents defers to SetControlComponents so both setup paths share one routine.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace AvgSystem
{
    public class AvgInputControl : ComponentsBase, IPointerClickHandler
    {
        public override void ResetControlComponents()
        {
            SetControlComponents();
        }
        public override void SetControlComponents()
        {
        }
        void Start()
        {

        }
        void Update()
        {

        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Right)
            {
            }
        }
    }
}
