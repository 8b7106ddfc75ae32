/*
 * Plays the assigned mud particle system when PlayParticle is called.
 */
using UnityEngine;

public class WorkerScript : MonoBehaviour 
{
	public ParticleSystem mudParticle;

	void Start () {
	}
	public void PlayParticle()
	{
		mudParticle.Play ();
	}	
}
