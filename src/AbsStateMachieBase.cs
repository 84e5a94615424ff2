/*
 * Runs one current state of type T on a Unity component. SwichZhuanTai ends the old state before
 * StartZhuangTai makes the new one current and starts it. Unity's Update and LateUpdate are passed
 * to that state each frame while one is set.
 */
using BrireRel;
using UnityEngine;

public abstract class AbsStateMachieBase<T> : MonoBehaviour where T : IZhuangTai
{
    protected T _IZTCurZhuangTai;

    public void SwichZhuanTai(T curZhuanTai)
    {
        if (_IZTCurZhuangTai != null)
        {
            _IZTCurZhuangTai.ZhuangTaiEnd();
        }

        StartZhuangTai(curZhuanTai);
    }


    /// <summary>
    /// Does not end a state that is already current, so switch states through SwichZhuanTai.
    /// </summary>
    public void StartZhuangTai(T curZhuanTai)
    {
        _IZTCurZhuangTai = curZhuanTai;
        _IZTCurZhuangTai.ZhuanTaiStart();
    }


    public void RestartZhuangTai()
    {
        if (_IZTCurZhuangTai != null)
        {
            _IZTCurZhuangTai.ZhuangTaiRestart();
        }
    }


    protected void Update()
    {
        if (_IZTCurZhuangTai != null)
        {
            _IZTCurZhuangTai.InStateUpdateDo();
        }
    }


    protected void LateUpdate()
    {
        if (_IZTCurZhuangTai != null)
        {
            _IZTCurZhuangTai.InStatLateUpDateDo();
        }
    }
}
