/*
 * Plays flying-coin effects for the roles that have been unlocked and reports the coin gain
 * afterwards. It tracks the RoleCount level through a listener added in InitWuSuoPuGetCoinEffect
 * and removed in OnCloseEvent. ShowGetCoinEffect stores the gain, then starts one fly effect per
 * role that passes the level filter. When the FreeStyle effect finishes, the max or add callback
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(WuSuoPuGetCoinEffectUIView))]
public class WuSuoPuGetCoinEffectUIViewModel : ViewModeBase<WuSuoPuGetCoinEffectUIView>
{
    private WuSuoPuDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); } }
    private int curAddCount;
    private bool curIsTenMode;
    private Action<int, bool> mShowAddEffect;
    private Action mShowMaxEffect;

    /// <summary>
    /// Updated only by RoleCount level events, so it stays 0 until the first event arrives.
    /// </summary>
    private int curRoleLevel;

    public void InitWuSuoPuGetCoinEffect(Action<int, bool> ShowAddEffect, Action ShowMaxEffect)
    {
        mShowAddEffect = ShowAddEffect;
        mShowMaxEffect = ShowMaxEffect;
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
    }

    void OnChangeRoleCountJiNengLevel(WuSuoPuJiNengConfig config)
    {
        curRoleLevel = config.NowLevelValue.JieFaLaoZheng();
    }

    public void ShowGetCoinEffect(Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> coinState, int realAddCount, bool isTenMode, bool canPlayAudio)
    {
        // A null or empty dictionary changes nothing, including the stored count and mode.
        if (coinState != null && coinState.Count > 0)
        {
            curAddCount = realAddCount;
            curIsTenMode = isTenMode;
            foreach (var item in coinState)
            {
                // Only roles whose enum value is below curRoleLevel fly; with curRoleLevel 2, only
                // values 0 and 1 qualify.
                if ((int)item.Key < curRoleLevel)
                {
                    switch (item.Key)
                    {
                        case WuSuoPuRoleType.Letty: mUIView.ShowFlyCoinLetty(item.Value, canPlayAudio); break;
                        // Only FreeStyle gets the finish callback, so the add or max effect fires
                        // only when FreeStyle is in coinState and passes the filter.
                        case WuSuoPuRoleType.FreeStyle: mUIView.ShowFlyCoinFreeStyle(item.Value, canPlayAudio, OnFinishDongHua); break;
                        case WuSuoPuRoleType.Work: mUIView.ShowFlyCoinWork(item.Value, canPlayAudio); break;
                        case WuSuoPuRoleType.KuLou: mUIView.ShowFlyCoinKuLou(item.Value, canPlayAudio); break;
                        case WuSuoPuRoleType.Lian: mUIView.ShowFlyCoinLian(item.Value, canPlayAudio); break;
                    }
                }
            }
        }
    }

    void OnFinishDongHua()
    {
        // A gain of 0 shows the max effect; for example, 3 calls mShowAddEffect with 3 and the
        // stored mode.
        if (curAddCount == 0)
        {
            mShowMaxEffect?.Invoke();
        }
        else {
            mShowAddEffect?.Invoke(curAddCount, curIsTenMode);
        }
        
    }

}
