/*
 * Runs a one-time intro tutorial on level 1, sub-level 0. Awake turns off the croissant bin and
 * coffee holder colliders, shows the intro with its grandparent overlay image, and saves a flag.
 * FinishParisIntroTutorial turns the colliders back on and hides the previous step and the
 * overlay.
 */
using UnityEngine;

public class GamePlayTutorialControllerParis : Singleton<GamePlayBoostController> {

    public static bool isParisTutorialActive;
    public Collider2D croissantBin, CoffeeHolderColl;
    public GameObject introductionTutorial;

    private void Awake() {
        // The saved flag is set as soon as the tutorial starts, so quitting partway through still
        // skips it on later visits.
        if (MyConstants.LEVEL_NO == 1 && MyConstants.SUB_LEVEL_NO == 0 && !MyUtils.GetBool("isParisTutorialActive")) {
            croissantBin.enabled = false;
            isParisTutorialActive = true;
            MyUtils.SetBool("isParisTutorialActive", true);
            introductionTutorial.SetActive(true);
            CoffeeHolderColl.enabled = false;
            introductionTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void FinishParisIntroTutorial(GameObject previousTutorial) {
        isParisTutorialActive = false;
        croissantBin.enabled = true;
        CoffeeHolderColl.enabled = true;
        previousTutorial.SetActive(false);
        introductionTutorial.transform.parent.gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
    }
}
