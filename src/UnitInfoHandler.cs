/*
 * Fills a unit information window from a DataSet.UnitData: captions, stats, tribe and special
 * icons, equipment, skill lists, portrait, life, rank, optional record counters and a division
 * payment panel. DrawData is the hub. It stores the unit in _data so the parameterless overloads
 * and SetSkillInfoSwitch can redraw it later. The static _SkillInfoSwitch picks which of four
 * panels is visible and which skill texts are built. The static GetDrawSkill* helpers turn skill
 * name, power and description strings into rich-text lines with color tags. DrawData uses some of
 * them, and they are public for other callers.
 */
using System.Collections.Generic;
using DataSet;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem;
using UnityEngine.Events;

public class UnitInfoHandler : ComponentsBase, IShowInfo
{			
	/// <summary>
	/// Scene objects are bound by hierarchy path through SetComponent. Fields without a path, such
	/// as _tribes, _specials and the record counters, must be set in the Inspector or stay null,
	/// which is why DrawData null-checks the optional ones.
	/// </summary>
	[SerializeField][SetComponent("InfoImage/Panel"      )]private GameObject _Panel;	
	[SerializeField][SetComponent("InfoImage/Panel2"      )]private GameObject _Panel2;
	[SerializeField][SetComponent("InfoImage/Panel3"      )]private GameObject _Panel3;
	[SerializeField][SetComponent("InfoImage/Panel4"      )]private GameObject _Panel4;
	[SerializeField][SetComponent("InfoImage/Panelname"      )]private GameObject _Panelname;		
	[SerializeField][SetComponent("InfoImage/Panelname/uiWindowCaption01/Text_Caption0")]private Text     _unitTag;
	[SerializeField][SetComponent("InfoImage/Panelname/uiWindowCaption01/Text_Caption1")]private Text     _unitName;	
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Status/Level")]       private valueControl _level;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Status/Pow"  )]       private valueControl _pow;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Status/Def"  )]       private valueControl _def;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Status/Spd"  )]       private valueControl _spd;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Status/Wis"  )]       private valueControl _wis;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Com"         )]       private valueControl _com;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Tribe")]      private valueControl _tribe;
	[SerializeField]private Image[] _tribes;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Special")]    private valueControl _special;
	[SerializeField]private Image[] _specials;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Type"        )]private valueControl _type;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Cost"        )]private valueControl _cost;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Pay"         )]private valueControl _pay;
	/// <summary>
	/// The count argument binds Equip0 and Equip1. DrawData walks exactly two entries, so this
	/// array must hold two elements.
	/// </summary>
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Equip{0}", 2)]private valueControl[] _equip;
	[SerializeField] private Text _skilltext1;
	[SerializeField] private Text _skilltext2;
	[SerializeField][SetComponent("InfoImage/Panel2/Skill1")]private valueControl _skill21;
	[SerializeField][SetComponent("InfoImage/Panel2/Skill2")]private valueControl _skill22;
	[SerializeField][SetComponent("InfoImage/Panel3/Skill1")]private valueControl _skill31;
	[SerializeField][SetComponent("InfoImage/Panel3/Skill2")]private valueControl _skill32;
	[SerializeField][SetComponent("InfoImage/Panel3/unitCom")]private valueControl _unitCom;
	[SerializeField][SetComponent("InfoImage/Panel/TrickSkill")]private valueControl _trick;
	[SerializeField][SetComponent("InfoImage/Panel3/TrickSkill")]private valueControl _trick3;
	[SerializeField][SetComponent("InfoImage/Panel/TacticsSkill")]private valueControl _tactics;
	[SerializeField]private Text _tacticstext1;
	[SerializeField][SetComponent("InfoImage/Panel4/TacticsSkill")]private valueControl _tactics4;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit")]      private GameObject       _units;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit/Image/Unit")]       private Image            _unitImage;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit/Image/BackImage")]  private Image            _unitBackImage;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit/divine{0}", 2)]    private Image[]          _divine;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit/Rank")] private valueControl _rankText;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit/Life")]				  private valueControl _life;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Status/gauge")]				  private valueControl _gauge;
	[SerializeField][SetComponent("InfoImage/Panel/UnitInfo/Unit/Life/Job")]			  private Image        _job;
	/// <summary>
	/// Six icon slots, matching the fixed loop of six in SetIcons.
	/// </summary>
	[SerializeField][SetComponent("InfoImage/Panel/icon_unit{0}", 6)]private GameObject[] _Icons;
	/// <summary>
	/// When true, the window shows the treatment cost (_TCost) instead of the loyalty-based comment
	/// (_com), both in SetControlComponents and in DrawData.
	/// </summary>
	[SerializeField] private bool lifeMode;
	[SerializeField]private valueControl _exps;
	[SerializeField]private valueControl _loyalty;
	[SerializeField]private valueControl _valor;
	[SerializeField]private valueControl _attack;
	[SerializeField]private valueControl _winner;
	[SerializeField]private valueControl _kill;
	[SerializeField][SetComponent("InfoImage/Panel/TCost"        )]private valueControl _TCost;
	[SerializeField][SetComponent("InfoImage/divpays")]private GameObject _divpaysPanel;
	[SerializeField][SetComponent("InfoImage/divpays/divname")]private valueControl _divname;
	[SerializeField][SetComponent("InfoImage/divpays/divpays{0}", 3)]private valueControl[] _divpays;
	/// <summary>
	/// The last unit drawn, or null. The parameterless redraws reuse it, and DrawData reads
	/// everything from it after the first assignment.
	/// </summary>
	private DataSet.UnitData _data;

	private void Start()
	{
		// Drawing null hides every panel, so the window starts empty until a unit is supplied.
		DrawData((DataSet.UnitData)null, (DataSet.UnitData[])null);
	}
	private void Update()
	{

	}

	public override void ResetControlComponents ()
	{
		SetControlComponents ();
	}

	/// <summary>
	/// Toggles the treatment-cost display against the comment line according to lifeMode. _TCost is
	/// optional, but _com must be bound.
	/// </summary>
	public override void SetControlComponents ()
	{
		if( lifeMode ){
			if( _TCost != null ) {
				_TCost.gameObject.SetActive( true );
			}
			_com.gameObject.SetActive (false);
		}else{
			if( _TCost != null ) {
				_TCost.gameObject.SetActive( false );
			}
			_com.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The array passed in must have at least six entries. A null entry clears the slot's override
	/// sprite. A unit entry loads image1[4] as the icon and attaches the unit as the button's
	/// DragData, so dragging the icon carries that unit.
	/// </summary>
	public void SetIcons(DataSet.UnitData[] u)
	{
		for (int i = 0; i < 6; i++) {			
			Image img = _Icons [i].GetComponent<Image>();
			if (u[i] != null) {
				img.overrideSprite	=	BinaryLoad.Load<Sprite> (u [i].image1 [4],BinaryLoad.LoadType.Resources);
				_Icons [i].GetComponent<coreButtonExpander> ().DragData = u [i];
			}else{
				img.overrideSprite = null;
			}
		}
	}

	/// <summary>
	/// Casts the argument to UnitData. Any other non-null type throws InvalidCastException, while
	/// null clears the window.
	/// </summary>
	public void InfomationDrawData(object u)
	{
		this.DrawData ((DataSet.UnitData)u, (DataSet.UnitData[])null);
	}	

	public void InfomationDrawData()
	{
		this.DrawData (_data, (DataSet.UnitData[])null);
	}	

	public void DrawData()
	{
		this.DrawData (_data, (DataSet.UnitData[])null);
	}


	/// <summary>
	/// Redraws the whole window for u, or hides it when u is null. The second parameter is not
	/// read.
	/// </summary>
	public void DrawData(DataSet.UnitData u, DataSet.UnitData[] ua = null)
	{
		// Stored before the null check, so a later parameterless redraw of a cleared window stays
		// cleared.
		this._data = u;

		if (u == null) {			
			_Panelname.SetActive (false);
			_Panel.SetActive (false);
			// _Panel4 is hidden only when both _Panel2 and _Panel3 are bound. The same pairing
			// gates the panel switching at the end.
			if (_Panel2 != null && _Panel3 != null) {                
				_Panel2.SetActive (false);
				_Panel3.SetActive (false);
				_Panel4.SetActive (false);
            }
            if( _divpaysPanel != null ) {
                _divpaysPanel.SetActive( false );
            }

			return;
		}

        // Hidden first and re-shown near the end only for a player unit that belongs to a
        // division.
        if (_divpaysPanel != null)
        {
            _divpaysPanel.SetActive(false);
        }

        // status is indexed by position: 0 power, 1 defence, 2 speed, 3 wisdom, 4 maximum life and
        // 5 current life.
        List<int> status = _data.GetStatus();

        _unitTag.text   =  _data.title[0].name + _data.title[1].name;
		_unitName.text  = _data.unique;
        
        Debug.Log($"_data.unique= {_data.unique}");

        _level.value1 = _data.level;
		_pow.value1   = status [0];		
		_def.value1   = status [1];
		_spd.value1   = status [2];		
		_wis.value1   = status [3];
        // In life mode the treatment cost replaces the comment. Otherwise a script line is chosen
        // by loyalty band: below 150 uses iMode(0,5), below 350 uses 1, below 550 uses 2, below
        // 750 uses 3, and anything above uses 4. For example, a loyalty of 400 falls through the
        // first two tests and takes iMode(2,5).
        if (_TCost != null && lifeMode)
        {
            _TCost.value1 = _data.GetHealthCost(TreatmentControl.HealthPer);
        }
        else
        {
            if (_data.loyalty < 150)
            {
                _com.text = _data.script[TextResource.iMode(0, 5)];
            }
            else
            if (_data.loyalty < 350)
            {
                _com.text = _data.script[TextResource.iMode(1, 5)];
            }
            else
            if (_data.loyalty < 550)
            {
                _com.text = _data.script[TextResource.iMode(2, 5)];
            }
            else
            if (_data.loyalty < 750)
            {
                _com.text = _data.script[TextResource.iMode(3, 5)];
            }
            else
            {
                _com.text = _data.script[TextResource.iMode(4, 5)];
            }
        }

		_tribe.text   = string.Empty;
		// Shows one icon per tribe value, up to the number of Image slots. Extra slots are hidden
		// and extra tribes are dropped. Each icon is a sub-sprite of the shared race icon sheet,
		// named by the tribe value.
		for (int i = 0; i < _tribes.Length; i++) {
			if (i < _data.tribe.Length) {
				_tribes [i].gameObject.SetActive (true);
				string names = "race_icon_48x5_"+TextResource.mode;
				_tribes[i].sprite = BinaryLoad.LoadSpriteMultiple (names, _data.tribe [i].ToString ());
			} else {
				_tribes [i].gameObject.SetActive (false);
			}
		}

		_special.text = string.Empty;
		// Same slot logic as tribes, reusing the same sprite sheet with the special values as
		// sprite names.
		for (int i = 0; i < _specials.Length; i++) {
			if (i < _data.special.Length) {
				_specials [i].gameObject.SetActive (true);
				string names = "race_icon_48x5_"+TextResource.mode;
				_specials[i].sprite = BinaryLoad.LoadSpriteMultiple (names, _data.special [i].ToString ());
			} else {
				_specials [i].gameObject.SetActive (false);
			}
		}

		_type.text = TextResource.Get("exvalues", _data.type, false);

		_cost.value1 =  _data.cost;
		_pay.value1  =  _data.Payment (0);
		// A negative pay value means no resource type, so the image is reset instead of indexing
		// resourceImage.
		if( _data.pay > -1) {
			_pay.SetImage( ExValue.resourceImage [_data.pay] );
		}
		else {
			_pay.ResetImage();
		}

		for( int i = 0 ; i < 2 ; i++ ){
			// An equipID of -1 marks an empty slot, which is hidden. Any other id indexes
			// itemImage.
			if( _data.equip[i].equipID != -1 ){
				_equip[i].SetImage  (ExValue.itemImage [_data.equip [i].equipID] );
				_equip[i].text      =  _data.equip [i].name;
				_equip[i].gameObject.SetActive (true);
			}else{
				_equip[i].gameObject.SetActive (false);
			}
		}

		// Indexes used below: 0-7 job abilities, 8-9 leader skills, 10-11 martial skills, 12-15
		// skills, 16 the trick skill and 17-21 tactics. The list must therefore have at least 22
		// entries.
		List<string[]> sks = _data.GetSkillAll3();

		//	見出し
		bool leader = false;
		// The unit counts as leader only if it belongs to a division (not -1), that division is
		// found by its index field in the enemy or player list according to isEnemy, and the
		// division's leader equals the unit's location.
		if (_data.division != -1) {
			List<DivisionData> divs = _data.isEnemy ? _userData.Divisions.enemy : _userData.Divisions.player;
			DataSet.DivisionData div = divs.Find (a=>{ return a.index == _data.division;});
			leader = div != null && div.leader == _data.location;
		}
        string caption = string.Empty;
        // With a second text bound, the 16 entries are split into two columns: even indexes go to
        // column one and odd indexes to column two, eight pairs in all. Leader skills are red only
        // when the unit leads its division.
        if (_skilltext2 != null) {
			_skilltext1.text = string.Empty;
			_skilltext2.text = string.Empty;
			for (int i = 0; i < 16; i+=2){
				if (i >= 8 && i < 10) {	//リーダースキル
					string Color = leader ? "red" : "grey";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
					_skilltext2.text += GetDrawSkill13 (sks [i+1],Color);
				}else
				if (i >= 10 && i < 12) {	//武術
					string Color = "purple";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
					_skilltext2.text += GetDrawSkill13 (sks [i+1],Color);
				}else
				if (i >= 12) {	//技能
					string Color = "darkblue";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
					_skilltext2.text += GetDrawSkill13 (sks [i+1],Color);
				}else {    //職種能力
					string Color = "black";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
					_skilltext2.text += GetDrawSkill13 (sks [i+1],Color);
				}
			}
		} else {
			_skilltext1.text = string.Empty;
			// Single-column layout: all 16 entries go into _skilltext1, with the same color per
			// index range.
			for (int i = 0; i < 16; i++){
				if (i >= 8 && i < 10) {	//リーダースキル
					string Color = leader ? "red" : "grey";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
				}else
				if (i >= 10 && i < 12) {	//武術
					string Color = "purple";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
				}else
				if (i >= 12) {	//技能
					string Color = "darkblue";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
				}else {    //職種能力
					string Color = "black";
					_skilltext1.text += GetDrawSkill13 (sks [i],Color);
				}
			}
		}
        // The trick skill's name and power are shown in red when the unit is a division leader and
        // in grey otherwise.
        caption = GetDrawSkill (sks [16] [0], sks [16] [1], 5);  // sks [16]はString[]
        if ( leader ) {
			_trick.text = $"<color=red>{caption}</color>\n"; 
		}else{
			_trick.text = $"<color=grey>{caption}</color>\n";
		}
		caption = string.Empty;
		// Five tactics lines, where each entry supplies level, name and power at positions 0, 1
		// and 2.
		for (int i = 17; i < 22; i ++) {
            caption += $"{GetDrawSkillTactics ( sks [i] [0], sks [i] [1], sks [i] [2] )}\n";
        }
		_tacticstext1.text = caption;

        // rank modulo 3 picks the background, so rank 4 uses rankBackImage[1]. The full rank
        // indexes rankValue further down.
        _unitBackImage.sprite = BinaryLoad.Load<Sprite>(ExValue.rankBackImage[_data.rank%3]);
		_unitImage.sprite = BinaryLoad.Load<Sprite>(_data.image1[2]);
		// Enemy portraits are mirrored horizontally by a negative x scale. Player units reset it
		// to 1, which undoes a mirror left from a previous enemy.
		if (_data.isEnemy) {
			_unitImage.GetComponent<RectTransform> ().localScale = new Vector3 (-1, 1, 1);
		}else {
			_unitImage.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		}


		for( int i = 0 ; i < 2 ; i++ ){
			// A value of -1 hides the divine slot. Otherwise the value indexes divineImage.
			if( _data.divine[i] != -1 ){
				_divine[i].sprite = BinaryLoad.Load<Sprite> ( ExValue.divineImage [_data.divine [i]]);
				_divine[i].gameObject.SetActive (true);
			}else{
				_divine[i].gameObject.SetActive (false);
			}
		}

		_rankText.text = ExValue.rankValue [_data.rank];  
		_life.max1     = status [4];
		_life.value1   = status [5];
		_job.sprite    = BinaryLoad.Load<Sprite>  (ExValue.jobImage [_data.job]);
		_gauge.value1  = _data.EXPLEVE;
		if (_loyalty != null) {
			_loyalty.value1  = _data.loyalty;
		}
		if (_valor != null) {
			_valor.value1  = _data.valor;
		}
		if (_attack != null) {
			// Shows whichever ranking value is larger, each with its own text-resource label. A
			// tie shows attack.
			if (_data.ranking.attack < _data.ranking.strike) {
				_attack.text = $"{TextResource.Get ("scene_equipment", "最大R",false)}:{_data.ranking.strike}";
			}else {
				_attack.text = $"{TextResource.Get ("scene_equipment", "最大D",false)}:{_data.ranking.attack}";
			}
		}
		if (_exps != null) {
			_exps.value1  = _data.exp;
		}
		if (_winner != null) {
			_winner.value1 = _data.ranking.winner;
		}
		if (_kill != null) {
			_kill.value1 = _data.ranking.kill;
		}

        // Mode 1 fills the second panel with the job abilities in blue and the leader skills, each
        // with its description line.
        if (_SkillInfoSwitch == 1)
        {
            if ( _skill21 != null ) {
                caption = string.Empty;
                for (int i = 0; i < 8; i++){
					caption += GetDrawSkill23 ( sks [i],"blue" , _data);
                }
                _skill21.text = caption;
            }
            if ( _skill22 != null ) {
                caption = string.Empty;
                for (int i = 8; i < 10; i++){
					string Color = leader ? "red" : "grey";
					caption += GetDrawSkill2Leader3 ( sks [i],Color , _data);
                }
                _skill22.text = caption;
            }
		}

		// Mode 2 fills the third panel with martial skills, skills, the trick skill and the unit's
		// comment.
		if (_SkillInfoSwitch == 2)
		{
			if ( _skill31 != null ) {
				caption = string.Empty;
				for (int i = 10; i < 12; i++){
					caption += GetDrawSkill23 ( sks [i],"purple" , _data);
				}
				_skill31.text = caption;
			}
			if ( _skill32 != null ) {
				caption = string.Empty;
				for (int i = 12; i < 16; i++){
					caption += GetDrawSkill23 ( sks [i],"darkblue" , _data);
				}
				_skill32.text = caption;
			}
			if (_trick3 != null) {
				string Color = leader ? "red" : "grey";
				_trick3.text = GetDrawSkill23 (sks [16], Color, _data);
			}
			if (_unitCom != null) {
				_unitCom.text = _data.comment;
			}
        }

		// Mode 3 lists the five tactics with level, name, power and comment.
		if (_SkillInfoSwitch == 3 && _tactics4 != null)
		{
			caption = string.Empty;
			for (int i = 17; i < 22; i ++) {
				caption += $"{GetDrawSkillTactics3 ( sks [i],true )}\n";
			}
			_tactics4.text = caption;
		}

        // Payment totals are shown only for player units in a division. The player division is
        // taken by list position did, and its three pay totals fill _divpays.
        if( _divpaysPanel != null ) {
            bool flg = false;
            if( !_data.isEnemy ) {
                int did = _data.division;
                if( did != -1 ) {
                    _divname.text = _userData.Divisions.player[did].unique;
                    int[] pays = _userData.Divisions.GeePlayerPaysTotal( did );
                    for( int i = 0 ; i < 3 ; i++ ) {
                        _divpays[i].value1 = pays[i];
                    }
                    flg = true;
                }
            }
            _divpaysPanel.SetActive( flg );
        }

        _Panelname.SetActive(true);		
		// The one panel matching _SkillInfoSwitch becomes visible. Without _Panel2 and _Panel3 the
		// main panel is always shown.
		if (_Panel2 != null && _Panel3 != null) {
			_Panel.SetActive ((_SkillInfoSwitch == 0));
			_Panel2.SetActive(_SkillInfoSwitch== 1);
			_Panel3.SetActive(_SkillInfoSwitch == 2);
			_Panel4.SetActive(_SkillInfoSwitch == 3);
		} else {
			_Panel.SetActive(true);
		}
	}

	/// <summary>
	/// Returns empty for a null skill or an empty id. Otherwise the displayed name comes from the
	/// passive data looked up by id.
	/// </summary>
	public static string GetDrawSkill(DataSet.SkillData sk,int x)
	{
		if (sk == null)						return string.Empty;
		if (string.IsNullOrEmpty(sk.id))	return string.Empty; 
		PassiveDataSet ps = ExValue.GetPassiveDataSet (sk.id);
		return GetDrawSkill (ps.name, sk.power,x);
	}


	/// <summary>
	/// An empty power counts as 0. Non-numeric text makes int.Parse throw FormatException.
	/// </summary>
	public static string GetDrawSkill(string n, string p, int x)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		int pow = string.IsNullOrEmpty(p) ? 0 : int.Parse(p);
		return GetDrawSkill(n,pow,x);
	}

	/// <summary>
	/// The power tag appears only when it is above zero and is left-aligned in a five-character
	/// field. With p=12 the result is "Name[12] ", and with p=0 it is "Name" followed by five
	/// spaces. x is not used.
	/// </summary>
	public static string GetDrawSkill(string n, int p, int x)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		string pow = string.Empty;
		if (p > 0) {
			pow = $"[{p}]";
		}
		return $"{n}{pow,-5}";
	}

	/// <summary>
	/// Builds one colored line. The power tag is added only when the parsed power is positive.
	/// </summary>
	public static string GetDrawSkill1(string n, string p,string co)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		int pow = string.IsNullOrEmpty(p) ? 0 : int.Parse(p);
		string sP = (pow > 0) ? $"[{pow}]" : string.Empty;
		return $"<color={co}>{n}{sP}</color>\n";
	}

	/// <summary>
	/// A null or empty-named entry still returns blk, one newline by default. This keeps both skill
	/// columns one line per slot so they stay aligned. The log line reads n[2], so arrays need at
	/// least three elements.
	/// </summary>
	public static string GetDrawSkill13(string[] n,string co,string blk = "\n")
	{
		if (n == null || string.IsNullOrEmpty(n[0])) return blk;  //lankSkill
		int pow = string.IsNullOrEmpty(n[1]) ? 0 : int.Parse(n[1]);
		
		Debug.Log($"n[0]= {n[0]} n[1]= {n[1]} n[2]= {n[2]}");
		string sP = (pow > 0) ? $"[{pow}]" : string.Empty;	//Skill
		return $"<color={co}>{n[0]}{sP}</color>\n";

	}


	/// <summary>
	/// After the colored name line, appends the description found by name in the unit's own skill
	/// set and then a blank line. If no description is found, it adds just one newline.
	/// </summary>
	public static string GetDrawSkill2(string n, string p,string co, DataSet.UnitData u)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		int pow = string.IsNullOrEmpty(p) ? 0 : int.Parse(p);
		string sP = (pow > 0) ? $"[{pow}]" : string.Empty;
		string res = $"<color={co}>{n}{sP}</color>\n";

		SkillConfig.SkillBase ps = u.skills.skills.GetSkillNameSingle (n);
		if (ps != null) {
			res += $"" +
				$"{ps.comment}\n"+
				$"\n";
		} else {
			res += "\n";
		}

		return res;
	}
	/// <summary>
	/// Takes the description from n[2] instead of looking it up. An empty description leaves a
	/// single trailing newline.
	/// </summary>
	public static string GetDrawSkill23(string[] n,string co, DataSet.UnitData u)
	{
		if (n == null || string.IsNullOrEmpty(n[0])) return string.Empty;
		int pow = string.IsNullOrEmpty(n[1]) ? 0 : int.Parse(n[1]);
		string sP = (pow > 0) ? $"[{pow}]" : string.Empty;
		string res = $"<color={co}>{n[0]}{sP}</color>\n";
		if (!string.IsNullOrEmpty(n[2])) {
			res += $"" +
				$"{n[2]}\n" +
				$"\n";
		} else {
			res += "\n";
		}

		return res;
	}
    /// <summary>
    /// Looks up the description by name in the global user skill list instead of the unit's skills.
    /// </summary>
    public static string GetDrawSkill2Leader(string n, string p,string co, DataSet.UnitData u)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		int pow = string.IsNullOrEmpty(p) ? 0 : int.Parse(p);
		string sP = (pow > 0) ? $"[{pow}]" : string.Empty;
		string res = $"<color={co}>{n}{sP}</color>\n";

		SkillConfig.SkillListControl		skillList = GameDatas.Instance.userData.skillList;
		SkillConfig.SkillBase ps = skillList.getClassFindName (n);
		if (ps != null) {
			res += $"" +
				$"{ps.comment}\n"+
				$"\n";
		} else {
			res += "\n";
		}

		return res;
	}
    public static string GetDrawSkill2Leader3(string[] n,string co, DataSet.UnitData u)
	{
		if (n == null || string.IsNullOrEmpty(n[0])) return string.Empty;
		int pow = string.IsNullOrEmpty(n[1]) ? 0 : int.Parse(n[1]);
		string sP = (pow > 0) ? $"[{pow}]" : string.Empty;
		string res = $"<color={co}>{n[0]}{sP}</color>\n";
		if (!string.IsNullOrEmpty(n[2])) {
			res += $"" +
				$"{n[2]}\n" +
				$"\n";
		} else {
			res += "\n";
		}

		return res;
	}
    /// <summary>
    /// Returns empty for a null skill or an empty name. Otherwise it forwards level, name and
    /// power.
    /// </summary>
    public static string GetDrawSkillTactics(int lv, DataSet.SkillData sk)
	{
		if (sk == null)						return string.Empty;
		if (string.IsNullOrEmpty(sk.name))	return string.Empty; 
		return GetDrawSkillTactics (lv, sk.name, sk.power);
	}

	/// <summary>
	/// Both level and name must be present. The level is parsed with int.Parse, so non-numeric text
	/// throws.
	/// </summary>
	public static string GetDrawSkillTactics(string lv,string n, string p)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		if (string.IsNullOrEmpty(lv)) return string.Empty; 
		int pow = string.IsNullOrEmpty(p) ? 0 : int.Parse(p);
		return GetDrawSkillTactics( int.Parse(lv),n,pow);
	}

	/// <summary>
	/// The level is padded to "Lv." plus two characters, so lv=3 gives "Lv.3 ", and the
	/// right-aligned width of 5 leaves it unchanged. With p=7 the line is "Lv.3  Name[7]  ".
	/// </summary>
	public static string GetDrawSkillTactics(int lv,string n, int p)
	{
		if (string.IsNullOrEmpty(n)) return string.Empty; 
		string sLv = string.Empty;
		string sSpa = "　　　　　　　　　　";
		string sPow = string.Empty;
		sLv = $"Lv.{lv,-2}";
		sSpa += n;
		sSpa = sSpa.Substring (sSpa.Length - 10, 10);
		if (p > 0) {
			sPow = $"[{p}]";
		}
		return $"{sLv,5} {n}{sPow,-5}";
	}

	/// <summary>
	/// n needs at least five elements: 0 level, 1 name, 2 power and 4 comment. Entries with an
	/// empty level or name yield an empty string, but DrawData still appends a newline after each
	/// one.
	/// </summary>
	public static string GetDrawSkillTactics3(string[] n,bool com)
	{
		if (n == null || string.IsNullOrEmpty(n[0]) || string.IsNullOrEmpty(n[1])) return string.Empty; 
		int level = string.IsNullOrEmpty(n[0]) ? 0 : int.Parse(n[0]);
		int pow   = string.IsNullOrEmpty(n[2]) ? 0 : int.Parse(n[2]);
		Debug.Log( $"n[0]= {n[0]} n[1]= {n[1]} n[2]= {n[2]} n[3]= {n[3]} n[4]= {n[4]}");
		string sLv = string.Empty;
		string sPow = string.Empty;
		sLv = $"Lv.{level,-2}";
		if (pow > 0) {sPow = $"[{pow}]";}
		string res =  $"{sLv,5} {n[1]}{sPow,-5}";
		// The comment is appended only when com is true and the comment is non-empty. Otherwise
		// the line just ends.
		if (com && !string.IsNullOrEmpty(n[4]) ) {
			res += $"{n[4]}\n" +
				$"\n";
		} else {
			res += "\n";
		}
		return res;
	}
	/// <summary>
	/// The switch is static, so every instance shares the current panel mode and one press changes
	/// the mode for all of them.
	/// </summary>
	private static int _SkillInfoSwitch = 0;
	public void SetSkillInfoSwitch( coreButtonEventData e )
	{
		// Cycles 0, 1, 2, 3 and back to 0, then redraws the stored unit so the matching panel and
		// texts appear.
		_SkillInfoSwitch ++;
		_SkillInfoSwitch = _SkillInfoSwitch > 3 ? 0 : _SkillInfoSwitch;
        DrawData( );
	}	
}
