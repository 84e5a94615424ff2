/*
 * Passive view for the market home screen: start and stop wheel buttons, cost and count labels, a
 * stop slider that can be tweened, a limited sale button with countdown and red point, an animated
 * total coin label, an inventory slider and an exchange button. The only state it keeps is the
 * slider tween handle, which KillTweenSlider stops; the other members each set one widget.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class HuoWen_MarketHomeUI : ViewBase
{
    [Header("抽奖按钮")]
    [SerializeField] private GameObject gobjButtonParent;
    [SerializeField] private MyButton btn_StartWheel;
    [SerializeField] private MyButton btn_StopWheel;
    [SerializeField] private UILabel label_Cost;
    [SerializeField] private GameObject gougou;
    [SerializeField] private UILabel label_gougouCount;

    [SerializeField] private UISlider slider_StopWheel;

    [Header("促销节点")]
    [SerializeField] GameObject LimitSaleButton;
    [SerializeField] DaoJishiTool LimitSaleButtonDaoJiShi;
    [SerializeField] GameObject gobjSaleButtonRedPoint;

    [Header("其他节点")]
    [SerializeField] UILabel label_TotalCoin;
    [SerializeField] private UISlider slider_TotalInventory;
    [SerializeField] GameObject DuiHuanButton;


    [Header("弹窗背景板")]
    [SerializeField] UISprite TipsHideP;
    [SerializeField] UISprite SaleHideP;
    [SerializeField] UISprite DuiHuanHideP;
    [SerializeField] UISprite LimitHideP;

    /// <summary>
    /// Holds only the latest slider tween; starting a new one replaces the reference without
    /// stopping the old tween.
    /// </summary>
    Tween tween_Slider;

    /// <summary>
    /// 颜色值获取不到，用原始值类比
    /// </summary>
    public void ChangeHideColor()
    {
        LimitHideP.color = SaleHideP.color;
        DuiHuanHideP.color = SaleHideP.color;
        TipsHideP.color = SaleHideP.color;
    }

    public void ShowLimitSaleButton(bool show)
    {
        LimitSaleButton.SetActiveEx(show);
    }

    public void SetLimitSaleButtonDaoJiShi(DateTime endTime, Action onTimeOut)
    {
        // Uses Unity's object bool check, so a missing or destroyed tool skips the countdown.
        if (LimitSaleButtonDaoJiShi)
        {
            LimitSaleButtonDaoJiShi.enabled = true;
            LimitSaleButtonDaoJiShi.StartRefreshDaoJiShi(endTime, onTimeOut);
            LimitSaleButtonDaoJiShi.gameObject.SetActive(true);
        }
    }

    public void ShowSaleButtonRedPoint(bool show)
    {
        gobjSaleButtonRedPoint.SetActiveEx(show);
    }

    public void ShowLianChouGouGou(bool show)
    {
        gougou.SetActiveEx(show);
    }

    public void SetStopWheelSlider(float value)
    {
        slider_StopWheel.SetValueEx(value);
    }

    public void StartStopWheelSliderDOValue(float endValue, float duration, System.Action onComplete)
    {
        // onComplete is wrapped so that a null action can be passed.
        tween_Slider = slider_StopWheel.DOValue(endValue, duration, false).OnComplete(() => { onComplete?.Invoke(); });
    }
    
    public void KillTweenSlider()
    {
        // Does nothing when no tween has been started.
        tween_Slider?.Kill();
    }

    public void ShowButtonStartWheel(bool show)
    {
        btn_StartWheel.SetActiveEx(show);
    }

    public void ShowButtonStopWheel(bool show)
    {
        btn_StopWheel.SetActiveEx(show);
    }

    public void TweenHuoWenBiCount(int befor, int after, float duration)
    {
        // Animates the label from befor to after over duration through DONumber.
        label_TotalCoin.DONumber(befor, after, duration);
    }

    public void ShowButtonParent(bool show)
    {
        gobjButtonParent.SetActiveEx(show);
    }

    public void SetTotalInventoryValue(float value)
    {
        slider_TotalInventory.SetValueEx(value);
    }

    public void SetLabelGougouCount(string text)
    {
        label_gougouCount.SetTextEx(text);
    }

    public void SetLabCost(int cost)
    {
        label_Cost.SetTextEx(cost);
    }
    
    public void ShowDuiHuanButton(bool show)
    {
        DuiHuanButton.SetActiveEx(show);
    }
}
