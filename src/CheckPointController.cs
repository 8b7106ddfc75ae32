/*
 * Sets a row of five level pins and one of three checkpoint flags from the Christmas level
 * progress read from CurrencyController. Each refresh first calls ResetPoints to lock every pin
 * and hide every flag. It then sets pin sprites from the level's position within its group of
 * five, and EnableCheckPointGO shows one flag chosen by level range.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckPointController : Singleton<CheckPointController>
{

    // pin root main
    public GameObject[] Pins;

    // checkPoint flags
    public GameObject[] CheckPoints;

    /// <summary>
    /// Sprites for the current pin, for pins already passed and for locked pins.
    /// </summary>
    public Sprite currentLevelSpr, prevLevelSpr, lockLevelSpr;

   [HideInInspector]public Vector3 pos;
    /// <summary>
    /// Cached level number, read from CurrentLevelChristmas in Start and recomputed by
    /// LevelCompleteSetCheckPoint.
    /// </summary>
    int currentLevel;

    private void Start()
    {
        currentLevel = CurrencyController.Instance.CurrentLevelChristmas;
    }

    private void Update()
    {
        // Keys I, D and E run the reset, the refresh and the level-complete refresh directly.
        if (Input.GetKeyUp(KeyCode.I))
        {
            ResetPoints();
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            SetCheckPoints();
        }
        if (Input.GetKeyUp(KeyCode.E))
        {
            LevelCompleteSetCheckPoint();
        }
    }

    public void SetCheckPoints()
    {
        ResetPoints();

        // Position within the group of five: level 7 gives 2, so pin index 1 becomes current and
        // pin 0 passed. Level 10 gives 0, which becomes 5, so the last pin is current.
        int newLevelCount = currentLevel % 5;
        Debug.Log("newLevelNo : " + newLevelCount);

        if (newLevelCount == 0)
        {
            newLevelCount = 5;
            Pins[newLevelCount - 1].GetComponent<Image>().sprite = currentLevelSpr;
            Pins[newLevelCount - 1].transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            Pins[newLevelCount-1].GetComponent<Image>().sprite = currentLevelSpr;
            Pins[newLevelCount - 1].transform.GetChild(0).gameObject.SetActive(true);
        }

        if (newLevelCount>1)
        {
            // Every pin before the current one gets the passed sprite.
            for (int i = 0; i < newLevelCount - 1; i++)
            {
                Debug.Log("i : " + i);
                Pins[i].GetComponent<Image>().sprite = prevLevelSpr;
            }
        }
      

        EnableCheckPointGO();
    }

    public void EnableCheckPointGO()
    {
        // Levels up to 5 show flag 0, 6 to 15 flag 1, and above 15 flag 2.
        if (currentLevel <= 5)
        {
            CheckPoints[0].SetActive(true);
        }
       else if (currentLevel > 5 && currentLevel<=15)
        {
            CheckPoints[1].SetActive(true);
        }
        if (currentLevel > 15)
        {
            CheckPoints[2].SetActive(true);
        }
    }

    public void ResetPoints()
    {
        // Locks every pin and hides its first child, then hides all flags, so only the pins and
        // flag set afterwards stay marked.
        for (int i = 0; i < Pins.Length; i++)
        {
            Debug.Log("i : " + i);
            Pins[i].GetComponent<Image>().sprite = lockLevelSpr;
            Pins[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        for (int i = 0; i < CheckPoints.Length; i++)
        {
            CheckPoints[i].SetActive(false);
        }
    }

    public void LevelCompleteSetCheckPoint()
    {
        CurrencyController.Instance.LoadCurrency();
        // Uses the level just completed, one below the stored level, after reloading the saved
        // currency.
        currentLevel = CurrencyController.Instance.CurrentLevelChristmas-1;
        ResetPoints();

        // Example: stored level 8 gives 7 and remainder 2, so Pins[2] becomes current and pins 0
        // and 1 passed. A remainder of 0 marks all five pins passed and none current.
        int newLevelCount = currentLevel % 5;
        Debug.Log("newLevelNo : " + newLevelCount);

        if (newLevelCount == 0)
        {
            newLevelCount = 5;
            for (int i = 0; i < newLevelCount; i++)
            {
                Debug.Log("i : " + i);
                Pins[i].GetComponent<Image>().sprite = prevLevelSpr;
            }
        }
        else
        {
            Pins[newLevelCount].transform.GetChild(0).gameObject.SetActive(true);
            Pins[newLevelCount].GetComponent<Image>().sprite = currentLevelSpr;
            Debug.Log("Chal Jao" + newLevelCount);
            Debug.Log("chal jao 111 "+ Pins[newLevelCount].name);
        }

        if (newLevelCount >= 1)
        {
            for (int i = 0; i < newLevelCount; i++)
            {
                Debug.Log("i : " + i);
                Pins[i].GetComponent<Image>().sprite = prevLevelSpr;
            }
        }
        EnableCheckPointGO();
    }

    

}
