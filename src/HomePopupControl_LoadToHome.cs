/*
 * Picks which home-screen popup to show next after the game loads into the home screen. Each call
 * to CheckHomePopupType returns the first type that CheckCanPopup accepts. It tries a fixed
 * priority chain first, then firstType and specialType, then secondQueue while the counted popups
 * stay under mMaxPopupTimes, and finally YouJian. When nothing can pop, it rebuilds the order with
 * CheckXuLie and resets the counter. CheckXuLie sets the first, special and leading queued types
 * from gift flags on ElmeTiaDSer and appends the configured order. It then rotates the queue past
 * the second-queue popup saved in PlayerPrefs, so the order continues from where the last run
 * stopped.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 单次进入主页弹窗
/// </summary>
public sealed class HomePopupControl_LoadToHome : HomePopupControl
{
    /// <summary>
    /// Only CodeTQianDao, PlayerBackSign, NewYearSale2025 and second-queue popups raise
    /// mCurPopupTimes. With a cap of 2, if CodeTQianDao and PlayerBackSign both pop in one round,
    /// no second-queue popup is offered.
    /// </summary>
    protected override int mMaxPopupTimes => 2;

    /// <summary> 特殊处理的弹窗（不占用弹窗顺序） </summary>
    private HomePopupWindowType specialType;
    /// <summary> 首先弹出的窗口 </summary>
    private HomePopupWindowType firstType;
    /// <summary> 二次弹出的队列 </summary>
    private Queue<HomePopupWindowType> secondQueue;

    public HomePopupControl_LoadToHome()
    {
        // 新增类型：必须写到队列中，不写回导致弹窗无法弹出
        secondQueue = new Queue<HomePopupWindowType>();
        // Builds firstType, specialType and the queue up front, so the first CheckHomePopupType
        // call has an order to work from.
        CheckXuLie();
    }
    
    public override HomePopupWindowType CheckHomePopupType()
    {
        if (CheckCanPopup(HomePopupWindowType.CodeTQianDao))
        {
            mCurPopupTimes++;
            return HomePopupWindowType.CodeTQianDao;
        }
        // GongGao does not raise mCurPopupTimes, so it never uses up a slot meant for the second
        // queue.
        if (CheckCanPopup(HomePopupWindowType.GongGao))
        {
            return HomePopupWindowType.GongGao;
        }

        // 特殊处理：不占用弹窗顺序
        if (CheckCanPopup(HomePopupWindowType.PlayerBackSign))
        {
            mCurPopupTimes++;
            return HomePopupWindowType.PlayerBackSign;
        }
        if (CheckCanPopup(HomePopupWindowType.NewYearSale2025))
        {
            mCurPopupTimes++;
            return HomePopupWindowType.NewYearSale2025;
        }
        
        // 首个弹窗
        if (CheckCanPopup(firstType))
            return firstType;
        
        // 特殊弹窗
        if (CheckCanPopup(specialType))
            return specialType;

        if (mCurPopupTimes < mMaxPopupTimes)
        {
            // 二次弹窗
            while (secondQueue.TryDequeue(out var checkType))
            {
                var canPopup = CheckCanPopup(checkType);
                if (canPopup == false)
                    continue;

                // The saved type lets the next CheckXuLie rotate the queue so that this popup
                // moves to the back.
                SetLastSecondType(checkType);
                mCurPopupTimes++;
                return checkType;
            }
        }
        
        if (CheckCanPopup(HomePopupWindowType.YouJian))
            return HomePopupWindowType.YouJian;

        // Reached only when no candidate can pop; rebuilding and resetting the count starts the
        // next round fresh.
        CheckXuLie();
        mCurPopupTimes = 0;
        return HomePopupWindowType.None;
    }

    /// <summary> 检查弹窗队列顺序 </summary>
    private void CheckXuLie()
    {
        firstType = HomePopupWindowType.None;
        secondQueue.Clear();

        // Example: if the HuGan gift has started and is owned, and the PuLuoMiXiuSi gift is owned
        // or timed out, then first is HolidayLimitSale, special is LimitSale, and nothing is put
        // ahead of the configured order.
        if (ElmeTiaDSer.HuGanGiftNotStart == false)
        {
            if (ElmeTiaDSer.IsOwnHuGanGift)
            {
                firstType = HomePopupWindowType.AlphaSale;
                if (ElmeTiaDSer.IsOwnPuLuoMiXiuSiGift || ElmeTiaDSer.PuLuoMiXiuSiIsTimeOut)
                {
                    firstType = HomePopupWindowType.HolidayLimitSale;
                    // Every branch assigns specialType, which is why only firstType is cleared at
                    // the top.
                    specialType = HomePopupWindowType.LimitSale;
                }
                else
                {
                    specialType = HomePopupWindowType.HolidayLimitSale;
                    secondQueue.Enqueue(HomePopupWindowType.LimitSale);
                }
            }
            else if (ElmeTiaDSer.HuGanGiftIsTimeOut)
            {
                firstType = HomePopupWindowType.HolidayLimitSale;
                specialType = HomePopupWindowType.LimitSale;
                secondQueue.Enqueue(HomePopupWindowType.AlphaSale);
            }
            else
            {
                firstType = HomePopupWindowType.HuGanSale;
                specialType = HomePopupWindowType.HolidayLimitSale;
                secondQueue.Enqueue(HomePopupWindowType.LimitSale);
            }
        }
        else
        {
            firstType = HomePopupWindowType.HolidayLimitSale;
            specialType = HomePopupWindowType.LimitSale;
        }
        
        // 从策划表中获取弹窗的基础顺序
        var xuLie = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetHomePopupOrder_Load();
        for (int i = 0; i < xuLie.Count; i++)
        {
            secondQueue.Enqueue(xuLie[i]);
        }
        
        
        // 弹窗队列顺序增加动态修改规则：循环遍历，保持二次弹出的动态顺序
        var cache = GetLastSecondType();
        if (cache != HomePopupWindowType.None)
        {
            // The Contains check is required: if the cached type were absent, the Peek loop below
            // would never end. Example: with [A,B,C,D] and cache C, the loop gives [C,D,A,B] and
            // the last step gives [D,A,B,C].
            if (secondQueue.Contains(cache))
            {
                //1、循环遍历：缓存弹窗 到队列首位
                while (cache != secondQueue.Peek())
                {
                    secondQueue.Enqueue(secondQueue.Dequeue());
                }
                
                //2、缓存弹窗 推到队列末尾
                secondQueue.Enqueue(secondQueue.Dequeue());
            }
        }
    }
    
    /// <summary> 获取上一次的弹窗 </summary>
    private HomePopupWindowType GetLastSecondType()
    {
        // The stored value is the enum name written by SetLastSecondType. A missing or empty value
        // means no rotation, and None is passed to GetEnum as the fallback.
        var targetType = PlayerPrefs.GetString("K_LLTHPT", "");
        if (string.IsNullOrEmpty(targetType))
            return HomePopupWindowType.None;
        return EnumGetter<HomePopupWindowType>.GetEnum(targetType, HomePopupWindowType.None);
    }

    /// <summary> 记录本次弹窗的类型 </summary>
    private void SetLastSecondType(HomePopupWindowType target)
    {
        PlayerPrefs.SetString("K_LLTHPT", target.ToString());
    }
}
