/*
 * Shows a sequence of event images as a modal. Set supplies the names and resets to the first
 * image. The open motion loads that image and fades it in, and each click moves to the next image
 * until the last one closes the modal.
 */
using UnityEngine;
using System.Collections;
using CoreSystem;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class ImageViewerControl : ControlBase {
    [SerializeField, SetComponent("Panel")]
    GameObject _Panel;
    [SerializeField, SetComponent("Panel/Button")]
    Image _Image;
    public int count = 0;
    public string[] Images = null;
    void Start () {
	
	}
	
	void Update () {
	
	}
    public void Set(string[] s)
    {
        this.Images = s;
        count = 0;
    }
    public void OnPointerClick(coreButtonEventData e)
    {
        count++;
        // With 3 images, the first two clicks show images 1 and 2, and the third click restores
        // the modal.
        if (count < Images.Length)
        {
            _Image.sprite = BinaryLoad.LoadSprite("advEvents/" + this.Images[count], .5f, .5f, BinaryLoad.LoadType.Auto);
        }
        else
        {
            CoreModalControl.Instance.restorModal(this.gameObject);
        }
    }
    public override void OnOpen()
    {
        OnlockInput();
        StartCoroutine(ShowMotion());
    }
    public override void OnClose()
    {
        OnlockInput();
        StartCoroutine(CloseMotion());
    }
    public override void OnKeyUpdate() { }
    IEnumerator ShowMotion()
    {
        isShow = true;
        // The image starts transparent and fades in over 0.5 seconds, the same time waited before
        // input unlocks.
        _Image.color = new Color(1, 1, 1, 0);
        _Image.sprite = BinaryLoad.LoadSprite("advEvents/" + this.Images[count], .5f, .5f, BinaryLoad.LoadType.Auto);
        _Panel.SetActive(true);
        _Image.DOFade(1, .5f).SetEase(Ease.Linear);

        yield return new WaitForSeconds(.5f);

        OnUnlockInputFirst();
        EndModelEvent();
        
    }
    IEnumerator CloseMotion()
    {
        isShow = false;
        _Image.DOFade(0, .5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(.5f);
        _Panel.SetActive(false);
        EndModelEvent();
    }
}
