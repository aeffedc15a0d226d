/*
 * Drives one unit's block in the UI. Set stores a UnitData and calls DataDaraw, which shows either
 * current HP or a treatment cost on the numeric display, HP on the bar, the unit portrait and two
 * equipment icons. The lock methods tint the portrait and gate click and drag on the block's
 * button and drag components, and a unit with tribemask set is always forced to locked. Button
 * callbacks pass this block's GameObject on through its serialized events. ReSet clears the
 * portrait cache and hides the block.
 */
using UnityEngine;
using UnityEngine.UI;
using DataSet;
using System;
using CoreSystem;

public class SingleUnitBlockHandler : ComponentsBase {
	public enum DataType
	{
		life,
		cost,
	}

	
	[NonSerialized]
	public UnitData data;


	[SerializeField, SetComponent("Panel")]
	private GameObject _Panel;

	[SerializeField, SetComponent("Panel/Numeric")]
	private valueControl _Numeric;
	[SerializeField, SetComponent("Panel/Bar")]
	private valueControl _Bar;
	
	[SerializeField, SetComponent("Panel/Image")]
	private Image _Image;

	[SerializeField, SetComponent("Panel/front")]
	private Image _front;
	
	[SerializeField, SetComponent("Panel/disable")]
	private GameObject _disable;
	[SerializeField, SetComponent("Panel/equ{0}/Image", 2)]
	private Image[] _equImage;
	[SerializeField, SetComponent("Panel/dived")]
	private Image _dived;
	[SerializeField, SetComponent("Panel/typed")]
	private Image _typed;
	
	
	[SerializeField]
	private DataType _dataType;

	public GameObject _showInfo;

	[SerializeField]
	private coreButtonEvent _equpEvent;
	[SerializeField]
	private coreButtonEvent _equpRejectEvent;

	int _standby = -99;
	int _division = -99;
	

	void Awake()
	{
		this._disable.SetActive(false);
	}

	void Start () {
	}
	
	void OnEnable()
	{
	}

	void Update () {
	}


	/// <summary>
	/// A null unit is ignored and the current one is kept. A redraw happens only for a different
	/// unit, or when b forces it, for example after the same unit's HP has changed.
	/// </summary>
	public void Set(UnitData d, bool b)
	{
		if(d != null)
		if(this.data != d || b)
		{
			this.data = d;
			this.DataDaraw();
		}
	}



	/// <summary>
	/// Input follows visibility: click events and dragging are switched together with the panel.
	/// </summary>
	public void SetVisible(bool b)
	{
		var button = this.GetComponent<coreButtonExpander>();

		if (button != null) {
			button.enabledEvent = b;
		}

		var drig = this.GetComponent<coreDrugExpander>();
		if (drig != null) {
			drig.enabled = b;
		}

		this._Panel.SetActive(b);
	}


	/// <summary>
	/// -1 means no division: the front goes black and the flag is hidden. Otherwise n picks the
	/// flag sprite, so n = 3 loads "ui_formation_flag3" with a blue-tinted front.
	/// </summary>
	public void SetDivisionLock(int n)
	{
		if (this._front != null && this._dived != null) {
			if (n == -1) {
				this._front.color = Color.black;
				this._dived.enabled = false;
			} else {
				this._front.color = new Color (0f, 0.4f, 0.6f);
					this._dived.sprite = BinaryLoad.LoadResources<Sprite>("ui_formation_flag" + n.ToString ());
					this._dived.enabled = true;
			}
		}
	}

	/// <summary>
	/// n indexes ExValue.jobImage, and -1 hides the type icon.
	/// </summary>
	public void SetTypeLock(int n)
	{
		if (this._typed != null) {
			if (n == -1) {
				this._typed.enabled = false;
			} else {
				this._typed.sprite = BinaryLoad.Load<Sprite>(ExValue.jobImage[n]);
				this._typed.enabled = true;
			}
		}
	}

	/// <summary>
	/// When locked, the portrait is greyed to 0.4 instead of white.
	/// </summary>
	public void SetBlockLock(bool b)
	{
		if( data != null && this.data.tribemask) {
			b = false;
		}

		if(this._Image != null)
		{
			if(b)
			{
				this._Image.color = Color.white;
			}
			else
			{
				this._Image.color = new Color(0.4f, 0.4f, 0.4f);
			}
		}
	}

	public void SetButtonLock(bool b)
	{
		if( data != null && this.data.tribemask) {
			b = false;
		}

		coreButtonExpander c = this.GetComponent<coreButtonExpander>();

		if (c != null) {
			this.GetComponent<coreButtonExpander>().enableClick = b;
		}
	}

	public void SetDrugLock(bool b)
	{
		if( data != null && this.data.tribemask) {
			b = false;
		}

		coreDrugExpander c = this.GetComponent<coreDrugExpander> ();

		if (c != null) {
			this.GetComponent<coreDrugExpander>().enableDrag = b;
		}
	}
	

	/// <summary>
	/// Draws everything, including the portrait. DataDarawData below refreshes only the values and
	/// the equipment.
	/// </summary>
	public void DataDaraw()
	{
		if(this.data == null) return;

		if(this._Numeric != null)
		{
			switch(this._dataType)
			{
			case DataType.life:
				this._Numeric.value1 = this.data.hp.now;
				break;
			case DataType.cost:
				this._Numeric.value1 = this.data.GetHealthCost(TreatmentControl.HealthPer);
				break;
			}
		}

		if(this._Bar != null)
		{
			this._Bar.value1 = this.data.hp.now;
			this._Bar.max1 = this.data.hp.max;
		}


		// The Image's object name holds the sprite path last loaded, so the portrait is reloaded
		// only when the unit's path differs.
		if(this._Image.name != data.image1[2])
		{
			this._Image.sprite = BinaryLoad.Load<Sprite>(data.image1[2], BinaryLoad.LoadType.Resources);
			this._Image.name = data.image1[2];
		}

		// There are two equipment slots. A slot with equipID -1 is left as it was, so it keeps its
		// previous sprite and colour. An empty equipment name draws the icon as half-transparent
		// black.
		for(int i = 0; i < 2; i++)
		{
			if(this._equImage[i] != null && this.data.equip[i].equipID != -1)
			{
				this._equImage[i].color = (this.data.equip[i].name == string.Empty) ? new Color(0.0f, 0.0f, 0.0f, 0.5f) : Color.white;
				this._equImage[i].sprite = BinaryLoad.LoadResources<Sprite>(ExValue.itemImage[this.data.equip[i].equipID]);
			}
		}
		
	}

	/// <summary>
	/// Same as DataDaraw but without the portrait step.
	/// </summary>
	public void DataDarawData()
	{
		if(this.data == null) return;
		
		if(this._Numeric != null)
		{
			switch(this._dataType)
			{
			case DataType.life:
				this._Numeric.value1 = this.data.hp.now;
				break;
			case DataType.cost:
				this._Numeric.value1 = this.data.GetHealthCost(TreatmentControl.HealthPer);
				break;
			}
		}
		this._Bar.value1 = this.data.hp.now;
		this._Bar.max1 = this.data.hp.max;

		
		for(int i = 0; i < 2; i++)
		{
			if(this._equImage[i] != null && this.data.equip[i].equipID != -1)
			{
				this._equImage[i].color = (this.data.equip[i].name == string.Empty) ? new Color(0.0f, 0.0f, 0.0f, 0.5f) : Color.white;
				this._equImage[i].sprite = BinaryLoad.LoadResources<Sprite>(ExValue.itemImage[this.data.equip[i].equipID]);
			}
		}
		
	}


	public void OnUnitInfoView (coreButtonEventData e)
	{
		if(this.data != null)
		{
			this._showInfo.GetComponent<IShowInfo> ().InfomationDrawData (this.data);
		}

	}


	public void ReSet() 
	{ 
		// アイコン解除
		this._Image.sprite = null;
		// Clearing the cached name makes the next DataDaraw reload the portrait.
		this._Image.name = string.Empty;

		// オブジェクトは非表示
		this.gameObject.SetActive(false);
		

	}


	public void OnSetEquipReject(coreButtonEventData e)
	{
		int bi = this.GetComponent<coreButtonExpander> ().buttonIndex;

		// Forwards the incoming event's button index along with this block's GameObject.
		this._equpEvent.Invoke (new coreButtonEventData (this.gameObject, e.buttonIndex));
	}


	public void OnRejectEquip (coreButtonEventData e)
	{
		this._equpRejectEvent.Invoke (new coreButtonEventData (this.gameObject, e.buttonIndex));
	}

}
