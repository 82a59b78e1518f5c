/*
 * Counts down from total_time and shows the time left as minutes and seconds in this Text. At zero
 * it shows a time-up panel, and two seconds later it loads GameOver with Condition 4. Every frame
 * it also saves a "waqt" value based on "cond".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class time_time : MonoBehaviour {
	public float total_time;
	float goal_time;
	int seconds,minutes,i;
	Text waqt;
	Transform can;
	
	void Start () {
		can = GameObject.Find("Canvas").transform;
		goal_time = Time.time + total_time;
		waqt= GetComponent<Text>();
	}
	
	
	
	void Update()
	{
		
		// Truncated to whole seconds; 125 s left shows "2:05".
		int timeBalance = (int)(goal_time - Time.time);
		minutes = timeBalance / 60;
		seconds = timeBalance % 60;		
		if(minutes == 0 && seconds <=0)
		{
			PlayerPrefs.SetInt("cond",3);
			// i ensures the coroutine starts and the text is hidden only once, even though this
			// branch repeats every frame.
			if(i==0)
			{
				StartCoroutine("wait");i++;waqt.enabled=false;
			}
			can.GetChild(15).gameObject.SetActive(true);
			can.GetChild(15).GetChild(0).GetChild(0).gameObject.SetActive(true);
			
		}
		
		waqt.text = minutes + ":" + seconds.ToString("00");
		
		if(PlayerPrefs.GetInt("cond") == 1 || PlayerPrefs.GetInt("cond") == 2)
		{
			// Stores the seconds elapsed: with total_time 180 and 125 s left, it stores 55.
			PlayerPrefs.SetInt("waqt",(int)(-(timeBalance-total_time)));
			
		}
		else if(PlayerPrefs.GetInt("cond") == 3)
		{
			PlayerPrefs.SetInt("waqt",(int)total_time);
			
		}
		
		
		
	}

	IEnumerator wait ()
	{
		yield return new WaitForSeconds(2);
		can.GetChild(can.childCount-3).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",4);
		Application.LoadLevel("GameOver");
	}
}
