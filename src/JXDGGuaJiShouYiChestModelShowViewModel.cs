/*
 * Chooses which chest display tier to show from the idle-income state in the login data manager
 * and pushes it to the view through a bindable property. If the decoded income count is zero, the
 * tier is None. Otherwise the ratio from GetShouYiBaiFenBi picks Max, Mid or Low. ClearCoinMode
 * resets the display to None.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGGuaJiShouYiChestModelShowView))]
public class JXDGGuaJiShouYiChestModelShowViewModel : ViewModeBase<JXDGGuaJiShouYiChestModelShowView>
{
    private BindableProperty<bool> showGuide = new BindableProperty<bool>(true,false);

    private BindableProperty<GJShouYiShuLiangType> shouYiType = new BindableProperty<GJShouYiShuLiangType>(true,GJShouYiShuLiangType.None);
    private JXDGDataLoginManager curJXDGDataLoginManager{
        get{
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }

    protected override void OnInite()
    {
        base.OnInite();

        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
        shouYiType.AddEvent(mUIView.SetShouYiTypeShow);
    }
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        GJShouYiShuLiangType type;
        // The zero-count check comes first, so an empty count shows None whatever the ratio.
        if (FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurGuaJiCount())==0)
        {
            type = GJShouYiShuLiangType.None;
        }else if (curJXDGDataLoginManager.GetShouYiBaiFenBi()>=0.8f)
        {
            type = GJShouYiShuLiangType.Max;
        }else if (curJXDGDataLoginManager.GetShouYiBaiFenBi()>= 0.4f 
            && curJXDGDataLoginManager.GetShouYiBaiFenBi()<0.8f)
        {
            type = GJShouYiShuLiangType.Mid;
        }
        else
        {
            type = GJShouYiShuLiangType.Low;
        }
        shouYiType.Value = type;
    }

    public void ClearCoinMode()
    {
        shouYiType.Value = GJShouYiShuLiangType.None;
    }

    public void ShowGobjGuideQuanQuan(bool show)
    {
        showGuide.Value = show;
    }
}
