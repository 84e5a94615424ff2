/*
 * Shows a building upgrade item before battle, extending the base level-up item view with free
 * YuanShi counts and button states. The caller fills three labels: the current count, and the
 * current-level and next-level amounts, each prefixed with a localized text. It shows the collect,
 * countdown or done button one at a time by calling the matching Show method. It can start a
 * countdown that reports when it reaches a given time. Three guide objects are toggled separately.
 */
using BrireRel;
using UnityEngine;
using System;
using DG.Tweening;

//战斗开始之前的建筑升级
public class GongChangBattleJianZhuLVUpItemView : GongChangJianZhuLVUpItemView
{
    [SerializeField] private UILabel _LabFreeYuanShiCount;

    [SerializeField] private UILabel _LabFreeYuanShiCurLevelCount;
    
    [SerializeField] private UILabel _LabFreeYuanShiNextLevelCount;

    [SerializeField] private GameObject _GobjCanGetBtn;

    [SerializeField] private GameObject _GobjDaoJiShiBtn;

    [SerializeField] private GameObject _GobjDoneBtn;

    [SerializeField] private DaoJishiTool _DaoJiShiTool;


    
    [SerializeField] private GameObject MeiRiShangXianSJGuide;
    
    [SerializeField] private GameObject MeiRiShangXianSJJSGuide;

    [SerializeField] private GameObject MeiRiShangXianSJJSCompleteGuide;


    public void SetJianZhuCurFreeYuanShiCount(int count)
    {
        _LabFreeYuanShiCount.SetTextEx(count); 
    }
    
    public void SetJianZhuCurLevelFreeYuanShiCount(int count)
    {
        // Label text is the localized "GongChang_CurLevel" text, a colon, then the count after the
        // [64E3FF] color tag, which colors the number.
        _LabFreeYuanShiCurLevelCount.SetTextEx($"{CurGameDataSv.GetLanguage("GongChang_CurLevel")}:[64E3FF]{count}"); 
    }

    public void SetJianZhuNextLevelFreeYuanShiCount(int count)
    {
        _LabFreeYuanShiNextLevelCount.SetTextEx($"{CurGameDataSv.GetLanguage("GongChang_NextLevel")}:[64E3FF]{count}");
    }

    public void ShowCanGetBtn(bool show)
    {
        _GobjCanGetBtn.SetActiveEx(show); 
    }
    
    public void ShowDaoJiShiBtn(bool show)
    {
        _GobjDaoJiShiBtn.SetActiveEx(show);
    }
    
    public void ShowDoneBtn(bool show)
    {
        _GobjDoneBtn.SetActiveEx(show);
    }
    
    public void SetFreeYuanShiDaoJiShi(DateTime nextDate, Action onTimeOut)
    {
        // The tool component is enabled before the countdown starts, and its object is activated
        // afterwards, so a tool left disabled or hidden still runs and shows; onTimeOut is handed
        // to the tool unchanged.
        _DaoJiShiTool.enabled = true;
        _DaoJiShiTool.StartRefreshDaoJiShi(nextDate, onTimeOut);
        _DaoJiShiTool.SetActiveEx(true);
    }
    
    public void ShowMeiRiShangXianSJGuide(bool show)
    {
        MeiRiShangXianSJGuide.SetActiveEx(show);
    }
    
    public void ShowMeiRiShangXianSJJSGuide(bool show)
    {
        MeiRiShangXianSJJSGuide.SetActiveEx(show);
    }

    public void ShowMeiRiShangXianSJJSCompleteGuide(bool show)
    {
        MeiRiShangXianSJJSCompleteGuide.SetActiveEx(show);
    }
}
