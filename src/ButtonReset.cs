using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonReset : MonoBehaviour {

	public Transform listHolder;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		// Restores scale 1 unless this object's name matches ButtonEnhancer's topmost hit, so
		// equally named buttons aren't told apart.
		if(listHolder.GetComponent<ButtonEnhancer>().raycastResults.Count > 0)
		{
		if(listHolder.GetComponent<ButtonEnhancer>().raycastResults[0].gameObject.name != name)
		{
			transform.localScale = new Vector3(1,1,0);
		}
	}
	}
}
