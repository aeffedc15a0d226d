/*
 * Draws a line renderer from a start transform, through optional waypoints, to an end transform,
 * with a start and end colour. SetLineObject and SetControlComponents both run LineUpdate, which
 * moves this object to the start, takes its points from GetLinePosition and hides the renderer
 * when that returns null.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AutoLiner : ComponentsBase {

	[SerializeField]
	private LineRenderer line;
	[SerializeField]
	private Transform startPos;
	[SerializeField]
	private Transform endPos;
	[SerializeField]
	private Transform[] Positions;
	[SerializeField]
	private Color startColor = exColor(1f, 164f, 0f, 1f);
	[SerializeField]
	private Color endColor = exColor(1f, 164f, 0f, 1f);
	
	public override void ResetControlComponents ()
	{
		line = GetComponent<LineRenderer> ();
		
		
	}
	
	public override void SetControlComponents ()
	{
		
		LineUpdate();
		
		line.SetColors(startColor, endColor);
		
	}
	
	/// <summary>
	/// Lowers a point by 5 units on y; only the first and last points get this, so waypoints keep
	/// their height.
	/// </summary>
	Vector3 SetVec (Vector3 v)
	{
		v.y -= 5;
		
		return v;
	}
	
	void LineUpdate ()
	{
		if (startPos != null) {
			// GetLinePosition reads transform.position as its first point, so this move is what
			// ties the line to startPos.
			transform.position = startPos.position;
		}
		
		Vector3[] vecc = GetLinePosition ();
		if (vecc != null) {
			line.SetVertexCount(vecc.Length);
			line.SetPositions(vecc);
			line.enabled = true;
		}
		else
		{
			line.enabled = false;
		}
	}
	
	public Vector3[] GetLinePosition ()
	{
		
		List<Vector3> vs = new List<Vector3> ();
		
		// A missing reference or an inactive endpoint returns null, which LineUpdate turns into a
		// hidden line.
		if (line != null && endPos != null && endPos.gameObject.activeInHierarchy && startPos != null && startPos.gameObject.activeInHierarchy)
		{

			vs.Add (SetVec (transform.position));
			
			foreach (Transform t in Positions) {
				if(t != null)
					vs.Add (t.position);
			}

			vs.Add (SetVec (endPos.position));
		
			return vs.ToArray ();
		}
		return null;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void SetLineObject(Transform a, Transform b)
	{
		startPos = a;
		endPos = b;
		LineUpdate();
	}
	
	public void SetColors( int n )
	{
		SetColors( n, n );
	}
	
	public void SetColors( int[] n )
	{
        SetColors( n[ 0 ], n[ 1 ] );
	}

	public void SetColors(int n1, int n2)
	{
		// Indices outside 0 to 4 throw; for example SetColors(3, 0) runs from red to white.
		Color[] cols = new Color[]{ Color.white, new Color(0, 1.64f, 1, 1), new Color(1, 1.64f, 0, 1), Color.red, Color.black };
		startColor = cols[n1];
		endColor = cols[n2];
		
		line.SetColors(startColor, endColor);
	

	}

}
