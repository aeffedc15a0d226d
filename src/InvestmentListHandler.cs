/*
 * Holds six investment slots and three resource-limit rows. DataDaraw fills slot i from city[i]
 * and row i from resource[i], so city needs six entries and resource three. OnCallUpdareDraw
 * repeats this with the last stored data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class InvestmentListHandler : ComponentsBase , ICallUpdareDraw {
	[SerializeField]
	[SetComponent("item{0}",6)] InvestmentBlockHandler[] _item;
	[SerializeField]
	[SetComponent("item6/limit{0}",3)] InvestmentResourceBlockHandler[] _mitem;

	DataSet.DomesticData _datas;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Set(DataSet.DomesticData d) {
		_datas = d;
	}
	public void DataDaraw(DataSet.DomesticData d)
	{
		_datas = d;
		for (int i = 0; i < 6; i++) {
			_item [i].DataDaraw (d.city [i]);
		}
		for (int i = 0; i < 3; i++) {
			_mitem [i].DataDaraw (_userData.forceData.resource [i]);
			
		}
	}
	public void OnCallUpdareDraw() {
		DataDaraw (_datas);
	}
}
