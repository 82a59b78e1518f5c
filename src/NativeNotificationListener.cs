using UnityEngine;
using System.Collections.Generic;


/*
	NativeNotificationListner needs to be attached to a game object in the scene to receive listener messages from NativeNotificationAgent at runtime.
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
		if(notification["action"]=="opengame")
		{
			Application.OpenURL("market://details?id="+notification["actioninfo"]);
		}
		else if(notification["action"]=="openurl")
		{
			Application.OpenURL(notification["actioninfo"]);
		}
	}
}
