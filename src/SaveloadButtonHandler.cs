/*
 * Draws one slot button in the save/load list from a GameDatas.SaveLoadAttach record. When the
 * record is null, DataDraw resets the button through DataDrawInit. Otherwise it fills the labels,
 * the new marker, stage, turn, difficulty, the _r18mode and mask marks, and a snapshot sprite
 * decoded from the stored image. The delete button is shown only for filled slots, and the handler
 * destroys its previous sprite and texture before building a new one.
 */
using UnityEngine;

/// <summary>
/// Saveload button handler.
/// </summary>
public class SaveloadButtonHandler : ComponentsBase
{
    [SerializeField]
    [SetComponent("TextIndex")]
    CoreSystem.valueControl _TextIndex;

    [SerializeField]
    [SetComponent("TextTitle")]
    CoreSystem.valueControl _TextTitle;

    [SerializeField]
    [SetComponent("panel/TextDate")]
    CoreSystem.valueControl _TextDate;

    [SerializeField]
    [SetComponent("panel/TextTime")]
    CoreSystem.valueControl _TextTime;

    [SerializeField]
    [SetComponent("NewImage")]
    UnityEngine.UI.Image _NewImage;

    [SerializeField]
    [SetComponent("Image")]
    UnityEngine.UI.Image _SnapImage;

    [SerializeField]
    [SetComponent("DeleteButton")]
    GameObject _DeleteButton;

    [SerializeField]
    [SetComponent("panel/Stage")]
    CoreSystem.valueControl _Stage;

    [SerializeField]
    [SetComponent("panel/Turn")]
    CoreSystem.valueControl _Turn;

    [SerializeField]
    [SetComponent("panel/Turn/day{0}", 2)]
    GameObject[] _Day;

    [SerializeField]
    [SetComponent("panel/Turn/week{0}", 6)]
    GameObject[] _week;

    [SerializeField]
    [SetComponent("panel/Clear")]
    CoreSystem.valueControl _Clear;

    [SerializeField]
    [SetComponent("panel/Def")]
    CoreSystem.valueControl _Def;

    /// <summary>
    /// The _panel.
    /// </summary>
    [SerializeField]
    [CheckComponent("panel")]
    GameObject _panel;

    /// <summary>
    /// r18マーク
    /// </summary>
    [SerializeField]
    UnityEngine.UI.Image _r18mode;


    /// <summary>
    /// マスク化するマークを変数化
    /// </summary>
    [SerializeField]
    UnityEngine.UI.Image _masks;

    /// <summary>
    /// The m number.
    /// </summary>
    private int m_number;

    /// <summary>
    /// The sprite created for the current snap image.
    /// </summary>
    private Sprite m_snapSprite;

    /// <summary>
    /// Hide this instance.
    /// </summary>
    public void Hide()
    {
    }

    public void DataDrawInit(int n)
    {
        // The quick-save label carries a line break to fit the button; other slots show No. and
        // the number.
        _TextIndex.text = n == 0 ? "Quick\nSave" : string.Format("No. {0}", n);
        _TextTitle.color = Color.gray;
        _TextTitle.text = CoreSystem.TextResource.Get("system_saveload", "nosave");
        // An empty slot never shows the new marker and gets a black, sprite-less thumbnail.
        _NewImage.enabled = false;
        _SnapImage.color = Color.black;
        _SnapImage.sprite = null;
    }

    /// <summary>
    /// Data the draw.
    /// </summary>
    /// <param name="n">N.</param>
    /// <param name="md">Md.</param>
    public void DataDraw(int n, GameDatas.SaveLoadAttach md, bool nw, SaveLoadControl.ModeType t)
    {
        // Stays false for empty slots, so the delete button is hidden unless a record was drawn.
        bool delButtomFlag = false;
        m_number = n;

        if (md == null)
        {
            // 空データ
            DataDrawInit(m_number);
            switch (t)
            {
                case SaveLoadControl.ModeType.Load:
                    break;
                case SaveLoadControl.ModeType.Save:
                    break;
            }
            // Hiding the detail panel keeps the previous record's stage, turn and difficulty from
            // showing on an empty slot.
            _panel.SetActive(false);
        }
        else
        {
            _TextIndex.text = m_number == 0 ? "Quick\nSave" : string.Format("No. {0}", m_number);
            _TextDate.text = string.Format("{0}", md.datas.saveTime);
            // playTime is in ticks, and total hours are Days*24+Hours, so 50 hours show as
            // 50:00:00.
            System.TimeSpan times = new System.TimeSpan((long)md.datas.playTime);
            _TextTime.text = string.Format("{0}:{1:00}:{2:00}", (times.Days * 24) + times.Hours, times.Minutes, times.Seconds);
            _TextTitle.color = Color.white;
            _TextTitle.text = string.Format("{0}", md.datas.name);
            // nw comes from the caller, which passes true only for the slot matching newUserNo.
            _NewImage.enabled = nw;
            _Stage.value1 = (int)md.datas.values[0] + 1;
            _Turn.value1 = (int)md.datas.values[1];
            // 2016/07/19 表記の変更
            foreach (GameObject day in _week)
            {
                day.SetActive(false);
            }
            // Exactly one of the six week objects stays active, picked by values[15], which must
            // be in range 0–5.
            _week[(int)md.datas.values[15]].SetActive(true);
            _Day[0].SetActive((bool)md.datas.values[2]);
            _Day[1].SetActive(!(bool)md.datas.values[2]);
            _Clear.value1 = (int)md.datas.values[3];
            _Def.text = (string)md.datas.values[4];
            // The difficulty count is written as one star with a number, so 3 appends ★3; nothing
            // is appended for 0.
            if ((int)md.datas.values[5] > 0)
            {
                _Def.text += string.Format("★{0}", (int)md.datas.values[5]);
            }

            // r18
            _r18mode.enabled = false;
            // Only a stored 0 in values[17] shows the _r18mode image; null or another value leaves
            // it hidden.
            if (md.datas.values[17] != null && (int)md.datas.values[17] == 0) _r18mode.enabled = true;

            // マスク
            _masks.enabled = false;
            if (md.datas.values[16] != null)
            {
                var n2 = (int)md.datas.values[16];
                if (n2 > 0)
                {    // マスクがかかっている時のみ、表示
                    _masks.enabled = true;
                    // Mask number n2 maps to ExValue.MasksImage[n2-1], so 1 picks the first entry.
                    _masks.sprite = Resources.Load<Sprite>(ExValue.MasksImage[n2 - 1]);

                }
            }

            if (md.image != null && md.image.Length > 0)
            {
                // Freeing the old sprite and its texture before rebuilding keeps each button
                // holding a single snapshot texture as pages are flipped.
                if (m_snapSprite != null)
                {
                    Object.Destroy(m_snapSprite.texture);
                    Object.Destroy(m_snapSprite);
                }
                Texture2D tx = new Texture2D(320, 180);
                tx.LoadImage(md.image);
                // The 320×180 rect matches the size snapScreen scales captures to.
                m_snapSprite = Sprite.Create(tx, new Rect(0, 0, 320, 180), Vector2.zero);
                _SnapImage.sprite = m_snapSprite;
                _SnapImage.color = Color.white;
            }
            else
            {
                _SnapImage.sprite = null;
                _SnapImage.color = Color.black;
            }

            delButtomFlag = true;
            _panel.SetActive(true);
        }

        if (_DeleteButton != null)
        {
            // The delete button is optional and is only toggled when assigned.
            _DeleteButton.SetActive(delButtomFlag);
        }
    }

}
