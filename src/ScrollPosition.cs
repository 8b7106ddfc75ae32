/*
 * Copies the slider value into the scroll view's vertical normalized position, 0 bottom to 1 top.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollPosition : MonoBehaviour
{
    public Slider slider;
    public ScrollRect scrollRect;

    public void ChangeScrollPos()
    {
        scrollRect.verticalNormalizedPosition = slider.value;
    }
}
