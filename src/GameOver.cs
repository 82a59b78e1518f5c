/*
 * Shows the result screen after a level, choosing a panel from the Condition key: 1 is a win, 2
 * and 4 are loss panels with a lose sound, and 3 means the level was skipped. Any other value
 * shows no panel. Next advances the level, and Restart and Next both reload the level scene after
 * a 3-second wait and an interstitial ad. A rate prompt may appear after wins on levels 3, 6, 9,
 * 12 and 15.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class GameOver : MonoBehaviour {

    public GameObject loading;
    public GameObject rateUs;
    public GameObject adCamera;
    public AudioClip gameLoseSound;
    private AudioSource aud;
    public AudioClip clickButton;

    void Awake()
    {
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
	void Start () {

        GoogleAnalytics.instance.LogScreen("GameOver");
         aud = GetComponent<AudioSource>();
        // Child 5 of the win panel is hidden only on level 15, the highest level Next can advance
        // to.
        if(PlayerPrefs.GetInt("LevelCondition")==15)
        {
            transform.GetChild(0).GetChild(0).GetChild(5).gameObject.SetActive(false);
           
        }
        else
        {
            transform.GetChild(0).GetChild(0).GetChild(5).gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Condition") == 1)
        {
            if(PlayerPrefs.GetInt("LevelCondition")==3 || PlayerPrefs.GetInt("LevelCondition") == 6 || PlayerPrefs.GetInt("LevelCondition") == 9
                || PlayerPrefs.GetInt("LevelCondition") == 12 || PlayerPrefs.GetInt("LevelCondition") == 15)
            {
                // RateUs stays 0 until either link method sets it to 1, so the prompt keeps
                // returning on those levels until then.
                if(PlayerPrefs.GetInt("RateUs")==0)
                {
                    rateUs.SetActive(true);
                }
            
            }
            transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
          
        }
        else if(PlayerPrefs.GetInt("Condition")==2)
        {
            transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
            aud.PlayOneShot(gameLoseSound);
        }
        else if (PlayerPrefs.GetInt("Condition") == 4)
        {
            transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
            aud.PlayOneShot(gameLoseSound);

        }
        else if (PlayerPrefs.GetInt("Condition") == 3)
        {
            transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(2).GetChild(7).GetComponent<Text>().text =
           "You skipped level " + PlayerPrefs.GetInt("LevelCondition").ToString();

        }

     
	}

    public void MainMenu()
    {
        loading.SetActive(true);
        Click() ;
        Application.LoadLevel("MainMenu");
    }

    public void Restart()
    {
        loading.SetActive(true);
        Click();
        StartCoroutine(LoadLevelnext());
    }

    public void Next()
    {
       
        loading.SetActive(true);
        
        // At level 4 with 4 unlocked, both keys become 5. At level 2 with 5 unlocked, only
        // LevelCondition moves, to 3. At 15 with 15 unlocked, nothing changes and level 15
        // replays, and when LevelCondition exceeds UnlockedLevel neither key changes.
        if(PlayerPrefs.GetInt("LevelCondition")==PlayerPrefs.GetInt("UnlockedLevel"))
        {
            if (PlayerPrefs.GetInt("UnlockedLevel") < 15)
            {
             
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
                PlayerPrefs.SetInt("LevelCondition", PlayerPrefs.GetInt("LevelCondition") + 1); 
            }
        }
        else if(PlayerPrefs.GetInt("LevelCondition") < PlayerPrefs.GetInt("UnlockedLevel"))
        {
            PlayerPrefs.SetInt("LevelCondition", PlayerPrefs.GetInt("LevelCondition") + 1);
        }

        Debug.Log(PlayerPrefs.GetInt("LevelCondition") + " This is the Next in gameover");
        Click();
        StartCoroutine(LoadLevelnext());
    }
    public void Facebook()
    {
        Application.OpenURL("https://www.facebook.com/examplegamestudio");
        rateUs.GetComponent<Animation>().CrossFade("Rate Us Go");
        // Following a link stops future prompts; Cross only plays the hide animation and leaves
        // RateUs unchanged.
        PlayerPrefs.SetInt("RateUs", 1);
            }
    public void GooglePlay()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policebus");
        rateUs.GetComponent<Animation>().CrossFade("Rate Us Go");
        PlayerPrefs.SetInt("RateUs", 1);
        }
    public void Cross()
    {
        rateUs.GetComponent<Animation>().CrossFade("Rate Us Go");
    }

    void Click()
    {
        aud.PlayOneShot(clickButton);
    }

    IEnumerator LoadLevelnext()
    {
        yield return new WaitForSeconds(3.0f);
        AdmobAd.Instance().ShowInterstitialAd();
        Application.LoadLevel("Level1");
        AdmobAd.Instance().LoadInterstitialAd(false);
    }
    IEnumerator LoadLevelrestart()
    {
        yield return new WaitForSeconds(3.0f);
        AdmobAd.Instance().ShowInterstitialAd();
        Application.LoadLevel("Level1");
        AdmobAd.Instance().LoadInterstitialAd(false);
    }




}
