/*
 * Carries a store item ID and per-upgrade sprites for its object.
 */
using UnityEngine;

public class ID_Holder : MonoBehaviour
{
    public int ID;
    public Sprite[] orderUpgradeSPR;
}
