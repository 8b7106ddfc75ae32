/*
 * Gives a per-frame time step in deltaTimeReward: Time.deltaTime plus any seconds spent paused,
 * plus timeAfterLastRunReward. The value is static so other scripts can read it. DailyRewardTimer
 * reads it and resets timeAfterLastRunReward to zero.
 */
using System;
using UnityEngine;

public class DailyRewardTimeController : MonoBehaviour
{
    public static float deltaTimeReward;
    public static double timeAfterLastRunReward = 0;
    public static float PausedTimeReward;
    public static DateTime pausedTimeReward;
    public static bool bInitReward;
    public static DailyRewardTimeController _DailyRewardTimeController;

    void Awake()
    {
        // The first instance to wake becomes the static instance, and any later instance is
        // destroyed.
        if (_DailyRewardTimeController == null)
        {//if not, set instance to this
            _DailyRewardTimeController = this;
        }
        else if (_DailyRewardTimeController != this)
        {//if instance already exists and it's not this:
            DestroyImmediate(this.gameObject);
        }
    }
    void Start()
    {
        PausedTimeReward = 0.0f;
        bInitReward = true;
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        deltaTimeReward = Time.deltaTime;
        // Seconds spent paused are added once and then cleared; amounts of 0.01 seconds or less
        // stay waiting.
        if (PausedTimeReward > 0.01f)
        {
            deltaTimeReward += PausedTimeReward;
            PausedTimeReward = 0.0f;
        }
        // This amount is added on every frame and is not cleared here, so it keeps adding until
        // another script sets it to zero.
        if (timeAfterLastRunReward > 0.001f)
        {
            deltaTimeReward += (float)timeAfterLastRunReward;

        }
    }

    // Запоминаем время на момент закрытия приложения.
    public void OnApplicationPause(bool isPause)
    {
        if (isPause == true)
        {
            pausedTimeReward = System.DateTime.Now;
        }
        else if (bInitReward == true)
        {
            // Only runs after Start has set bInitReward. Example: paused for 2 minutes gives 120
            // seconds, which goes into the next frame's step.
            PausedTimeReward = (float)System.DateTime.Now.Subtract(pausedTimeReward).TotalSeconds;

        }
    }
}
