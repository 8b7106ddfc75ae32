using UnityEngine;
using UnityEngine.UI;
public class EnableCupCakeGlow : MonoBehaviour {

    private Image cupCakeBackGlow;
	// Use this for initialization
	void Start () {
        // Searches this object first, then its parents, so an Image on this object wins over one
        // behind it.
        cupCakeBackGlow = GetComponentInParent<Image>();
        // Zero duration hides the glow at once; the Image stays enabled, so a later CrossFadeAlpha
        // can bring it back.
        cupCakeBackGlow.CrossFadeAlpha(0, 0f, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
