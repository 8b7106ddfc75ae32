/*
 * Snaps this object to one of nine points on the main camera's view, chosen in the inspector.
 * Because the class runs in edit mode too, the object follows the chosen point in the editor as
 * well as at play time. Positioning happens on enable, on start and whenever R is pressed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySetAnchor : MonoBehaviour
{
    /// <summary>
    /// Each value maps to a viewport coordinate, where 0 is the left or bottom edge and 1 is the
    /// right or top edge.
    /// </summary>
    public enum MyAnchorPoint
    {
        //CAMERA POSITIONS
        LeftBottom,
        RightBottom,
        TopLeft,
        TopRight,
        CenterBottom,
        CenterTop,
        CenterLeft,
        CenterRight,
        Center
    };

    public MyAnchorPoint _MyAnchorPoint;
    private bool canUpdate = true;

    private void OnEnable()
    {
        SetAnchorMethod();
    }

    private void Start()
    {
        SetAnchorMethod();
        canUpdate = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SetAnchorMethod();
        }
    }

    /// <summary>
    /// Converts a viewport point to a world point ten units in front of Camera.main, so the result
    /// sits at the same screen spot at any resolution. For example, CenterRight uses viewport (1,
    /// 0.5), the middle of the right edge.
    /// </summary>
    void SetAnchorMethod()
    {
        if (_MyAnchorPoint == MyAnchorPoint.LeftBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.RightBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterTop)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.Center)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10));
        }
    }
}
