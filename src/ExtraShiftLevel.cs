/*
 * Stores the number of an extra-shift level for the inspector.
 */
using UnityEngine;

public class ExtraShiftLevel : MonoBehaviour
{
    public int extraShiftLevelNo;
}
