/*
 * Defines the contract for a state, plus a manager that holds one current state and passes Unity's
 * Update and LateUpdate on to it. SwichZhuanTai ends the old state before starting the new one.
 * StartZhuangTai starts a state without ending the previous one.
 */
using UnityEngine;
/// <summary>
/// 状态机类
/// 状态定义的接口
/// </summary>
public interface IZhuangTai {


     void ZhuanTaiStart();

    /// <summary>
    /// 状态结束
    /// </summary>
     void ZhuangTaiEnd();
    /// <summary>
    /// 状态重新开始
    /// </summary>
     void ZhuangTaiRestart();

     void InStateUpdateDo();

     void InStatLateUpDateDo();

     void PauseAnimation(bool isPause);

    /// <summary>
    /// A static interface method with a body; it returns 0.
    /// </summary>
    public static int GetJIEshu()
    {
        return 0;
    }
}

public class myclasstest
{
}

/// <summary>
/// 状态机基类
/// </summary>
public class StateMachieManagerBase : MonoBehaviour
{
  //对角色行为的控制
    protected IZhuangTai _IZTCurZhuangTai;

    //对角色行为的切换
    public void SwichZhuanTai(IZhuangTai curZhuanTai)
    {
        // The null check lets the first switch run when no state has been set yet.
        if (_IZTCurZhuangTai!=null)
        {
            _IZTCurZhuangTai.ZhuangTaiEnd();
        }
        StartZhuangTai(curZhuanTai);
    }

    //对角色行为的开启
    public void StartZhuangTai(IZhuangTai curZhuanTai)
    {
        _IZTCurZhuangTai = curZhuanTai;
        // The field is assigned before ZhuanTaiStart runs, so the manager already treats the new
        // state as current during its start.
        _IZTCurZhuangTai.ZhuanTaiStart();
    }

    //重新开启当前状态
    public void RestartZhuangTai()
    {
        if(_IZTCurZhuangTai!=null)
        {
            _IZTCurZhuangTai.ZhuangTaiRestart();
        }
    }

    protected void Update()
    {
        if(_IZTCurZhuangTai!=null)
        {
            _IZTCurZhuangTai.InStateUpdateDo();
        }
    }

    protected void LateUpdate()
    {
        if(_IZTCurZhuangTai != null)
        {
            _IZTCurZhuangTai.InStatLateUpDateDo();
        }
    }
}
