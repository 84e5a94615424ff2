/*
 * Controls a tip window that shows progress toward a task reward icon: a slider, a "count /
 * target" label, the task icon and a button whose colour shows whether the reward can be claimed.
 * Callers fill it through the setters and open it with ShowWindows. CloseWindows runs the optional
 * close callback and then hides the window.
 */
using UnityEngine;
using BrireRel;
using System;
using YooAsset;

public class JinxGetUserICONByMissonTips : WindowBase
{
    [SerializeField]
    private UISlider SliMissonJindu;
    [SerializeField]
    private UILabel LabMissonJinduText;
    [SerializeField]
    private UISprite SprMissoinICON;
    [SerializeField]
    private GameObject GobjGetICONbyMissonWindows;

    private Action CloseWindowsCallBack;

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    /// <summary>
    /// Float division: 3 of 10 gives 0.3. A zero target gives Infinity, or NaN when count is also
    /// zero.
    /// </summary>
    public void SetJinduSlider(float _count, float _targetcount)
    {
        float _fcout = ((float)_count) / (float)_targetcount;
        UIViewEx.SetValueEx(SliMissonJindu, _fcout);
    }
    public void SetMissoinTypeICON(string SprName)
    {
        SetUISprName(SprMissoinICON, SprName);
    }
    public void SetJinduText(string _count, string _targetcount)
    {
        SetUILabText(LabMissonJinduText, _count + " / " + _targetcount);
    }
    public void SetBuyButtonBgColor(bool CanGet)
    {
        // Red when claimable, grey otherwise.
        SetButtonBgColor(CanGet ? new Color32(255, 0, 0, 255) : new Color32(86, 86, 86, 255));
    }
    public void SetCloseWindowsCallBack(Action _CloseWindowsCallBack)
    {
        CloseWindowsCallBack = _CloseWindowsCallBack;
    }
    public void CloseWindows()
    {
        // The callback is not cleared, so it runs again on every later close.
        if (CloseWindowsCallBack != null)
        {
            CloseWindowsCallBack();
        }
        GobjGetICONbyMissonWindows.SetActive(false);
    }
    public void ShowWindows()
    {
        mAudioService.PlayYinXiao("KejiTaskIn", 0.6f);
        GobjGetICONbyMissonWindows.SetActive(true);
    }
    /// <summary>
    /// Forwards to the inherited callFunc, if one is set.
    /// </summary>
    public sealed override void ClickButton()
    {
        if (callFunc != null)
        {
            callFunc();
        }
    }
}
