/*
 * Fills the large detail panel for one save slot from a GameDatas.SaveLoadAttach record. DataDraw
 * shows a placeholder layout when the record is null. Otherwise it copies the record's name, times
 * and its positional values array into the child controls bound by SetComponent, then rebuilds the
 * snapshot sprite from the stored image bytes. The handler owns the sprite it creates, together
 * with its texture, and destroys both before creating the next one, so only the latest snapshot
 * stays alive.
 */
using UnityEngine;

/// <summary>
/// Saveload info handler.
/// </summary>
public class SaveloadInfoHandler : ComponentsBase
{
    [SerializeField]
    [SetComponent("TextIndex")]
    CoreSystem.valueControl TextIndex;

    [SerializeField]
    [SetComponent("TextDate")]
    CoreSystem.valueControl TextDate;

    [SerializeField]
    [SetComponent("TextTime")]
    CoreSystem.valueControl TextTime;

    [SerializeField]
    [SetComponent("TextTitle")]
    CoreSystem.valueControl TextTitle;

    [SerializeField]
    [SetComponent("panel/TextMemo")]
    CoreSystem.valueControl TextMemo;

    [SerializeField]
    [SetComponent("SnapImage")]
    UnityEngine.UI.Image SnapImage;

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

    [SerializeField]
    [SetComponent("panel/resource{0}", 4)]
    CoreSystem.valueControl[] _resource;

    [SerializeField]
    [SetComponent("panel/law")]
    CoreSystem.valueControl _law;

    [SerializeField]
    [SetComponent("panel/chaos")]
    CoreSystem.valueControl _chaos;

    [SerializeField]
    [SetComponent("panel/ruin")]
    CoreSystem.valueControl _ruin;

    [SerializeField]
    [SetComponent("panel/missionText")]
    CoreSystem.valueControl _missionText;

    /// <summary>
    /// The _panel.
    /// </summary>
    [SerializeField]
    [SetComponent("panel")]
    GameObject _panel;

    /// <summary>
    /// The m number.
    /// </summary>
	private int m_number;

    /// <summary>
    /// The sprite created for the current snap image.
    /// </summary>
    private Sprite m_snapSprite;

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
    /// Hide this instance.
    /// </summary>
    public void Hide()
    {
    }

    /// <summary>
    /// Data the draw.
    /// </summary>
    /// <param name="n">N.</param>
    /// <param name="md">Md.</param>
    public void DataDraw(int n, GameDatas.SaveLoadAttach md, bool nw)
    {
        // Slot 0 is labelled Quick Save; any other slot shows its number, so 7 gives No. 7.
        m_number = n;
        TextIndex.text = (m_number == 0 ? "Quick Save" : string.Format("No. {0}", m_number));
        // A null record means an empty slot: the texts get placeholders, the snapshot is blacked
        // out and the whole detail panel is hidden.
        if (md == null)
        {
            TextDate.text = "----/--/-- --:--:--";
            TextTime.text = "-:--:--";
            TextMemo.text = string.Empty;
            TextTitle.color = Color.gray;
            TextTitle.text = CoreSystem.TextResource.Get("system_saveload", "nosave");
            SnapImage.color = Color.black;
            SnapImage.sprite = null;
            _panel.SetActive(false);
        }
        else
        {
            TextDate.text = string.Format("{0}", md.datas.saveTime);
            // playTime holds ticks. Hours are computed as Days*24+Hours so they do not wrap at a
            // day; 1 day 2 h 5 min 7 s prints 26:05:07.
            System.TimeSpan times = new System.TimeSpan((long)md.datas.playTime);
            TextTime.text = string.Format("{0}:{1:00}:{2:00}", (times.Days * 24) + times.Hours, times.Minutes, times.Seconds);
            TextTitle.color = Color.white;
            TextTitle.text = string.Format("{0}", md.datas.name);
            // values is read by position and each entry is unboxed to the exact type cast here, so
            // a slot must hold that type or the cast throws. Index 0 is stored zero-based and
            // shown one-based, so 0 displays as 1.
            _Stage.value1 = (int)md.datas.values[0] + 1;
            _Turn.value1 = (int)md.datas.values[1];
            // 2016/07/19 表記の変更
            foreach(GameObject day in _week) {
                day.SetActive(false);
            }
            // Every week object is hidden first so that exactly one stays active. values[15] picks
            // it and must be 0–5, matching the six bound week objects.
            _week[(int)md.datas.values[15]].SetActive(true);
            _Day[0].SetActive((bool)md.datas.values[2]);
            _Day[1].SetActive(!(bool)md.datas.values[2]);
            _Clear.value1 = (int)md.datas.values[3];
            _Def.text = (string)md.datas.values[4];
            // values[5] is repeated as stars after the text from values[4]; a count of 3 appends
            // ★★★.
            for (var i = 0; i < (int)md.datas.values[5]; i++) {
                _Def.text += "★";
            }
            _resource[0].value1 = (int)md.datas.values[6];
            _resource[1].value1 = (int)md.datas.values[7];
            _resource[2].value1 = (int)md.datas.values[8];
            _resource[3].value1 = (int)md.datas.values[9];
            _law.value1 = (int)md.datas.values[10];
            _chaos.value1 = (int)md.datas.values[11];
            _ruin.value1 = (int)md.datas.values[12];
            _missionText.text = (string)md.datas.values[13];
            TextMemo.text = (string)md.datas.values[14];

            // r18
            _r18mode.enabled = false;
            // values[17] may be null. Only a stored 0 turns the _r18mode image on; otherwise it
            // stays off from the line above.
            if (md.datas.values[17] != null && (int)md.datas.values[17] == 0) _r18mode.enabled = true;

            // マスク
            _masks.enabled = false;
            if (md.datas.values[16] != null)
            {
                var n2 = (int)md.datas.values[16];
                // Mask numbers start at 1 and map onto ExValue.MasksImage shifted by one, so 1
                // loads the first entry; 0 or below leaves the mask hidden.
                if (n2 > 0)
                {    // マスクがかかっている時のみ、表示
                    _masks.enabled = true;
                    _masks.sprite = Resources.Load<Sprite>(ExValue.MasksImage[n2 - 1]);
                    
                }
            }


            if (md.image != null && md.image.Length > 0)
            {
                // The previous sprite and its texture are destroyed before replacement; without
                // this, every redraw would leave one unreferenced texture behind.
                if (m_snapSprite != null)
                {
                    Object.Destroy(m_snapSprite.texture);
                    Object.Destroy(m_snapSprite);
                }
                // LoadImage decodes the stored bytes into the texture. The sprite rect is fixed at
                // 320×180, the size snapScreen scales captures to, so the stored image is expected
                // to have those dimensions.
                Texture2D tx = new Texture2D(320, 180);
                tx.LoadImage(md.image);
                m_snapSprite = Sprite.Create(tx, new Rect(0, 0, 320, 180), Vector2.zero);
                SnapImage.sprite = m_snapSprite;
                SnapImage.color = Color.white;
            }
            else
            {
                // A record without image bytes gets a black, empty snapshot area instead of the
                // previous slot's picture.
                SnapImage.sprite = null;
                SnapImage.color = Color.black;
            }

            _panel.SetActive(true);
        }
    }

}
