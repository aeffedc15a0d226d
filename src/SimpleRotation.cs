/*
 * Rotates this object each frame once IsStarted is true, in the mode chosen by switchw. Left and
 * Right spin about the up axis. PanLR and PanUD sweep yaw or pitch between 0 and angles with sine
 * easing, reversing after each sweep. PanLRUD does nothing.
 */
using UnityEngine;
using EasingUtil;

public class SimpleRotation : MonoBehaviour
{


    public enum SimpleRotationType
    {
        Left,
        Right,
        PanLR,
        PanUD,
        PanLRUD
    }
    public SimpleRotationType switchw;

    /// <summary>
    /// Degrees per second for Left and Right, but seconds per sweep for the pan modes.
    /// </summary>
    public float time = 1.0f;
    public float angles = -45.0f;

    /// <summary>
    /// Shared by both pan modes and reset only in Start, so switching mode mid-run continues the
    /// current sweep.
    /// </summary>
    private float timeCount;
    private bool flip;

    public bool IsStarted = false;

    // Use this for initialization
    private void Awake()
    {
    }

    void Start()
    {
        timeCount = 0.0f;
        flip = false;
    }

    public void SetStart(bool s)
    {
        this.IsStarted = s;
    }



    // Update is called once per frame
    void Update()
    {
        if (IsStarted)
        {
            switch (switchw)
            {
                case SimpleRotationType.Left:
                    this.transform.Rotate(Vector3.up * time * Time.deltaTime);

                    break;
                case SimpleRotationType.Right:
                    this.transform.Rotate(-Vector3.up * time * Time.deltaTime);

                    break;
                case SimpleRotationType.PanLR:
                    {

                        // The reset happens on the frame after timeCount passes time, and flip
                        // then reverses the sweep. Example: time 1, angles −45 goes 0→−45 over
                        // about one second, then −45→0.
                        if (timeCount > time)
                        {
                            timeCount = 0.0f;
                            flip = !flip;
                        }
                        timeCount += Time.deltaTime;

                        var count = timeCount / time;
                        // timeCount can exceed time by up to one frame's deltaTime, and the clamp
                        // keeps the easing input at most 1.
                        if (count > 1) count = 1f;
                        var value = Easing.EaseInOut(count, EasingUtil.EasingType.Sine);

                        float c_angle;
                        if (flip) c_angle = Mathf.Lerp(angles, 0.0f, value);
                        else c_angle = Mathf.Lerp(0.0f, angles, value);
                        this.transform.localEulerAngles = new Vector3(this.transform.localEulerAngles.x, c_angle, this.transform.localEulerAngles.z);
                    }
                    break;
                case SimpleRotationType.PanUD:
                    {
                        if (timeCount > time)
                        {
                            timeCount = 0.0f;
                            flip = !flip;
                        }
                        timeCount += Time.deltaTime;

                        var count = timeCount / time;
                        if (count > 1) count = 1f;
                        var value = Easing.EaseInOut(count, EasingUtil.EasingType.Sine);

                        float c_angle;
                        if (flip) c_angle = Mathf.Lerp(angles, 0.0f, value);
                        else c_angle = Mathf.Lerp(0.0f, angles, value);
                        this.transform.localEulerAngles = new Vector3(c_angle, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z);
                    }
                    break;
                case SimpleRotationType.PanLRUD:
                    break;

                default:
                    break;
            }

        }
    }



}
