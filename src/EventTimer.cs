/*
 * Counts an event timer down each frame by EventTimerController.deltaTime and shows the remaining
 * seconds rounded up. Once time runs out, it hides its grandparent object and the event popup.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class EventTimer : Singleton<HeartsController>
{
    public GameObject eventPopUp;

    int temp;
    public Text timeText;
    public bool heartPackFull;
    public float HeartsTimeLeft;
    public double timeRemaining;

    private void Update()
    {
        timeRemaining -= EventTimerController.deltaTime;
        EventTimerController.timeAfterLastRun = 0;
        if (timeRemaining < 0)
        {
            (gameObject.transform.parent.transform.parent).gameObject.SetActive(false);
            eventPopUp.SetActive(false);
        }
        timeText.text = Numbers.FormatTime(Mathf.CeilToInt((float)timeRemaining));
       
        // The L key removes one heart and saves.
        if (Input.GetKeyDown(KeyCode.L))
        {
            CurrencyController.Instance.Hearts--;
            CurrencyController.Instance.SaveCurrency();
        }
    }
}
