/*
 * Represents one base on the map: it lights a lamp for the side that holds it and owns the line
 * objects that join it to its target bases. SetData pulls its state from the save set, AddLines
 * builds one AutoLiner per target, and SetLinesColor recolours them, relying on lines and target
 * sharing indexes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class MapBaseHandler : ComponentsBase
{
	
	public int id;
	public DataSet.MapBaseDataSet data;

	[SerializeField][CheckPrefab("MapLinePrefab")]
	private GameObject m_linePrefab;
	[SerializeField][SetComponent("Base/Lamp/Neutral")]
	private GameObject _Neutral;
	[SerializeField][SetComponent("Base/Lamp/Enemy")]
	private GameObject _Enemy;
	[SerializeField][SetComponent("Base/Lamp/Army")]
	private GameObject _Army;
	
	public List<MapBaseHandler> target = new List<MapBaseHandler>();
	public List<GameObject> lines = new List<GameObject>();

	// Use this for initialization
	void Start()
	{
		
		

	}
	
	public string baseName
	{
		get{
			return gameObject.name;
		}
	}

	
	// Update is called once per frame
	void Update()
	{


	}
	
	int _lampst;
	bool flashEnable;
	float fls;

	public override void ResetControlComponents ()
	{

	}
	
	public override void SetControlComponents ()
	{

	}
	
	public void SetData (DataSet.FieldMapSaveSet d)
	{
		// Registers this handler with the save set by id and keeps the data it returns.
		data = d.SetMapBaseCashe(id, this);
		
		// All three lamps are switched off first so that exactly one stays on: dominion 0 is
		// neutral, 1 is the army, and anything else is the enemy.
		_Neutral.SetActive (false);
		_Enemy.SetActive (false);
		_Army.SetActive (false);
		
		if (data.dominion == 0) {
			_Neutral.SetActive (true);
		}
		else if (data.dominion == 1) {
			_Army.SetActive (true);
		}
		else {
			_Enemy.SetActive (true);
		}
		
		flashEnable = data.IsDominionPlayerToEnamy ();
	}

	public void SetLinesColor(List<int> atk)
	{
		for(int k = 0; k < target.Count; k++)
		{
			MapBaseHandler t = target[k];
			// Uses the same index k for lines and target, so lines needs at least as many entries
			// as target.
			if(t != null && lines[k] != null)
			{
				AutoLiner l = lines[k].GetComponent<AutoLiner>();
				
				int[] x = new int[]{ 2, 2};
				
				// The values index the palette in AutoLiner.SetColors, the first for this end and
				// the second for the target end. Two bases at dominion 1 give 1 and 1, and an army
				// base listed in atk facing another side gives 1 and 3 (red). Each atk check comes
				// before its plain twin because the first matching branch wins.
				if(data.dominion == 1 && t.data.dominion == 1)
				{
					x[0] = 1;
					x[1] = 1;
				}else
				if(data.dominion == 1 && t.data.dominion != 1 && atk.Contains(data.id))
				{
					x[0] = 1;
					x[1] = 3;
				}else
				if(data.dominion == 1 && t.data.dominion != 1 )
				{
					x[0] = 3;
					x[1] = 3;
				}else
				if(data.dominion != 1 && t.data.dominion == 1 && atk.Contains(t.data.id))
				{
					x[0] = 3;
					x[1] = 1;
				}else
				if(data.dominion != 1 && t.data.dominion == 1 )
				{
					x[0] = 3;
					x[1] = 3;
				}else
				if(data.dominion != 1 && t.data.dominion != 1 )
				{
					x[0] = 3;
					x[1] = 3;
				}
				
				l.SetColors(x);
			}
		}
	}
	
	public void AddLines()
	{
	
		//destroy other lines
		for(int k = 0; k < lines.Count; k++)
		{
			// Either branch destroys any non-null entry, so every slot in lines is null after this
			// loop.
			if( ( target.Count <= k || target[ k ] == null ) && lines[ k ] != null){
				DestroyImmediate( lines[ k ] );
				lines[ k ] = null;
				
			}else if( target.Count >= k && lines[ k ] != null ){
				DestroyImmediate( lines[ k ] );
				lines[ k ] = null;
			}
			
		}
		
		List<GameObject> obs = new List<GameObject>(lines);
		lines.Clear ();
		
		for( int k = 0; k < target.Count; k++)
		{
			GameObject ob = null;
			
			if( target != null )
			{
				
				// obs holds only nulls after that loop, so a new prefab is created for each
				// target, parented here and named by index, such as "line_0".
				if( k < obs.Count ) ob = obs[ k ];
				if( ob == null )
				{
					ob = (GameObject)Instantiate( m_linePrefab );
					ob.transform.SetParent( transform );
					ob.name = "line_" + k.ToString ();
				}
				
				AutoLiner line = ob.GetComponent<AutoLiner> ();
								
				line.SetLineObject(transform, target[ k ].transform);
			}
			
			lines.Add( ob );
			
		}
	}
}
