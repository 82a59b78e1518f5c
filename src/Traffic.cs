/*
 * Drives a traffic car along a spline with spinning wheels. It pauses when hit by a bus or the
 * player and resumes later. A convict car slows down when a bus enters its trigger and ends the
 * level if the bus hits it hard.
 */
using UnityEngine;

public class Traffic : MonoBehaviour {
	public Transform[] wheels;
	public float speed = 800f;
	public bool convict;
	SWS.splineMove move;
	Transform can;

	// Use this for initialization
	void Start () {
		move=GetComponent<SWS.splineMove>();
		can = GameObject.Find("Canvas").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Wheels spin at speed degrees per second about local X; while paused, speed is 0 and they
		// stop.
		wheels[0].Rotate (speed * Time.deltaTime, 0, 0);
		wheels[1].Rotate (speed * Time.deltaTime, 0, 0);
		wheels[2].Rotate (speed * Time.deltaTime, 0, 0);
		wheels[3].Rotate (speed * Time.deltaTime, 0, 0);
	}

	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "Bus") 
		{
			speed = 0;
			move.Pause(0);
			Invoke("MoveAgain",5);
			if(convict == true)
			{
				// An impact of 5 or more stops the car for good and cancels the pending resume.
				// GameOver then loads two seconds later with Condition 1.
				if(col.relativeVelocity.magnitude >= 5)
				{
					speed=0;
					move.Stop();
					CancelInvoke("MoveAgain");
					can.GetChild(16).gameObject.SetActive(true);
					Invoke("LoadLevel",2);
				}
			}

		}
		if(col.gameObject.tag == "Player")
		{
			speed=0;
			move.Pause(0);
			Invoke("MoveAgain",3);
		}

	}

	void OnTriggerEnter(Collider col)
	{
	
			if(convict == true)
			{
				if(col.transform.parent.parent.tag=="Bus")
				{
					move.ChangeSpeed(10f);
				}
			}
			
		
	}


	void MoveAgain ()
	{
		speed= 800;
		move.Resume();
	}

	void LoadLevel ()
	{
		can.GetChild(can.childCount-3).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",1);
		Application.LoadLevel("GameOver");
	}

}
