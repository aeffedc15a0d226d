/*
 * Shows one investment slot. DataDaraw binds a BaseInfo record and stamps it with this slot's
 * category and two payment resource types. It then pushes rank, base, production, added value and
 * next cost into the child valueControl widgets. Slots with category 4 or more charge two
 * resources, so only they show and fill the second cost widget.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using DG.Tweening;
using CoreSystem;

public class InvestmentBlockHandler : ComponentsBase {
	[SerializeField]
	[SetComponent("Rank")] valueControl _Rank;
	[SerializeField]
	[SetComponent("Base")] valueControl _Base;
	[SerializeField]
	[SetComponent("Product")] valueControl _Product;
	[SerializeField]
	[SetComponent("InvProduct")] valueControl _InvProduct;
	[SerializeField]
	[SetComponent("ToProduct")] valueControl _ToProduct;
	[SerializeField]
	[SetComponent("Inv{0}",2)] valueControl[] _Inv;
	[SerializeField]
	[SetComponent("comp")] GameObject _comp;
	[SerializeField]
	[SetComponent("Button")] valueControl _ButtonText;
	DataSet.BaseInfo _data;
	public DataSet.BaseInfo data
	{
		get{ return _data; }
	}
	[SerializeField]
	int _type;
	[SerializeField]
	int _cat;
	[SerializeField]
	int[] _pays;
	public int[] pays
	{
		get{ return _pays; }
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public bool IsMax {
		// True only when a record is bound and its rank equals rankLimit; it is false before any
		// data is drawn.
		get{ return _data != null ? _data.rank == _data.rankLimit : false; }
	}

	public void DataDaraw(DataSet.BaseInfo d)
	{
		_data = d;
		// These writes change the shared record itself, so the inspector settings of this slot
		// decide which resources the rank-up check and payment in the controller use.
		_data.category = _cat;
		_data.type[0] = _pays[0];
		_data.type[1] = _pays[1];
		_Rank.value1 = _data.rank;
		_Rank.max1 = _data.rankLimit;
		_Base.value1 = _data.baseCount;
		_Product.value1 = _data.baseCountValueCof;
		// Only categories 0 to 3 have a production icon here; higher categories keep the widget's
		// existing image.
		if (_data.category < 4) {
			_Product.SetImage (ExValue.resourceImage [_data.category]);
		}
		_InvProduct.value1 = _data.Production;
		if (_data.category < 4) {
			_InvProduct.SetImage (ExValue.resourceImage [_data.category]);
		}
		_ToProduct.value1 = _data.adds;
		if (_data.category < 4) {
			_ToProduct.SetImage (ExValue.resourceImage [_data.category]);
		}
		_comp.SetActive(IsMax);
		_ButtonText.color = IsMax ? Color.gray : Color.white;
		_comp.SetActive(IsMax);
		_Inv[0].SetActive(!IsMax);
		if(_data.category >= 4) {
			_Inv[1].SetActive(!IsMax);
		}
		// Both cost widgets show the same next amount, because categories 4 and up charge it once
		// from each resource.
		_Inv[0].value1 = _data.next;
		_Inv[0].SetImage(ExValue.resourceImage[_data.type[0]]);
		if( _data.category >= 4 ) {
			_Inv[1].value1 = _data.next;
			_Inv[1].SetImage(ExValue.resourceImage[_data.type[1]]);
		}
	}

}
