/*
 * Turns on-screen button presses into driving input stored as PlayerPrefs floats: "Race" for
 * throttle, plus "steer", "Break" and "Boost". A pointer-down handler sets a held flag. Update
 * rewrites the matching value every frame while the flag is set, and the pointer-up handler clears
 * both the value and the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class UIController : MonoBehaviour {


	Transform canvas;

	bool pointerUp;
	bool pointerDown;
	bool pointerLeft;
	bool pointerRight;
	bool pointerBreak;
	bool pointerBoost;

	public bool tilt=false;
	public bool button=false;
	public bool steering=false;
	public bool drive;
	public float turn;


	// Use this for initialization
	void Start () {
	
		// Zeroes all four values so that none carries over from an earlier session.
		drive=true;
		PlayerPrefs.SetFloat("Race", 0); 
		PlayerPrefs.SetFloat("steer",0); 
		PlayerPrefs.SetFloat("Break",0); 
		PlayerPrefs.SetFloat("Boost",0); 
		canvas = GameObject.Find("Canvas").transform;
	}
	
	// Update is called once per frame
	void Update () {

		if(pointerUp==true)
		{
			Up();
		}


		if(pointerDown==true)
		{
			Down();
		}

		if(pointerLeft==true)
		{
			Left();
		}

		if(pointerRight==true)
		{
			Right();
		}


		// This check runs after Up and Down, so holding brake and throttle together ends each
		// frame with "Race" at 0.
		if(pointerBreak==true)
		{
			Break();
		}

		if(pointerBoost==true)
		{
			Boost();
		}
	}






	public void Up ()
	{
	
		
			PlayerPrefs.SetFloat("Race", 1f); 
	
	}


	public void Down()
	{
		
			PlayerPrefs.SetFloat("Race", -1f); 
		
	
	}



	public void Left ()
	{
		PlayerPrefs.SetFloat("steer", -1f); 
	}

	public void Right ()
	{

		PlayerPrefs.SetFloat("steer", 1f); 
	}


	public void Break ()
	{
		PlayerPrefs.SetFloat("Race", 0f);
		PlayerPrefs.SetFloat("Break", 1);
	}
	

	public void Boost ()
	{

		PlayerPrefs.SetFloat("Boost", 1); 
	}


	//keys
	public void OnPointerDown_Up ()
	{
		pointerUp=true;
	}

	public void OnPointerUp_Up ()
	{
		PlayerPrefs.SetFloat("Race", 0);
		pointerUp= false;
	}

	public void OnPointerDown_Down ()
	{
		pointerDown= true;
	}

	public void OnPointerUp_Down ()
	{
		PlayerPrefs.SetFloat("Race", 0);
		pointerDown= false;
	}

	public void OnPointerDown_Left ()
	{
		pointerLeft=true;
	}

	public void OnPointerUp_Left()
	{
		// Clears steering only if the other side is not held; releasing left while right is still
		// down leaves Right to keep "steer" at 1.
		if(pointerRight==false)
		{
			PlayerPrefs.SetFloat("steer", 0f);
		}
		pointerLeft=false;
	}

	public void OnPointerDown_Right ()
	{
		pointerRight=true;
	}
	
	public void OnPointerUp_Right()
	{
		if(pointerLeft==false)
		{
			PlayerPrefs.SetFloat("steer", 0f);
		}
		pointerRight=false;
	}

	public void OnPointerDown_Break ()
	{
		pointerBreak=true;
	}


	public void OnPointerUp_Break ()
	{
		PlayerPrefs.SetFloat("Break", 0);
		pointerBreak=false;
	}

	public void OnPointerDown_Boost ()
	{
		pointerBoost=true;
	}
	
	
	public void OnPointerUp_Boost ()
	{
		PlayerPrefs.SetFloat("Boost", 0);
		pointerBoost=false;
	}
}
