/*
 * Hosts the normal and JinLi recharge-reward sections and merges their claimable states into one
 * tab red point. Each section reports through its own setter, which stores a flag and re-invokes
 * the tab callback with the OR of all three flags. A separate callback is forwarded when every
 * reward is claimed. InitLeiChongItem must run first, because it stores the callbacks that the
 * setters and the forwarder invoke.
 */
using System;
using UnityEngine;

public class DianQuanLeiChongManager : MonoBehaviour
{
    [SerializeField]
    private DianQuanLeiChongItemUIViewModel LeiChongItem;//普通累充
    [SerializeField]
    private DianQuanJinLiLeiChongManager JinLiLeiChongManager;//金砾特殊累充
    [SerializeField]
    protected DianQuanXianShiLeiChongManager XianShiLeiChongManager;

    private Action<bool> mRefreshYeQianRedPoint; //设置当前页签红点
    private Action mOnGetAllLeiChongCallback;//当累充全部领取时刷新UI

    // 以下三个bool值决定当前领取页签是否显示红点
    private bool haveNormalLeiChongCanGet = false;//已经完成累充，但是没有领取奖励
    private bool haveSpecialLeiChongCanGet = false;//已经完成累充，但是没有领取奖励
    private bool haveXianShiLeiChongCanGet = false;//已经完成累充，但是没有领取奖励

    /// <summary>
    /// 初始化普通累充与特殊累充
    /// </summary>
    /// <param name="refreshYeQianRedPoint"></param>
    /// <param name="onShowChestUi"></param>
    /// <param name="onHideChestUi"></param>
    /// <param name="onGetAllLeiChongCallback"></param>
    public void InitLeiChongItem(Action<bool> refreshYeQianRedPoint, Action onShowChestUi, Action onHideChestUi, Action onGetAllLeiChongCallback)
    {
        // Both callbacks are stored before the sections are wired, so a section that reports
        // during ShowView or CheckCurSpecialLeiChong already finds them set.
        mRefreshYeQianRedPoint = refreshYeQianRedPoint;
        mOnGetAllLeiChongCallback = onGetAllLeiChongCallback;

        LeiChongItem.SetCallback(OnGetAllLeiChongCallback, SetHaveNormalLeiChongCanGet, onShowChestUi, onHideChestUi);//设置普通累充回调
        LeiChongItem.ShowView(true);

        //特殊累充UI初始化
        JinLiLeiChongManager.InitJinLiLeiChongManager(OnGetAllLeiChongCallback);
        BrireRel.UIViewEx.SetActiveEx(JinLiLeiChongManager, true);
        JinLiLeiChongManager.CheckCurSpecialLeiChong(SetHaveSpecialLeiChongCanGet, onShowChestUi, onHideChestUi);//设置特殊累充回调
        // Runs one data refresh for both sections right after their callbacks are in place.
        RefreshLeiChongInfo();
    }


    /// <summary>
    /// 刷新累充数据
    /// </summary>
    public void RefreshLeiChongInfo()
    {
        LeiChongItem.AutoRefreshData();
        JinLiLeiChongManager.RefreshLeiChongInfo();
    }


    /// <summary>
    /// 有无累充奖励可领取
    /// </summary>
    /// <param name="have">true可领取</param>
    private void SetHaveNormalLeiChongCanGet(bool have)
    {
        haveNormalLeiChongCanGet = have;
        RefreshYeQianRedPoint();
    }

    /// <summary>
    /// 金砾特殊累充
    /// </summary>
    /// <param name="have"></param>
    private void SetHaveSpecialLeiChongCanGet(bool have)
    {
        haveSpecialLeiChongCanGet = have;
        RefreshYeQianRedPoint();
    }

    /// <summary>
    /// 限时累充
    /// </summary>
    /// <param name="have"></param>
    private void SetHaveXianShiLeiChongCanGet(bool have)
    {
        haveXianShiLeiChongCanGet = have;
        RefreshYeQianRedPoint();
    }
    private void RefreshYeQianRedPoint()
    {
        // Any single true flag lights the point, so normal false and special true sends true. The
        // ?. skips the call when InitLeiChongItem hasn't run.
        mRefreshYeQianRedPoint?.Invoke(haveNormalLeiChongCanGet || haveSpecialLeiChongCanGet||haveXianShiLeiChongCanGet);
    }

    /// <summary>
    /// 当累充全部领取时刷新UI
    /// </summary>
    private void OnGetAllLeiChongCallback()
    {
        mOnGetAllLeiChongCallback?.Invoke();
    }
}
