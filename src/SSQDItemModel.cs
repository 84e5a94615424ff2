/*
 * Binds one day's config to its SSQDItem view. SetCurConfig pushes the day number, the big-reward
 * look and the normal reward, while two bindable flags forward today and done changes to the view
 * once OnInite has subscribed them.
 */
using BrireRel;
using UnityEngine;


public class SSQDItemModel : ViewModeBase<SSQDItem>
{
    [SerializeField] private GoodsInfoItemManager RewardUI;
    private SSQDConfig mCurConfig;

    public JinxReward PuTongJiangLi
    {
        get { return mCurConfig.PuTongJiangLi; }
    }

    public JinxReward ChongZhiJiangLi
    {
        get { return mCurConfig.ChongZhiJiangLi; }
    }

    protected override void OnInite()
    {
        this.isToday.AddEvent(mUIView.SetIsToday);
        this.isDone.AddEvent(mUIView.SetYiQianDao);
    }
    public void SetCurConfig(SSQDConfig config)
    {
        this.mCurConfig = config;
        mUIView.SetLabDayIndex(config.TianShu);
        mUIView.SetIsBigReward(config.IsBig);

        RewardUI.SetRewardInfo(config.PuTongJiangLi);
    }

    public void SetIsToday(bool isToday)
    {
        this.isToday.Value = isToday;
    }

    public void SetIsDone(bool isDone)
    {
        this.isDone.Value = isDone;
    }

    /// <summary>
    /// Both flags start true; later assignments reach the view through the events added in OnInite.
    /// </summary>
    private BindableProperty<bool> isToday = new BindableProperty<bool>(true);
    private BindableProperty<bool> isDone = new BindableProperty<bool>(true);
}
