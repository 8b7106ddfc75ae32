/*
 * Restores Time.timeScale to 1 on Awake and, each frame, sets a trigger on this GameObject's
 * Animator when a key is released: keypad 1 to 3 set "1" to "3" and A sets "angry".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class temp1 : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// The else-if chain sets at most one trigger per frame, checking keypad 1 first.
		if (Input.GetKeyUp (KeyCode.Keypad1)) {
			GetComponent<Animator> ().SetTrigger ("1");
		} else if (Input.GetKeyUp (KeyCode.Keypad2)) {
			GetComponent<Animator> ().SetTrigger ("2");
		} else if (Input.GetKeyUp (KeyCode.Keypad3)) {
			GetComponent<Animator> ().SetTrigger ("3");
		} else if (Input.GetKeyUp (KeyCode.A)) {
			GetComponent<Animator> ().SetTrigger ("angry");
		}
	}
}
