/*
 * Shows a paged help image viewer as a modal. SetData supplies a semicolon list of image names,
 * and opening shows the first one. The next and previous buttons step through the images while the
 * text shows the position and total.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class HelpControl : ControlBase {
    [SerializeField,SetComponent("Stage")]
    Image _Panel;
    [SerializeField, SetComponent("Stage")]
    ViewObjectData _Target;
    [SerializeField, SetComponent("Stage/panel/Text")]
    valueControl _Text;
    string [] _files;
    int _counts = 0;

    void Start()
    {
        // Registers itself with the modal controller as soon as it starts.
        CoreModalControl.Instance.addModal(this.gameObject);
    }

    public void OnCloseDone(coreButtonEventData b)
    {
        CoreModalControl.Instance.restorModal(this.gameObject);
    }
    public void OnNextDone(coreButtonEventData b)
    {
        // Stops at the last image; with 4 files, _counts moves at most to 3 and the text reads 4
        // of 4.
        if (_counts < (_files.Length - 1))
        {
            _counts ++;
            // The sprite path adds the text language, so the name a gives helpimage/a_<mode>.png.
            _Panel.sprite = BinaryLoad.Load<Sprite>("helpimage/" + _files[_counts] + "_" + TextResource.mode + ".png");
            _Text.value1 = _counts + 1;
            _Text.max1 = _files.Length;
        }
    }
    public void OnRevDone(coreButtonEventData b)
    {
        if (_counts > 0)
        {
            _counts--;
            _Panel.sprite = BinaryLoad.Load<Sprite>("helpimage/" + _files[_counts] + "_" + TextResource.mode + ".png");
            _Text.value1 = _counts + 1;
            _Text.max1 = _files.Length;
        }
    }
    void Update()
    {
    }
    public override void OnOpen()
    {
        isShow = true;
        _counts = 0;
        // SetData must have run before opening, since the first name is read here.
        _Panel.sprite = BinaryLoad.Load<Sprite>("helpimage/" + _files[_counts] + "_" + TextResource.mode + ".png");
        _Text.value1 = _counts + 1;
        _Text.max1 = _files.Length;
        _Target.SetActive(true);
        _Target.SetAnchoredPositionZero();
        OnUnlockInputFirst();
        EndModelEvent();
    }
    public override void OnClose()
    {
        OnlockInput();
        isShow = false;
        _Target.SetActive(false);
        _Target.ResetAnchoredPosition();
        EndModelEvent();
    }
    public override void OnKeyUpdate()
    {
        // The help button closes the help through the cancel button's click event.
        if (Input.GetButtonDown("HelpMode"))
        {
            CoreModalControl.ExecuteEventClick("HelpCancelButton");
        }
    }
    public override void OnRightClick()
    {
        CoreModalControl.Instance.restorModal(this.gameObject);
    }
    public override void OnClick()
    {
    }
    public override void OnAddModal()
    {

    }
    public void SetData(string s)
    {
        s = s.TrimEnd(';');
        _files = s.Split(';');
    }

}
