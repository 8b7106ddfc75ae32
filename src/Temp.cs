/*
 * Sweeps this renderer's material _Cutoff from 0 to about 0.99, restarting every ten seconds.
 */
using UnityEngine;

public class Temp : MonoBehaviour {
	#region UNITY FUNCTIONS
	void Start () {
	}

	void Update () {
		float f = Time.timeSinceLevelLoad % 10 / 10.1f;
		gameObject.GetComponent <Renderer> ().material.SetFloat("_Cutoff", f);
	}
	#endregion
}
