/*
 * Sets Time.timeScale around attacks according to attack type. SetTimeScaleToFast records the type
 * and applies its fast scale, and in fever it also opens the input storage window.
 * SetTimeScaleToSlow applies the type's slow scale and schedules a return to normal after a
 * per-type delay. SetTimeScaleToNormal restores normalTimeScale and clears the recorded type to
 * NONE. The recorded type is the state these calls share, so the slow step has an effect only
 * after a fast call has set a type. SetFeverTimeScale and ResetData cancel any pending return and
 * set the scale directly.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FeverTimeScaleManager : MonoBehaviour
{
	private void Start()
	{
		this.nowAttackType = AttackType.NONE;
	}

	public void SetTimeScaleToFastForHugeMonster(GameObject monster, AttackType attackType)
	{
	}

	public void SetTimeScaleToFast(AttackType attackType)
	{
		// Only in fever does a fast attack also open the delayed input storage window in
		// FeverStorageInput.
		if (Player.sharedPlayer().isFever)
		{
			Player.sharedPlayer().feverModeManager.feverStorageInput.StartStorageOperate();
		}
		// The type is stored before the branch, so a later slow call and the return to normal use
		// the same type.
		this.nowAttackType = attackType;
		if (this.nowAttackType == AttackType.LEFTRIGHTATTACK)
		{
			this.TweenTimeScale(this.leftRigthFastTimeScale);
			return;
		}
		if (this.nowAttackType == AttackType.JUMP_ATTACK)
		{
			this.TweenTimeScale(this.jumpAttackFastTimeScale);
			return;
		}
		if (this.nowAttackType == AttackType.ROLL_ATTACK)
		{
			this.TweenTimeScale(this.rollAttackFastTimeScale);
			return;
		}
		if (this.nowAttackType == AttackType.AOE)
		{
			this.TweenTimeScale(this.aoeAttackFastTimeScale);
			return;
		}
		if (this.nowAttackType == AttackType.TREAD_ATTACK)
		{
			this.TweenTimeScale(this.downAttackFastTimeScale);
			return;
		}
		if (this.nowAttackType == AttackType.FORWARD_ATTACK)
		{
			this.TweenTimeScale(this.forwardAttackFastTimeScale);
			return;
		}
		if (this.nowAttackType == AttackType.PITCHDOWN_ATTACK)
		{
			this.TweenTimeScale(this.pitchdownAttackFastTimeScale);
			return;
		}
		// An unmatched type, including NONE, stays recorded after this log.
		Debug.LogError(".... now attack type is none .... ");
	}

	public void SetTimeScaleToSlow()
	{
		// Together with the next check, this lets the slow step run only in fever with a recorded
		// type; outside fever or with NONE it returns.
		if (!Player.sharedPlayer().isFever && this.nowAttackType != AttackType.NONE)
		{
			return;
		}
		if (this.nowAttackType == AttackType.NONE)
		{
			return;
		}
		if (this.nowAttackType == AttackType.LEFTRIGHTATTACK)
		{
			this.TweenTimeScale(this.leftRigthSlowTimeScale);
		}
		else if (this.nowAttackType == AttackType.JUMP_ATTACK)
		{
			this.TweenTimeScale(this.jumpAttackSlowTimeScale);
		}
		else if (this.nowAttackType == AttackType.ROLL_ATTACK)
		{
			this.TweenTimeScale(this.rollAttackSlowTimeScale);
		}
		else if (this.nowAttackType == AttackType.AOE)
		{
			this.TweenTimeScale(this.aoeAttackSlowTimeScale);
		}
		else if (this.nowAttackType == AttackType.TREAD_ATTACK)
		{
			this.TweenTimeScale(this.downAttackSlowTimeScale);
		}
		else if (this.nowAttackType == AttackType.FORWARD_ATTACK)
		{
			this.TweenTimeScale(this.forwardAttackSlowTimeScale);
		}
		else if (this.nowAttackType == AttackType.PITCHDOWN_ATTACK)
		{
			this.TweenTimeScale(this.pitchdownAttackSlowTimeScale);
		}
		// Restarting by name keeps a single pending return, and each new slow call pushes that
		// return back by the full delay.
		base.StopCoroutine("SetTimeScaleSlowToNormal");
		base.StartCoroutine("SetTimeScaleSlowToNormal");
	}

	private IEnumerator SetTimeScaleSlowToNormal()
	{
		// Fallback delay for a type that matches no branch.
		float delayTime = 0.01f;
		if (this.nowAttackType == AttackType.LEFTRIGHTATTACK)
		{
			delayTime = this.leftRigthSetTimeScaleSlowToNormalDelayTime;
		}
		else if (this.nowAttackType == AttackType.JUMP_ATTACK)
		{
			delayTime = this.jumpAttackSetTimeScaleSlowToNormalDelayTime;
		}
		else if (this.nowAttackType == AttackType.ROLL_ATTACK)
		{
			delayTime = this.rollAttackSetTimeScaleSlowToNormalDelayTime;
		}
		else if (this.nowAttackType == AttackType.AOE)
		{
			delayTime = this.aoeAttackSetTimeScaleSlowToNormalDelayTime;
		}
		else if (this.nowAttackType == AttackType.TREAD_ATTACK)
		{
			delayTime = this.downAttackSetTimeScaleSlowToNormalDelayTime;
		}
		else if (this.nowAttackType == AttackType.FORWARD_ATTACK)
		{
			delayTime = this.forwardAttackSetTimeScaleSlowToNormalDelayTime;
		}
		else if (this.nowAttackType == AttackType.PITCHDOWN_ATTACK)
		{
			delayTime = this.pitchdownAttackSetTimeScaleSlowToNormalDelayTime;
		}
		// This counts scaled time: with the left-right defaults the scale is 0.2 and the delay is
		// 0.2, so normal speed returns after about 1 real second.
		yield return new WaitForSeconds(delayTime);
		// Passes the recorded type back, so SetTimeScaleToNormal restores normalTimeScale and then
		// clears the type to NONE.
		this.SetTimeScaleToNormal(this.nowAttackType);
		yield break;
	}

	public void SetTimeScaleToNormal(AttackType attackType)
	{
		// Every listed type maps to normalTimeScale; NONE or an unknown type leaves the scale as
		// it is but still ends as NONE.
		this.nowAttackType = attackType;
		if (this.nowAttackType == AttackType.LEFTRIGHTATTACK)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		else if (this.nowAttackType == AttackType.JUMP_ATTACK)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		else if (this.nowAttackType == AttackType.ROLL_ATTACK)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		else if (this.nowAttackType == AttackType.AOE)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		else if (this.nowAttackType == AttackType.TREAD_ATTACK)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		else if (this.nowAttackType == AttackType.FORWARD_ATTACK)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		else if (this.nowAttackType == AttackType.PITCHDOWN_ATTACK)
		{
			this.TweenTimeScale(this.normalTimeScale);
		}
		this.nowAttackType = AttackType.NONE;
	}

	private void TweenTimeScale(float timeScaleEnd)
	{
		// Any running tween is killed first so it cannot overwrite the value set below.
		if (this.timeScaleTweener != null)
		{
			this.timeScaleTweener.Kill(false);
		}
		// While the scale is zero it stays at zero instead of being replaced, and an error is
		// logged.
		if (Time.timeScale == 0f)
		{
			Debug.LogError("why coroutine is do .....  ");
			return;
		}
		// The new scale takes effect at once, not over time.
		Time.timeScale = timeScaleEnd;
	}

	private void TimeScaleTweenUpDate()
	{
		Time.timeScale = this.nowTimeScale;
	}

	public void SetFeverTimeScale()
	{
		if (this.timeScaleTweener != null)
		{
			this.timeScaleTweener.Kill(false);
		}
		base.StopCoroutine("SetTimeScaleSlowToNormal");
		// Forces normalTimeScale and clears the type after cancelling any scheduled return.
		Time.timeScale = this.normalTimeScale;
		this.nowAttackType = AttackType.NONE;
	}

	public void ResetData()
	{
		if (this.timeScaleTweener != null)
		{
			this.timeScaleTweener.Kill(false);
		}
		base.StopCoroutine("SetTimeScaleSlowToNormal");
		// Unlike SetFeverTimeScale, this resets to a fixed 1 rather than to the inspector's
		// normalTimeScale.
		Time.timeScale = 1f;
		this.nowAttackType = AttackType.NONE;
	}

	private AttackType nowAttackType;

	private Tweener timeScaleTweener;

	[SerializeField]
	private float nowTimeScale;

	/// <summary>
	/// The fast, slow and delay values below are set per attack type in the inspector; delays are
	/// in scaled seconds.
	/// </summary>
	[SerializeField]
	private float normalTimeScale = 1f;

	[SerializeField]
	private float leftRigthFastTimeScale = 1.2f;

	[SerializeField]
	private float leftRigthSlowTimeScale = 0.2f;

	[SerializeField]
	private float leftRigthSetTimeScaleSlowToNormalDelayTime = 0.2f;

	[SerializeField]
	private float jumpAttackFastTimeScale = 1.2f;

	[SerializeField]
	private float jumpAttackSlowTimeScale = 0.8f;

	[SerializeField]
	private float jumpAttackSetTimeScaleSlowToNormalDelayTime = 0.2f;

	[SerializeField]
	private float rollAttackFastTimeScale = 1.2f;

	[SerializeField]
	private float rollAttackSlowTimeScale = 0.8f;

	[SerializeField]
	private float rollAttackSetTimeScaleSlowToNormalDelayTime = 0.2f;

	[SerializeField]
	private float aoeAttackFastTimeScale = 1f;

	[SerializeField]
	private float aoeAttackSlowTimeScale = 0.8f;

	[SerializeField]
	private float aoeAttackSetTimeScaleSlowToNormalDelayTime = 0.2f;

	[SerializeField]
	private float downAttackFastTimeScale = 1.2f;

	[SerializeField]
	private float downAttackSlowTimeScale = 0.8f;

	[SerializeField]
	private float downAttackSetTimeScaleSlowToNormalDelayTime = 0.2f;

	[SerializeField]
	private float forwardAttackFastTimeScale = 1.2f;

	[SerializeField]
	private float forwardAttackSlowTimeScale = 0.8f;

	[SerializeField]
	private float forwardAttackSetTimeScaleSlowToNormalDelayTime = 0.2f;

	[SerializeField]
	private float pitchdownAttackFastTimeScale = 1.2f;

	[SerializeField]
	private float pitchdownAttackSlowTimeScale = 0.8f;

	[SerializeField]
	private float pitchdownAttackSetTimeScaleSlowToNormalDelayTime = 0.2f;

	private float timeScaleTweenLastEnd = 1f;
}
