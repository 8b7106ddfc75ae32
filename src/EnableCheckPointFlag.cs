/*
 * Turns on checkpoint flag objects from saved boolean preferences, reloading currency first so
 * that EventCheckPoint is up to date.
 */
using UnityEngine;

public class EnableCheckPointFlag : Singleton<EnableCheckPointFlag>
{   
    public GameObject[] flags;
    
    void Start()
    {
        // Start runs the per-flag check.
        ActivateCheckPointFlag(true);
    }

    public void ActiveCheckPointFlag()
    {
        Debug.Log("GO NAME >>>>> ::: " + gameObject.name);
        CurrencyController.Instance.LoadCurrency();
        // Checks only the key for the latest checkpoint, and if it is set, shows every flag up to
        // that count.
        if (MyUtils.GetBool("EnableCheckPointFlag" + CurrencyController.Instance.EventCheckPoint))
        {
            for (int i = 0; i < CurrencyController.Instance.EventCheckPoint; i++)
            {
                flags[i].SetActive(true);
            }
        }
    }

    public void ActivateCheckPointFlag(bool isCalledFromStart)
    {
        CurrencyController.Instance.LoadCurrency();
        Debug.Log("Event CheckPoint Pref Val ::::  " + MyUtils.GetBool("EnableCheckPointFlag" + CurrencyController.Instance.EventCheckPoint));
        Debug.Log("------Event Check point >>>>>" + CurrencyController.Instance.EventCheckPoint);
        for (int i = 0; i < CurrencyController.Instance.EventCheckPoint; i++)
        {
            // Flag i is shown only if the key with its 1-based number is set, so EventCheckPoint 3
            // checks the keys ending in 1, 2 and 3.
            if (MyUtils.GetBool("EnableCheckPointFlag" + (i + 1)))
            {
                flags[i].SetActive(true);
            }
        }
    }
}
