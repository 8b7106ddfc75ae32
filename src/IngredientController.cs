using UnityEngine;
using UnityEngine.UI;

public class IngredientController : MonoBehaviour
{
    /// <summary>
    /// CreateIceCream adds this ID to a holder's delivery queue.
    /// </summary>
    public int factoryID;
    public int price;
 
    public StoreItems _StoreItems;

    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
