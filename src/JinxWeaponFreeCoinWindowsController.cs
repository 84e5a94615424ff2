/*
 * Offers free coins tied to a weapon level. The amount is computed when the level is set, and
 * clicking the button runs the base callback, grants that amount as a "q000" reward, resets a
 * travel play count and closes the window. Closing the window runs the stored close callback.
 */
using System;
using UnityEngine;

public class JinxWeaponFreeCoinWindowsController : WindowBase
{
    private int NeedBuyWeaponLevel;
    [SerializeField] private GameObject GobjWeaponFreeCoinWindows;
    private Action mOnCloseWindow;

    public sealed override void Setinfo(string _info)
    {
        base.Setinfo(_info);
    }

    public void SetNeedGetFreeCoin(int travel)
    {
        //信息中的武器也是下一级
        NeedBuyWeaponLevel = travel - 1;
        var tempMeiLiInfo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetMeiLiInfo(NeedBuyWeaponLevel);
        //获得信息
        string info = FaLaoHuHang.JieFaLaoZheng(tempMeiLiInfo.MeiLiUpXH).ToString();
        Setinfo(info);
    }

    public sealed override void SetButtonFunc(Action _callFunc)
    {
        base.SetButtonFunc(_callFunc);
    }

    private void CloseWindows()
    {
        GobjWeaponFreeCoinWindows.SetActive(false);
        mOnCloseWindow?.Invoke();
    }

    public void ShowWeaponFreeCoinWindows(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        GobjWeaponFreeCoinWindows.SetActive(true);
    }

    public sealed override void ClickButton()
    {
        if(callFunc != null)
        {
            callFunc();
        }
        // The amount is recomputed from the stored level, so it matches the text set earlier.
        var tempMeiLiInfo = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetMeiLiInfo(NeedBuyWeaponLevel);
        int freeCoin = FaLaoHuHang.JieFaLaoZheng(tempMeiLiInfo.MeiLiUpXH);
        JinxReward reward = new JinxReward();
        reward.rewardType = "q000";
        reward.rewardCount = freeCoin;
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, GetCoinCallBack);
        // Adding 1 passes the original travel value back.
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().RestATMaxTravlPlayTimes(NeedBuyWeaponLevel+1);
        CloseWindows();
    }

    private void GetCoinCallBack()
    {

    }
}
