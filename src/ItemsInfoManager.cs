using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to the panels and texts of an item info view. It has no behaviour of its own.
/// </summary>
public class ItemsInfoManager : MonoBehaviour {

    public GameObject CoinsPanel;
    public GameObject QuantityPanel;
    public GameObject TimerPanel;
    public GameObject RequiredInfoPanel;
    public GameObject UpgradePanel;
    public GameObject UnlockInfoPanel;

    public Text coinsNeedText;
    public Text levelReqText;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
