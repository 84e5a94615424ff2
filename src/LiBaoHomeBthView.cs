/*
 * Home-screen gift button that shows a discount label and a countdown. IniteDaojiShi enables,
 * starts and shows the countdown. CloseDaoJiShi only disables the component.
 */
using System;
using UnityEngine;
using DG.Tweening;
using BrireRel;

/// <summary>
/// 礼包
/// </summary>
public class LiBaoHomeBthView : ViewBase
{
    [SerializeField] DaoJishiTool DaoJiShi ;
    [SerializeField] UILabel labZeKou;

    public void IniteDaojiShi(DateTime nextDate , Action _TimeUpDoCallBack = null )
    {
        DaoJiShi.SetEnabledEx(true); 
        DaoJiShi.StartRefreshDaoJiShi(nextDate , _TimeUpDoCallBack ) ; 
        DaoJiShi.SetActiveEx(true);
    }
    public void SetLabZeKou(string value)
    {
        labZeKou.SetTextEx(value);
    }

    /// <summary>
    /// Disables the countdown component but leaves its object active.
    /// </summary>
    public  void CloseDaoJiShi( )
    {
        DaoJiShi.SetEnabledEx(false);  
    }
}
