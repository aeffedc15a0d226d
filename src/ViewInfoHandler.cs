using UnityEngine;

/// <summary>
/// Empty component holding no state or behaviour.
/// </summary>
public class ViewInfoHandler : ComponentsBase
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
}
