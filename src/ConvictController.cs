/*
 * Moves a convict around a loop of waypoints, turning toward the current one on each waypoint
 * trigger and again every six seconds. Movement comes from the animator's Run Speed and Walk Speed
 * values, applied in OnAnimatorMove. A flagged convict speeds up on a Trigger zone and is caught
 * on touching the Player; any convict hit by a Bus faster than 10 dies. Both endings show a canvas
 * panel after two seconds, then load the GameOver scene with Condition 1 for caught or 2 for dead.
 */
using UnityEngine;
using System.Collections;

public class ConvictController : MonoBehaviour {
	public Transform wayPoints;
	public bool convictFlag;
	Animator anim;
	Transform can;
	int wayPointIndex;
	void Start () {
		anim = GetComponent<Animator> ();
		can = GameObject.Find ("Canvas").transform;
		transform.LookAt (wayPoints.GetChild (0));
		anim.SetFloat ("Speed", .2f);
		InvokeRepeating ("LookAt", 5, 6);
	}
	
	void OnAnimatorMove(){
		transform.Translate (Vector3.forward * anim.GetFloat ("Run Speed") * Time.deltaTime);
		transform.Translate (Vector3.forward * (anim.GetFloat ("Walk Speed") * Time.deltaTime));
	}
	void OnTriggerEnter(Collider col){
		// The reached waypoint is hidden so it cannot fire again; after the last one, say index 3
		// of 4, the index wraps to 0, child 0 comes back at once and the rest after two seconds.
		if (col.gameObject.tag == "WayPoints") {
			col.gameObject.SetActive(false);
			if(wayPointIndex<wayPoints.childCount-1)
				wayPointIndex++;
			else {
				wayPoints.GetChild(0).gameObject.SetActive(true);
				Invoke("ActiveAllWayPoints",2f);
				wayPointIndex=0;
			}
			transform.LookAt(wayPoints.GetChild(wayPointIndex));
		}
		if (col.gameObject.tag == "Trigger"&&convictFlag) {
			anim.SetFloat("Speed",5f);
		}
	}
	
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Player"&&convictFlag) {
			anim.SetBool("Caught",true);
			StartCoroutine(ShowResult(1));
		}
		else if (col.gameObject.tag == "Bus") {
			if(col.relativeVelocity.magnitude > 10f){
				anim.SetTrigger("Dead");
				// Disabling this script stops further trigger and collision handling for the dead
				// convict. The coroutine already started still runs, and so would the repeating
				// LookAt, which is cancelled.
				GetComponent<ConvictController>().enabled=false;
				CancelInvoke("LookAt");
				GetComponent<BoxCollider>().enabled=false;
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
				GetComponent<Rigidbody>().useGravity=false;
				gameObject.tag="Untagged";
				StartCoroutine(ShowResult(0));
				
			}
		}
	}
	void ActiveAllWayPoints () {
		// GetComponentInChildren<Transform> returns wayPoints itself here, and iterating a
		// Transform visits its direct children.
		foreach (Transform wayPoint in wayPoints.GetComponentInChildren<Transform>()) {
			wayPoint.gameObject.SetActive(true);
		}
	}
	void LookAt(){
		transform.LookAt(wayPoints.GetChild(wayPointIndex));
	}
	void LoadLevel(){
		can.GetChild(can.childCount-3).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",1);
		Application.LoadLevel("GameOver");
	}
	void LoadLevel2(){
		can.GetChild(can.childCount-3).gameObject.SetActive(true);
		PlayerPrefs.SetInt("Condition",2);
		Application.LoadLevel("GameOver");
	}
	IEnumerator ShowResult(int result){
		yield return new WaitForSeconds(2);
		if(result==1){
			can.GetChild(16).gameObject.SetActive(true);
			Invoke("LoadLevel",2f);
			print ("caught");
		}
		else{
			can.GetChild(15).gameObject.SetActive(true);
			can.GetChild(15).GetChild(0).GetChild(1).gameObject.SetActive(true);
			Invoke("LoadLevel2",2f);
			print("Dead");
		}
	}
}
