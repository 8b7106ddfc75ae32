/*
 * Stretches this object's sprite to fill exactly the main orthographic camera's view, also in edit
 * mode. It runs on Start and again whenever R is pressed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BgScaleToScreenSize : MonoBehaviour {
	SpriteRenderer sr;

	void Start () {

		Resize();
	}
	void Update () {

		if(Input.GetKeyDown(KeyCode.R)){
			Resize();
		}
	}

	void Resize () {
		sr = GetComponent<SpriteRenderer>();
		if(sr == null) {
			return;
		}

		transform.localScale = new Vector3(1, 1, 1);
		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		double worldScreenHeight = Camera.main.orthographicSize * 2.0;
		// Example: orthographicSize 5 gives a height of 10, and on a 1920x1080 screen the width is
		// 10 / 1080 * 1920 ≈ 17.78. A 2x1 sprite then gets scale x ≈ 8.89 and y = 10.
		double worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		Vector3 temp = transform.localScale;
		temp.x= (float) (worldScreenWidth / width);
		transform.localScale = temp;

		temp = transform.localScale;
		temp.y =(float) (worldScreenHeight / height);
		transform.localScale = temp;
	}
}
