/*
 * On start, passes the start object to CoreModalControl.Instance.activeModal.
 */
using UnityEngine;

public class CreateTest : MonoBehaviour
{
	public GameObject start;
	
	void Start ()
	{
		CoreModalControl.Instance.activeModal (start);
	}

	void Update ()
	{
		
	}
}
