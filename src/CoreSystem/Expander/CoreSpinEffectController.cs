/*
 * Two components fill UI text from the TextResource tables once those tables report loaded.
 * TextExpander, started only when both its file and name keys are set, polls TextResource.isLoaded
 * each frame in a coroutine, then looks up file/name/split and writes the result to a legacy Text
 * or, failing that, a TMP_Text on the same object. TextValueExpander waits the same way, then
 * writes its lookup into the fix string of a valueControl. It either substitutes the key inside
 * that string or overwrites the whole string.
 */
using CoreSystem;
using UnityEngine;

namespace CoreSystem.Expander
{
  /// <summary>
  /// Text expander.
  /// </summary>
  [AddComponentMenu("Core/Expander/TextExpander")]
  [DisallowMultipleComponent]
  public class TextExpander:MonoBehaviour
  {
    [SerializeField]
    private string _file;
    [SerializeField]
    private string _name;
    [SerializeField]
    private bool _split;
    public string TextExpanderFile
    {
      set
      {
        _file = value;
      }
      get
      {
        return _file;
      }
    }

    public string TextExpanderName
    {
      set
      {
        _name = value;
      }
      get
      {
        return _name;
      }
    }

    private bool _setdata;

    void Start()
    {
      // With either key empty no lookup is ever started, so the text keeps whatever value it
      // already has.
      if(!string.IsNullOrEmpty(_file) && !string.IsNullOrEmpty(_name))
        StartCoroutine(SetTextSync());
    }

    private System.Collections.IEnumerator SetTextSync()
    {

      // yield return 0 resumes on the next frame, so this polls once per frame and keeps polling
      // for as long as the coroutine runs and the tables are not loaded.
      while(!TextResource.isLoaded)
      {
        yield return 0;
      }

      string tx = TextResource.Get(_file,_name,_split);

      // A null or empty lookup result leaves the current text untouched rather than blanking it.
      if(!string.IsNullOrEmpty(tx))
        SetText(tx);
    }

    /// <summary>
    /// Sets the localize Font.
    /// </summary>
    public void FontReplace()
    {
      // Only the exact mode "cn" selects the SC fonts, and every other mode gets the JP fonts. The
      // current font's weight is kept by checking whether its name contains "Bold", so a font such
      // as "Foo-Bold" maps to the Bold variant and anything else to Regular.
      if(TextResource.mode == "cn")
      {
        UnityEngine.UI.Text tx =GetComponent<UnityEngine.UI.Text>();
        if(tx.font.name.Contains("Bold"))
        {
          tx.font = Resources.Load<Font>("Fonts/NotoSansSC-Bold");
        }
        else
        {
          tx.font= Resources.Load<Font>("Fonts/NotoSansSC-Regular");
        }
        }
      else
      {
        UnityEngine.UI.Text tx =GetComponent<UnityEngine.UI.Text>();
        if(tx.font.name.Contains("Bold"))
        {
          tx.font = Resources.Load<Font>("Fonts/NotoSansJP-Bold");
        }
        else
        {
          tx.font= Resources.Load<Font>("Fonts/NotoSansJP-Regular");
        }
      }
    }

    /// <summary>
    /// Names to text.
    /// </summary>
    public void NameToText()
    {
      // Shows the lookup key itself, not the text it maps to.
      SetText(_name);
    }

    public void NameToText(string jn)
    {
      // Unlike the coroutine path, the result of GetLoadCsv is written even when it is null or
      // empty.
      string tx = TextResource.GetLoadCsv(jn, _file, _name, _split);
      SetText(tx);
    }

    /// <summary>
    /// Texts to jname.
    /// </summary>
    public void TextToName()
    {
      // Stores the displayed text as the new key, so later lookups use it; with no text component
      // this sets the key to an empty string.
      _name = GetText();
    }

    /// <summary>
    /// Sets the text.
    /// </summary>
    /// <param name="tx">Tx.</param>
    public void SetText(string tx)
    {
      UnityEngine.UI.Text txt = GetComponent<UnityEngine.UI.Text>();
      TMPro.TMP_Text tmp   = GetComponent<TMPro.TMP_Text>();

      // When both components exist the legacy Text wins; with neither, the call does nothing.
      if(txt)
      {
        txt.text = tx;
      }
      else  if(tmp)
      {
        tmp.text = tx;
      }
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <returns>The text.</returns>
    public string GetText()
    {
      // Returned as is when the object has neither text component.
      string ret = string.Empty;

      UnityEngine.UI.Text txt = GetComponent<UnityEngine.UI.Text>();
      TMPro.TMP_Text tmp   = GetComponent<TMPro.TMP_Text>();

      if(txt)
      {
        ret = txt.text;
      }
      else if(tmp)
      {
        ret = tmp.text;
      }

      return ret;
    }

    /// <summary>
    /// Gets the csv text.
    /// </summary>
    /// <param name="lg">Lg.</param>
    public void GetCsvText(string lg)
    {
      UnityEngine.UI.Text txt = GetComponent<UnityEngine.UI.Text>();
      TMPro.TMP_Text tmp   = GetComponent<TMPro.TMP_Text>();

      if(txt)
      {
        // Uses the overload of Get that takes lg before the keys, and assigns the result without
        // the empty check used at startup.
        txt.text = TextResource.Get(lg,_file,_name,_split);
      }
      else if(tmp)
      {
        tmp.text = TextResource.Get(lg,_file,_name,_split);
      }
    }
  }

  [AddComponentMenu("Core/Expander/TextValueExpander")]
  [DisallowMultipleComponent]
  public class TextValueExpander:MonoBehaviour
  {
    [SerializeField]
    private string _file;
    [SerializeField]
    private string _name;
    [SerializeField]
    private bool _replace = true;
    public string TextExpanderFile
    {
      set
      {
        _file = value;
      }
      get
      {
        return _file;
      }
    }

    public string TextExpanderName
    {
      set
      {
        _name = value;
      }
      get
      {
        return _name;
      }
    }

    void Start()
    {
      // Unlike TextExpander, this looks up without checking the keys, but it does wait for the
      // tables to load.
      StartCoroutine(SetTextAfterLoad());
    }

    private System.Collections.IEnumerator SetTextAfterLoad()
    {
      while(!TextResource.isLoaded)
      {
        yield return 0;
      }

      // The split flag is always false here, and the lookup runs even when the keys are empty.
      SetText(TextResource.Get(_file, _name, false));
    }

    /// <summary>
    /// Sets the text.
    /// </summary>
    /// <param name="tx">Tx.</param>
    public void SetText(string tx)
    {
      // Without a valueControl on the same object, SetText silently does nothing.
      valueControl vc = GetComponent<valueControl>(); 

      if(vc)
      {
        if(_replace)
        {
          // Replaces every occurrence of the key inside fix. For example, with _name "LABEL", fix
          // "LABEL: 5" and tx "Score", fix becomes "Score: 5". _name must be non-empty here,
          // because string.Replace rejects an empty search string.
          vc.fix = vc.fix.Replace(_name, tx); 
        }
        else
        {
          vc.fix = tx; 
        }
      }
    }
  }
}
