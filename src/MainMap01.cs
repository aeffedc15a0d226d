using UnityEngine;

/// <summary>
/// Map-specific subclass adding nothing to MainMapBase.
/// </summary>
public class MainMap01 : MainMapBase {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
