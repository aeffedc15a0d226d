/*
 * Tracks the object currently being dragged. Once the mouse button and touch are both released
 * with no drop in progress, it tells that object's coreDrugExpander to reset its position and then
 * hides this receiver. Callers register the dragged object with SetDrugTarget, and Update checks
 * input every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace CoreSystem
{
    [DisallowMultipleComponent]
    [AddComponentMenu("Core/Expander/coreDropMasterReciever")]
    public class coreDropMasterReciever : MonoBehaviour, IDropHandler,IEventSystemHandler
    {
        public GameObject DrugTarget;
        public bool IsDroping = false;

        void Start()
        {

        }

        private void Update()
        {
            // Unity calls Update only while this object is active, and a released pointer means
            // both GetMouseButton(0) and CoreModalControl.IsTouch are false.
            if (!Input.GetMouseButton(0) && !CoreModalControl.IsTouch)
            {
                if (DrugTarget != null && !IsDroping)
                {
                    ResetDrag();
                }
            }
        }
        public void OnDrop(PointerEventData eventData)
        {

        }
        public void OnPointerEnter(PointerEventData eventData){
        }

        public void ResetDrag()
        {

            // Returns early when inactive, leaving DrugTarget and IsDroping untouched.
            if (!this.gameObject.activeSelf) return;
            if (this.DrugTarget != null)
            {
                this.DrugTarget.GetComponent<coreDrugExpander>().ResetPosision();
            }
            this.DrugTarget = null;
            this.IsDroping = false;
            // Deactivating stops the Update polling until SetActive(true) is called.
            this.gameObject.SetActive(false);
            Debug.Log("coreDropMasterReciever.SetDrugTarget.ResetDrag.IsDroping= " + this.IsDroping + " DrugTarget=" + this.DrugTarget);
        }
        public bool activeSelf
        {
            get
            {
                return this.gameObject.activeSelf;
            }
        }
        public void SetActive(bool b)
        {
            this.gameObject.SetActive(b);
        }
        public void SetDrugTarget(GameObject obj)
        {
            Debug.Log("coreDropMasterReciever.SetDrugTarget.startDrug= " + obj);
            // A newly registered target always starts with IsDroping false.
            IsDroping = false;
            this.DrugTarget = obj;
        }
    }
}
