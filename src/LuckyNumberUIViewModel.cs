/*
 * Controls the lucky-number roll. InitNumberVM binds two numbers to the view and loads today's
 * value through the data manager. StartRollNumber then runs a coroutine that shows random numbers,
 * and ForceStopRollNumber sets the final number. The private animation hooks freeze MyButton and
 * later unfreeze it before calling the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(LuckyNumberUIView))]
public class LuckyNumberUIViewModel : ViewModeBase<LuckyNumberUIView>
{
    /// <summary>
    /// Looked up from the factory on every access, so no reference is kept here.
    /// </summary>
    private LuckyNumberHDDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager(); } }
    BindableProperty<int> curChouQuXingYunShuZi = new BindableProperty<int>(true, 0);
    BindableProperty<int> curJinRiXingYunShuZi = new BindableProperty<int>(true, 0);

    private int mFinalShuZi = 0;
    private float onceMiao = 0.01f;
    private float totalMiao = 0;
    private float curMiao = 0;

    private Action mOnStartCheckFaJiang;

    /// <summary>
    /// Stops the roll coroutine so it does not keep writing to the view after this object is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Bindings are added here, so numbers set before this call do not reach the view.
    /// </summary>
    public void InitNumberVM(Action onStartCheckFaJiang)
    {
        mOnStartCheckFaJiang = onStartCheckFaJiang;
        curChouQuXingYunShuZi.AddEvent(mUIView.SetChouQuXingYunShuZi);
        curJinRiXingYunShuZi.AddEvent(mUIView.SetJinRiXingYunShuZi);
        RefreshJinRiXingYunShuZi();
    }

    public void StartRollNumber(float time, int finalShuZi)
    {
        mFinalShuZi = finalShuZi;
        totalMiao = time;
        curMiao = 0;
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_ExpUp", 1, false);
        // The coroutine is started by name so that ForceStopRollNumber can stop it with
        // StopCoroutine by the same name.
        StartCoroutine(nameof(ChouQuLiuCheng));
    }

    public void RefreshJinRiXingYunShuZi()
    {
        curJinRiXingYunShuZi.Value = (FaLaoHuHang.JieFaLaoZheng(dataManager.GetJinRiXingYunShuZi()));
    }

    public void ForceStopRollNumber()
    {
        StopCoroutine(nameof(ChouQuLiuCheng));
        curChouQuXingYunShuZi.Value = mFinalShuZi;
        mUIView.PlayAnimation(mFinalShuZi == curJinRiXingYunShuZi.Value);
    }

    /// <summary>
    /// The loop counts fixed 0.01 steps instead of real time. For example, time 1.5 gives about 150
    /// ticks, and frames longer than 0.01 s make it run longer. It never writes mFinalShuZi; only
    /// ForceStopRollNumber does.
    /// </summary>
    private IEnumerator ChouQuLiuCheng()
    {
        while (curMiao < totalMiao)
        {
            curChouQuXingYunShuZi.Value = RandomEx.ForLoopNext(0, 99);
            curMiao += onceMiao;
            yield return new WaitForSeconds(onceMiao);
        }
    }

    private void OnStartDongHua()
    {
        MyButton.isFreeze = true;
        
    }

    private void PlayBingo()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_BINGO", 1, false);
        
    }

    private void PlayAttack()
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_Attack0", 1, false);

    }

    /// <summary>
    /// Clears the static freeze flag that OnStartDongHua set, then runs the callback stored by
    /// InitNumberVM, if there is one.
    /// </summary>
    private void OnStopDongHua()
    {
        MyButton.isFreeze = false;
        mOnStartCheckFaJiang?.Invoke();
    }
}
