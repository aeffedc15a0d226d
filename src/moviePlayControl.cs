/*
 * Plays a movie as a modal, looked up by a static base name and the text-mode suffixes, with its
 * audio routed through the BGM source. OnOpen locks input and starts ShowMotion, which loads the
 * first suffix variant that exists, plays it, unlocks input, waits for duration plus 0.5 s and
 * then asks CoreModalControl to restore this modal. OnClose locks input and starts CloseMotion,
 * which stops the movie, fades the image out and goes to the root node.
 */
using CoreSystem;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RootManagers;

/// <summary>
/// スプラッシュ　制御系
/// </summary>
public class moviePlayControl : ControlBase
{
    /// <summary>
    /// Static settings shared by every instance; ShowMotion reads them when opening.
    /// </summary>
    public static string movieName;
    public static float duration;
    /// <summary>
    /// Only appears in the debug log.
    /// </summary>
    public static string mode;
    private MovieTexture movie;
    //============================================================
    //【SerializeField】
    [SerializeField]
    [SetComponent("RawImage")]
    private RawImage m_Image;

    /// <summary>
    /// スタート
    /// </summary>
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// キー監視処理
    /// </summary>
    public override void OnKeyUpdate()
    {
    }

    /// <summary>
    /// クリック処理
    /// </summary>
    /// <param name="e">パラメータ</param>
    public void OnPointerClick(CoreSystem.coreButtonEventData e)
    {
        // Unlike the splash controls, this has no isShow check.
        CoreModalControl.Instance.restorModal(gameObject);
    }

    public override void OnOpen()
    {
        // Input stays locked until ShowMotion has started the movie.
        OnlockInput();
        StartCoroutine(ShowMotion());
    }

    public override void OnClose()
    {
        OnlockInput();
        StartCoroutine(CloseMotion());
    }

    /// <summary>
    /// モーダル追加処理
    /// </summary>
    public override void OnAddModal()
    {
        CoreModalControl.Instance.activeModal(gameObject);
    }

    private IEnumerator ShowMotion()
    {
        //movieニメーション
        isShow = true;

        // Tries one suffix after another in order. Example: with suffixes "us" and "jp" and
        // movieName "op", "op_us" is tried first; if it loads, the next pass breaks, otherwise
        // "op_jp" is tried.
        string[] st = TextResource.modeex;
        movie = null;
        for(int i = 0; i < st.Length; i++)
        {
            var movienm = movieName + "_" + st[i];
            Debug.Log(mode + "/" + TextResource.mode + "/" + movieName + "= " + movienm);
            if (movie == null) { 
                movie = Resources.Load<MovieTexture>(movienm);
            }
            else
            {
                break;
            }
        }

        // When no variant loads, the unlock and EndModelEvent calls are skipped and the restore is
        // requested straight away.
        if (movie != null)
        {
            m_Image.texture = movie;

            m_Image.color = new Color(1, 1, 1, 1);
            // The movie's audio plays through the BGM source, so the mute check below silences the
            // sound but not the picture.
            soundManager.bgm.Source.clip = movie.audioClip;
            movie.Play();
            if (!soundManager.isMovieMute())
            {
                soundManager.bgm.Source.Play();
            }
            // Waits one frame after starting playback before unlocking input.
            yield return 0;

            OnUnlockInput();
            EndModelEvent();
            Debug.Log("waittime=" + duration);
            // Example: duration 10 waits 10.5 s before the restore request.
            yield return new WaitForSeconds(duration + 0.5f);
        }

        //終了処理
        CoreModalControl.Instance.restorModal(gameObject);

       yield break;
    }

    private IEnumerator CloseMotion()
    {
        isShow = false;

        if (movie != null)
        {
            // Stopped only if ShowMotion loaded one.
            movie.Stop();
        }
        yield return 0;

        // The image fades out over 0.5 s, matching the wait below.
        m_Image.DOFade(0, 0.5f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(0.5f);
        EndModelEvent();
        // Runs after EndModelEvent, once the fade wait is over.
        RootManager.GoRootNode();
        yield break;
    }
}
