/*
 * Shows one resource's storage limit and the price of raising it. Below max, the second product
 * widget previews limit plus ADDLIMIT and the cost widget is visible. At max, both hide and the
 * completed marker shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using CoreSystem;

public class InvestmentResourceBlockHandler : ComponentsBase {
	[SerializeField]
	[SetComponent("Product{0}",2)] valueControl[] _Product;
	[SerializeField]
	[SetComponent("Inv0")] valueControl _Inv;
	[SerializeField]
	[SetComponent("comp")] GameObject _comp;
	[SerializeField]
	[SetComponent("Button")] valueControl _ButtonText;
	DataSet.ResourceData _data;
	public DataSet.ResourceData data
	{
		get{ return _data; }
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void DataDaraw(DataSet.ResourceData d)
	{
		_data = d;
		_Product [0].value1 = _data.limit;
		if (!_data.isLimitMax) {
			_Product [1].value1 = _data.limit + HDDataSetDef.ADDLIMIT;
		}
		_Product [1].SetActive (!_data.isLimitMax);
		_comp.SetActive(_data.isLimitMax);
		_ButtonText.color = _data.isLimitMax ? Color.gray : Color.white;
		_Inv.SetActive(!_data.isLimitMax);
		// The cost is still computed and assigned while the widget is hidden.
		_Inv.value1 = HDDataSetDef.GetResouceLimitCost(_data.limit);
	}

}
