/*
 * Login choice window that stores two callbacks through SetChooseLoginCallback and invokes the
 * matching one, if set, from its private choice handlers.
 */
using System;
using UnityEngine;

public class MooncakeChooseLoginWindow : WindowManagerBase
{
    private Action mOnChooseSunnyLogin;
    private Action mOnChooseMCLogin;
    public void SetChooseLoginCallback(Action onChooseSunnyLogin, Action onChooseMCLogin)
    {
        mOnChooseSunnyLogin = onChooseSunnyLogin;
        mOnChooseMCLogin = onChooseMCLogin;
    }

    private void OnChooseMonnCakeLogin()
    {
        mOnChooseMCLogin?.Invoke();
    } 
    
    private void OnChooseBrireRelLogin()
    {
        mOnChooseSunnyLogin?.Invoke();
    }
}
