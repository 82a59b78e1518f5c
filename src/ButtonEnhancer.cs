/*
 * Each LateUpdate raycasts UI at fixed screen point (210, 130) and scales the topmost hit to 1.5
 * if tagged "button"; raycastResults stays public so other components read those hits.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ButtonEnhancer : MonoBehaviour {
	public List<RaycastResult> raycastResults = new List<RaycastResult>();
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = new Vector2(210, 130);
		EventSystem.current.RaycastAll(eventData, raycastResults);
		if (raycastResults.Count > 0)
		{
			if(raycastResults[0].gameObject.tag == "button")
			{
			raycastResults[0].gameObject.transform.localScale = new Vector3(1.5f,1.5f,0);
			}
		}
	}
}
