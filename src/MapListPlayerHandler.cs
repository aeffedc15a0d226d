/*
 * Drives a list of up to ten division rows. SetList stores the data, DrawList binds each row to
 * its DivisionData and hides unused rows, OnCallUpdareDraw redraws the rows, and Reset switches
 * the rows off. SetList must come before DrawList; a null list keeps the previously stored one.
 */
using UnityEngine;
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using UnityEngine.UI;
public class MapListPlayerHandler : ComponentsBase, ICallUpdareDraw
{
	[SerializeField]
	[SetComponent("List")]
	private ToggleGroup _Lists;

	[SerializeField]
	[SetComponent("List/Group{0}", 10)]
	private GameObject[] _List;
	public GameObject[] List { get { return _List; } }

	void Start()
	{

	}
	void Update()
	{

	}

    private List<DivisionData> _Data = new List<DivisionData>();
	public void SetList(List<DivisionData> d)
	{
		if(d != null)
		{
            _Data = d;
		}
	}
	/// <summary>
	/// Standby divisions are taken out of the ToggleGroup, so they don't take part in its one-on
	/// exclusion. Each row's buttonIndex is the division's own index, not the row position. The
	/// returned list is a new list over all ten rows, including the hidden ones.
	/// </summary>
	public List<GameObject> DrawList()
	{
		for(int i = 0; i < 10; i++)
		{
            if(i < _Data.Count)
			{
                if(_Data[i].IsStandby())
				{
                    _List[i].GetComponent<Toggle>().group = null;
				}
				else
				{
                    _List[i].GetComponent<Toggle>().group = _Lists;
				}
				_List[i].GetComponent<coreToggleExpander>().buttonIndex = _Data[i].index;
                _List[i].GetComponent<UnitGroupHandler>().Set(_Data[i]);
                _List[i].GetComponent<UnitGroupHandler>().Set(_Data[i]);
			}
			_List[i].SetActive(i < _Data.Count);
		}
		return new List<GameObject>(_List);
	}

	public void OnCallUpdareDraw()
	{
		// Redraws all ten rows, whether or not they are active.
		for(int i = 0; i < 10; i++)
		{
            _List[i].GetComponent<UnitGroupHandler>().DataDaraw();
		}
	}
	
	public void Reset()
	{
		for(int i = 0; i < 10; i++)
		{
			_List[i].GetComponent<coreToggleExpander>().isOn = false;
			_List[i].GetComponent<UnitGroupHandler>().SetSildRight(false);
		}
	}
}
