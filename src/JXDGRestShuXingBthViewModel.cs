/*
 * Backs a reset-attributes button. Refresh shows the reset cost from the base data, decoded to a
 * string. A click calls RestShuXingReturnSJCoin on the login data manager. If that returns zero or
 * less and the guide is complete, a failure popup appears and the callback is skipped. In every
 * other case the caller's callback runs.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGRestShuXingBthView))]
public class JXDGRestShuXingBthViewModel : ViewModeBase<JXDGRestShuXingBthView>
{
    private BindableProperty<string> restCostCount=new BindableProperty<string>(true,null);
    
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true, false);

    private System.Action _restCallBack;

    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    public void IniteCallBack(System.Action restCallBack)
    {
        _restCallBack = restCallBack;
    }

    protected override void OnInite()
    {
        base.OnInite();
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        
        restCostCount.Value =FaLaoHuHang.JieFaLaoZi(curJXDGDataLoginManager.GetJXDGBaseData().ChongZhiShuXingCost);
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
    private void RestShuXing()
    {
        long A = curJXDGDataLoginManager.RestShuXingReturnSJCoin();
        // A result of zero or less stops the flow only after the guide is complete. For example, a
        // result of 0 while the guide is unfinished still reaches the callback.
        if (A<=0)
        {
            if (curJXDGDataLoginManager.isCompleteGuide())
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JXDG_RestFail"));

                return;
            }
        }

        _restCallBack?.Invoke();

    }
    private void ShowRestTips()
    {
        Debug.LogError("需要添加重置按钮的功能介绍说明");
    }
}
