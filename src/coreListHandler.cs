/*
 * Builds a vertical list of prefab rows inside m_ListPanel. DrawList clears any earlier rows,
 * sizes the panel to the row height times the count, then creates and positions each row. The
 * caller fills each row through the callback. The finished rows are handed to _ObjectRectActive
 * and linked for up/down navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using CoreSystem;

public class coreListHandler : ComponentsBase
{

    [SerializeField]
    GameObject m_listPrefab;

    [SerializeField]
    [CheckComponent( "ListPanel" )]
    GameObject m_ListPanel;

    [SerializeField]
    ObjectRectActive _ObjectRectActive;

    public int m_Max { get; set; }

    List<GameObject> m_Lists = new List<GameObject>();
    public List<GameObject> Lists { get { return m_Lists; } }

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Passed to the DrawList callback once per row, with the row's index and instance.
    /// </summary>
    [System.Serializable]
    public class ListHandlerEventData
    {
        public int index;
        public GameObject obj;
    }

    public void DrawList( int m, UnityAction<ListHandlerEventData> ev )
    {
        m_Max = m;

        clearList();

        // リストの高さ合わせ
        Vector2 v = m_listPrefab.GetComponent<RectTransform>().sizeDelta;
        // The row height is truncated before multiplying. With a height of 40.5 and m = 3 the
        // panel is 120 tall, while the rows sit at 0, -40.5 and -81.
        int height = (int)v.y * m;
        RectTransform r = m_ListPanel.GetComponent<RectTransform>();
        r.sizeDelta = new Vector2( r.sizeDelta.x, height );

        //options
        for( int i = 0; i < m; ++i )
        {
            GameObject list = Instantiate(m_listPrefab);
            list.transform.SetParent(m_ListPanel.transform);
            list.transform.localScale = Vector3.one;
            list.name = i.ToString();

            // 位置合わせ
            RectTransform rect = list.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(0, -(v.y*i));

            ListHandlerEventData eve = new ListHandlerEventData();
            eve.index = i;
            eve.obj = list;
            // The callback runs before the row is added to m_Lists, so Lists does not contain that
            // row yet inside the callback.
            ev.Invoke(eve);

	        m_Lists.Add( list );
        }
        _ObjectRectActive.SetListData( m_Lists );

        // 上下の選択指定
        NavigationSetters.VerticalSetter(m_Lists.ToArray(), null, null);
    }

    /// <summary>
    /// Destroy removes the rows at the end of the frame, while the list itself is emptied at once.
    /// </summary>
    public void clearList()
    {
	    for( int i = 0; i < m_Lists.Count; ++i )
	    {
			Destroy( m_Lists[ i ] );
		}
		m_Lists.Clear();
    }
}
