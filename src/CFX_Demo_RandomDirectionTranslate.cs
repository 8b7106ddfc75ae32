/*
 * Moves the object every frame along a direction randomised once at Start, optionally plus
 * gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	
	public float speed = 30;
	public bool gravity = false;
	
	private Vector3 dir;
	
	void Start () {
		// The components are all non-negative; axis then zeroes unwanted ones, for example forward
		// keeps only z.
		dir = new Vector3(Random.Range(0f,360f), Random.Range(0f,360f), Random.Range(0f,360f)).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity)
			transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
