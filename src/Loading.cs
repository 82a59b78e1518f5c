/*
 * Keeps the device screen from sleeping, logs the splash screen and loads MainMenu when
 * LoadManiMenu is called.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GoogleAnalytics.instance.LogScreen("Splash");
      
    }

    public void LoadManiMenu()
    {
        
            Application.LoadLevel("MainMenu");
    }

    
}
