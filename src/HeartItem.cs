using UnityEngine;

public class HeartItem : MonoBehaviour
{

    public HeartInfo[] heartInfo;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    /// <summary>
    /// HeartsController reads heartInfo[0].totalTime as the seconds until the next heart. timeLeft
    /// is not read here.
    /// </summary>
    [System.Serializable]
    public class HeartInfo
    {
        public float totalTime;
        public float timeLeft;
    }
}
