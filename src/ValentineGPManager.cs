/*
 * Prepares a Valentine gameplay session. Awake resets the static session state, restores normal
 * time scale, caps the frame rate at 50, and swaps cake oven sprites according to two unlock
 * checks. Start stops the general background music and may start the Valentine track.
 */
using LitJson;
using UnityEngine;
using Firebase.Analytics;

public class ValentineGPManager : MonoBehaviour
{
    public static int totalMoneyMade;
    public static bool gameIsPaused;
    public GameObject[] UnlockItemsAccToLevels;
    public GameObject UnlockBrownieOven, UnlockChickenOven2, UnlockChickenOven3;
    public SpriteRenderer CakeOvenOpen, CakeOvenClose, CakeOven;
    public Sprite[] CakeOvenUpgradeSPR, CakeOvenCloseSPR, CakeOvenOpenSPR;
    public static bool isOutOfCustomerBoostEnable = false;
    public static bool isOutOfTimerBoostEnable = false;

    private SoundController _soundController;
    void Awake()
    {
        Init();
    }

    public void Init()
    {
        Time.timeScale = 1;
        Application.targetFrameRate = 50;
        totalMoneyMade = 0;
        gameIsPaused = false;
        isOutOfCustomerBoostEnable = false;
        isOutOfTimerBoostEnable = false;

        // Both checks run in order, so when both pass, the index-1 sprites set by the second
        // replace the index-0 ones.
        if (CurrencyController.Instance.CheckToItemsUnlockChristmas(4))
        {
            CakeOvenOpen.sprite = CakeOvenOpenSPR[0];
            CakeOvenClose.sprite = CakeOvenCloseSPR[0];
            CakeOven.sprite = CakeOvenUpgradeSPR[0];
        }

        if (CurrencyController.Instance.CheckToItemsUnlockChristmas(8))
        {
            CakeOvenOpen.sprite = CakeOvenOpenSPR[1];
            CakeOvenClose.sprite = CakeOvenCloseSPR[1];
            CakeOven.sprite = CakeOvenUpgradeSPR[1];
        }

        // subtracting evnt quick boost on replies;
        CurrencyController.Instance.SubtractBoost(1);
    }

    void Start()
    {
        _soundController = GameObject.FindObjectOfType<SoundController>();
        _soundController.DisableBgMusic();
        // Background music is always disabled first, and the Valentine track starts only when
        // GetBool for KEY_SOUND returns false.
        if (!MyUtils.GetBool(MyConstants.KEY_SOUND))
        {
            _soundController.PlayValentineBG();
        }
    }
}
