using System;
using System.Collections;
using System.Collections.Generic;
using ConsoliDLL;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

/// <summary>
/// First scene. It records whether the player is new, logs the start events, then loads MainMenu
/// after 5 seconds.
/// </summary>
public class SplashScript : MonoBehaviour {
    AsyncOperation async;
    // Start is called before the first frame update
    void Start() {
        SelectionManager.canBringEventPopUp = true;
        // IsFirstTime reads false only before it has ever been set. The first launch stores
        // NewCustomer as true, and every later launch stores it as false.
        if (!MyUtils.GetBool("IsFirstTime")) {
            MyUtils.SetBool("IsFirstTime", true);
            MyUtils.SetBool("NewCustomer", true);
        }
        else {
            MyUtils.SetBool("NewCustomer", false);
        }
        Analytics.CustomEvent("SplashStarted");
        Firebase.Analytics.FirebaseAnalytics.LogEvent("SplashScreen"
                             , "SplashScreenPanel"
                             , "Start");
        // The splash always lasts a fixed 5 seconds.
        Invoke("StartLoading", 5);
    }

    // Update is called once per frame
    private void Update() {

    }
    public void EnableLoadingPanel() {
    }
    public void StartLoading() {
        // The end events are logged before the synchronous load, so they fire while this scene is
        // still active.
        Analytics.CustomEvent("SplashEnd");
        Firebase.Analytics.FirebaseAnalytics.LogEvent("SplashScreen"
                              , "SplashScreenPanel"
                              , "End");
        SceneManager.LoadScene("MainMenu");
    }

    IEnumerator LoadScene(string Level) {
        async = SceneManager.LoadSceneAsync(Level, LoadSceneMode.Single);
        yield return null;
    }
}
