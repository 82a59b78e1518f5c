/*
 * Runs the main menu. At start it restores the saved sound setting and stores the chosen
 * car-control mode, and it opens or closes the settings and quit panels. Play shows the loading
 * panel, waits three seconds, shows an interstitial ad and then loads the vehicle selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public GameObject sou;
	public GameObject mut;
	public GameObject loading;
	public GameObject steering;
	public GameObject tilt;
	public GameObject button;
	public GameObject quit;
	public Sprite sound;
	public Sprite mute;
	public AudioClip clickButton;
	AudioSource aud;


	/// <summary>
	/// Requests an interstitial early so LoadLevel has one to show.
	/// </summary>
	void Awake(){
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	// Use this for initialization
	void Start ()
	{
			GoogleAnalytics.instance.LogScreen("MainMenu");
		
		
		
		aud=GetComponent<AudioSource>();
		// A stored "Sound" of 0 means sound on, and an unset key reads as 0, so a first launch
		// starts unmuted.
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			sou.GetComponent<Image>().overrideSprite = sound;
			AudioListener.pause = false;
			AudioListener.volume=1;
		}
		else
		{
			sou.GetComponent<Image>().overrideSprite = mute;
			AudioListener.pause = true;
			AudioListener.volume=0;
		}
	}

	void Update()
	{
		// Escape, which is also the Android back button, only opens the quit confirmation; Yes and
		// No then act on it.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			quit.SetActive(true);	
		}

	}


	public void Play () 
	{
		Click();
		loading.SetActive(true);
		StartCoroutine(LoadLevel());
	}

	public void MoreGames ()
	{
		Click();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
	}

	public void Sound ()
	{
		// The click plays only when unmuting, because when muting the listener is paused and the
		// click would not be heard.
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			PlayerPrefs.SetInt("Sound",1);
			sou.GetComponent<Image>().overrideSprite = mute;
			AudioListener.pause = true;
			AudioListener.volume=0;
		}
		else
		{
			PlayerPrefs.SetInt("Sound",0);
			sou.GetComponent<Image>().overrideSprite = sound;
			AudioListener.pause = false;
			AudioListener.volume=1;
			Click();
		}

	}

	public void Setting(){
		// The settings panel must stay the third child of this object for Setting and SettingClose
		// to work.
		transform.GetChild (2).gameObject.SetActive (true);
	}

	public void SettingClose(){
		transform.GetChild (2).gameObject.SetActive (false);
	}

	public void Steering(){
		// "CarControl" stores 0 for steering, 1 for tilt and 2 for buttons, and each of these
		// three methods shows only its own indicator.
		PlayerPrefs.SetInt ("CarControl", 0);
		steering.SetActive (true);
		tilt.SetActive (false);
		button.SetActive (false);
	}
	public void Telt(){
		PlayerPrefs.SetInt ("CarControl", 1);
		steering.SetActive (false);
		tilt.SetActive (true);
		button.SetActive (false);
	}
	public void ButtonContol(){
		PlayerPrefs.SetInt ("CarControl", 2);
		steering.SetActive (false);
		tilt.SetActive (false);
		button.SetActive (true);
	}

	public void Yes (){
		Click();
		Application.Quit();
	}

	public void No (){
		Click();
		quit.SetActive(false);
	}

	void Click ()
	{
		aud.PlayOneShot(clickButton);
	}
	public void RateUs ()
	{
	
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sanandreaspolicebussim");
	}
	
	IEnumerator LoadLevel ()
	{
		yield return new WaitForSeconds(3);
		AdmobAd.Instance().ShowInterstitialAd();
		Application.LoadLevel("VehicleSelection");
		AdmobAd.Instance().LoadInterstitialAd(false);
	}
}
