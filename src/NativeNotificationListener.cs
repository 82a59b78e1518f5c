using UnityEngine;
using System.Collections.Generic;


/*
	NativeNotificationListener needs to be attached to a game object in the scene to receive listener messages from NativeNotificationAgent at runtime.
	When attached, this object will persist across scene changes.
*/

public class NativeNotificationListener	: MonoBehaviour
{
	public bool 	debug = true;
	
	private static bool	_instanceFound = false;

	// Awake function from Unity's MonoBehavior
	void Awake ()
	{
        NativeNotificationAgent.RetainGameObject(ref _instanceFound, gameObject);
	}
	
	void OnEnable()
	{
		NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
	}
	
	void OnDisable()
	{
		NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
	}


    void OnNotificationClicked(Dictionary<string, string> notification)
	{
		string action, actioninfo;
		// Both "action" and "actioninfo" must be present; otherwise the click is ignored, as are
		// unknown actions.
		if(!notification.TryGetValue("action", out action) || !notification.TryGetValue("actioninfo", out actioninfo))
			return;
		if(action=="opengame")
		{
			// For "opengame", actioninfo is an Android package id whose store page opens;
			// "openurl" opens actioninfo unchanged.
			Application.OpenURL("market://details?id="+actioninfo);
		}
		else if(action=="openurl")
		{
			Application.OpenURL(actioninfo);
		}
	}
}
