using System;
using UnityEngine;

/// <summary>
/// Time source for the event and infinite-lives countdowns (EventTimer, InfiniteEnergy).
/// deltaTime is the frame time plus any pause gap, plus the offline gap in timeAfterLastRun until
/// a reader resets it to 0. Only the first instance is kept.
/// </summary>
public class EventTimerController : MonoBehaviour
{
    public static float deltaTime;
    public static double timeAfterLastRun = 0;
    public static float PausedTime;
    public static DateTime pausedTime;
    public static bool bInit;
    public static EventTimerController _EventTimerController;

    void Awake()
    {
        if (_EventTimerController == null)
        {
            _EventTimerController = this;
        }
        else if (_EventTimerController != this)
        {
            DestroyImmediate(this.gameObject);
        }
    }
    void Start()
    {
        PausedTime = 0.0f;
        bInit = true;
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        deltaTime = Time.deltaTime;
        if (PausedTime > 0.01f)
        {
            deltaTime += PausedTime;
            PausedTime = 0.0f;
        }
        if (timeAfterLastRun > 0.001f)
        {
            deltaTime += (float)timeAfterLastRun;
        }
    }

    public void OnApplicationPause(bool isPause)
    {
        if (isPause == true)
        {
            pausedTime = System.DateTime.Now;
        }
        else if (bInit == true)
        {
            PausedTime = (float)System.DateTime.Now.Subtract(pausedTime).TotalSeconds;
        }
    }
}
