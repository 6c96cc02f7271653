using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs scheduled actions once their game time has come; UnityCallSDK.Update ticks it every frame.
/// </summary>
public static class TimerScheduler
{
    static float now;
    static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();

    public static void Schedule(float delay, Action action)
    {
        timers.Add(new KeyValuePair<float, Action>(now + delay, action));
    }

    public static void Tick()
    {
        now += Time.deltaTime;
        foreach (var timer in timers.FindAll(t => t.Key <= now))
        {
            timers.Remove(timer);
            timer.Value();
        }
    }
}
