/*
 * Runs the weapon-try sequence: StartPlayWeaponTry plays the WeaponTry animation and locks
 * rotation, and WeaponTryStart moves the weapon and the second attachment to the try points.
 * StopWeaponTry moves them back, calls the finish callback once and restores rotation and time.
 * TimeSlow and TimeNormal switch the global time scale and the animator's update mode together.
 * The animator and callbacks given to StartPlayWeaponTry are kept in fields for these later steps.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 试用武器 节点修改
/// </summary>
public class WeaponPointChanger : MonoBehaviour {
    //默认战斗模式下 武器节点
    [SerializeField]Transform DefWeaponPoint;
    //武器试用模式下 武器节点
    [SerializeField]Transform OnWeaponInWeaponPoint;
    //默认战斗模式下 脱位节点
    [SerializeField]Transform DefTuoWeiPoint;
    //武器试用模式下 脱位节点
    [SerializeField]Transform OnWeaponInTuoWeiPoint;

    [SerializeField]GameobjectRotationControl rotationControl;

    bool NeedReturn;
    public void StartPlayWeaponTry(Animator _objAnimator,System.Action PlayWeaponAttackFPX,System.Action onFinish)
    {
        objAnimator = _objAnimator;
        mPlayWeaponAttackFPX = PlayWeaponAttackFPX;
        mOnFinish = onFinish;
        // Starts the state on layer 0 from normalized time 0, so a repeated call restarts it.
        _objAnimator.Play("WeaponTry", 0, 0);
        if (rotationControl!=null)
        {
            rotationControl.SetCanMove(false);
        }
    }
    public void StopWeaponTry()
    {
        WeaponTryStop();
        OnFinishWeaponIn();
        TimeNormal();
    }
    void WeaponTryStart()
    {
        TimeNormal();
        NeedReturn = true;

        // Only the first child of each point is moved; the weapon keeps scale 1 while the second
        // attachment is halved to 0.5.
        if (DefWeaponPoint.childCount>0)
        {
            var tmp = DefWeaponPoint.GetChild(0);
            if (tmp!=null)
            {
                tmp.parent = OnWeaponInWeaponPoint;
                tmp.localPosition = Vector3.zero;
                tmp.localEulerAngles = Vector3.zero;
                tmp.localScale = Vector3.one;
            }
        }

        if (DefTuoWeiPoint.childCount > 0)
        {
            var tmp = DefTuoWeiPoint.GetChild(0);
            if (tmp != null)
            {
                tmp.parent = OnWeaponInTuoWeiPoint;
                tmp.localPosition = Vector3.zero;
                tmp.localEulerAngles = Vector3.zero;
                tmp.localScale = Vector3.one*0.5f;
            }
        }
    }
    void WeaponTryStop()
    {
        // Parts move back only if WeaponTryStart ran since the last stop, so stopping twice, or
        // stopping without a start, leaves the hierarchy as it is.
        if (NeedReturn)
        {
            NeedReturn = false;
            if (OnWeaponInWeaponPoint.childCount > 0)
            {
                var tmp = OnWeaponInWeaponPoint.GetChild(0);
                if (tmp != null)
                {
                    tmp.parent = DefWeaponPoint;
                    tmp.localPosition = Vector3.zero;
                    tmp.localEulerAngles = Vector3.zero;
                    tmp.localScale = Vector3.one;
                }
            }

            if (OnWeaponInTuoWeiPoint.childCount > 0)
            {
                var tmp = OnWeaponInTuoWeiPoint.GetChild(0);
                if (tmp != null)
                {
                    tmp.parent = DefTuoWeiPoint;
                    tmp.localPosition = Vector3.zero;
                    tmp.localEulerAngles = Vector3.zero;
                    tmp.localScale = Vector3.one;
                }
            }
        }

        // Cleared after the call so the finish callback fires at most once per start.
        if (mOnFinish!=null)
        {
            mOnFinish();
            mOnFinish = null;
        }
    }

    void OnFinishWeaponIn()
    {
        if (rotationControl!=null)
        {
            rotationControl.SetCanMove(true);
        }
    }

    void TimeSlow()
    {
        if (objAnimator != null)
        {
            // Normal mode makes the animator follow timeScale, so at 0.05 one second of game time
            // takes twenty real seconds.
            objAnimator.updateMode = AnimatorUpdateMode.Normal;
        }

        Time.timeScale = 0.05f;
    }
    void TimeNormal()
    {
        Time.timeScale = 1;
        if (objAnimator != null)
        {
            // Unscaled mode keeps the animator at real-time speed regardless of Time.timeScale.
            objAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }

    public void PlayWeaponAttackFPX()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("GongjiVo_2", 1.0f, false);
        if (mPlayWeaponAttackFPX!=null)
        {
            mPlayWeaponAttackFPX();
        }
    }

    Animator objAnimator;
    System.Action mPlayWeaponAttackFPX;
    System.Action mOnFinish;
}
