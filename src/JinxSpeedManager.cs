/*
 * Drives the road follower's speed with a hand-made linear tween that Update advances each frame.
 * While speedTweenDuration is negative no tween runs. A speed-up adds the player's bonus to a base
 * speed captured at the first start. Ending tweens back to the road follower's backup speed over
 * one second, or sets it at once. Start, end and tween-start calls return early while a super jump
 * is running or ready. A separate pair of methods gives a fixed attack boost and tweens it back.
 */
using UnityEngine;
using System.Collections;

public class JinxSpeedManager : MonoBehaviour
{
    /// <summary>
    /// Elapsed tween time in seconds; -1 means idle, and any value of 0 or more makes Update
    /// interpolate.
    /// </summary>
    private float speedTweenDuration = -1f;

    /// <summary>
    /// 加速时预存速度供降速用
    /// </summary>
    private float speedBackup = -1f;
    /// <summary>
    /// 加速时的目标速度
    /// </summary>
    private float endTweenSpeed;
    /// <summary>
    /// 加速过程中的初始速度
    /// </summary>
    private float startTweenSpeed;
    /// <summary>
    /// 加速总时长
    /// </summary>
    private float speedTweenTotalTime;

    /// <summary>
    /// 是否加速状态
    /// </summary>
    public bool isAccelerator = false;

    /// <summary>
    /// 加速滚轴过度时间
    /// </summary>
    private float transitionTime = 0f;

    /// <summary>
    /// 加速时所增速的值
    /// </summary>
    private float speedIncreaseFactor;

    /// <summary>
    /// 管理加速的开始
    /// </summary>
    public void OnRollAcceleratorStart(bool isNeedSpeedUp = true)
    {
        float endSpeed = 0f;//速度
        if(Player.sharedPlayer().IsSuperJumping() || Player.sharedPlayer().GetiSReadSuperJump())//超级跳跃跳的时候和超级跳跃在最高点的时候不处理速度
        {
            return;
        }
        // The base is captured only when unset, so repeated starts do not stack: with base 20 and
        // bonus 5, each start targets 25, not 30.
        if (speedBackup < 0f)
            speedBackup = Player.sharedPlayer().roadFollower.speedBackup;
        if (isNeedSpeedUp)
        {

            isAccelerator = true;

            speedIncreaseFactor = Player.GetPlayerAddSpeed();

            endSpeed = speedBackup + speedIncreaseFactor;

            Player.sharedPlayer().particleActiveManager.CreateAddSuduxian();

            Player.sharedPlayer().particleActiveManager.CreateAddSuduModelEffect();

            // transitionTime is 0, so the first Update with positive dt gets an infinite t and
            // snaps to the end speed.
            StartSpeedTween(endSpeed, transitionTime);
			Player.sharedPlayer().ingamedatamanager.AddUseSpeedUpTimes(1);
            GameBattleManager.instance.ShowGameSpeedUP();
        }


        // Runs even when isNeedSpeedUp is false, so a start without a boost still refreshes combo
        // timing and posts the effect notification.
        Player.sharedPlayer().RefrehsComboEndTimes();

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_SpeedupEffect);
    }

    /// <summary>
    /// 管理加速的结束
    /// </summary>
    public void OnRollAcceleratorEnd()
    {
        if (Player.sharedPlayer().IsSuperJumping() || Player.sharedPlayer().GetiSReadSuperJump())//超级跳跃跳的时候和超级跳跃在最高点的时候不处理速度
        {
            return;
        }
        speedTweenDuration = -1f;

        // The target is the road follower's own backup speed, not this class's speedBackup.
        endTweenSpeed = Player.sharedPlayer().roadFollower.GetSpeedBackUp();

        StartSpeedTween(endTweenSpeed, 1f);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Stop_SpeedupEffect);

        speedIncreaseFactor = 0;

        isAccelerator = false;

        // Reset to -1 so the next start captures the base again.
        speedBackup = -1f;
    }

    /// <summary>
    /// 管理加速的结束
    /// </summary>
    public void OnRollAcceleratorEndImmediately()
    {
        if (Player.sharedPlayer().IsSuperJumping() || Player.sharedPlayer().GetiSReadSuperJump())//超级跳跃跳的时候和超级跳跃在最高点的时候不处理速度
        {
            return;
        }
        speedTweenDuration = -1f;

        endTweenSpeed = Player.sharedPlayer().roadFollower.GetSpeedBackUp();

        // Sets the speed in one step with no tween, and the tween was already stopped above.
        Player.sharedPlayer().roadFollower.speed = endTweenSpeed;

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.Notify_Stop_SpeedupEffect);

        speedIncreaseFactor = 0;

        isAccelerator = false;

        speedBackup = -1f;
    }


    private void StartSpeedTween(float _endTweenSpeed, float _speedTweenTotalTime)
    {
        if (Player.sharedPlayer().IsSuperJumping() || Player.sharedPlayer().GetiSReadSuperJump())//超级跳跃跳的时候和超级跳跃在最高点的时候不处理速度
        {
            return;
        }

        // The tween starts from the current speed, so a new tween continues smoothly even
        // mid-tween.
        float currSpeed = Player.sharedPlayer().roadFollower.speed;

        startTweenSpeed = currSpeed;

        endTweenSpeed = _endTweenSpeed;

        speedTweenTotalTime = _speedTweenTotalTime;

        // Setting 0 is what activates interpolation in Update.
        speedTweenDuration = 0f;
    }


    /// <summary>
    /// Has no super-jump guard and leaves isAccelerator and speedBackup unchanged.
    /// </summary>
    public void EndSpeedTween()
    {
        speedTweenDuration = -1f;
        Player.sharedPlayer().roadFollower.speed = Player.sharedPlayer().roadFollower.GetSpeedBackUp();
    }


    private void Update()
    {
        // Paused frames do not advance the tween.
        if (speedTweenDuration >= 0 && !Player.sharedPlayer().isPause)
        {
            speedTweenDuration += Player.dt;

            // For example, start 25, end 20 and total 1s give 22.5 after 0.5s.
            float t = speedTweenDuration / speedTweenTotalTime;

            Player.sharedPlayer().roadFollower.speed = startTweenSpeed + (endTweenSpeed - startTweenSpeed) * t;

            // Clamps to the exact end speed and stops, because t can overshoot 1.
            if (t >= 1f)
            {
                Player.sharedPlayer().roadFollower.speed = endTweenSpeed;
                speedTweenDuration = -1f;
            }
        }
    }
    #region 降速
 
    /// <summary>
    /// Coroutine: waits the given seconds and then tweens back to the backup speed over
    /// ReduceSpeedTime.
    /// </summary>
    private IEnumerator ReduceSpeed(float times)
    {
        yield return new WaitForSeconds(times);
        StartSpeedTween(Player.sharedPlayer().roadFollower.GetSpeedBackUp(), ReduceSpeedTime);
    }

    /// <summary>
    /// 加速
    /// </summary>
    public void NEWSetAttackMonsterSpeed()
    {
        // Applied at once, with 8 added to the backup speed by default.
        Player.sharedPlayer().roadFollower.speed =Player.sharedPlayer().roadFollower.GetSpeedBackUp()+AttackMonsterAddSpeed;
    }

    /// <summary>
    /// 减速
    /// </summary>
    public void ReduceAttackMonsterSpeed()
    {
        StartSpeedTween(Player.sharedPlayer().roadFollower.GetSpeedBackUp(), ReduceSpeedTime);

    }
    /// <summary>
    /// Public, so Unity serializes it and it can be tuned in the Inspector.
    /// </summary>
    public float AttackMonsterAddSpeed = 8f;

   
    public float ReduceSpeedTime = 0.3f;

 
    #endregion


}
