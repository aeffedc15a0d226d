using UnityEngine;
using UnityEngine.UI;
using DataSet;

/// <summary>
/// Holds the division drawn by one group block.
/// </summary>
public class GroupBlockHandler : ComponentsBase {
	public DivisionData data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Set(DivisionData d)
	{
		data = d;
	}
}
