/*
 * Drives a scripted high jump along the road. WaitToReadyPosition stores the jump geometry, forces
 * the road follower to a fixed forward speed, precomputes rise gravity and launch velocity, and
 * starts a countdown coroutine that ends with Player.CancelSuperJumpZhuangtai. While the jump is
 * armed, Update counts the remaining rise time down. Once the object is at or below the target
 * height, it disarms and re-solves gravity and velocity from the current height for the
 * AnyHeigthSuperJump callback. SuperJumpDown solves descent gravity from the Z distance left and
 * hands it to SetJumpDownYSpeed, and SetSpeedToOrigin restores the speed saved on entry.
 * IniteCallBack must run first, because the other paths dereference the road follower and
 * transform it supplies.
 */
using UnityEngine;
using System.Collections;
using System;

public class SuperJumpManagerNew : MonoBehaviour
{
    /// <summary>
    /// Set by WaitToReadyPosition. Cleared by Update at launch, or from outside through
    /// SetReadyToJump(false), which the trigger calls on exit.
    /// </summary>
    private bool readyToJump = false;
    //速度初始化
    float originSpeed;
    private bool superJumpRollcancle = false;
    /// <summary>
    /// The countdown runs 10% longer than the computed rise time, so a rise time of 0.909 s gives
    /// an upTime of 1.0 s.
    /// </summary>
    const float SJStateSJUpTimeBili = 1.1f;
    /// <summary>
    /// Forward speed, in units per second, forced on the road follower during the jump. The rise
    /// time is half of the jump's Z length covered at this speed.
    /// </summary>
    const float superJumpZSpeed = 33;

    SuperJumpData CurSuperJumpToolData = new SuperJumpData();

    Transform ManagerTransform;
    RoadFollower CurRoadFollower;

    /// <summary>
    /// 任意高度型大招CallBack
    /// </summary>
    Action<float, float, float> AnyHeigthSuperJump;
    /// <summary>
    /// 设置落地YSpeed
    /// </summary>
    Action<float, float> SetJumpDownYSpeed;
    //需要上升至
    float NeedReachHeight;

    public bool GetsuperJumpRollcancleState()
    {
        return superJumpRollcancle;
    }

    public void SetCurSuperJumpRollcancleState(bool isJumpRollCancel)
    {
        superJumpRollcancle = isJumpRollCancel;
    }
    public void SetReadyToJump(bool readyValue)
    {
        readyToJump = readyValue;
    }

    public bool GetiSReadToJump()
    {
        return readyToJump;
    }

    void Update()
    {
        if (readyToJump)
        {
            // Player.dt is subtracted every frame, even while waiting, so SjJumpUp solves over
            // whatever rise time is left.
            CurSuperJumpToolData.upTime -= Player.dt;
            // Waits while the object is still above the peak height; launch happens on the first
            // frame at or below it.
            if (ManagerTransform.position.y > NeedReachHeight)
            {
                return;
            }
            readyToJump = false;
            SjJumpUp();
        }
    }

    public void IniteCallBack(Action<float, float, float> PAnyHeigthSuperJump, Action<float, float> PSetJumpDownYSpeed, RoadFollower PCurRoadFollower,Transform PManagerTransform)
    {
        AnyHeigthSuperJump = PAnyHeigthSuperJump;
        SetJumpDownYSpeed = PSetJumpDownYSpeed;
        CurRoadFollower = PCurRoadFollower;
        ManagerTransform = PManagerTransform;
    }
    public void WaitToReadyPosition(float SuperJumpStartZposition, float SuperJumpHeight, float SuperJumpZLength, float SuperJumpStartYposition)
    {
        SetSuperJumpData(SuperJumpStartZposition, SuperJumpHeight, SuperJumpZLength, SuperJumpStartYposition);
        originSpeed = CurRoadFollower.speed;
        CurRoadFollower.speed = superJumpZSpeed;
        // With a Z length of 60 at speed 33, the whole jump lasts 60/33 ≈ 1.818 s, so the rise
        // takes half of that, ≈ 0.909 s.
        CurSuperJumpToolData.SuperJumpUpNeedTime = SuperJumpZLength / superJumpZSpeed * 0.5f;
        readyToJump = true;
        NeedReachHeight = SuperJumpStartYposition + SuperJumpHeight;
        CurSuperJumpToolData.upTime = CurSuperJumpToolData.SuperJumpUpNeedTime * SJStateSJUpTimeBili;
        // Constant deceleration that reaches zero vertical speed exactly at the peak: h = v·t/2
        // with v = -g·t gives g = -2h/t². For h = 15 and t = 0.909 this gives g ≈ -36.3 and v ≈
        // 33.0.
        CurSuperJumpToolData.JumpGravity = -2 * CurSuperJumpToolData.SuperJumpHeight / (CurSuperJumpToolData.SuperJumpUpNeedTime * CurSuperJumpToolData.SuperJumpUpNeedTime);
        CurSuperJumpToolData.JumpVelocityY = -CurSuperJumpToolData.JumpGravity * CurSuperJumpToolData.SuperJumpUpNeedTime;
        // Stopping by name before starting keeps a single countdown alive when the jump is
        // re-armed. The string-based start is what lets StopCoroutine(string) find it.
        StopCoroutine("StopSuperJumpZhuangtai");
        StartCoroutine("StopSuperJumpZhuangtai", CurSuperJumpToolData.upTime);
    }

    IEnumerator StopSuperJumpZhuangtai(float jumptime)
    {
        yield return new WaitForSeconds(jumptime);
        // Calls the shared player even when this manager belongs to a monster.
        Player.sharedPlayer().CancelSuperJumpZhuangtai();
    }

    public void SuperJumpDown()
    {
        // tNeedTime holds the current forward speed. The descent time is the Z distance left to
        // the jump's end divided by it: start 100, length 60, now at 130, speed 33 gives
        // (60-130+100)/33 ≈ 0.909 s.
        float tNeedTime = CurRoadFollower.speed;
        CurSuperJumpToolData.SuperJumpUpNeedTime = (CurSuperJumpToolData.SuperJumpZLength - ManagerTransform.position.z + CurSuperJumpToolData.SuperJumpStartZposition) / tNeedTime;
        // Starts the fall at zero vertical speed, so g = -2h/t² drops the full jump height over
        // exactly that remaining time; h = 15 with t = 0.909 gives g ≈ -36.3.
        CurSuperJumpToolData.JumpGravity = 2 * -CurSuperJumpToolData.SuperJumpHeight / (
                                                CurSuperJumpToolData.SuperJumpUpNeedTime *
                                                CurSuperJumpToolData.SuperJumpUpNeedTime);
        CurSuperJumpToolData.JumpVelocityY = 0;
        SetJumpDownYSpeed?.Invoke(CurSuperJumpToolData.JumpGravity, CurSuperJumpToolData.JumpVelocityY);
    }

    /// <summary>
    /// Restores the speed captured by the last WaitToReadyPosition. Before any jump, originSpeed is
    /// still 0.
    /// </summary>
    public void SetSpeedToOrigin()
    {
        CurRoadFollower.speed = originSpeed;
    }

    void SetSuperJumpData(float SuperJumpStartZposition, float SuperJumpHeight, float SuperJumpZLength, float SuperJumpStartYposition)
    {
        CurSuperJumpToolData.SuperJumpStartZposition = SuperJumpStartZposition;
        CurSuperJumpToolData.SuperJumpHeight = SuperJumpHeight;
        CurSuperJumpToolData.SuperJumpZLength = SuperJumpZLength;
        CurSuperJumpToolData.SuperJumpStartYposition = SuperJumpStartYposition;
    }

    /// <summary>
    /// Evaluates the rise curve at the current position. Elapsed time is the parent's Z distance
    /// past the start divided by the current speed, and the height is y0 + v·t + g·t²/2.
    /// </summary>
    float GetNowJumpHeigth()
    {
        float heigth = CurSuperJumpToolData.SuperJumpZLength;
        //实时Z
        float tNeedZ = ManagerTransform.parent.position.z - CurSuperJumpToolData.SuperJumpStartZposition;
        float tLenghtTimg = CurRoadFollower.speed;
        float tNeedTime = tNeedZ / tLenghtTimg;
        return (CurSuperJumpToolData.SuperJumpStartYposition
                        + CurSuperJumpToolData.JumpVelocityY * tNeedTime
                        + 0.5f * CurSuperJumpToolData.JumpGravity * tNeedTime * tNeedTime);
    }

    /// <summary>
    /// Re-solves the rise from where the object actually is. The remaining height is the jump
    /// height minus how far local Y already sits above the start Y, covered in the remaining
    /// upTime. Height 15, already 3 above the start, with upTime 0.8 gives g = -2·12/0.64 = -37.5
    /// and v = 30. The callback gets the absolute peak Y, and the countdown restarts with the
    /// remaining time.
    /// </summary>
    void SjJumpUp()
    {
        CurSuperJumpToolData.JumpGravity = -2 * (CurSuperJumpToolData.SuperJumpHeight - (ManagerTransform.localPosition.y - CurSuperJumpToolData.SuperJumpStartYposition)) / (CurSuperJumpToolData.upTime * CurSuperJumpToolData.upTime);
        CurSuperJumpToolData.JumpVelocityY = -CurSuperJumpToolData.JumpGravity * CurSuperJumpToolData.upTime;
        AnyHeigthSuperJump?.Invoke(CurSuperJumpToolData.JumpGravity, CurSuperJumpToolData.JumpVelocityY, CurSuperJumpToolData.SuperJumpStartYposition + CurSuperJumpToolData.SuperJumpHeight);
        StopCoroutine("StopSuperJumpZhuangtai");
        StartCoroutine("StopSuperJumpZhuangtai", CurSuperJumpToolData.upTime);
    }


}

/// <summary>
/// Mutable holder for the jump's geometry and solved physics; SuperJumpManagerNew overwrites it
/// each time the jump is armed, launched or brought down.
/// </summary>
public class SuperJumpData
{
    public float SuperJumpStartZposition;
    public float SuperJumpStartYposition;
    private float _SuperJumpHeight;
    public float SuperJumpZLength;
    public float SuperJumpUpNeedTime;
    public float JumpVelocityY;
    public float JumpGravity;
    public float upTime;

    public float SuperJumpHeight
    {
        get { return _SuperJumpHeight; }
        set { _SuperJumpHeight = value; }
    }
}
