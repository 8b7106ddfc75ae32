/*
 * Holds one public float, a Y position, with no behaviour of its own.
 */
using UnityEngine;

public class BurgerUpperBunPos : MonoBehaviour
{
    public float burgerBunUpperPosY;
}
