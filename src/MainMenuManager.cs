/*
 * Drives the main menu. Start resets time scale, starts background music and logs a menu-start
 * analytics event. Play waits 0.3 s before showing the loading screen and asking Loading to change
 * scene, and Escape or the quit button opens the quit popup and requests an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Firebase.Analytics;


public class MainMenuManager : MonoBehaviour
{
    public GameObject LoadingScreen;
    public GameObject quitPanel;
    public static bool isPlayClicked;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        SoundController.Instance.EnableBgMusic();
        Analytics.CustomEvent("MainMenuStarted");
        FirebaseAnalytics.LogEvent("MainMenu", "MainMenuPanel", "Start");
    }

    public void OnDown() {

        Debug.Log("Down");
    
    }

    

    // Update is called once per frame
    void Update()
    {
        // Fires on every release of Escape, so each press reopens the popup and calls for another
        // ad.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            QuitClicked();
        }
    }

    public void PlayClicked()
    {
        MyConstants.ASSET_LOADING_SCREEN = "Donut";
        isPlayClicked = true;
        // Invoke looks the method up by name, so renaming ActiveLoading silently stops the scene
        // change.
        Invoke("ActiveLoading", 0.3f);
    }
    public void ActiveLoading()
    {
        LoadingScreen.SetActive(true);
        Singleton<Loading>.Instance.ChangeScene();
        Analytics.CustomEvent("MainMenuEnd");
        FirebaseAnalytics.LogEvent("MainMenu", "MainMenuPanel", "End");
    }
    IEnumerator ChangeScene()
        {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("SelectionScreen");
        }
    public void RateClicked()
    {
        Application.OpenURL(MyConstants.RATE_APP_URL);
    }

    public void MoreClicked()
    {
        Application.OpenURL(MyConstants.MORE_APP_URL);
    }

    public void PrivacyClicked()
    {
        Application.OpenURL(MyConstants.PRIVACY_URL);
    }
    public void QuitClicked()
    {
        Singleton<PopupAnimation>.Instance.PopUpMoveIn(quitPanel.transform.GetChild(0).gameObject);
        CallAd();
    }

    public void QuitYesClicked()
    {
        Application.Quit();
    }

    public void QuitNoClicked()
    {
        // StartCoroutine is called by name on the PopupAnimation instance, so the scale-out runs
        // on that object and needs its method to keep the name PopUpScaleOut.
        Singleton<PopupAnimation>.Instance.StartCoroutine("PopUpScaleOut", quitPanel.transform.GetChild(0).gameObject);
    }
    public void CallAd()
    {
        AdsController._ads.SHOW_MAINMENU_AD();
    }

}
