// Stands in for the parts of NGUI the game uses: the TweenColor and TweenRotation components, which
// the game only switches on and off (Behaviour.enabled; their look is not drawn here), and
// NGUITools.RandomRange. A small working replacement written from the game's calls.
using UnityEngine;

public class TweenColor : MonoBehaviour { }

public class TweenRotation : MonoBehaviour { }

public static class NGUITools
{
    /// <summary>A random whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }
}
