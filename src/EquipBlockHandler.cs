/*
 * Draws one equipment item's row: name, free and equipped counts, buy price or sale value, stats,
 * rarity icon and an eject button. Set stores the item and calls DataDaraw, whose layout depends
 * on the static EquiplistHandler.modeType, mode 2 being the sale view. Button handlers pass the
 * item to an IShowInfo panel or forward a remove request with this row's button index.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class EquipBlockHandler : ComponentsBase
{
    /// <summary>
    /// Not serialized, so it is only set through Set at runtime and starts null.
    /// </summary>
    [System.NonSerialized]
    public DataSet.ItemDataSet data;

    [SerializeField]
    [SetComponent("Panel/top/name")]
    private valueControl _name;

    [SerializeField]
    [SetComponent("Panel/top/max")]
    private valueControl _max;

    [SerializeField]
    [SetComponent("Panel/top/price")]
    private valueControl _price;

    [SerializeField]
    [SetComponent("Panel/bottom/equips")]
    private valueControl _equips;

    [SerializeField]
    [SetComponent("Panel/bottom/sale")]
    private valueControl _sale;

    [SerializeField]
    [SetComponent("Panel/bottom/rare")]
    private valueControl _rare;

    [SerializeField]
    [SetComponent("Panel/top/cost")]
    private valueControl _cost;

    [SerializeField]
    [SetComponent("Panel/bottom/sta/pow")]
    private valueControl _pow;

    [SerializeField]
    [SetComponent("Panel/bottom/sta/def")]
    private valueControl _def;

    [SerializeField]
    [SetComponent("Panel/bottom/sta/spd")]
    private valueControl _spd;

    [SerializeField]
    [SetComponent("Panel/bottom/sta/wis")]
    private valueControl _wis;

    [SerializeField]
    [SetComponent("Panel/disable")]
    private GameObject _disable;

    [SerializeField]
    [SetComponent("Panel")]
    private GameObject _Panel;
    
    [SerializeField]
    [SetComponent("Panel/top/ejectButton")]
    private GameObject _ejectButton;

    [SerializeField]
    private coreButtonEvent _removeEq;

    int _standby;

    [SerializeField]
    GameObject _IShowInfo;

    // Use this for initialization
    void Start()
    {
     

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCheckmark(int n)
    {
        
    }

    public void SetVisible(bool b)
    {
        _Panel.SetActive(b);
    }


    /// <summary>
    /// A null item is ignored and the old one stays; the same item redraws only when b forces it.
    /// </summary>
    public void Set(DataSet.ItemDataSet d , bool b)
    {
        if (d != null)
        {
            if (data != d || b)
            {
                data = d;

                DataDaraw();
            }
        }
    }


    public void DataDaraw()
    {
        // Nothing is drawn before an item has been set.
        if (data == null) return;
        _name.text = data.name;
        // Shows free copies, max minus equipped; red marks that every owned copy is equipped, e.g.
        // max 3 with 3 equipped.
        _max.value1 = data.max - data.equips;
        if (data.max - data.equips == 0 && data.equips >0) _max.color = Color.red;
        else _max.color = Color.white;
        _max.max1 = data.limit;
        _equips.value1 = data.equips;
        
        if (EquiplistHandler.modeType == 2)
        {
            if (data.sale)
            {
                // Sells up to CountPer free copies, at least one, at a quarter price each with
                // integer division: max 10, equips 7, CountPer 5 gives n 3, and price 100 gives 25
                // times 3, 75.
                int n = (data.max - data.equips) < EquipmentControl.CountPer?(data.max - data.equips):EquipmentControl.CountPer;
                n = n == 0 ? 1 : n;
                _sale.value1 = (data.price / 4) * n;
            }
            else _sale.value1 = 0;
        }
        else
        {
            // Buys up to CountPer more before reaching limit: limit 20, max 18, CountPer 5 gives n
            // 2, price 100 gives 200; at the limit n is 0 and the price shows 0.
            int n = (data.limit - data.max) < EquipmentControl.CountPer ? (data.limit - data.max) : EquipmentControl.CountPer;
            _price.value1 = data.price * n;
        }

        // Only the value for the current mode is shown; the hidden field keeps whatever it last
        // held.
        _sale.gameObject.SetActive(EquiplistHandler.modeType == 2);
        _price.gameObject.SetActive(EquiplistHandler.modeType != 2);

        _pow.value1 = data.status[0].power;
        _def.value1 = data.status[1].power;
        _spd.value1 = data.status[2].power;
        _wis.value1 = data.status[3].power;
        _rare.value1 = data.rare;
        _rare.SetImage(ExValue.itemImage[data.equipType.id]);

        // Eject is offered for modeType up to 2 and for every equip type other than ids 11 and 12.
        _ejectButton.SetActive(EquiplistHandler.modeType <= 2 && data.equipType.id != 11 && data.equipType.id != 12);

    }

    public void OnUnitInfoView(coreButtonEventData e)
    {
        // Nothing is shown unless an item is set and _IShowInfo carries an IShowInfo component.
        IShowInfo show = _IShowInfo.GetComponent<IShowInfo>();
        if (data != null && show != null)
        {
            show.InfomationDrawData(data);
        }
    }

    public void ReSet()
    {
       
        // Only hides the row; data is kept, so a later Set with the same item and b false will not
        // redraw.
        gameObject.SetActive(false);
    }

    public void OnRejectAllUnitEquipEquip(coreButtonEventData ev)
    {
        // Forwards to _removeEq with this row's GameObject and the buttonIndex of its
        // coreExpanderEventBase, which must be on the same object.
        _removeEq.Invoke(new coreButtonEventData(gameObject, GetComponent<coreExpanderEventBase>().buttonIndex));
    }
}
