using UnityEngine;
using DG.Tweening;

    public class TweenTest : MonoBehaviour
    {
        Tweener A;
        // Use this for initialization

        void Start()
        {
            // Slides to x 6 over 100 seconds; OutExpo makes nearly all the travel happen early on.
            A = this.transform.DOMoveX(6, 100).SetEase(Ease.OutExpo);
        }

        // Update is called once per frame
        void Update()
        {
           
        }
    }
