/*
 * Advances a frame-counted clock: time grows 0.001 per frame and flips days between 0 and 1,
 * tilting the sun to 80 or 10 degrees, while weeks turns the m_week dial 0.1 degrees per frame and
 * wraps past 360.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class DayTimerHandler : ComponentsBase {
	public float time;
	public int days;
	public float weeks;
	[SerializeField]
	RectTransform m_week;
	[SerializeField]
	GameObject m_Sun;
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		time += 0.001f;
		if(time > 1) {
			time = 0;
			days ++;
			if(days > 1) {
				days = 0;
			}
		}
		if (days==0)
		{
			m_Sun.transform.localEulerAngles = new Vector3(80, 0, 0);
		}
		else
		{
			m_Sun.transform.localEulerAngles = new Vector3(10, 0, 0);
		}

		weeks += 0.1f;
		if(weeks > 360) {
			weeks = 0;
		}
			Vector3 vec = m_week.localEulerAngles;
			vec.z = weeks;
			m_week.localEulerAngles = vec;
		
	}
}
