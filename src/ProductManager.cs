/*
 * Describes a product by a price, exposed through the Price property over a serialized private
 * field, and by a count and an array of ingredient IDs.
 */
using UnityEngine;

public class ProductManager : MonoBehaviour
{
    [SerializeField] private int price;

    public int totalIngregients;

    public int[] ingredientIDs;

    public int Price
    {
        get
        {
            return price;
        }
        set
        {
            price = value;
        }
    }


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
