/*
 * Upgrade row for one attribute, chosen per instance by curShuXing. AutoRefreshData reads that
 * attribute's level data and the upgrade currency balance into bindable properties that drive the
 * view. ClickUpgrade lets the data manager decide whether the upgrade succeeds, then either
 * notifies the owner and refreshes or shows the shortage tip. The guide circle is shown only for
 * the attribute the guide names, and clicking it reports that attribute's guide step.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(JXDGShuXingLevelUpView))]
public class JXDGShuXingLevelUpViewModel : ViewModeBase<JXDGShuXingLevelUpView>
{
    /// <summary>
    /// Serialized per instance; it selects both the level data that is read and the guide step that
    /// is reported.
    /// </summary>
    [SerializeField]
    ShuXingType curShuXing;

    private BindableProperty<int> curLevel = new BindableProperty<int>();
    private BindableProperty<int> curValue = new BindableProperty<int>();
    private BindableProperty<int> nextValue = new BindableProperty<int>();
    private BindableProperty<int> shengJiCost = new BindableProperty<int>();
    private BindableProperty<bool> isMaxLevel = new BindableProperty<bool>();
    private BindableProperty<bool> canUpgrade = new BindableProperty<bool>();
    private BindableProperty<bool> showGuide = new BindableProperty<bool>();

    JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    private System.Action<ShuXingType> mOnUpgradeSuccess;
    private System.Action _levelupBiBuZhuTips;
    /// <summary>
    /// Each bindable property forwards its new value to the matching view setter.
    /// </summary>
    protected override void OnInite()
    {
        base.OnInite();
        curLevel.AddEvent(mUIView.SetLabLevel);
        curValue.AddEvent(mUIView.SetLabCurValue);
        nextValue.AddEvent(mUIView.SetLabNextValue);
        shengJiCost.AddEvent(mUIView.SetLabShengJiBtnPrice);
        isMaxLevel.AddEvent(mUIView.SetMaxStatus);
        canUpgrade.AddEvent(mUIView.ShowRedPoint);
        showGuide.AddEvent(mUIView.ShowGobjGuideQuanQuan);
    }

    /// <summary>
    /// The attribute name is passed through FaLaoHuHang.JiaFaLao before the lookup, the same way
    /// ClickUpgrade does.
    /// </summary>
    public override void AutoRefreshData()
    {
        base.AutoRefreshData();
        string curShuXingStr = FaLaoHuHang.JiaFaLao(curShuXing.ToString());
        JXDGShuXingConfigLevelData levelData = curJXDGDataLoginManager.
            GetCurShuXingLevelDataByType(curShuXingStr);
        int curShengJiBi = FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetSJBiCount());
        // 刷新等级/当前属性/升级消耗
        curLevel.Value = FaLaoHuHang.JieFaLaoZheng(levelData.Level);
        curValue.Value = FaLaoHuHang.JieFaLaoZheng(levelData.NowLevelValue);
        // Without a next level the row shows max status and the next value equals the current one.
        // The method returns before shengJiCost and canUpgrade are written, so those keep their
        // earlier values.
        if (levelData.NextLevelData == null)
        {
            // 满级
            isMaxLevel.Value = true;
            nextValue.Value = curValue.Value;
            return;
        }
        nextValue.Value = FaLaoHuHang.JieFaLaoZheng(levelData.NextLevelData.NowLevelValue);
        shengJiCost.Value = FaLaoHuHang.JieFaLaoZheng(levelData.LevelUpCost);
        isMaxLevel.Value = false;
        // The red point shows when the balance covers the cost; a balance of 120 against a cost of
        // 100 gives true.
        canUpgrade.Value = curShengJiBi >= shengJiCost.Value;

    }

    /// <summary>
    /// Both callbacks may stay null, as every call site uses ?.Invoke.
    /// </summary>
    public void IniteCallBack(System.Action<ShuXingType> levelupSuccess, System.Action levelupBiBuZhuTips)
    {
        SetUpgradeSuccessCallBack(levelupSuccess);
        SetShengJiBiBuZhuTips(levelupBiBuZhuTips);
    }

    void SetUpgradeSuccessCallBack(System.Action<ShuXingType> levelupSuccess)
    {
        mOnUpgradeSuccess = levelupSuccess;
    }

    void SetShengJiBiBuZhuTips(System.Action levelupBiBuZhuTips)
    {
        _levelupBiBuZhuTips = levelupBiBuZhuTips;
    }
    void ClickUpgrade()
    {
        string curShuXingStr = FaLaoHuHang.JiaFaLao(curShuXing.ToString());
        // The data manager decides success; on success the view is refreshed again so level,
        // values and the red point match the new state.
        if (curJXDGDataLoginManager.ShuXingLevelUp(curShuXingStr, "ClickUpgrade", "JXDGShuXingLevelUpViewModel"))
        {
            mOnUpgradeSuccess?.Invoke(curShuXing);
            AutoRefreshData();
        }
        else
        {
            _levelupBiBuZhuTips?.Invoke();
        }

    }

    /// <summary>
    /// Only the row whose attribute matches shows the circle; every other row hides it.
    /// </summary>
    public void ShowGobjGuideQuanQuan(ShuXingType shuXingType, bool show)
    {
        showGuide.Value = curShuXing == shuXingType && show;

    }
    private System.Action<JXDGGuideManager.GuideStepType> onClickGuideQuanQuan;
    public void SetClickGuideQuanQuanCallback(System.Action<JXDGGuideManager.GuideStepType> callBack)
    {
        onClickGuideQuanQuan = callBack;
    }

    /// <summary>
    /// Maps the attribute to its guide step; any attribute not listed reports nothing.
    /// </summary>
    public void ClickGuideQuanQuan()
    {
        switch (curShuXing)
        {
            case ShuXingType.ATK:
                onClickGuideQuanQuan?.Invoke(JXDGGuideManager.GuideStepType.AtkIntroGuide);
                break;
            case ShuXingType.PoJia:
                onClickGuideQuanQuan?.Invoke(JXDGGuideManager.GuideStepType.PoJiaIntroGuide);
                break;
            case ShuXingType.MinZhong:
                onClickGuideQuanQuan?.Invoke(JXDGGuideManager.GuideStepType.MinZhongIntroGuide);
                break;
            case ShuXingType.LuckyAttack:
                onClickGuideQuanQuan?.Invoke(JXDGGuideManager.GuideStepType.XinYunIntroGuide);
                break;
            case ShuXingType.BaoZouDiaoLuo:
                onClickGuideQuanQuan?.Invoke(JXDGGuideManager.GuideStepType.BaoZouIntroGuide);
                break;

        }
    }

}
