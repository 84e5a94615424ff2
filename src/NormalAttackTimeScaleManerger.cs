/*
 * Sets Unity's global Time.timeScale from the current attack type and later returns it to 1.
 * SetTimeScaleToFast gives 2.5 for left-right, roll, forward and pitch-down attacks, 2 for jump
 * attacks and 1 for AOE and tread attacks, and sets isChangeSpeed. SetTimeScaleToNormal always
 * writes 1. NormalizedTimeScale writes 1 only when the flag is set, then clears it.
 */
using UnityEngine;
using DG.Tweening;

public class NormalAttackTimeScaleManerger : MonoBehaviour {
    private float normalTimeScale = 1;
    private float FastTimeScale = 2.5f;
    private float AoeFastTimeScale = 1;
    private float CaiTouFastTimeScale = 1;
    private float ShangTiaoTimeScale = 2f;

    AttackType nowAttackType;
    AttackType lastAttackType;

	[HideInInspector]
	public bool isChangeSpeed = false;

    void Start()
    {
        nowAttackType = AttackType.NONE;
        lastAttackType = AttackType.NONE;
    }

    /// <summary>
    /// 左右平A、翻滚等使用
    /// </summary>
    /// <param name="attackType"></param>
    public void SetTimeScaleToFast(AttackType attackType)
    {
        nowAttackType = attackType;
        lastAttackType = attackType;
        // A type not in this chain leaves the scale untouched but still sets isChangeSpeed. For
        // JUMP_ATTACK the scale becomes 2, so a one-second clip plays in half a second of real
        // time.
        if (nowAttackType == AttackType.LEFTRIGHTATTACK)
        {
            TweenTimeScale(FastTimeScale);
        }
        else if (nowAttackType == AttackType.JUMP_ATTACK)
        {
            TweenTimeScale(ShangTiaoTimeScale);
        }
        else if (nowAttackType == AttackType.ROLL_ATTACK)
        {
            TweenTimeScale(FastTimeScale);
        }
        else if (nowAttackType == AttackType.AOE)
        {
            TweenTimeScale(AoeFastTimeScale);
        }
        else if (nowAttackType == AttackType.TREAD_ATTACK)
        {
            TweenTimeScale(CaiTouFastTimeScale);
        }
        else if (nowAttackType == AttackType.FORWARD_ATTACK)
        {
            TweenTimeScale(FastTimeScale);
        }
        else if (nowAttackType == AttackType.PITCHDOWN_ATTACK)
        {
            TweenTimeScale(FastTimeScale);
        }
		isChangeSpeed = true;
    }

    public void SetTimeScaleToNormal()
    {
        // Leaves isChangeSpeed set, so a later NormalizedTimeScale still writes 1 and clears it.
        nowAttackType = AttackType.NONE;

        TweenTimeScale(normalTimeScale);
    }

    void TweenTimeScale(float timeScaleEnd)
    {
        // Takes effect at once for all scaled-time code. Tweens set with SetUpdate(true), as
        // MyTweenScale does with No_TimeScale, are not affected.
        Time.timeScale = timeScaleEnd;
    }

	public void NormalizedTimeScale()
	{
		if (isChangeSpeed == false) {
			return;		
		}
		Time.timeScale = normalTimeScale;
        isChangeSpeed = false;

	}
    
}
