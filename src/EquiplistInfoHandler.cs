/*
 * Shows the details of one item in a panel: name, image, comment, type, rarity, four stats, a
 * resource or cost line, and up to two skills. DrawData fills every field and keeps the item in
 * _datas. A null item hides the panel and clears _datas. OnCallUpdareDraw and the parameterless
 * InfomationDrawData redraw whatever item is stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

public class EquiplistInfoHandler : ComponentsBase,ICallUpdareDraw,IShowInfo {
	[SerializeField] [SetComponent("panel/name")] valueControl _name = null;
	[SerializeField] [SetComponent("panel/comment")] valueControl _comment = null;
	[SerializeField] [SetComponent("panel/sta2/special")] valueControl _special = null;
	[SerializeField] [SetComponent("panel/sta2/divine")] valueControl _divine = null;
	[SerializeField] [SetComponent("panel/sta2/type")] valueControl _type = null;
	[SerializeField] [SetComponent("panel/sta2/rare")] valueControl _rare = null;
	[SerializeField] [SetComponent("panel/sta2/res")] valueControl _res = null;
	[SerializeField] [SetComponent("panel/sta/pow")] valueControl _pow = null;
	[SerializeField] [SetComponent("panel/sta/def")] valueControl _def = null;
	[SerializeField] [SetComponent("panel/sta/spd")] valueControl _spd = null;
	[SerializeField] [SetComponent("panel/sta/wis")] valueControl _wis = null;
	[SerializeField] [SetComponent("panel/skills")] valueControl _skill = null;

	[SerializeField] [SetComponent("panel")] GameObject _panel = null;

	DataSet.ItemDataSet _datas;

	void Start(){
	}

	void Update() {}

	public void OnCallUpdareDraw(){
		DrawData(_datas);
	}

	public void DrawData(DataSet.ItemDataSet u){
		if(u==null){
			_datas = null;
			_panel.SetActive(false);
			return;
		}
		_panel.SetActive(true);
		_datas=u;
		_name.text = u.name;
		_name.SetImage(_datas.image[0]);
		_comment.Set(u.comment);
		// The type label is looked up under "t" followed by the type name.
		_type.text = TextResource.Get("exvalues","t"+u.equipType.name);
		_type.SetImage(ExValue.itemImage[u.equipType.id]);
		_rare.Set(u.rare);
		

		_pow.value1 = u.status[0].power;
		_def.value1 = u.status[1].power;
		_spd.value1 = u.status[2].power;
		_wis.value1 = u.status[3].power;
		
		
		// Items above rare 2 show a resource name, so rare 3 reads resourceType[2].
		if(_userData.resourceType!=null&&u.rare>2){
			_res.text = _userData.resourceType[u.rare-1].name;
			_res.SetActive(true);
		}else{
			_res.SetActive(false);
		}
		// A cost replaces that text with the cost item's name, cost[1] scaled by CountPer, and its
		// stock, where a negative max shows as 0.
		if(u.cost[0]!=-1){
			var d = _userData.itemDatas[u.cost[0]];
			_res.text = string.Format("{0} {1}/{2}",d.name,u.cost[1]*EquipmentControl.CountPer,(d.max<0?0:d.max));
		}
		// From here on, the line is visible when the item has a cost or passes the rare check
		// above.
		_res.SetActive( !(u.cost[0]==-1) || (_userData.resourceType!=null&&u.rare>2) );
		
		// Rebuilt from scratch from the first two attach slots, one line per slot whose id is not
		// null.
		_skill.text = string.Empty;
		for(int i=0;i<2;++i){
			DataSet.SkillData skillData = _datas.attach[i];
			if(skillData.id!=null){
				_skill.text += UnitInfoHandler.GetDrawSkill(skillData,4)+"\n";
			}
		}
		return;
	}

	/// <summary>
	/// A null argument hides the panel. An object of any other type throws at the cast.
	/// </summary>
	public void InfomationDrawData(System.Object u){
		DrawData((DataSet.ItemDataSet)u);
	}

	public void InfomationDrawData(){
		DrawData(_datas);
	}
}
