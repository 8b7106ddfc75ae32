/*
 * Holds one boost's tag, unlock level, tick and quantity objects and selection state, which both
 * boost controllers read and write to decide what a tap does.
 */
using UnityEngine;
using UnityEngine.UI;
public class BoostInfo : MonoBehaviour
{
    #region DECLEARATIONS
    public string TAG;
    [Header("SELECTION SCREEN BOOST INFO")]
    [Space]
    public int UnlockInLevel;

    public GameObject tickGO;
    public GameObject plusGO;
    public GameObject quantityGO;

    /// <summary>
    /// True while the boost is ticked; the controllers flip it together with tickGO and quantityGO.
    /// </summary>
    public bool isTickSprEnable;

    [Header("GAMEPLAY BOOST INFO")]
    [Space]
    public bool isPermenantSelection;
    public GameObject BoostGO;
    public Button BoostBtn;
    #endregion

    #region UNITY_CALLBACKS
    void Start()
    {
        UpdateQuantity();
    }

    void Update()
    {
    }
    #endregion

    #region USER_DEFINED_METHODS

    public void UpdateQuantity()
    {
    }
    #endregion
}
