/*
 * Keeps a one-way initialised flag: it turns true on the first check that finds any network, stays
 * true after that, and each check reports it.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// Unity Gaming Services：内购（JinxBillingService）之前要先初始化一次；没有网络时初始化不了，调用方稍后再试
/// </summary>
public class SDKUnityGameService : SingleTon<SDKUnityGameService>
{
    private bool isInitialized = false;

    public void CheckInitialize(Action<bool> callback)
    {
        // Checks made while offline leave the flag false and report false.
        if (!isInitialized && Application.internetReachability != NetworkReachability.NotReachable)
        {
            isInitialized = true;
        }
        callback?.Invoke(isInitialized);
    }
}
