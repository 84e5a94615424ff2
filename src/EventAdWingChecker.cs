/*
 * Drives the ad-wing countdown of the current and last event configs once per frame. Awake
 * publishes the instance as SharedInstance, refreshes both configs and subscribes to the
 * game-pause event. Update passes each config the seconds since the previous frame, and a
 * Stopwatch reset on resume keeps the paused span out of that figure.
 */
using System;
using System.Diagnostics;
using BrireRel;
using UnityEngine;

public class EventAdWingChecker : MonoBehaviour
{
    Stopwatch sw = new Stopwatch();

    private IHuoDongAdWingConfig mCurHuoDong => JinxServiceFactory.SharedJinxServiceFactory().GetCurHuoDongAdWingConfig();
    private IHuoDongAdWingConfig mLastHuoDong => JinxServiceFactory.SharedJinxServiceFactory().GetLastHuoDongAdWingConfig();

    public static void DestroyObj()
    {
        // Any exception is swallowed, so calling this when SharedInstance is null or already
        // destroyed does nothing.
        try
        {
            
            Destroy(SharedInstance.gameObject);
        }
        catch (Exception)
        {
            
        }
    }
    
    public static EventAdWingChecker SharedInstance;

    private void Awake()
    {
        SharedInstance = this;
        mCurHuoDong?.RefreshNextOpenHuoDongNeedShowADWing();
        mLastHuoDong?.RefreshNextOpenHuoDongNeedShowADWing();

        UIListenerData.ShareSingleTon.GameisPause.AddEvent(this, (isPause) =>
        {
            if (!isPause)
            {
                sw.Reset();
            }
        }, true);
    }

    private void Update()
    {
        // Stop, read, then Restart makes each reading the time between two Updates; after a Reset
        // the next frame passes 0 seconds.
        sw.Stop();
        double timer = sw.Elapsed.TotalSeconds;

        mCurHuoDong?.DoAdWingDaoJiShi(timer);
        mLastHuoDong?.DoAdWingDaoJiShi(timer);
        
        sw.Restart();
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            sw.Reset();
        }
    }

    private void OnDestroy()
    {
        UIListenerData.ShareSingleTon.GameisPause.RemoveEvent(this);
    }
}
