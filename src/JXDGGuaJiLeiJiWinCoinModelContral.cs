/*
 * Animates a coin flying to a target. StartTweenPos moves the coin to the position set by
 * IniteTargetVector3 and rotates it over 0.22 s, while shrinking it to half scale over 0.42 s. It
 * then plays a sound, deactivates the object and restores the transform captured in Awake.
 * StopTween, also run on disable and destroy, kills any running tweens and restores the transform.
 */
using DG.Tweening;
using UnityEngine;

public class JXDGGuaJiLeiJiWinCoinModelContral : MonoBehaviour
{
    private Vector3 TargetPos;
    private Vector3 origZuoBiao;
    private Vector3 Scale = Vector3.one * 0.5f;
    /// <summary>
    /// Target euler angles. Each component is tweened separately, so x and z sweep toward 360
    /// degrees.
    /// </summary>
    private Vector3 Rotation = new Vector3(360, 0, 360);
    private Vector3 origlocalEulerAngles;
    private Vector3 origlocalScale;
    private Tweener CurTween;
    private Tweener CurTween2;
    private Tweener CurTween3;

    private void Awake()
    {
        // Captured once, so after every flight the coin returns to the world position, rotation
        // and scale it had on Awake.
        origZuoBiao = transform.position;
        origlocalEulerAngles = transform.localEulerAngles;
        origlocalScale = transform.localScale;
    }

    #region 外部调用

    /// <summary>
    /// 初始化目标坐标
    /// </summary>
    /// <param name="TagetVecPos"></param>
    public void IniteTargetVector3(Vector3 TagetVecPos)
    {
        TargetPos = TagetVecPos;
    }

    /// <summary>
    /// 开始Tween动画
    /// </summary>
    public void StartTweenPos()
    {
        // Earlier tweens are killed first, so calling again mid-flight does not leave two tweens
        // driving the same transform.
        if (CurTween != null)
        {
            CurTween.Kill();
            CurTween = null;
        }
        if (CurTween2 != null)
        {
            CurTween2.Kill();
            CurTween2 = null;
        }
        if (CurTween3 != null)
        {
            CurTween3.Kill();
            CurTween3 = null;
        }
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_pick_up_coin");
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_pick_up_coin", 1f, false);
        // TargetPos must be set through IniteTargetVector3 first; until then it is Vector3.zero.
        CurTween = DOTween.To(
        () => transform.position,
        x => transform.position = x,
        TargetPos,
        0.22f
        );
        CurTween2 = DOTween.To(
              () => transform.localEulerAngles,
              x => transform.localEulerAngles = x,
              Rotation,
              0.22f
              );
        // Only this tween, the longest at 0.42 s, carries the completion callback, so TweenDoneDo
        // runs once after all three have ended.
        CurTween3 = DOTween.To(
            () => this.transform.localScale,
            x => this.transform.localScale = x,
            Scale,
            0.42f
            ).OnComplete(TweenDoneDo);
    }
    /// <summary>
    /// 结束动画
    /// </summary>
    public void StopTween()
    {
        if (CurTween != null)
        {
            CurTween.Kill();
            CurTween = null;
        }
        if (CurTween2 != null)
        {
            CurTween2.Kill();
            CurTween2 = null;
        }
        if (CurTween3 != null)
        {
            CurTween3.Kill();
            CurTween3 = null;
        }
        // The transform is restored even when the flight is cut short.
        TurnToOrigl();
    }

    public void OnDisable()
    {
        StopTween();
    }

    public void OnDestroy()
    {
        StopTween();
    }

    #endregion

    #region 私有方法

    private void TweenDoneDo()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("SFX_Enemy_Coin"); 
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_Enemy_Coin", 1f, false);
        this.gameObject.SetActive(false);
        TurnToOrigl();
    }



    private void TurnToOrigl()
    {
        transform.position = origZuoBiao;
        transform.localEulerAngles = origlocalEulerAngles;
        transform.localScale = origlocalScale;
    }
    #endregion
}
