using UnityEngine;

public class _ColaFillingAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Called by the filling animation at its end, so the cup is clickable only when full.
	/// </summary>
	public void FillingAnimStop ()
	{
		GetComponent<BoxCollider2D> ().enabled = true;
	}
}
