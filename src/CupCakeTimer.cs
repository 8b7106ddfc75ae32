/*
 * Counts down timeRemaining by CupCakeTimeController.deltaTime every frame and zeroes its
 * timeAfterLastRun. Only the first Update, while cannotRunTimer is false, checks expiry and writes
 * the label. An expired timer marks the cupcake picked, saves, hides the image and text, and shows
 * the glow.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupCakeTimer : MonoBehaviour
{
    public Text timeText;
    public float HeartsTimeLeft;
    public GameObject[] CupCakesGO;
    public GameObject bakeryBackGlow;
    public bool cannotRunTimer;
    public double timeRemaining;
    private void Update()
    {
        timeRemaining -= CupCakeTimeController.deltaTime;
        CupCakeTimeController.timeAfterLastRun = 0;
        if (!cannotRunTimer)
        {
            if (timeRemaining < 0)
            {
                CurrencyController.Instance.IsCupCakePicked = true;
                CurrencyController.Instance.SaveCurrency();
                if (CurrencyController.Instance.IsCupCakePicked)
                {


                    GetComponent<Image>().enabled = false;
                    GetComponentInChildren<Text>().text = "";
                    bakeryBackGlow.SetActive(true);

                }
            }
            // Rounds up, so 12.3 seconds shows as 13.
            timeText.text = Numbers.FormatTime(Mathf.CeilToInt((float)timeRemaining));
            cannotRunTimer = true;
        }

        // The L key removes one heart and saves.
        if (Input.GetKeyDown(KeyCode.L))
        {
            CurrencyController.Instance.Hearts -= 1;
            CurrencyController.Instance.SaveCurrency();
        }
    }


}
