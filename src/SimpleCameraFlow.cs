/*
 * While IsStarted is true, tilts this object each frame toward the mouse. Example: x=960 gives
 * (320/640)·30 = 15° yaw; y=720 gives −30° pitch.
 */
using UnityEngine;

public class SimpleCameraFlow : MonoBehaviour
{
    public bool IsStarted = false;
    void Start()
    {
    }

    public void SetStart(bool s)
    {
        this.IsStarted = s;
    }


    public float limitAngleW = 30.0f;
    public float limitAngleH = 30.0f;


    void Update()
    {
        if (IsStarted)
        {

            Vector3 c_position = Input.mousePosition;
            float ex = ((c_position.x - 640f) / 640f) * limitAngleW;
            float ey = -(((c_position.y - 360f) / 360f) * limitAngleH);

            transform.localEulerAngles = new Vector3(ey, ex, 0);
        }
    }

}
