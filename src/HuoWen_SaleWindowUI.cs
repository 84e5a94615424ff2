/*
 * Passive view for the sale window. Each method only toggles a serialized object, writes a label,
 * moves the Window transform or starts the ad countdown, and HuoWen_SaleWindowUIModel makes every
 * decision.
 */
using System;
using BrireRel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HuoWen_SaleWindowUI : ViewBase
{
    [SerializeField] private Transform Window;

    [SerializeField]
    private GameObject gobjAdHuoWen;
    [SerializeField]
    private GameObject AdButton;
    [SerializeField]
    private GameObject TommorowTips;
    [SerializeField]
    private UILabel label_ADWatchCount;
    [SerializeField]
    private GameObject ADRedpoint;

    [SerializeField]
    private GameObject GobjBuyLuckButton;
    [SerializeField]
    private GameObject GobjGotLuck;
    [SerializeField]
    private UILabel LabLuckPrice;
    [SerializeField] private DaoJishiTool adDaoJishiTool;
    
    [SerializeField]
    private UILabel labDianQuanCount;
    
    public void SetDianQuanCount(int count)
    {
        labDianQuanCount.SetTextEx(count);
    }

    public void SetWindowPosition(Vector3 vec)
    {
        // Window is optional; without it the request is ignored, for example when the model hides
        // TouZiWindow and asks for (0, -108, 0).
        if (Window != null)
        {
            Window.localPosition = vec;
        }
    }
    
    public void ShowGobjAd(bool show)
    {
        UIViewEx.SetActiveEx(gobjAdHuoWen, show);
    }
    public void ShowAdButton(bool show)
    {
        UIViewEx.SetActiveEx(AdButton, show);
    }
    public void ShowTomorrowTips(bool show)
    {
        UIViewEx.SetActiveEx(TommorowTips, show);
    }
    public void SetWatchCount(int times)
    {
        label_ADWatchCount.SetTextEx(times);
    }
    public void ShowAdRedPoint(bool show)
    {
        UIViewEx.SetActiveEx(ADRedpoint, show);
    }
    
    public void ShowGobjBuyLuckButton(bool show)
    {
        UIViewEx.SetActiveEx(GobjBuyLuckButton, show);
    }

    public void ShowGobjGotLuck(bool show)
    {
        UIViewEx.SetActiveEx(GobjGotLuck, show);
    }

    public void SetLabLuckPrice(string text)
    {
        LabLuckPrice.SetTextEx(text);
    }

    public void SetAdDaoJiShi(DateTime endTime, Action onFinish)
    {
        // Without an assigned tool the timer never starts and onFinish is never called.
        if (adDaoJishiTool != null)
        {
            // The component is enabled and its object activated here, so a tool that is switched
            // off in the scene still runs and shows.
            adDaoJishiTool.enabled = true;
            adDaoJishiTool.StartRefreshDaoJiShi(endTime, onFinish);
            adDaoJishiTool.gameObject.SetActive(true);
        }
    }
}
