/*
 * Holds arrays set in the inspector, which other scripts reach through the singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForRefineScript : Singleton<ForRefineScript>
{
    public GameObject[] ExtraShiftGO;

    public Text[] coinsBarStoreTxt;

    public GameObject[] storePanel;

    public GameObject[] storeShelf;
}
