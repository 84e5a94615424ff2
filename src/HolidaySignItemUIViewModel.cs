/*
 * Fills one day's sign-in slot from a HolidaySignRewardConfig and keeps its tick markers in step
 * with the holiday sign data service. SetItem stores the config, which the reward properties and
 * the got-reward checks read afterwards, so it must run before the Refresh methods or the reward
 * getters. The unlock and got-reward flags are fetched from the service on every access rather
 * than cached, so a refresh always shows the service's current state.
 */
using UnityEngine;
using BrireRel;

public class HolidaySignItemUIViewModel : ViewModeBase<HolidaySignItemUIView>
{
    private bool mIsUnlockBigSign { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetIsUnlockBigSign(); } }
    private bool mIsGotNormalReward { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetNormalRewardIsGotByDayIndex(mCurConfig.DayIndex); } }
    private bool mIsGotBigReward { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().GetBigRewardIsGotByDayIndex(mCurConfig.DayIndex); } }

    [SerializeField]
    private JinxRewardUIBase normalReward;
    [SerializeField]
    private JinxRewardUIBase bigReward;

    private HolidaySignRewardConfig mCurConfig;
    public JinxReward NormalReward { get { return mCurConfig.NormalReward; } }
    public JinxReward BigReward { get { return mCurConfig.BigReward; } }

    public override void AutoRefreshData()
    {
    }

    protected override void OnInite()
    {
    }

    protected override void OnRest()
    {
    }

    public void SetItem(HolidaySignRewardConfig config, bool isToday)
    {
        mCurConfig = config;

        normalReward.SetRewardItem(NormalReward, true, true);
        bigReward.SetRewardItem(BigReward, true, true);

        string content = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HoliDaySign_DayIndex");
        mUIView.SetLabDayIndex(string.Format(JinxServerTimeServiceImpl.cultureInfo, content, mCurConfig.DayIndex));

        mUIView.ShowGobjToday(isToday);
        mUIView.ShowGobjLock(!mIsUnlockBigSign);


        RefrehsNormalSignStatue();
        RefreshBigSignStatue();
    }

    public void RefrehsNormalSignStatue()
    {
        mUIView.ShowGobjNormalGou(mIsGotNormalReward);
    }

    public void RefreshBigSignStatue()
    {
        // The big tick shows only when the big sign is unlocked and that day's big reward is
        // recorded as got. A got flag while the sign is locked still leaves the plain background
        // showing.
        mUIView.ShowGobjBigGou(mIsUnlockBigSign && mIsGotBigReward);
    }
}
