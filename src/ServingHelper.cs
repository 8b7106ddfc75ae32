/*
 * Exposes an inspector-set HolderInfo array; its Start and Update methods are empty.
 */
using UnityEngine;

public class ServingHelper : MonoBehaviour {

	public HolderInfo[] ServingHolders;

	void Start () {
	}
	
	void Update () {
	}
}
