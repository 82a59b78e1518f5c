/*
 * Runs the bus selection screen, which steps through three buses with Left and Right and saves the
 * shown one in the GunSelection key that GameManager.Start reads. An index of 0, 1 or 2 shows m16,
 * m11 or mk11 and saves 1, 2 or 3. Each step also resizes the four stat bars and shows Next only
 * when UnlockedLevel reaches 5 for the second bus or 10 for the third. When the bus is locked,
 * lockDialouge explains the requirement instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunSelecion : MonoBehaviour
{
    public Transform clip;
    public Transform accuracy;
    public Transform stability;
    public Transform reloading;
    public GameObject m11;
    public GameObject mk11;
    public GameObject m16;
    public GameObject loading;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject nextButton;
    public int index;
    public GameObject unlock;
    public GameObject pannel;
    private AudioSource aud;
    public AudioClip click;
    public Text lockDialouge;

    void Start()
    {
        
        GoogleAnalytics.instance.LogScreen("BusSelecion");
        // Saves 1 to match the first bus at index 0, so leaving without pressing Left or Right
        // selects bus 1.
        PlayerPrefs.SetInt("GunSelection", 1);
        lockDialouge.text = " ";
        aud = GetComponent<AudioSource>();
        }

    public void Back()
    {
        Click();
        loading.SetActive(true);
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Right does nothing at index 2, where its button is hidden; Left likewise does nothing at
    /// index 0.
    /// </summary>
    public void Right()
    {
        Click();
        if (index == 0)
        {
            
            index++;
            m16.SetActive(false);
            m11.SetActive(true);
            leftButton.SetActive(true);
            // Only the bar widths differ between buses, while the height stays 12.75. For the
            // second bus the clip, accuracy, stability and reloading bars are 70, 60, 60 and 100
            // wide.
            clip.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 12.75f);
            accuracy.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 12.75f);
            stability.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 12.75f);
            reloading.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 12.75f);
            if (PlayerPrefs.GetInt("UnlockedLevel") >= 5)
            {
                nextButton.SetActive(true);
                lockDialouge.text = " ";
            }
            else
            {
                nextButton.SetActive(false);
                lockDialouge.text = "This Bus will be unlocked at level 5";
            }

            // Saved even when the bus is locked; in that case the hidden Next button is what keeps
            // the player from continuing with it.
            PlayerPrefs.SetInt("GunSelection",2);
        }
        else if (index == 1)
        {
            index++;
            m11.SetActive(false);
            mk11.SetActive(true);
            leftButton.SetActive(true);
            // Index 2 is the last bus, so Right is hidden here and shown again by Left.
            rightButton.SetActive(false); 
            clip.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 12.75f);
            accuracy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 12.75f);
            stability.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 12.75f);
            reloading.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 12.75f);
            if (PlayerPrefs.GetInt("UnlockedLevel") >= 10)
            {
                nextButton.SetActive(true);
                lockDialouge.text = " ";
            }
            else
            {
                nextButton.SetActive(false);
                lockDialouge.text = "This Bus will be unlocked at level 10";
            }
            PlayerPrefs.SetInt("GunSelection", 3);
        }
    }

    public void Left()
    {
        Click();
        if (index == 2)
        {
            index--;
            mk11.SetActive(false);
            m11.SetActive(true);
            rightButton.SetActive(true);
            clip.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 12.75f);
            accuracy.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 12.75f);
            stability.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 12.75f);
            reloading.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 12.75f);
            if (PlayerPrefs.GetInt("UnlockedLevel") >= 5)
            {
                nextButton.SetActive(true);
                lockDialouge.text = " ";
            }
            else
            {
                nextButton.SetActive(false);
                lockDialouge.text = "This bus will be unlocked at level 5";
            }
            PlayerPrefs.SetInt("GunSelection", 2);
        }
        else if (index == 1)
        {
            index--;
            m11.SetActive(false);
            m16.SetActive(true);
            // The first bus has no level requirement, so Next is shown unconditionally and the
            // lock text is cleared.
            leftButton.SetActive(false);
            rightButton.SetActive(true);
            clip.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 12.75f);
            accuracy.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 12.75f);
            stability.GetComponent<RectTransform>().sizeDelta = new Vector2(20, 12.75f);
            reloading.GetComponent<RectTransform>().sizeDelta = new Vector2(28, 12.75f);
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("GunSelection", 1);
            lockDialouge.text = " ";
        }
    }
    public void Next()
    {
        Click();
        loading.SetActive(true);
        Application.LoadLevel("LevelSelection");
    }
    public void UnlockDialouge()
    {
        Click();
        unlock.SetActive(false);
        pannel.SetActive(false);
    }
    void Click()
    {
        aud.PlayOneShot(click);
    }
}
