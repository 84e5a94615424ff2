/*
 * Drives a role's speed data through DOTween. One tween eases one axis of the acceleration toward
 * a target and another eases one axis of the velocity. A third moves the target's local position
 * up by a distance. _CurSpeedData and _BakUpSpeedData come from GameSpeedDataManagerBase: the
 * position move clears the current speed and acceleration, then assigns the backup data back when
 * it completes. Starting an axis tween kills the previous tween of the same kind, so at most one
 * acceleration tween and one speed tween run at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameRoleDataSpeedDataManager : GameSpeedDataManagerBase
{
    //tween相关
    Tween _tweenJiaSuDu;
    Tween _tweenSuDu;
    Tween _tweenPos;


    /// <summary>
    /// Moves Target up by JuliS over Times seconds on local Y; e.g. from local y 2 with JuliS 3 it
    /// ends at y 5, an end point fixed when the call is made.
    /// </summary>
    protected void StartTweenJuLi(float JuliS, float Times, GameObject Target)
    {
        //当前Y需要给 0
        _CurSpeedData.Speed = Vector3.zero;
        _CurSpeedData.AddSpeed = Vector3.zero;

        _tweenPos = DOTween.To(() =>
        {
            return Target.transform.localPosition;
        },
          (Vector3 x) =>
          {
              Target.transform.localPosition = x;
          },
          new Vector3(Target.transform.localPosition.x, Target.transform.localPosition.y + JuliS, Target.transform.localPosition.z),
          Times).OnComplete(() =>
          {
              _CurSpeedData = _BakUpSpeedData;//移动完需要回到当前游戏的数据
          }); ;
    }
    /// <summary>
    /// 对同向速度运动加速度tween
    /// </summary>
    protected void StartJiaSuDuTween(DanZhouSpeedData TargetSpeedData, float jiaSuDuTweenTotalTime)
    {
        // Only the matching component of AddSpeed is tweened and the other two keep their values;
        // e.g. YAxis with SpeedValue -59.6 over 0.5 s eases AddSpeed.y from its current value to
        // -59.6. A direction outside the three cases leaves the previous tween running.
        switch (TargetSpeedData.CurSpeedDirection)
        {
            case SpeedDirection.XAxis:
                if (_tweenJiaSuDu != null)
                {
                    _tweenJiaSuDu.Kill();
                }
                _tweenJiaSuDu = DOTween.To(() => { return _CurSpeedData.AddSpeed.x; }, (float x) => { _CurSpeedData.AddSpeed.x = x; }, TargetSpeedData.SpeedValue, jiaSuDuTweenTotalTime);
                break;
            case SpeedDirection.YAxis:
                if (_tweenJiaSuDu != null)
                {
                    _tweenJiaSuDu.Kill();
                }
                _tweenJiaSuDu = DOTween.To(() => { return _CurSpeedData.AddSpeed.y; }, (float x) => { _CurSpeedData.AddSpeed.y = x; }, TargetSpeedData.SpeedValue, jiaSuDuTweenTotalTime);
                break;
            case SpeedDirection.ZAxis:
                if (_tweenJiaSuDu != null)
                {
                    _tweenJiaSuDu.Kill();
                }
                _tweenJiaSuDu = DOTween.To(() => { return _CurSpeedData.AddSpeed.z; }, (float x) => { _CurSpeedData.AddSpeed.z = x; }, TargetSpeedData.SpeedValue, jiaSuDuTweenTotalTime);
                break;
        }
    }

    /// <summary>
    /// 对同向速度dotween的处理，将速度 值运动给定时间加到 对应速度数上
    /// </summary>
    protected void StartSuDuTween(DanZhouSpeedData TargetSpeedData, float jiaSuDuTweenTotalTime)
    {
        // Same pattern as the acceleration tween, but applied to the matching component of Speed.
        switch (TargetSpeedData.CurSpeedDirection)
        {
            case SpeedDirection.XAxis:
                if (_tweenSuDu != null)
                {
                    _tweenSuDu.Kill();
                }
                _tweenSuDu = DOTween.To(() => { return _CurSpeedData.Speed.x; }, (float x) => { _CurSpeedData.Speed.x = x; }, TargetSpeedData.SpeedValue, jiaSuDuTweenTotalTime);
                break;
            case SpeedDirection.YAxis:
                if (_tweenSuDu != null)
                {
                    _tweenSuDu.Kill();
                }
                _tweenSuDu = DOTween.To(() => { return _CurSpeedData.Speed.y; }, (float x) => { _CurSpeedData.Speed.y = x; }, TargetSpeedData.SpeedValue, jiaSuDuTweenTotalTime);
                break;
            case SpeedDirection.ZAxis:
                if (_tweenSuDu != null)
                {
                    _tweenSuDu.Kill();
                }
                _tweenSuDu = DOTween.To(() => { return _CurSpeedData.Speed.z; }, (float x) => { _CurSpeedData.Speed.z = x; }, TargetSpeedData.SpeedValue, jiaSuDuTweenTotalTime);
                break;
        }
    }
    void OnDestroy()
    {
        // Killing the tweens stops their setters from writing speed data after this component is
        // destroyed.
        if (_tweenJiaSuDu != null)
        {
            _tweenJiaSuDu.Kill();
        }
        if (_tweenSuDu != null)
        {
            _tweenSuDu.Kill();
        }
    }
}
