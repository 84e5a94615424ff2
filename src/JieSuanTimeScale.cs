/*
 * Stores four callbacks registered by other code and invokes each one when its matching public
 * method is called, doing nothing if that slot is empty. It also sets Unity's global time scale,
 * and Skip puts it back to normal speed.
 */
using UnityEngine;

public class JieSuanTimeScale : MonoBehaviour
{

    /// <summary>
    /// Each setter replaces the stored callback rather than adding to it, so only the last one
    /// registered for a slot is invoked.
    /// </summary>
    System.Action mStartJieSuanLiuCheng;
    System.Action mOnFinishResultDongHua;
    System.Action mPlayWeaponAttackFPX;
    System.Action mPlayResultVO;
    void TimeSlow()
    {
        // Time.timeScale is global, so this slows all scaled time, not just this object: at 0.05,
        // one real second advances game time by 0.05 seconds, a twentieth of normal speed.
        Time.timeScale = 0.05f;
    }

    void TimeNormal()
    {
        Time.timeScale = 1f;
    }
    public void SetStartJieSuanLiuCheng(System.Action callBakc)
    {
        this.mStartJieSuanLiuCheng = callBakc;
    }
    public void SetOnFinishResultDongHua(System.Action callBack)
    {
        this.mOnFinishResultDongHua = callBack;
    }
    public void SetOnPlayWeaponAttackFPX(System.Action callBack)
    {
        this.mPlayWeaponAttackFPX = callBack;
    }
    public void SetOnPlayResultVO(System.Action callBack)
    {
        this.mPlayResultVO = callBack;
    }
    public void StartJieSuanLiuCheng()
    {
        this.mStartJieSuanLiuCheng?.Invoke();
    }
    public void OnFinishResultDongHua()
    {
        this.mOnFinishResultDongHua?.Invoke();
    }
    public void PlayWeaponAttackFPX()
    {
        this.mPlayWeaponAttackFPX?.Invoke();
    }
    public void PlayJieSuanVo()
    {
        this.mPlayResultVO?.Invoke();
    }
    /// <summary>
    /// Skip only restores the time scale to 1; it invokes none of the callbacks.
    /// </summary>
    public void Skip()
    {
        this.TimeNormal();
    }
}
