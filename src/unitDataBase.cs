/*
 * Holds a serializable record of a unit. It covers identity, level and growth values, HP, MP and
 * soul-point value sets, several ability blocks, equipment slots, ranking counters, and lists of
 * resistances, kill counts and image files. It holds data only and defines no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class unitDataBase {
	#region data controll
	public int			id;
	public int			jobType;
	public bool			changeClass;
	public int			tribe;
	public int			gender;
	public int			partyProper;

	public string		name = string.Empty;
	public string		job = string.Empty;
	public int			exp;
	/// <summary>
	/// Unlike the other members this is an auto-property, which Unity's own serializer does not
	/// store.
	/// </summary>
	public int			level { get; set; }
	public int 			coeff_Lv;
	public int 			actCount;
	public int			hateBasic;
	public int			hateWartime;
	public int			trapDecrease;
	public int			mgType;
	public int			mgRate;
	public int			mgDecrease;
	public int			sgType;
	public int			sgRate;
	public int			sgDecrease;
	public int			state;
	public int			skillPoint;
	public int			summonID;
	public int			employerID;
	public int			summonerID;
	public int			affinity;
	public int			addExpRate;
	public int			addGoldRate;
	public int			addItemRate;
	public ValueSet		SoulPoint = new ValueSet();
	public ValueSet		HP = new ValueSet();
	public ValueSet		MP = new ValueSet();
	/// <summary>
	/// ValueSet holds a basic, max and current value and is reused for HP, MP and soul points on
	/// the unit and in each ability block.
	/// </summary>
	[System.Serializable]
	public class ValueSet
	{
		public int			basic;
		public int			max;
		public int			now;
	}
	public AbilityData	basic = new AbilityData();
	public AbilityData	growth = new AbilityData();
	public AbilityData	passive = new AbilityData();
	public AbilityData	status = new AbilityData();
	[System.Serializable]
	public class AbilityData
	{
		public int			POW;
		public int			DEF;
		public int			AGI;
		public int			TEC;
		public int			MND;
		public int			SHE;
		public ValueSet		HP = new ValueSet();
		public ValueSet		MP = new ValueSet();
	}
	public List<int>	resist = new List<int>();
	public List<int>	raid = new List<int>();
	/// <summary>
	/// Ten slots are allocated, and each element stays null until assigned.
	/// </summary>
	public EquipData[]	equip = new EquipData[10];
	[System.Serializable]
	public class EquipData
	{
		public int			id;
		public string		name = string.Empty;
		public int			color;
		public int			socket;
		public int			stone;
		public int			attribute;
	}
	public AbilityData			aggregate = new AbilityData();
	public RankingData			ranking = new RankingData();
	[System.Serializable]
	public class RankingData
	{
		public int			damageMax;
		public int			repairMax;
		public int			damageTotal;
		public int			repairTotal;
		public int			kill;
		public int			dead;
		public int			resuscitation;
		public int			revival;
	}
	public List<int>	killCount = new List<int>();
	public List<string>	imageFile = new List<string>();
	#endregion
}
