/*
 * Places this object 300 units up, above whichever of busses' first three children was active at
 * Start, pointing straight down and turned to track that bus's heading.
 */
using UnityEngine;

public class BusFollow : MonoBehaviour {
	public Transform busses;
	private Transform currentBus;
	// Use this for initialization
	void Start () {
		if(busses.GetChild (0).gameObject.activeInHierarchy == true)
		{
			currentBus = busses.GetChild (0);
		}
		else if(busses.GetChild (1).gameObject.activeInHierarchy == true)
		{
			currentBus = busses.GetChild (1);
		}
		else
		{
			currentBus = busses.GetChild (2);
		}
	}
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(currentBus.position.x , 300, currentBus.position.z);
		transform.eulerAngles = new Vector3(270,currentBus.eulerAngles.y - 90,0);
	}
}
