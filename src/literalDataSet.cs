/*
 * Declares difficulty levels numbered 1 for Easy through 5 for Crazy.
 */
using UnityEngine;

public class literalDataSet
{
	public enum DifficultyType
	{
	    Easy = 1,
	    Normal = 2,
	    Hard = 3,
	    VeryHard = 4,
	    Crazy = 5,
	}
	
}
