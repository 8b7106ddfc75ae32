/*
 * Activates level buttons under levelsRoot in blocks of five, one more block than EventCheckPoint,
 * so checkpoint 1 enables children 0 to 9.
 */
using UnityEngine;

public class EventSelectionLevelsHandler : MonoBehaviour
{
    public GameObject levelsRoot;
    int k;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        CurrencyController.Instance.LoadCurrency();
        for (int i = 0; i <= CurrencyController.Instance.EventCheckPoint; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                levelsRoot.transform.GetChild(k).gameObject.SetActive(true);
                k++;
            }
        }
    }
}
