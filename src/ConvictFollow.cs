/*
 * Follows the target at index gamemanager.childNumber: the walking convict if its convictFlag is
 * set, otherwise the car there. Each frame the target's local x and z become this object's local x
 * and y.
 */
using UnityEngine;

public class ConvictFollow : MonoBehaviour {
	public Transform convictCollection;
	public Transform convictCarCollection;
	public GameManager gamemanager;
	public Transform convict;
	public int convictNumber;
	// Use this for initialization
	void Start () {
		convictNumber=gamemanager.childNumber;
		if(convictCollection.GetChild(convictNumber).GetComponent<ConvictController>().convictFlag)
			convict=convictCollection.GetChild(convictNumber);
		else{
			convict=convictCarCollection.GetChild(convictNumber);
			transform.GetChild(0).localPosition=new Vector3(0,0,8.8f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = new Vector3 (convict.localPosition.x, convict.localPosition.z, 8.846f);
	}
}
