/*
 * Scales a sprite uniformly from the main camera's visible width, at start and again when R is
 * pressed.
 */
using UnityEngine;

public class ScaleHeightToScreenHeight : MonoBehaviour
{

    SpriteRenderer sr;

    // Use this for initialization
    void Start()
    {
        Resize();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.R))
        {
            Resize();
        }

    }

    /// <summary>
    /// Resets scale to 1, then divides the visible width by the sprite's height. For example,
    /// orthographicSize 5 on a 1080x1920 screen gives a width of 5.625, so a sprite 2 units high
    /// gets scale 2.8125; z scale is set to 0.
    /// </summary>
    void Resize()
    {
        sr = GetComponent<SpriteRenderer>();
        if (sr == null)
        {
            return;
        }
        transform.localScale = new Vector3(1, 1, 1);

        float height = sr.sprite.bounds.size.y;

        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        float worldScreenWidth = ((worldScreenHeight / Screen.height) * Screen.width);

        Vector3 scale = transform.localScale;
        scale.x = worldScreenWidth / height;

        transform.localScale = new Vector3(scale.x, scale.x, 0f);

    }
}
