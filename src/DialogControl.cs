/*
 * Queues modal dialogs and shows them one at a time through CoreModalControl. Callers add entries
 * with the QueueDialog overloads, and LateUpdate takes the next entry only when nothing is shown
 * and the modal system reports standby. ShowDialog then sets the buttons and text for the entry's
 * Mode, binds the entry's callback to the callback event and activates the modal. OnOpen sets the
 * default focus and, for Info entries, starts a timed auto-close. A button press or that timer
 * invokes the callback and calls Hide, and OnClose clears the current entry so LateUpdate can move
 * on to the next one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Carries the dialog result as a bool. It is serializable, so listeners can also be set up in the
/// inspector.
/// </summary>
[System.Serializable]
public class UnityEventDialog : UnityEngine.Events.UnityEvent<bool>
{

}

/// <summary>
/// Relies on ControlBase for isShow and EndModelEvent, and registers its own GameObject as a modal
/// with CoreModalControl.
/// </summary>
public class DialogControl : ControlBase
{

    /// <summary>
    /// ShowDialog activates m_Panel and OnClose deactivates it. m_Back is switched by LateUpdate
    /// and stays active while entries are queued or a dialog is shown.
    /// </summary>
    [SerializeField]
    [CheckComponent("Panel")]
    GameObject m_Panel;

    [SerializeField]
    [CheckComponent("Back")]
    GameObject m_Back;

    /// <summary>
    /// showTextSetter puts the first ';'-separated segment into m_Text and the rest into m_Text2.
    /// </summary>
    [SerializeField]
    [CheckComponent("Back/Panel/Text")]
    Text m_Text;

    [SerializeField]
    [CheckComponent("Back/Panel/Text2")]
    Text m_Text2;

    [SerializeField]
    [CheckComponent("Back/Panel/yesButton")]
    Button m_yesButton;

    [SerializeField]
    [CheckComponent("Back/Panel/noButton")]
    Button m_noButton;

    [SerializeField]
    [CheckComponent("Back/Panel/okButton")]
    Button m_okButton;

    /// <summary>
    /// 引き継ぐ実行用コールバック情報.
    /// </summary>
    public UnityEventDialog callback;

    /// <summary>
    /// 実行されているクエリ.
    /// </summary>
    public DialogQueueData execQueue = null;

    /// <summary>
    /// ダイアログ処理に入る前にtrueにする.
    /// ダイアログ削除のタイミング確認でfalseにする.
    /// </summary>
    public static bool isDialog = false;

    /// <summary>
    /// Every ShowDialog resets this to false. Only onEndExec(true) sets it, just before
    /// Application.Quit.
    /// </summary>
    public static bool Quiting = false;

    /// <summary>
    /// Yes and YesNo show the same two buttons. They differ in focus (Yes or No) and in
    /// onButtonEvent, where Yes mode ignores a false press.
    /// </summary>
    public enum Mode
    {
        YesNo,
        Check,
        Quit,
        Info,
        Yes,
    }

    /// <summary>
    /// time is read only for Info entries, as the delay between the callback and Hide. back is
    /// passed through to CoreModalControl.activeModal.
    /// </summary>
    public class DialogQueueData
    {
        public string text;
        public UnityAction<bool> callback;
        public Mode mode;
        public float time;
        public GameObject back;
        public DialogQueueData(string t, UnityAction<bool> c, Mode m, float o, GameObject b )
        { text = t; callback = c; mode = m; time = o; back = b; }
    }

    /// <summary>
    /// ダイアログキュー.
    /// </summary>
    Queue<DialogQueueData> DialogQueue = new Queue<DialogQueueData>();

    /// <summary>
    /// Starts fully hidden. isDialog is static and outlives any single instance, so it is reset
    /// here.
    /// </summary>
    protected void Awake()
    {
        m_Back.SetActive( false );
        m_Panel.SetActive( false );

        m_Panel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        m_Back.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        isShow = false;
        isDialog = false;
    }

    public override void OnAddModal()
    {
    }

    void OnDestroy()
    {
    }

	// Use this for initialization
	void Start ()
	{
        // The dialog must be registered with CoreModalControl before ShowDialog can activate it.
        CoreModalControl.Instance.addModal( gameObject );
	}

    /// <summary>
    /// キューにダイアログがあるかどうかチェック.
    /// QueueDialogで呼び出さないようにwhile内で使ってください.
    /// </summary>
    /// <returns>表示キューがあるならtrue.</returns>
    public bool CheckDialog()
    {
        // The dialog currently on screen counts too, so a wait loop on this ends only after the
        // last queued dialog has closed.
        return( ( DialogQueue.Count > 0 ) || isShow );
    }

    /// <summary>
    /// When b is false no dialog appears: c is called at once with true, so c must not be null, and
    /// cb is opened instead. When b is true this behaves like QueueDialog.
    /// </summary>
    public void QueueDialogSwitch( string t, UnityAction<bool> c, Mode m, bool b, ControlBase cb = null )
    {
        if ( b )
        {
            isDialog = true;
            DialogQueue.Enqueue(new DialogQueueData(t, c, m, 0.0f, null));
            Debug.Log(string.Format("QueueDialog( {0},{1},{2},{3} )= {4}", isShow, t, c, m, DialogQueue.Count));
        }
        else
        {
            c( true );
            if ( cb != null )
            {
                cb.OnOpen();
            }
        }
    }

    public void QueueDialog(string t, UnityAction<bool> c, Mode m )
    {
        isDialog = true;
        DialogQueue.Enqueue(new DialogQueueData(t, c, m, 0.0f, null));
        Debug.Log(string.Format("QueueDialog( {0},{1},{2},{3} )= {4}", isShow, t, c, m, DialogQueue.Count));
    }

    public void QueueDialog(string t, UnityAction<bool> c, Mode m, GameObject b )
    {
        isDialog = true;
        DialogQueue.Enqueue(new DialogQueueData(t, c, m, 0.0f, b));
        Debug.Log(string.Format("QueueDialog( {0},{1},{2},{3} )= {4}", isShow, t, c, m, DialogQueue.Count));
    }

    /// <summary>
    /// Always queues an Info entry. With o = 2, the callback fires one frame after opening and the
    /// dialog hides 2 seconds later. With o = 0 it hides right away.
    /// </summary>
    public void QueueDialog(string t, UnityAction<bool> c, float o = 0f )
    {
        isDialog = true;
        DialogQueue.Enqueue(new DialogQueueData(t, c, Mode.Info, o, null));
        Debug.Log(string.Format("QueueDialog( {0},{1},{2},{3} )= {4}", isShow, t, c, o, DialogQueue.Count));
    }

    public void QueueDialog(string t, UnityAction<bool> c, float o, GameObject b )
    {
        isDialog = true;
        DialogQueue.Enqueue(new DialogQueueData(t, c, Mode.Info, o, b));
        Debug.Log(string.Format("QueueDialog( {0},{1},{2},{3} )= {4}", isShow, t, c, o, DialogQueue.Count));
    }

    /// <summary>
    /// ダイアログ表示.
    /// </summary>
    /// <param name="txt">ダイアログ表示文字列.</param>
    /// <param name="cb">実行終了コールバック.</param>
    /// <param name="m">ダイアログの種類.</param>
    public void ShowDialog(string txt, UnityAction<bool> cb, Mode m )
    {
        ShowDialog( new DialogQueueData( txt, cb, m, 0, null ) );
    }

    /// <summary>
    /// Can also be called directly, bypassing the queue. Setting isShow keeps LateUpdate from
    /// dequeuing another entry on top of this one.
    /// </summary>
    public void ShowDialog(DialogQueueData eq)
    {
        m_Panel.SetActive(true);
        execQueue = eq;
        isShow = true;

        // Clears any sprite override on the buttons, so each dialog starts from the buttons' own
        // images.
        m_yesButton.image.overrideSprite = null;
        m_noButton.image.overrideSprite  = null;
        m_okButton.image.overrideSprite  = null;

        Quiting = false;

        switch (execQueue.mode)
        {
        case Mode.Yes:
            m_yesButton.gameObject.SetActive(true);
            m_noButton.gameObject.SetActive(true);
            m_okButton.gameObject.SetActive(false);
            showTextSetter( execQueue.text );
            break;
        case Mode.YesNo:
            m_yesButton.gameObject.SetActive(true);
            m_noButton.gameObject.SetActive(true);
            m_okButton.gameObject.SetActive(false);
            showTextSetter( execQueue.text );
            break;
        case Mode.Check:
            m_yesButton.gameObject.SetActive(false);
            m_noButton.gameObject.SetActive(false);
            m_okButton.gameObject.SetActive(true);
            showTextSetter( execQueue.text );
            break;
        case Mode.Info:
            m_yesButton.gameObject.SetActive(false);
            m_noButton.gameObject.SetActive(false);
            m_okButton.gameObject.SetActive(false);
            showTextSetter( execQueue.text );
            break;

        case Mode.Quit:
            m_yesButton.gameObject.SetActive(true);
            m_noButton.gameObject.SetActive(true);
            m_okButton.gameObject.SetActive(false);
            // Quit entries replace any callback they came with. Yes then quits the application,
            // and No only clears Quiting.
            execQueue.callback = (x)=>
            {
                onEndExec(x);
            };
            // The quit text must contain at least two ';'-separated segments, because texts[1] is
            // read directly.
            string[] texts = TextResource.Get( "system_system", "dialog_quit", false ).Split( ';' );
            m_Text.text = texts[ 0 ];
            m_Text2.text = texts[ 1 ];
            break;
        }

        // Clearing first ensures that only the current entry's callback is bound to the shared
        // event.
        callback.RemoveAllListeners();
        if (execQueue.callback != null)
        {
            callback.AddListener( execQueue.callback );
        }

        Debug.Log(string.Format( "showDialog( {0},{1},{2} )", execQueue.text, execQueue.callback, execQueue.mode));

        CoreModalControl.Instance.activeModal( gameObject, execQueue.back );
    }

    /// <summary>
    /// Chooses the default selection: No for YesNo and Quit, Yes for Yes, OK for Check. Info passes
    /// null to setLock.
    /// </summary>
    void setFoucs()
    {
        GameObject b = null;
        switch (execQueue.mode)
        {
        case Mode.Yes:
            b = m_yesButton.gameObject;
            break;

        case Mode.YesNo:
            b = m_noButton.gameObject;
            break;

        case Mode.Check:
            b = m_okButton.gameObject;
            break;

        case Mode.Info:
            break;

        case Mode.Quit:
            b = m_noButton.gameObject;
            break;
        }

        CoreModalControl.Instance.setLock( true, b );
    }

    public void Show()
    {
        CoreModalControl.Instance.activeModal( gameObject );
    }

    protected void ShowEnd()
    {
        if (execQueue.mode == Mode.Info)  // if only infoDialog than infoDialogEnd
        {
            StartCoroutine(infoCallback());
        }
    }

    /// <summary>
    /// Waits one frame, then reports true. It waits execQueue.time seconds only if that is
    /// positive, then hides. With time 1.5, Hide runs about 1.5 s after the callback.
    /// </summary>
    IEnumerator infoCallback()
    {
        yield return null;
        callback.Invoke(true);            // execute function, after endfield
        if (execQueue.time > 0.0f) yield return new WaitForSeconds(execQueue.time);
        Hide();
        yield return null;
    }

    /// <summary>
    /// Tells restorModal whether more entries are still waiting in the queue.
    /// </summary>
    public void Hide()
    {
        CoreModalControl.Instance.restorModal( gameObject, DialogQueue.Count > 0 );
    }

    public void testshow()
    {
        ShowDialog( string.Empty, null, Mode.Quit );
    }

    /// <summary>
    /// Queues a quit prompt only if no dialog is showing. The null callback is replaced with
    /// onEndExec in ShowDialog.
    /// </summary>
    public void quitDialog()
    {
        if ( !isShow )
        {
            QueueDialog( string.Empty, null, Mode.Quit);
        }
    }

    /// <summary>
    /// "Title;a;b" gives m_Text "Title" and m_Text2 "a\nb\n". Text without ';' leaves m_Text2
    /// empty.
    /// </summary>
    void showTextSetter( string txt )
    {
        string[] ss = txt.Split(';');
        m_Text.text = ss[ 0 ];
        string s = string.Empty;
        for ( int i = 1 ; i < ss.Length ; i ++ )
        {
            s += ss[ i ] + "\n";
        }
        m_Text2.text = s;
    }

    public void onEndExec( bool b )
    {
        if (b)
        {
            Quiting = true;
            Application.Quit();
        }
        else
        {
            Quiting = false;
        }
    }

    /// <summary>
    /// In Yes mode a false press closes the dialog without invoking the callback. Every other mode
    /// passes b through. Hide runs in all cases.
    /// </summary>
    public void onButtonEvent(bool b)
    {
        switch (execQueue.mode)
        {
        case Mode.Yes:
            if (b) callback.Invoke( true );
            break;
        default:
            callback.Invoke(b);
            break;
        }
        Hide();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Shows the backdrop while anything is queued. It dequeues only when no dialog is shown, and
    /// hides the backdrop once the queue is empty and nothing is visible.
    /// </summary>
    void LateUpdate()
    {
        if ((DialogQueue.Count > 0) && CoreModalControl.Instance.IsStandby )
        {
            if ( !m_Back.activeSelf ) m_Back.SetActive(true);
            if (!isShow)
            {
                isShow = true;
                DialogQueueData eq = DialogQueue.Dequeue();
                ShowDialog( eq );
            }
        }
        else if ( !isShow )
        {
            if ( m_Back.activeSelf ) m_Back.SetActive(false);
        }
    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// Info entries start their auto-close here, after the canvas is made fully visible.
    /// </summary>
    public override void OnOpen()
    {
        isShow = true;

        GetComponent<CanvasGroup>().alpha = 1.0f;
        if (execQueue.mode == Mode.Info)  // if only infoDialog than infoDialogEnd
        {
            StartCoroutine(infoCallback());
        }
        setFoucs();

        EndModelEvent();
    }

    /// <summary>
    /// Immediate variant: full scale and alpha, then one frame's wait before focus and the Info
    /// auto-close.
    /// </summary>
    IEnumerator ShowMotionNone()
    {
        isShow = true;
        m_Panel.GetComponent<RectTransform>().localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        m_Back.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0.0f, 0.0f );
        GetComponent<CanvasGroup>().alpha = 1.0f;
        yield return 0;
        setFoucs();
        EndModelEvent();

        if (execQueue.mode == Mode.Info)  // if only infoDialog than infoDialogEnd
        {
            StartCoroutine(infoCallback());
        }
        yield break;
    }

    /// <summary>
    /// Scales the panel from 0.8×0.5 to full size while fading in over 0.1 s. It waits 0.2 s before
    /// focusing, so input lands after the animation.
    /// </summary>
    IEnumerator ShowMotion()
    {
        isShow = true;
        m_Panel.GetComponent<RectTransform>().localScale = new Vector3( 0.8f, 0.5f, 1.0f );
        m_Back.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0.0f, 0.0f );
        GetComponent<CanvasGroup>().alpha = 0.0f;

        Sequence seq = DOTween.Sequence();
        seq.Append( m_Panel.GetComponent<RectTransform>().DOScale( 1.0f, 0.1f ).SetEase( Ease.OutCubic ) );
        seq.Join  ( GetComponent<CanvasGroup>().DOFade( 1.0f, 0.1f ).SetEase( Ease.Linear ) );

        yield return new WaitForSeconds( 0.2f );

        if (execQueue.mode == Mode.Info)  // if only infoDialog than infoDialogEnd
        {
            StartCoroutine(infoCallback());
        }
        setFoucs();

        EndModelEvent();
        yield break;
    }

    /// <summary>
    /// isDialog is cleared only when no entries remain queued, so it stays true across back-to-back
    /// dialogs.
    /// </summary>
    public override void OnClose()
    {
        callback.RemoveAllListeners();
        execQueue = null;

        m_Panel.SetActive(false);
        if ( DialogQueue.Count == 0 )
        {
            isDialog = false;
        }

        isShow = false;
        EndModelEvent();
    }

    public override void OnKeyUpdate()
    {
    }

    /// <summary>
    /// Sends a click to both the No and OK buttons. ShowDialog never shows these two buttons at the
    /// same time.
    /// </summary>
    public override void OnRightClick()
    {
        ExecuteEvents.Execute<IPointerClickHandler>(m_noButton.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        ExecuteEvents.Execute<IPointerClickHandler>(m_okButton.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    public override void OnClick()
    {
    }
}
