/*
 * Runs one level of the game scene. Start reads the saved bus choice and level number from
 * PlayerPrefs, activates the matching bus, and flags one convict or traffic car as the target. It
 * also writes the objective text, then leaves the game frozen at Time.timeScale 0 and silent until
 * HelpOk dismisses the help panel. SwitchMode moves the player between walking and driving that
 * bus, and relies on the bus and the five driving controls Start cached. Pause, Resume, the skip
 * dialog and the scene-leaving buttons all treat a Sound key of 1 as muted, and the scene-leaving
 * ones restore time scale before changing scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EVP;


public class GameManager : MonoBehaviour
{
    public GameObject mainPlayer;
    public GameObject buses;
    public GameObject busCamera;
    public GameObject stick;
    public GameObject stickBackground;
    public Sprite driveSprite,walkSprite;
    /// <summary>
    /// Cached own transform whose children are reached by fixed index: 1 is the help panel, 8 the
    /// mode button, 3 to 7 the driving controls, 19 the skip dialog and 20 the pause panel.
    /// Reordering children in the hierarchy changes what each call touches.
    /// </summary>
    private Transform can;
    public Transform carCollection;
    public Transform convictCollection;
    /// <summary>
    /// Children 3 to 7 of this object, filled in Start; SwitchMode shows all five while driving and
    /// hides them while walking.
    /// </summary>
    private GameObject[] objs;
    /// <summary>
    /// Taken from whichever bus Start activates, so SwitchMode works only after Start has run.
    /// </summary>
    RigidbodyPause rigidbodypause;
    private AudioSource aud;
    public AudioClip clikSound;
    public Sprite muteImage,soundImage;
    public GameObject sou;
    /// <summary>
    /// False at start, so the player begins on foot and the first SwitchMode enters the bus.
    /// </summary>
    private bool driving;
    /// <summary>
    /// Index of the target chosen in Start, counted within convictCollection or carCollection
    /// depending on the level.
    /// </summary>
    public int childNumber;


    /// <summary>
    /// Asks the ad singleton to load an interstitial as the scene wakes, ahead of the
    /// ShowInterstitialAd call in LoadLevel.
    /// </summary>
    void Awake(){
        AdmobAd.Instance().LoadInterstitialAd(true);
    }

	void Start ()
    {
        can = transform;
        // Freezes and mutes the level while the help panel is up; HelpOk sets both back to 1.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        aud = GetComponent<AudioSource>();
        // GunSelection 2 and 3 pick the second and third bus; any other value, including 1 and an
        // unset key read as 0, falls back to the first bus.
        if (PlayerPrefs.GetInt("GunSelection") == 2)
        {
            buses.transform.GetChild(1).gameObject.SetActive(true);
            rigidbodypause = buses.transform.FindChild("Bus 2").GetComponent<RigidbodyPause>();

        }
        else if (PlayerPrefs.GetInt("GunSelection") == 3)
        {
            buses.transform.GetChild(2).gameObject.SetActive(true);
            rigidbodypause = buses.transform.FindChild("Bus 3").GetComponent<RigidbodyPause>();
        }
        else
        {
            buses.transform.GetChild(0).gameObject.SetActive(true);
            rigidbodypause = buses.transform.FindChild("Bus 1").GetComponent<RigidbodyPause>();
        }
        objs = new GameObject[5];
        objs[0] = can.GetChild(3).gameObject;
        objs[1] = can.GetChild(4).gameObject;
        objs[2] = can.GetChild(5).gameObject;
        objs[3] = can.GetChild(6).gameObject;
        objs[4] = can.GetChild(7).gameObject;
        // Levels 1-5, 11, 12 and 14 flag a convict in convictCollection. Levels 6-10, 13, 15 and
        // any other value, including 0 for an unset key, flag a car in carCollection. Integer
        // Random.Range excludes its upper bound, so convicts come from indices 0 to 14 and cars
        // from 0 to 7, while levels 1 and 2 always use convicts 1 and 2.
        if (PlayerPrefs.GetInt("LevelCondition") == 1)
        {
            childNumber = 1;
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; // 1
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";
        
        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 2)
        {
            childNumber = 2;
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; //2
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";
          
        }
        else if(PlayerPrefs.GetInt("LevelCondition")==3)
        {
            childNumber = Random.Range(0, 15);
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; // 3
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";
          
        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 4)
        {
            childNumber = Random.Range(0, 15);
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; // 4
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 5)
        {
            childNumber = Random.Range(0, 15);
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; // 5
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";
            // Levels 5 and 10 additionally activate child 0 of this object.
            can.GetChild(0).gameObject.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 6)
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;  //6
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 7)
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;  //7
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 8)
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;  //8
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 9)
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;  //9
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 10)
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;  //10
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";
            can.GetChild(0).gameObject.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 11)
        {
            childNumber = Random.Range(0,15);
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; //11
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 12)
        {
            childNumber = Random.Range(0, 15);
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; // 12
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";
        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 13)
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;  //13
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 14)
        {
            childNumber = Random.Range(0, 15);
            convictCollection.GetChild(childNumber).GetComponent<ConvictController>().convictFlag = true; //14
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Follow the red dot on the map and arrest the criminal";

        }
        else if (PlayerPrefs.GetInt("LevelCondition") == 15)   //15
        
        {
           // Only level 15 hides child 17.
           can.GetChild(17).gameObject.SetActive(false);
           childNumber = Random.Range(0, 8);
           carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true; 
           can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";
        }
        else
        {
            childNumber = Random.Range(0, 8);
            carCollection.GetChild(childNumber).GetComponent<Traffic>().convict = true;
            can.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "Drive the bus to the red dot on the map and hit the convict car";
        }
        // Uses the same key as the branches above, so an unset key is logged as "Level 0".
        GoogleAnalytics.instance.LogScreen("Level " + PlayerPrefs.GetInt("LevelCondition"));

    }


    /// <summary>
    /// Each call toggles between driving and walking; the first call enters driving because driving
    /// starts false.
    /// </summary>
    public void SwitchMode()
    {
        driving = !driving;
        if (driving)
        {
            busCamera.SetActive(true);
            mainPlayer.SetActive(false);
            can.GetChild(8).GetComponent<Image>().overrideSprite = walkSprite;
            can.GetChild(8).GetComponent<Image>().SetNativeSize();
            // Parenting the hidden player to the bus makes it travel with the bus while driving.
            mainPlayer.transform.parent = DriveScript.currentBus.transform;
            stick.GetComponent<Image>().enabled = false;
            stickBackground.GetComponent<Image>().enabled = false;
            // The player was just made the bus's last child, so the second-to-last child here is the
            // bus's own last part; walking unparents the player first and disables that same part.
            DriveScript.currentBus.transform.GetChild(DriveScript.currentBus.transform.childCount - 2).gameObject.SetActive(true);
            DriveScript.currentBus.GetComponent<AudioSource>().enabled = true;
            DriveScript.currentBus.transform.GetChild(2).GetChild(2).gameObject.SetActive(true);
            // Lets the selected bus move; the walking branch sets the flag back to hold it.
            rigidbodypause.pause = false;
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i].SetActive(true);
            }
        }
        else
        {
            busCamera.SetActive(false);
            mainPlayer.SetActive(true);
            // The mode button shows walkSprite while driving and driveSprite while walking;
            // SetNativeSize resizes it because the two sprites may differ in size.
            can.GetChild(8).GetComponent<Image>().overrideSprite = driveSprite;
            can.GetChild(8).GetComponent<Image>().SetNativeSize();
            // Clearing the parent keeps the player's world position, so the player reappears where
            // the bus was left.
            mainPlayer.transform.parent = null;
            stick.GetComponent<Image>().enabled = true;
            stickBackground.GetComponent<Image>().enabled = true;
            DriveScript.currentBus.transform.GetChild(DriveScript.currentBus.transform.childCount - 1).gameObject.SetActive(false);
            DriveScript.currentBus.GetComponent<AudioSource>().enabled = false;
            DriveScript.currentBus.transform.GetChild(2).GetChild(2).gameObject.SetActive(false);
            rigidbodypause.pause = true;
            for (int i = 0; i < objs.Length; i++)
            {
                objs[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Shows child 20 and stops time and audio. The sound button shows muteImage when the Sound key
    /// is 1 and soundImage otherwise, so the panel matches the saved choice.
    /// </summary>
    public void Pause()
    {
        transform.GetChild(20).gameObject.SetActive(true);
        AudioListener.pause = true;
        AudioListener.volume = 0;

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            sou.GetComponent<Image>().overrideSprite = muteImage;
        }
        else
        {
            sou.GetComponent<Image>().overrideSprite = soundImage;
        }
        Time.timeScale = 0;
    }

    /// <summary>
    /// Restarts time and hides child 20, then turns audio back on only when the Sound key is not 1.
    /// Any such value, including an unset key, is written back as 0.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1;
        transform.GetChild(20).gameObject.SetActive(false);
        if(PlayerPrefs.GetInt("Sound")==1)
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;
           
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.pause = false;
            AudioListener.volume = 1;
            
        }
        Click();
    }
    /// <summary>
    /// Time scale carries over into the next scene, so it is set to 1 before MainMenu loads. The
    /// third-from-last child of this object is shown before the immediate load.
    /// </summary>
    public void MainMenu()
    {
        Time.timeScale = 1;
        Click();
        transform.GetChild(transform.childCount - 3).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.pause = false;
            AudioListener.volume = 1;

        }
        Application.LoadLevel("MainMenu");
    }
    /// <summary>
    /// WaitForSeconds in LoadLevel counts scaled time and would never finish at 0, so time is
    /// restored before the coroutine starts.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1;
        Click();
        transform.GetChild(transform.childCount - 3).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.pause = false;
            AudioListener.volume = 1;

        }
        StartCoroutine(LoadLevel());
    }
    /// <summary>
    /// Toggles the saved mute flag. A value of 1 becomes 0, with audio on and soundImage; any other
    /// value becomes 1, with audio paused and muteImage.
    /// </summary>
    public void Sound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = false;
            AudioListener.volume = 1;
            sou.GetComponent<Image>().overrideSprite = soundImage;
            PlayerPrefs.SetInt("Sound", 0);

        }
        else
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;
            sou.GetComponent<Image>().overrideSprite = muteImage;
            PlayerPrefs.SetInt("Sound", 1);
        }
    }
    void Click()
    {
        aud.PlayOneShot(clikSound);
    }
    /// <summary>
    /// Opens the skip dialog at child 19 and freezes time and audio until SkipLevelYes or
    /// SkipLevelNo answers.
    /// </summary>
    public void SkipLevel()
    {

        transform.GetChild(19).gameObject.SetActive(true);
        AudioListener.pause = true;
        AudioListener.volume = 0;
        Time.timeScale = 0;
    }
    /// <summary>
    /// Records the result as skipped (Condition 3), which GameOver.Start turns into the skipped
    /// panel naming the level. The GameOver scene loads after 3 seconds; Invoke counts scaled time,
    /// so timeScale is set to 1 first.
    /// </summary>
    public void SkipLevelYes()
    {
        Time.timeScale = 1;
        Click();
        UnityAdsHelper.ShowAd();
        transform.GetChild(transform.childCount - 3).gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.pause = false;
            AudioListener.volume = 1;

        }
        PlayerPrefs.SetInt("Condition", 3);
        Invoke("LoadLevelAfterSkip", 3.0f);

    }
    /// <summary>
    /// Closes the skip dialog and resumes play, with the same audio rule as Resume.
    /// </summary>
    public void SkipLevelNo()
    {
        Time.timeScale = 1;
        transform.GetChild(19).gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;

        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            AudioListener.pause = false;
            AudioListener.volume = 1;

        }
        Click();
    }
    void LoadLevelAfterSkip()
    {
        Application.LoadLevel("GameOver");
    
    }
    /// <summary>
    /// Ends the frozen start set up in Start and hides the help panel whose text Start filled in.
    /// </summary>
    public void HelpOk()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        can.GetChild(1).gameObject.SetActive(false);
        

}

    /// <summary>
    /// Every level reloads the same Level1 scene; which level runs is decided by the LevelCondition
    /// key read in Start.
    /// </summary>
    IEnumerator LoadLevel()
    {
        yield return new WaitForSeconds(3.0f);
        AdmobAd.Instance().ShowInterstitialAd();
        Application.LoadLevel("Level1");
        AdmobAd.Instance().LoadInterstitialAd(false);
    }

}
