/*
 * Manages the five role state machines and coin pickup. It tracks the RoleCount level, which
 * drives each role's unlock, and the ChanNeng level, which sets the coin effect base. When a
 * WSPCoinCollider enters this trigger, the coin is picked up through ShiQuCoin. The result is
 * forwarded to the caller, and a coin effect is shown on each unlocked role. InitRoleManager
 * subscribes and OnCloseEvent unsubscribes, so they must be paired.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuRoleManager : MonoBehaviour
{
    [SerializeField] private WSPRoleStateMachie lettyRoleState;
    [SerializeField] private WSPRoleStateMachie kuLouRoleState;
    [SerializeField] private WSPRoleStateMachie jieTouRoleState;
    [SerializeField] private WSPRoleStateMachie lianRoleState;
    [SerializeField] private WSPRoleStateMachie workRoleState;

    private Action<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>, int, bool> mOnGetCoin; 
    /// <summary>
    /// Stays 0 until the first RoleCount event arrives. Until then no role passes the unlock check,
    /// so no coin effects are shown.
    /// </summary>
    private int curRoleLevel;
    /// <summary>
    /// Stays 0 until the first ChanNeng event arrives.
    /// </summary>
    private int addCoinBase;
    private WuSuoPuDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
    public void InitRoleManager(System.Action<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>, int, bool> onGetCoin)
    {
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.ChanNeng, OnChangeChanNengJiNengLevel);

        // Stored before the role machines are initialised, so it is ready before any pickup can
        // arrive.
        mOnGetCoin = onGetCoin;

        lettyRoleState.InitRoleStateMachie();
        kuLouRoleState.InitRoleStateMachie();
        jieTouRoleState.InitRoleStateMachie();
        lianRoleState.InitRoleStateMachie();
        workRoleState.InitRoleStateMachie();
    }

    public void OnCloseEvent()
    {
        lettyRoleState.OnCloseEvent();
        kuLouRoleState.OnCloseEvent();
        jieTouRoleState.OnCloseEvent();
        lianRoleState.OnCloseEvent();
        workRoleState.OnCloseEvent();

        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.ChanNeng, OnChangeChanNengJiNengLevel);
    }

    private void OnChangeRoleCountJiNengLevel(WuSuoPuJiNengConfig config)
    {
        // Cached so that OnGetCoin can apply the same unlock rule that each role's CheckUnlock
        // uses.
        curRoleLevel = config.NowLevelValue.JieFaLaoZheng();
        lettyRoleState.CheckUnlock(curRoleLevel);
        kuLouRoleState.CheckUnlock(curRoleLevel);
        jieTouRoleState.CheckUnlock(curRoleLevel);
        lianRoleState.CheckUnlock(curRoleLevel);
        workRoleState.CheckUnlock(curRoleLevel);
    }

    private void OnChangeChanNengJiNengLevel(WuSuoPuJiNengConfig config)
    {
        addCoinBase = config.NowLevelValue.JieFaLaoZheng();
    }

    private void OnTriggerEnter(Collider _collider)
    {
        // Colliders without a WSPCoinCollider are ignored.
        WSPCoinCollider coin = _collider.gameObject.GetComponent<WSPCoinCollider>();
        if (coin != null)
        {
            coin.ShiQuCoin(OnGetCoin);
        }
    }

    private void OnGetCoin(Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> coinState, int realAddCount, bool isTenMode)
    {
        // A null result is dropped before the caller's callback, so the caller never sees it.
        if(coinState == null)
        {
            return;
        }
        // The caller is notified of the whole result before any per-role effect, including for
        // roles that are still locked.
        mOnGetCoin?.Invoke(coinState, realAddCount, isTenMode);
        foreach(var pair in coinState)
        {
            // Only roles whose enum value is below curRoleLevel get an effect. For example, at
            // level 2, only roles with values 0 and 1 qualify.
            if((int)pair.Key < curRoleLevel) 
            {
                switch(pair.Key)
                {
                    case WuSuoPuRoleType.Letty:
                        lettyRoleState.ShowGetCoinEffect(pair.Value, addCoinBase);
                        break;
                    // FreeStyle is shown on the jieTou role machine. Role types not listed here
                    // get no effect.
                    case WuSuoPuRoleType.FreeStyle:
                        jieTouRoleState.ShowGetCoinEffect(pair.Value, addCoinBase);
                        break;
                    case WuSuoPuRoleType.Work:
                        workRoleState.ShowGetCoinEffect(pair.Value, addCoinBase);
                        break;
                    case WuSuoPuRoleType.KuLou:
                        kuLouRoleState.ShowGetCoinEffect(pair.Value, addCoinBase);
                        break;
                    case WuSuoPuRoleType.Lian:
                        lianRoleState.ShowGetCoinEffect(pair.Value, addCoinBase);
                        break;
                }
            }
        }
    }
}
