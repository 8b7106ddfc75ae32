/*
 * On each enable, holds emission off on all child particle systems for one frame, then re-enables
 * and replays them with their children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;
	
	void OnEnable()
	{
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(var system in systems)
		{
			system.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame ()
	{
		yield return null;
		
		foreach(var system in systems)
		{
			system.enableEmission = true;
			system.Play(true);
		}
	}
}
