using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NativeGCMListener : MonoBehaviour
{
    /// <summary>
    /// Private and never assigned elsewhere here, so every handler always logs.
    /// </summary>
    private bool _debug = true;
    
    /// <summary>
    /// Shared by all instances and passed by reference so RetainGameObject can record that a
    /// listener object is already kept.
    /// </summary>
    private static bool _instanceFound = false;
    
    void Awake()
    {
        // Runs before NativeGCM.Instance() so the listener object is registered when the plugin is
        // first created.
        NativeGCMAgent.RetainGameObject(ref _instanceFound, gameObject);
        NativeGCM.Instance();
    }
    
    void Start()
    {
        // One sender id is sent, read from vg_interstitial.GAndroidPushNotId; the empty string
        // only fills the slot until then.
        string[] senderIds = new string[] { string.Empty };
        senderIds[0] = vg_interstitial.GAndroidPushNotId;
        Debug.Log("startup " + senderIds[0]);
        NativeGCM.Instance().Init(senderIds, true, vg_interstitial.houseadslink);
        // The registration id comes back later through OnDeviceRegistered, which is already
        // subscribed because Unity runs OnEnable before Start.
        NativeGCM.Instance().RegisterDevice();
    }
    
    void OnEnable()
    {
        // The agent events are static, so each handler added here must be removed in OnDisable, or
        // a destroyed listener would keep receiving callbacks.
        NativeGCMAgent.OnDeviceRegistered += OnDeviceRegistered;
        NativeGCMAgent.OnFailedToRegisterDevice += OnFailedToRegisterDevice;
        NativeGCMAgent.OnDeviceUnregistered += OnDeviceUnregistered;
        NativeGCMAgent.OnFailedToUnregisterDevice += OnFailedToUnregisterDevice;
        NativeGCMAgent.OnMessageSentToCloud += OnMessageSentToCloud;
        NativeGCMAgent.OnFailedToSendMessageToCloud += OnFailedToSendMessageToCloud;
        NativeGCMAgent.OnDeviceRegistrationIdPosted += OnDeviceRegistrationIdPosted;
        NativeGCMAgent.OnFailedToPostDeviceRegistrationId += OnFailedToPostDeviceRegistrationId;
        NativeGCMAgent.OnNotificationReceived += OnNotificationReceived;

    }
    
    void OnDisable()
    {
        NativeGCMAgent.OnDeviceRegistered -= OnDeviceRegistered;
        NativeGCMAgent.OnFailedToRegisterDevice -= OnFailedToRegisterDevice;
        NativeGCMAgent.OnDeviceUnregistered -= OnDeviceUnregistered;
        NativeGCMAgent.OnFailedToUnregisterDevice -= OnFailedToUnregisterDevice;
        NativeGCMAgent.OnMessageSentToCloud -= OnMessageSentToCloud;
        NativeGCMAgent.OnFailedToSendMessageToCloud -= OnFailedToSendMessageToCloud;
        NativeGCMAgent.OnDeviceRegistrationIdPosted -= OnDeviceRegistrationIdPosted;
        NativeGCMAgent.OnFailedToPostDeviceRegistrationId -= OnFailedToPostDeviceRegistrationId;
        NativeGCMAgent.OnNotificationReceived -= OnNotificationReceived;
    }
    
    // Event fired when app has been registered for GCM notifications and has received a valid registrationId.
    void OnDeviceRegistered(string registrationId) {
		// The save runs as a coroutine on this object, so it ends if the object is destroyed or
		// deactivated before the request completes.
		StartCoroutine(savecodenow(registrationId));
	
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnDeviceRegistered fired. registrationId -> " + registrationId);
        }
    }

    IEnumerator savecodenow (string code)
    {
	// Stores the registration id on the houseadslink server as GET query parameters, together with
	// the bundle id and this device's unique id.
	WWW www = new WWW(vg_interstitial.houseadslink+"/androidpush.php?savedevicecode="+code+"&bid="+vg_interstitial.GBundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier);
			yield return www;
    }
    
    // Event fired when an attempt to register device is failed. Probably, it was not POSTed to the server.
    void OnFailedToRegisterDevice(string err) {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnFailedToRegisterDevice fired. Error -> " + err);
        }
    }
    
    // Event fired when app has been unregistered for GCM notifications.
    void OnDeviceUnregistered() {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnDeviceUnregistered fired.");
        }
    }
    
    // Event fired when an attempt to unregister device is failed.
    void OnFailedToUnregisterDevice(string err) {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnFailedToUnregisterDevice fired. Error -> " + err);
        }
    }
    
    // Event fired when a message is successfully sent to the GCM cloud server.
    void OnMessageSentToCloud(string msgId) {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnMessageSentToCloud fired. msgId -> " + msgId);
        }
    }
    
    // Event fired when an attempt to send message to the GCM cloud server is failed.
    void OnFailedToSendMessageToCloud(string msgId, string err) {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnFailedToSendMessageToCloud fired. msgId -> " + msgId + ", Error -> " + err);
        }
    }
    
    // Event fired when the device registrationId is successfully posted to the custom server.
    void OnDeviceRegistrationIdPosted(string registrationId, string response) {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnDeviceRegistrationIdPosted fired. registrationId -> " + registrationId + ", response -> " + response);
        }
    }
    
    // Event fired when an attempt to POST device registrationId to the custom server is failed.
    void OnFailedToPostDeviceRegistrationId(string registrationId, string err) {
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnFailedToPostDeviceRegistrationId fired. registrationId -> " + registrationId + ", Error -> " + err);
        }
    }
    
    // Event fired when notification is arrived while app is in foreground.
    // notification.Key contain notification fields as defined in the JSON data message.
    void OnNotificationReceived(Dictionary<string,string> notification) { 
        // Notification contents are only logged, and only while _debug is set.
        if (_debug) {
            Debug.Log(GetType().ToString() + "::OnNotificationReceived fired. notification.fields -> " + notification.Count);
            
            // Keys are copied into a list so they can be walked by index; entries with a null
            // value are skipped.
            List<string> keys = new List<string>(notification.Keys);
            for (int i=0; i<keys.Count; i++) {
                string key = keys[i];
                if (key == null) continue;
                
                string value = notification[key];
                if (value == null) continue;
                
                Debug.Log("notification[\"" + key + "\"] -> " + value);
            }
        }
    }
}
