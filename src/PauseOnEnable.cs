/*
 * Each time this object is enabled, its label shows the current level, for example "Level 4".
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseOnEnable : Singleton<PauseOnEnable>
{
    public Text levelNoText;
    private void OnEnable()
    {
        levelNoText.text = "Level " + MyConstants.LEVEL_NO;
    }
}
