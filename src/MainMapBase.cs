/*
 * Holds the map terrain and the ordered list of base markers in Pointers. SetControlComponents
 * builds that list from the MapBaseHandler objects under each Positions entry. Start gives each
 * handler the saved field map, registers with the MapView and sets terrain detail from the quality
 * level, which FixedUpdate keeps polling. The other methods find markers by numeric name or
 * project them to screen space with the main camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MainMapBase : ComponentsBase {
	
	[SerializeField]
	private Terrain m_Terrain;
	
	public string MapName;
	
	public Vector3 viewLimitMin;
	public Vector3 viewLimitMax;
	
	public Transform[] Positions;
	public Transform[] Pointers;
	
	public int SelectRow = 1;
	public int SelectColumn = 1;
	public List<string> Selects = new List<string>();

	public override void ResetControlComponents ()
	{
	}
	
	public override void SetControlComponents ()
	{

		List<Transform> l = new List<Transform>();
		
		foreach (Transform t in Positions){
			if (t != null){
				MapBaseHandler[] ps = t.GetComponentsInChildren<MapBaseHandler>();
				
				foreach( MapBaseHandler m in ps){
					// A handler can sit under more than one Positions entry, so duplicates are
					// skipped.
					if(l.Contains(m.transform) == false)
						l.Add(m.transform);
				}
			}
		}
		
		l.Sort( (Transform a, Transform b) => {
			// Names are compared as numbers, so "2" sorts before "10"; a name that is not an
			// integer makes int.Parse throw.
			return int.Parse(a.name) - int.Parse(b.name);
		});
		
		Pointers = l.ToArray ();
	}

	// Use this for initialization
	void Awake ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private int TerrainQuality = 4;
	
	void Start ()
	{
		
		// Pointers must already be filled, and each entry must carry a MapBaseHandler.
		DataSet.FieldMapSaveSet cashe = GameDatas.Instance.userData.fieldMap;
		foreach (Transform t in Pointers) {
			t.GetComponent<MapBaseHandler> ().SetData (cashe);
		}
		
		MapView view = FindObjectOfType<MapView> ();
			
		view.SetMainMapBase(this);
		
		TerrainQuality = QualitySettings.GetQualityLevel();
		
		SetQualityMap(TerrainQuality);
	}
	
	void FixedUpdate ()
	{	
		
		// Checked here so that a quality change at runtime re-tunes the terrain.
		if(TerrainQuality != QualitySettings.GetQualityLevel())
		{
			TerrainQuality = QualitySettings.GetQualityLevel();
			SetQualityMap(TerrainQuality);
		}
	}
	
	public void SetQualityMap( int n )
	{
		switch( n )
		{
			// Levels outside 0 to 8 leave the terrain settings untouched.
			default:
				break;
			case 0:
			case 1:
			case 2:
				m_Terrain.heightmapPixelError = 15;
				m_Terrain.basemapDistance = 300;
				break;
			case 3:
			case 4:
			case 5:
				m_Terrain.heightmapPixelError = 5;
				m_Terrain.basemapDistance = 400;
				break;
			case 6:
			case 7:
			case 8:
				m_Terrain.heightmapPixelError = 1;
				m_Terrain.basemapDistance = 600;
				break;
		}
		
	}
	
	public void SetLinesColor(List<int> atk)
	{
		foreach(Transform t in Pointers)
		{
			t.GetComponent<MapBaseHandler>().SetLinesColor(atk);
		}
	}
	
	public Vector2 GetTerrainSize()
	{		
		return new Vector2( m_Terrain.terrainData.size.x, m_Terrain.terrainData.size.z );
	}
	
	public Vector4 GetTerrainSizeLimit()
	{
		
		// These are half extents: a 1000 by 800 terrain gives (-500, 500, -400, 400).
		float h = m_Terrain.terrainData.size.x / 2;
		float v = m_Terrain.terrainData.size.z / 2;
		
		return new Vector4 (-h ,h , -v, v);
	}

	public Vector3[] GetScreenPositions()
	{
		
		List<Vector3> l = new List<Vector3> ();
		
		foreach (Transform t in Pointers) {
			if (t != null)
			{
				Vector3 p = Camera.main.WorldToScreenPoint (t.position);
				l.Add(p);
			}
		}
		
		return l.Count > 0 ? l.ToArray() : null;
	}

	public Vector3 GetScreenPosition (int id)
	{

		foreach (Transform t in Pointers) {
			// The id is matched against the object's name as text, so id 7 finds the object named
			// "7".
			if (t != null && t.gameObject.name == id.ToString ()) {
				// Uses the world position, so any parent offset is included.
				Vector3 p = t.position;
				return Camera.main.WorldToScreenPoint(p);
			}
		}
		// A miss returns (0, 0, 0), which callers cannot tell apart from a marker projected to the
		// bottom-left corner at depth zero.
		return new Vector3 ();
		
	}
	
	public Transform GetPointer(int id)
	{

		foreach (Transform t in Pointers) {
			if (t != null && t.gameObject.name == id.ToString ()) {
				return t;
			}
		}
		return null;
		
	}
	
	public Transform GetPointerStart()
	{
		// After the sort in SetControlComponents this is the marker with the smallest number; an
		// empty array throws.
		return Pointers[0];
	}

	public List<MapBaseHandler> GetPointerToMapBase ()
	{
		
		List<MapBaseHandler> l = new List<MapBaseHandler> ();
		
		foreach (Transform t in Pointers) {
			l.Add(t.GetComponent<MapBaseHandler>());
		}
		return l;
		
	}
	
}
