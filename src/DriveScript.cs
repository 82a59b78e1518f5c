/*
 * Tracks which bus the object is inside: entering a Bus Collider trigger stores that collider's
 * grandparent in the static currentBus and shows canvas child 8, and leaving clears both.
 */
using UnityEngine;

public class DriveScript : MonoBehaviour {
	Transform can;
	public static GameObject currentBus;
	void Start(){
		can = GameObject.Find ("Canvas").transform;
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Bus Collider") {
			currentBus=col.transform.parent.parent.gameObject;
			can.GetChild(8).gameObject.SetActive(true);
		}
	}
	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "Bus Collider") {
			currentBus=null;
			can.GetChild(8).gameObject.SetActive(false);
		}
	}
}
