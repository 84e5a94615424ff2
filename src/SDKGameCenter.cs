/*
 * Signs in through a platform service chosen lazily, and m_isThird records whether the last
 * sign-in succeeded through it. Guest sign-in skips the platform and clears the flag.
 */
using System;
using UnityEngine;
using kenel.third;

/// <summary>
/// 平台账号登录（安卓 Google Play 游戏，iOS Game Center）：登录成功即第三方账号 m_isThird；游客或登录失败都照常进游戏
/// </summary>
public class SDKGameCenter : SingtonBasics<SDKGameCenter>
{
    public bool m_isThird;

    private GameCenter m_center;
    private GameCenter center
    {
        get
        {
            if (m_center == null)
            {
                // Every platform other than iPhone, including the editor, gets GGCenter.
                m_center = Application.platform == RuntimePlatform.IPhonePlayer ? (GameCenter)new IOSCenter() : new GGCenter();
            }
            return m_center;
        }
    }

    // 设备唯一标识，服务器用来认设备
    public string uuid
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public void SignIn(Action callback, bool isGuest = false)
    {
        if (isGuest)
        {
            m_isThird = false;
            callback?.Invoke();
            return;
        }
        center.SignIn(success =>
        {
            // The callback runs on failure too, so callers proceed either way and should check
            // m_isThird.
            m_isThird = success;
            callback?.Invoke();
        });
    }

    public void SignOut(Action callback)
    {
        center.SignOut();
        // Cleared whatever the platform call did.
        m_isThird = false;
        callback?.Invoke();
    }
}
