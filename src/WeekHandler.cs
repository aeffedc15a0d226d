/*
 * Shows the current day and week from the game's week timer; Update polls it every frame, and each
 * draw method does work only when its value has changed.
 */
using UnityEngine;

public class WeekHandler : ComponentsBase
{
	[SerializeField][CheckComponent("Weekback")]
	private RectTransform m_week;
	[SerializeField][CheckComponent("day0")]
	private GameObject m_Day0;
	[SerializeField][CheckComponent("day1")]
	private GameObject m_Day1;

	private DataSet.WeekTime weekTime;

	/// <summary>
	/// Both start at -1 so the first Update always draws.
	/// </summary>
	private int _days = -1;
	private int _weeks = -1;
	// Use this for initialization
	void Start ()
	{
		weekTime = GameDatas.Instance.userData.gameData.weekTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		DayToDraw (weekTime.time);
		WeekToAngle (weekTime.week);    
	}
	
	private void DayToDraw (int n)
	{
		if (n != _days) {
			
			_days = n;
			
			// Values other than 0 and 1 are stored but leave both day objects as they were.
			switch (_days) {
			case 0:
				m_Day0.SetActive (true);
				m_Day1.SetActive (false);
				break;
			case 1:
				m_Day0.SetActive (false);
				m_Day1.SetActive (true);
				break;
			}
			
		}
	}
	
	private void WeekToAngle (int n)
	{
		if (n != _weeks) {
			
			_weeks = n;
			
			// One full turn takes six weeks, so week 3 gives 180 degrees and week 6 lands back on
			// 0.
			float deta = 360f * (_weeks / 6f);
			
			Vector3 vec = m_week.localEulerAngles;
			vec.z = deta;
			m_week.localEulerAngles = vec;
			
		}
		
	}
	
}
