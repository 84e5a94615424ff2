/*
 * Links a stored level setting to the UI. The saved level comes from the game statistics service
 * and goes into the bindable mCurKeDu, and OnChangeKeDu turns each change into a panel value. The
 * slider, ForceSetKeDu and RefreshKeDu only write mCurKeDu. The level is stored again only when
 * Comfirm runs from the click/back hook registered while the settings window is open.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(BattleZhunXinUIView))]
public class BattleZhunXinUIViewModel : ViewModeBase<BattleZhunXinUIView>
{
    GameStatisticsService CurGameStaticService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); }
    }
    
    int ShiZiZhunXinAlphaKeDu
    {
        get { return CurGameStaticService.GetShiZiZhunXinAlpha(); }
    }
    
    [SerializeField] private int minValue = 30;

    [SerializeField] private int maxValue = 180;

    BindableProperty<int> mCurKeDu = new BindableProperty<int>();

    protected override void OnInite()
    {
        mCurKeDu.AddEvent(OnChangeKeDu);
        mUIView.ShowGobjSetting(false);
        mUIView.SetSliderKeDu(ShiZiZhunXinAlphaKeDu);
        mCurKeDu.Value = ShiZiZhunXinAlphaKeDu;
    }

    void OnChangeKeDu(int keDu)
    {
        if (keDu == 0)
        {
            mUIView.SetPanelValue(0);
            return;
        }
        
        // With the default fields each of ten steps spans (180-30)/10 = 15. Level 1 gives 30/255 ≈
        // 0.12 and level 11 gives (30+150)/255 ≈ 0.71, while level 0 is sent as 0 above.
        var len = ((maxValue - minValue)/10f);
        mUIView.SetPanelValue((30f + (keDu - 1) * len)/255f);
    }

    /// <summary>
    /// 滑动滑块时触发
    /// </summary>
    public void OnSliderValueChange()
    {
        var val = mUIView.GetSliderValue();
        // Converts the normalized slider value to a step index: with 11 steps the spacing is 0.1,
        // so a value of 0.5 rounds to level 5.
        var len = 1f/((mUIView.GetSliderNumberOfSteps() - 1));
        mCurKeDu.Value = Mathf.RoundToInt(val/len);
    }


    /// <summary>
    /// 强制设置
    /// </summary>
    /// <param name="keDu"></param>
    public void ForceSetKeDu(int keDu)
    {
        mCurKeDu.Value = keDu;
    }
    

    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshKeDu()
    {
        mCurKeDu.Value = ShiZiZhunXinAlphaKeDu;
    }
    
    Action mOnCloseSettingWindow;

    public void ShowShiZiZhunXinSetting(Action onCloseSettingWindow)
    {
        mOnCloseSettingWindow = onCloseSettingWindow;
        // Re-reads the slider so mCurKeDu matches the slider position before the window appears.
        OnSliderValueChange();
        mUIView.ShowGobjSetting(true);
        AlneNorADManager.SetonClickAndBackBth(Comfirm);
    }

    public void HideShiZiZhunXinSetting()
    {
        mUIView.ShowGobjSetting(false);
        if (mOnCloseSettingWindow != null)
        {
            mOnCloseSettingWindow();
            // Cleared after invoking so the callback runs at most once per opening.
            mOnCloseSettingWindow = null;
        }
    }

    void Comfirm()
    {
        // Only this path stores the level; closing through HideShiZiZhunXinSetting alone leaves
        // the stored value as it was.
        CurGameStaticService.SetShiZiZhunXinAlpha(mCurKeDu.Value);
        HideShiZiZhunXinSetting();
    }

}
