/*
 * Loops an Image so that it slides by posx from its starting local position over time seconds and
 * then snaps back. With fead set, its alpha also fades from 1 to 0 over each cycle.
 */
using UnityEngine;

namespace AvgSystem
{
    using UnityEngine.UI;

    public class AvgMarkSlide : MonoBehaviour
    {
        Vector3 pos;
        float par;
        float times;

        public bool fead = false;
        public float posx = 0;
        public float time;

        Image parent;

        // Use this for initialization
        void Start()
        {
            parent = this.GetComponent<Image>();
            // The start position is captured once, so every cycle is measured from where the
            // object began.
            pos = transform.localPosition;
            times = 0f;
            par = 0f;
        }

        // Update is called once per frame
        void Update()
        {
            times += Time.deltaTime;
            if (times > time)
            {
                times = 0f;
            }
            // par runs from 0 to 1 each cycle. For example, with time 2 and 1.5 s elapsed, par is
            // 0.75, so the offset is 0.75 times posx.
            par = times / time;
            transform.localPosition = new Vector3(
                pos.x + posx * par,
                pos.y,
                pos.z
                );

            if (fead)
            {
                Color cl = parent.color;
                cl.a = 1 - par;
                parent.color = cl;
            }
        }
    }
}
