/*
 * Shows myText as a floating popup. It grows and rises each frame until its x scale reaches 1.5,
 * then drifts upward for about 1.3 seconds and destroys its own object.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class TextMeshController : MonoBehaviour {
	Vector3 startingSize;
	public string myText;
	public int sortOrder;

	// Use this for initialization
	void Start () {
		startingSize = transform.localScale;
		StartCoroutine (ScaleUp ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator ScaleUp () {
		GetComponentInChildren <TextMeshProUGUI> ().text = myText;
		// Steps are per frame, not per second: from scale 1.0 it takes 12 frames to pass 1.5.
		while (transform.localScale.x < 1.5f) {
			transform.localScale = new Vector3 (transform.localScale.x + 0.045f, transform.localScale.y + 0.045f, transform.localScale.z);
			transform.position = new Vector3 (transform.position.x, transform.position.y + 0.1f, transform.position.z);
			yield return null;
		}

		float lerp = 1.3f;
		while (lerp > 0f) {
			lerp -= Time.deltaTime;

			transform.position = new Vector3 (transform.position.x, transform.position.y + 0.02f, transform.position.z);

			if (lerp <= 0f) {
				Destroy (gameObject);
			}
			yield return null;
		}
	}
}
