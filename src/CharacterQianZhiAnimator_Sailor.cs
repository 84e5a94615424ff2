/*
 * Sailor_Moon variant of the pre-animation. It activates exactly one of two objects depending on
 * the sexy-mode setting, and hides the animator object once the real character is revealed. The
 * sequence ends through a coroutine that waits for the longest particle effect under teXiaoParent
 * plus one second, then calls AllDongHuaFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.UI;

// Sailor_Moon
public sealed class CharacterQianZhiAnimator_Sailor : AbsCharacterQianZhiAnimator
{
    [SerializeField] private Transform teXiaoParent;
    [SerializeField] private GameObject gobjXiaoXiong;
    [SerializeField] private GameObject gobjDaXiong;

    protected override string stateName => "Sailor_Moon";

    public override void ShowCharacterQianZhiAnimator(Action showRealCharacter, ShanZhiZiTaiConfig data, Action allDongHuaFinish)
    {
        base.ShowCharacterQianZhiAnimator(showRealCharacter, data, allDongHuaFinish);
        var isSexy = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetUseSexyMode();

        gobjXiaoXiong.SetActive(!isSexy);
        gobjDaXiong.SetActive(isSexy);

        // The coroutine is started by name. StopAllCoroutines in OnDestroy then ends it, so the
        // finish callback does not fire after this object is destroyed.
        StartCoroutine(nameof(WaitFinishTeXiao));
    }
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    protected override void ShowRealCharacter()
    {
        base.ShowRealCharacter();
        animatorEventControl.SetActiveEx(false);
    }
    private IEnumerator WaitFinishTeXiao()
    {
        var array = teXiaoParent.FindComponentsInChild<ParticleSystem>(true);
        var durSum = 0f;
        // Keeps the longest single effect. For example, effects of 2+1 s and 1.5+3 s give 4.5, so
        // the wait is 5.5 s.
        for (int i = 0, e = array.Count; i < e; i++)
        {
            var jj = GetParticleDuration(array[i]);
            if (jj > durSum) { durSum = jj; }
        }
        yield return new WaitForSeconds(durSum + 1);
        AllDongHuaFinish();
    }

    private float GetParticleDuration(ParticleSystem ps)
    {
        // Duration plus the largest start lifetime covers a particle emitted at the very end of
        // the system's duration.
        return ps.main.duration + ps.main.startLifetime.constantMax;
    }
}
