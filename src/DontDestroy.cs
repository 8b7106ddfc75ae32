/*
 * Keeps this component's GameObject alive across scene loads, and logs each time it asks for this
 * on enable and on start.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{
	}

	void Start()
	{
        DontDestroyOnLoad(this);
        Debug.Log("Dont Destroy");
	}

    void OnEnable()
    {
        DontDestroyOnLoad(this);
        Debug.Log("Dont Destroy");
    }
}
