/*
 * Holds per-holder state that other scripts read and change: a sorting order, a serving transform
 * and helper, and the delivery queue count and item IDs, which Start resets to zero and empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HolderInfo : MonoBehaviour
{
    [Space][Header("Icecream Stuff")]
    public int sortingOrder;

    [Space][Header("Cooking Stuff")]
    public Transform servingGO;

    [Space][Header("Serving Stuff")]
    public ServingHelper _ServingHelper;

    public int deliveryQueueItemsOfHolder;
    /// <summary>
    /// Set to "empty" by SingleTapOrderController after the holder's contents are served.
    /// </summary>
    public string isOccupied = "";

    public List<int> deliveryQueueItemsContentOfHolder = new List<int>();
    // Use this for initialization
    void Start ()
    {
        deliveryQueueItemsOfHolder = 0;
        deliveryQueueItemsContentOfHolder.Clear();
    }

    
}
