/*
 * Shows a queue of dialogue pages in a panel; each page has up to three images, an optional sound
 * and text. The panel moves to the next page on a click or on release of Space, Return or keypad
 * Enter. Callers fill the queue with setViewData, or with setViewDataFile, which parses CSV rows
 * through textViewCsvDecoder. They then call showTextData with a callback. Each click pops and
 * draws the next page; once the queue is empty, the panel hides and the callback runs once.
 * textViewControlData holds one page, and its copy constructors also copy each image slot into a
 * new object.
 */
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class textViewControlData{
  public class textViewControlDataImage{
    public string image;
    public Vector3 pos;
    public Vector3 scale;
    public float rot;
    /// <summary>
    /// When true, pos, scale and rot set the image's layout; when false, the RectTransform keeps
    /// its existing placement.
    /// </summary>
    public bool posover;
    public textViewControlDataImage(){
      image = string.Empty;
      pos = Vector3.zero;
      scale = Vector3.one;
      rot = 0.0f;
      posover = false;
    }
    public textViewControlDataImage(textViewControlDataImage d){
      image = d.image;
      pos = d.pos;
      scale = d.scale;
      rot = d.rot;
      posover = d.posover;
    }
  }
  /// <summary>
  /// Three slots, one for each image object in textViewControl. Both constructors fill every slot,
  /// so no slot is null.
  /// </summary>
  public textViewControlDataImage[] image = new textViewControlDataImage[3];
  public string text;
  public string name;
  public string sound;

  public textViewControlData(){
    image[0] = new textViewControlDataImage();
    image[1] = new textViewControlDataImage();
    image[2] = new textViewControlDataImage();
    text = string.Empty;
    name = string.Empty;
    sound = string.Empty;
  }
  public textViewControlData(textViewControlData d){
    image[0] = new textViewControlDataImage(d.image[0]);
    image[1] = new textViewControlDataImage(d.image[1]);
    image[2] = new textViewControlDataImage(d.image[2]);
    text = d.text;
    name = d.name;
    sound = d.sound;
  }
}

public class textViewControl : ComponentsBase , IPointerClickHandler {
  List<textViewControlData> aData;
  textViewControlData cData;

  [SerializeField]
  GameObject[] m_textView_Image = new GameObject[3];
  [SerializeField]
  Text m_textView_backText;
  UnityEngine.Events.UnityAction callback;

  bool isViewDrawTexts;

  // Use this for initialization
  void Awake(){
    // The panel starts hidden, and aData is created here, so setViewData and setViewDataFile work
    // only after Awake has run.
    m_textView_backText.text = string.Empty;
    aData = new List<textViewControlData>();
    gameObject.SetActive(false);
  }
  void OnDestroy(){
  }
  void Start(){
  }
  // Update is called once per frame
  void Update(){    
    if (gameObject.activeSelf){
      if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter)){
        // Key releases are turned into a pointer click on this object, so keyboard and mouse both
        // reach onClick through OnPointerClick.
        ExecuteEvents.Execute<IPointerClickHandler>(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
      }
    }
  }  
  void FixedUpdate(){
  }
  public override void ResetControlComponents(){
    // Nulls the references so SetControlComponents looks each one up again by its child path.
    m_textView_backText = null;
    m_textView_Image[0] = null;
    m_textView_Image[1] = null;
    m_textView_Image[2] = null;
    SetControlComponents();
  }
  public override void SetControlComponents(){
    m_textView_backText = CheckComponents<Text>(m_textView_backText, "textView_backPanel/textView_backText");
    m_textView_Image[0] = CheckGameObjects(m_textView_Image[0], "textView_Image1");
    m_textView_Image[1] = CheckGameObjects(m_textView_Image[1], "textView_Image2");
    m_textView_Image[2] = CheckGameObjects(m_textView_Image[2], "textView_Image3");
  }
  public void clearViewData(){
    aData.Clear();

    isViewDrawTexts = false;
    gameObject.SetActive(false);
  }
  public void setViewData(textViewControlData d){
    aData.Add(d);
  }
  public void setViewDataFile(string fn, string id){
    textViewCsvDecoder d = new textViewCsvDecoder();
    d.setDecode(aData, fn, id);
  }
  public void showTextData(UnityEngine.Events.UnityAction ac){
    callback = ac;
    isViewDrawTexts = true;
    setViewDataExec();
  }
  void setViewDataExec(){
    // Pops the front page. With an empty queue, nothing is drawn and the panel's state is left
    // unchanged.
    if(aData.Count > 0){
      cData = aData[0];
      aData.RemoveAt(0);
    }else{
      cData = null;
    }
    if(cData != null){
      // Semicolons in the text mark line breaks, and every piece gets a trailing newline, so "a;b"
      // becomes "a\nb\n".
      string[] temp = cData.text.Split(';');
      string temp2 = string.Empty;
      for(int i=0;i<temp.Length;i++){
        temp2 += temp[i]+"\n";
      }
      m_textView_backText.text = string.Empty;

      for(int i=0;i<3;i++){
        Image img = m_textView_Image[i].GetComponent<Image>();
        RectTransform rt = m_textView_Image[i].GetComponent<RectTransform>();
        textViewControlData.textViewControlDataImage dt = cData.image[i];
        // Each slot is hidden first and enabled again only if a sprite loaded, so an empty image
        // name hides that slot. SetNativeSize runs before any posover placement.
        img.enabled = false;
        if(!string.IsNullOrEmpty(dt.image)){
          img.sprite = BinaryLoad.LoadSprite(dt.image, 0.5f, 0.5f, BinaryLoad.LoadType.Auto);
          img.SetNativeSize();
          if(dt.posover){
            rt.anchoredPosition = new Vector3(dt.pos.x, dt.pos.y, 0.0f);
            rt.transform.localScale = new Vector3(dt.scale.x, dt.scale.y, 0.0f);
            rt.transform.localEulerAngles = new Vector3(0.0f, 0.0f, dt.rot);
          }
          if(img.sprite != null){
            img.enabled = true;
          }
          Debug.Log("cData["+i+":"+dt.posover+"]= "+dt.pos.x+"x"+dt.pos.y+"x"+dt.scale.x+"x"+dt.scale.y+"x"+dt.rot);
        }
      }
      if(soundManager != null){
        if(!string.IsNullOrEmpty(cData.sound)){
          soundManager.PlaySound("txt", cData.sound, 0.0f, BinaryLoad.LoadType.Auto);
        }
      }
      m_textView_backText.text = temp2;
      gameObject.SetActive(true);
    }
  }
  public void onClick(){
    // Stops the previous page's sound before going on. The click on the last page hides the panel
    // and runs the callback.
    if(soundManager != null){
      soundManager.StopSound();
    }
    if(aData.Count>0){
      setViewDataExec();
    }else{
      hideTextData();
    }
  }
  public void hideTextData(){
    if(callback != null){
      callback();
    }
    // The callback is cleared after it runs, so a second hide does not call it again.
    callback = null;
    isViewDrawTexts = false;
    gameObject.SetActive(false);
  }
  public void OnPointerClick(PointerEventData eventData){
    onClick();
  }
}
