/*
 * Keeps one persistent instance that holds the window at 1280×720. Awake destroys duplicates,
 * keeps the survivor across scene loads, and sets the resolution when startCheck is on. Every
 * frame, Check re-applies the size if either dimension differs, keeping the current fullscreen
 * mode.
 */
using UnityEngine;
[AddComponentMenu("Core/FullScreenCheck")]
public class FullScreenCheck : MonoBehaviour
{
    public static FullScreenCheck Instance;
    public bool debugOutput;
    public bool startCheck=true;
    public void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);



        if (startCheck)
            Screen.SetResolution(1280, 720, Screen.fullScreen);


    }

    void Start ()
    {

    }

    void Update ()
    {
        Check();

    }

    private void Check()
    {
        if (Screen.width != 1280 || Screen.height != 720)
            Screen.SetResolution(1280, 720, Screen.fullScreen);
    }
}
