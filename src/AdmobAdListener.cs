/*
 * Listens to AdmobAdAgent's static banner and interstitial events while enabled, and logs each one
 * when debug is set. Awake hands the game object and a shared static flag to the agent, then
 * starts the ad singleton. OnEnable and OnDisable add and remove the same eleven handlers, so the
 * agent's static events keep no delegates to a disabled listener. Dismissing an interstitial also
 * deactivates an object named "Loading".
 */
using UnityEngine;


// AdmobAdListener needs to be attached to the main camera to receive listener messages from AdmobAdAgent at runtime.
public class AdmobAdListener : MonoBehaviour
{
	/// <summary>
	/// Gates every Debug.Log in the handlers; the Loading deactivation runs whatever its value.
	/// </summary>
	public bool debug = true;
	
	/// <summary>
	/// Static, so one flag is shared by every instance; it is passed by ref so the agent's call can
	/// update it.
	/// </summary>
	private static bool _instanceFound = false;
	
	void Awake()
	{
		// This runs before AdmobAd.Instance(), so the game object goes to the agent before the ad
		// singleton is created.
		AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject);
		
		// initialize AdMob agent.
		AdmobAd.Instance();
	}
	
	void OnEnable()
	{
		// Each += must have a matching -= in OnDisable, or the static event keeps calling this
		// component after it is disabled.
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
		
		
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		
		AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
	}
	
	void OnDisable()
	{
		// Removing a handler that was never added is a no-op for C# events, so a disable without a
		// prior enable throws nothing.
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
		
		
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		
		AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;
	}
	
	void OnReceiveAd() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");
        }
    }
    
    /// <summary>
    /// err is appended as received, so a null or empty err gives a log line ending after "Error: ".
    /// </summary>
    void OnFailedToReceiveAd(string err) {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
        }
    }
	
    void OnPresentScreen() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");
        }
    }
	
    void OnDismissScreen() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");
        }
    }
    
    void OnLeaveApplication() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");
        }
    }
	
	
    void OnReceiveAdInterstitial() { 
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
        }
    }
    
    void OnFailedToReceiveAdInterstitial(string err) {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
        }
    }
    
    void OnPresentScreenInterstitial() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
        }
    }
    
    void OnDismissScreenInterstitial() {	
			// GameObject.Find returns only active objects, so an active "Loading" must exist here;
			// if none does, this throws before the log below.
			GameObject.Find("Loading").SetActive(false);
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
        }
    }
    
    void OnLeaveApplicationInterstitial() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
        }
    }
	
    void OnAdShown() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");
        }
    }
    
    void OnAdHidden() {
        if (debug) {
            Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");
        }
    }
}
