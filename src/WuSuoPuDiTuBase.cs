/*
 * Base for map points. InitTiDu stores a pickup callback and subscribes to RoleCount level
 * changes, which keep curRoleLevel current for subclasses. OnCloseEvent must run to remove that
 * subscription.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class WuSuoPuDiTuBase : MonoBehaviour
{
    protected int curRoleLevel;

    protected Action mOnShiQuCoin;

    protected WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    public virtual void InitTiDu(Action onShiQuCoin)
    {
        mOnShiQuCoin = onShiQuCoin;
        dataManager.RegisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel, -1, true);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterJiNengLevelEvent(WuSuoPuJiNengType.RoleCount, OnChangeRoleCountJiNengLevel);
    }

    private void OnChangeRoleCountJiNengLevel(WuSuoPuJiNengConfig config)
    {
        // JieFaLaoZheng turns the config's NowLevelValue into the level that subclasses compare
        // role enum values against.
        curRoleLevel = config.NowLevelValue.JieFaLaoZheng();
    }
}
