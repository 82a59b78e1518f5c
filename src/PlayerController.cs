/*
 * Moves a character from cross-platform input. The vertical axis sets the animator's Speed, and
 * the horizontal axis turns the character about the up axis.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class PlayerController : MonoBehaviour {

	public float rotationSpeed;
	
	Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}

	void FixedUpdate ()
	{
	

	// Axis values between -0.5 and 0.5 count as no input.
	if(CrossPlatformInputManager.GetAxis("Vertical")>0.5f)
	{

		anim.SetFloat("Speed", 0.55f);
	}
	else if(CrossPlatformInputManager.GetAxis("Vertical")<-0.5f)
	{

		anim.SetFloat("Speed",-0.11f);
		
	}
	else
	{
		anim.SetFloat("Speed",0);
	}


		if(CrossPlatformInputManager.GetAxis("Horizontal")>0.5f)
		{
			transform.Rotate (Vector3.up * rotationSpeed * Time.deltaTime);

		}
		else if(CrossPlatformInputManager.GetAxis("Horizontal")<-0.5f)
		{
			transform.Rotate(Vector3.up * -rotationSpeed * Time.deltaTime);
		}
	}

	void OnAnimatorMove()
	{
		// The forward curve value minus the backward one gives the speed per second along local
		// forward.
		transform.Translate(Vector3.forward * anim.GetFloat("Forward Speed") * Time.deltaTime);
		transform.Translate(Vector3.forward * -anim.GetFloat("Backward Speed") * Time.deltaTime);

	}
}
