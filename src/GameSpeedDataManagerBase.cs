/*
 * Keeps a target velocity (Speed) and an acceleration (AddSpeed) for one Rigidbody and applies
 * them on every physics step. FixedUpdate first moves the target speed by the acceleration. It
 * then adds the acceleration as a force and replaces the body's velocity with a SmoothDamp step
 * from its earlier velocity toward the target, so the body chases the target rather than jumping
 * to it. A backup pair can be restored with RestBackUpSpeed. The single-axis methods add to or set
 * one component, chosen by SpeedDirection.
 */
using UnityEngine;



public class GameSpeedDataManagerBase : MonoBehaviour {

    //速度数据
    protected GameSpeedData _CurSpeedData = new GameSpeedData();//当前速度
    protected GameSpeedData _BakUpSpeedData = new GameSpeedData();//备份速度
    //获取当前刚体角色
    private Rigidbody _curRigidBody;

    //是否处于暂停状态
    public bool isPause = false;

    //初始化速度管理器
    public virtual void IniteSpeedData(GameSpeedData curSpeedData, GameSpeedData backUpSpeed, Rigidbody curRigidBody)
    {
        // New instances are filled field by field from the arguments, not the argument objects
        // stored.
        _CurSpeedData = new GameSpeedData();
        _BakUpSpeedData = new GameSpeedData();

        _CurSpeedData.Speed = curSpeedData.Speed;
        _CurSpeedData.AddSpeed = curSpeedData.AddSpeed;

        _BakUpSpeedData.Speed = backUpSpeed.Speed;
        _BakUpSpeedData.AddSpeed = backUpSpeed.AddSpeed;
        _curRigidBody = curRigidBody;
    }

    //更新获取当前速度
    void FixedUpdate()
    {
        if (isPause) return;
        if (_CurSpeedData.AddSpeed != Vector3.zero)
        {
            // Unscaled time keeps the target changing at the same rate whatever Time.timeScale is;
            // with AddSpeed (0,-10,0) and a 0.02 s step, Speed.y drops by 0.2.
            _CurSpeedData.Speed += _CurSpeedData.AddSpeed * Time.unscaledDeltaTime;
        }
        Vector3 BakVelocity = _curRigidBody.velocity;
        // The force is gathered now and applied by the physics step after FixedUpdate, so it acts
        // on top of the velocity assigned below.
        _curRigidBody.AddForce(_CurSpeedData.AddSpeed, ForceMode.Acceleration);
        // Reset to zero on every step, so SmoothDamp carries no momentum between steps; with 0.1 s
        // smoothing, each step closes only part of the gap to Speed.
        Vector3 RefVelocity = Vector3.zero;

        _curRigidBody.velocity = Vector3.SmoothDamp(BakVelocity, _CurSpeedData.Speed, ref RefVelocity, 0.1f);
    }

    //设置备份当前速度
    public void SetBackUpSpeedData(GameSpeedData backUpSpeed)
    {
        _BakUpSpeedData = backUpSpeed;
    }

    //设置角色目前速度
    public virtual void SetCurSuDu(Vector3 speedValue)
    {
        _CurSpeedData.Speed = speedValue;
    }

    //设置角色目前加速度加速度
    public virtual void SetCurJiaSuDu(Vector3 addSpeedValue)
    {
        _CurSpeedData.AddSpeed = addSpeedValue;
    }

    //设置角色当前速度前添加速度
    public virtual void AddCurJiaSuDu(Vector3 addValue)
    {
        // Adds to the target speed, not to the acceleration.
        _CurSpeedData.Speed += addValue;
    }

    //设置角色当前加速度添加加速度
    public virtual void AddCurSpeed(Vector3 addValue)
    {
        // Adds to the acceleration, not to the target speed.
        _CurSpeedData.AddSpeed += addValue;
    }

    //重置角色当前速度
    public void RestBackUpSpeed()
    {
        // Builds a new instance holding the backup values, so later edits to the current data do
        // not write into _BakUpSpeedData.
        _CurSpeedData = new GameSpeedData { Speed = _BakUpSpeedData.Speed, AddSpeed = _BakUpSpeedData.AddSpeed };
    }

    //获取角色目前速度
    public Vector3 GetCurSpeed()
    {
        return _CurSpeedData.Speed;
    }

    //单轴控制器速度的设置:
    public virtual void AddCurDanZhouSuDu(DanZhouSpeedData curAddSpeedData)
    {
        // Adds to one component of the target speed; any direction outside the three axes falls to
        // default and leaves it unchanged.
        switch (curAddSpeedData.CurSpeedDirection)
        {
            case SpeedDirection.XAxis:
                _CurSpeedData.Speed.x += curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.YAxis:
                _CurSpeedData.Speed.y += curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.ZAxis:
                _CurSpeedData.Speed.z += curAddSpeedData.SpeedValue;
                break;
            default:
                break;
        }
    }

    //单轴控制器设置速度
    public virtual void SetCurDanZhouSuDu(DanZhouSpeedData curAddSpeedData)
    {
        // Sets one component of the target speed; the other two components keep their values.
        switch (curAddSpeedData.CurSpeedDirection)
        {
            case SpeedDirection.XAxis:
                _CurSpeedData.Speed.x = curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.YAxis:
                _CurSpeedData.Speed.y = curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.ZAxis:
                _CurSpeedData.Speed.z = curAddSpeedData.SpeedValue;
                break;
            default:
                break;
        }
    }

    //添加单轴速度数据加速度数据
    public virtual void AddCurDanZhouJiaSuDu(DanZhouSpeedData curAddSpeedData)
    {
        // Adds to one component of the acceleration, which FixedUpdate then builds into Speed over
        // time.
        switch (curAddSpeedData.CurSpeedDirection)
        {
            case SpeedDirection.XAxis:
                _CurSpeedData.AddSpeed.x += curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.YAxis:
                _CurSpeedData.AddSpeed.y += curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.ZAxis:
                _CurSpeedData.AddSpeed.z += curAddSpeedData.SpeedValue;
                break;
            default:
                break;
        }
    }

    //设置单轴速度数据加速度数据
    public virtual void SetCurDanZhouJiaSuDu(DanZhouSpeedData curAddSpeedData)
    {
        // Sets one component of the acceleration; for example, YAxis with -9.8 replaces only
        // AddSpeed.y.
        switch (curAddSpeedData.CurSpeedDirection)
        {
            case SpeedDirection.XAxis:
                _CurSpeedData.AddSpeed.x = curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.YAxis:
                _CurSpeedData.AddSpeed.y = curAddSpeedData.SpeedValue;
                break;
            case SpeedDirection.ZAxis:
                _CurSpeedData.AddSpeed.z = curAddSpeedData.SpeedValue;
                break;
            default:
                break;
        }
    }
}
