// Plain stand-ins for the ad, analytics and push-message services and their plug-in agents:
// nothing is sent to any service. An ad shown, an analytics screen logged and a video ad are
// printed; an interstitial is ready once loaded; a device registers with an id made from the
// sender id and the device id. The host delivers push messages and notification taps.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>What the plug-ins' agents share.</summary>
public class PluginAgent
{
	/// <summary>The first listener keeps its object across scenes; a later one destroys its own.</summary>
	public static void RetainGameObject(ref bool found, GameObject gameObject)
	{
		if (found)
			UnityEngine.Object.Destroy(gameObject);
		else
		{
			found = true;
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>Calls each handler; one that throws is printed and the others still run.</summary>
	protected static void Fire(Delegate handlers, params object[] arguments)
	{
		if (handlers == null)
			return;
		foreach (Delegate handler in handlers.GetInvocationList())
		{
			try
			{
				handler.DynamicInvoke(arguments);
			}
			catch (TargetInvocationException e)
			{
				Engine.Report(handler.Method.Name, e.InnerException);
			}
		}
	}
}

public class AdmobAdAgent : PluginAgent
{
	public static event Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication;
	public static event Action OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial;
	public static event Action OnAdShown, OnAdHidden;
	public static event Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

	internal static void Loaded()
	{
		Fire(OnReceiveAdInterstitial);
	}

	internal static void Shown()
	{
		Fire(OnPresentScreenInterstitial);
		Fire(OnAdShown);
		Fire(OnDismissScreenInterstitial);
	}
}

public class AdmobAd
{
	static AdmobAd instance;
	bool ready;

	public static AdmobAd Instance()
	{
		return instance ?? (instance = new AdmobAd());
	}

	public void LoadInterstitialAd(bool hidden)
	{
		ready = true;
		AdmobAdAgent.Loaded();
	}

	/// <summary>A ready interstitial is shown blank and closed at once; with none ready, nothing.</summary>
	public void ShowInterstitialAd()
	{
		if (!ready)
			return;
		ready = false;
		Engine.Say("ad: interstitial shown");
		AdmobAdAgent.Shown();
	}
}

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Engine.Say("analytics: " + title);
	}
}

public static class UnityAdsHelper
{
	public static void ShowAd()
	{
		Engine.Say("ad: video shown");
	}
}

public class NativeGCMAgent : PluginAgent
{
	public static event Action<string> OnDeviceRegistered, OnFailedToRegisterDevice, OnFailedToUnregisterDevice, OnMessageSentToCloud;
	public static event Action OnDeviceUnregistered;
	public static event Action<string, string> OnFailedToSendMessageToCloud, OnDeviceRegistrationIdPosted, OnFailedToPostDeviceRegistrationId;
	public static event Action<Dictionary<string, string>> OnNotificationReceived;

	internal static void Registered(string registrationId)
	{
		Fire(OnDeviceRegistered, registrationId);
	}

	internal static void FailedToRegister(string error)
	{
		Fire(OnFailedToRegisterDevice, error);
	}

	/// <summary>A push message arrives while the game is open.</summary>
	public static void ReceiveNotification(Dictionary<string, string> notification)
	{
		Fire(OnNotificationReceived, notification);
	}
}

public class NativeGCM
{
	static NativeGCM instance;
	string[] senders = new string[0];

	public static NativeGCM Instance()
	{
		return instance ?? (instance = new NativeGCM());
	}

	public void Init(string[] senderIds, bool showNotifications, string serverUrl)
	{
		senders = senderIds;
	}

	public void RegisterDevice()
	{
		if (senders.Length == 0 || string.IsNullOrEmpty(senders[0]))
			NativeGCMAgent.FailedToRegister("no sender id");
		else
			NativeGCMAgent.Registered(senders[0] + "-" + SystemInfo.deviceUniqueIdentifier);
	}
}

public class NativeNotificationAgent : PluginAgent
{
	public static event Action<Dictionary<string, string>> OnNotificationClicked;

	/// <summary>The player taps a notification.</summary>
	public static void ClickNotification(Dictionary<string, string> notification)
	{
		Fire(OnNotificationClicked, notification);
	}
}

/// <summary>The house-ads plug-in's settings; houseadslink comes from HOUSEADS_LINK.</summary>
public static class vg_interstitial
{
	public static string GAndroidPushNotId = "100000000001";
	public static string GBundleId = "com.example.policebus";
	public static string houseadslink = Environment.GetEnvironmentVariable("HOUSEADS_LINK") ?? "http://localhost:8080";
}
