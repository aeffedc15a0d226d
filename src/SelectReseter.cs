/*
 * Rewrites one navigation direction on every listed Selectable to point at a given Selectable.
 */
using UnityEngine;
using CoreSystem;
using System.Collections.Generic;
using UnityEngine.UI;
using Navigation = UnityEngine.UI.Navigation;

public class SelectReseter : MonoBehaviour {

	[SerializeField]
	private List<Selectable> target;

	public void SetRetrunUp(Selectable s)
	{
		foreach(Selectable o in target)
        {
            // Navigation is a struct, so it is copied, changed and assigned back; changing the
            // copy alone would not affect the Selectable.
            Navigation n = o.navigation;
			n.selectOnUp = s;
			o.navigation = n;
		}
	}

	public void SetRetrunDown(Selectable s)
	{
		foreach (Selectable o in target)
		{
			Navigation n = o.navigation;
			n.selectOnDown = s;
			o.navigation = n;
		}
	}

	public void SetRetrunLeft(Selectable s)
	{
		foreach (Selectable o in target)
		{
			Navigation n = o.navigation;
			n.selectOnLeft = s;
			o.navigation = n;
		}
	}

	public void SetRetrunRight(Selectable s)
	{
		foreach (Selectable o in target)
		{
			Navigation n = o.navigation;
			n.selectOnRight = s;
			o.navigation = n;
		}
	}
}
