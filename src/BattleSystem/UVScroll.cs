/*
 * Scrolls a RawImage texture horizontally: Play resets the UV rectangle and sets speed 1.5 texture
 * widths per second, with the direction set by divi 0 or 1 (other values keep the last speed).
 */
using UnityEngine;
using UnityEngine.UI;
using DataSet;

namespace BattleSystem{	
	public class UVScroll : MonoBehaviour {
        bool isPlay = false;
        float sx=0.0f;
        float sy=0.0f;
		
        public void Play(int divi)
        {
            GetComponent<RawImage>().uvRect = new Rect(0, 0, 1, 1);

            if (divi == 0)
                sx = -1.5f;
            
            if (divi == 1)
                sx = 1.5f;

            isPlay = true;
        }

        public void Stop()
        {
            isPlay = false;
        }

        void Update()
        {
            if (isPlay)
            {
                // Repeat wraps into [0, 1): at Time.time 1.0 and sx 1.5 the offset is 0.5.
                // Time.time means the phase is not restarted by Play.
                float x = Mathf.Repeat(Time.time * sx, 1);
                float y = Mathf.Repeat(Time.time * sy, 1);
                Rect uvRect = new Rect(x, y, 1, 1);
                GetComponent<RawImage>().uvRect = uvRect;
            }
        }
    }
}
