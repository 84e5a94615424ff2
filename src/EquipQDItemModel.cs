/*
 * Wraps an EquipQDItem with two bindable flags that forward changes to the view, and fills the
 * reward area for one EquipQDConfig. The area shows either a coin count from HadJiangLi or the
 * PuTongJiangLi reward, chosen by the manager's ShouldShowCoinUi, which depends on the current
 * sign state and ownership.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(EquipQDItem))]
public class EquipQDItemModel : ViewModeBase<EquipQDItem>
{
    [SerializeField]
    private GoodsInfoItemManager RewardUI;

    [SerializeField]
    private GameObject CoinObject;

    [SerializeField]
    private UILabel CoinLabel;

    [SerializeField]
    private GameObject SuitObject;

    private BindableProperty<bool> isToday = new BindableProperty<bool>(true, false);

    private BindableProperty<bool> isDone = new BindableProperty<bool>(true, false);

    private EquipQDConfig mCurConfig;

    public JinxReward PuTongJiangLi => mCurConfig.PuTongJiangLi;

    public JinxReward HadJiangLi => mCurConfig.HadJiangLi;

    /// <summary>
    /// Registers the view setters on the flags, so later SetIsToday and SetIsDone calls reach the
    /// view through these bindings.
    /// </summary>
    protected override void OnInite()
    {
        isToday.AddEvent(mUIView.SetIsToday, -1, true);
        isDone.AddEvent(mUIView.SetYiQianDao, -1, true);
    }

    private EquipQDManager EquipSignManager => JinxServiceFactory.SharedJinxServiceFactory().GetEquipSignManager();

    public void SetCurConfig(EquipQDConfig config)
    {
        mCurConfig = config;
        mUIView.SetLabDayIndex(config.TianShu);
        bool showCoin = EquipSignManager.ShouldShowCoinUi(config);
        UIViewEx.SetActiveEx(CoinObject, showCoin);
        UIViewEx.SetActiveEx(SuitObject, !showCoin);
        if (showCoin)
        {
            CoinLabel.text = config.HadJiangLi.rewardCount.ToString();
        }
        else
        {
            RewardUI.SetRewardInfo(config.PuTongJiangLi);
        }
    }

    /// <summary>
    /// Reapplies the stored config so the coin-or-reward choice is evaluated again after signing
    /// changes the claim state; does nothing before a config is set.
    /// </summary>
    public void RefreshRewardDisplay()
    {
        if (mCurConfig != null)
        {
            SetCurConfig(mCurConfig);
        }
    }

    public void SetIsToday(bool value)
    {
        isToday.Value = value;
    }

    public void SetIsDone(bool value)
    {
        isDone.Value = value;
    }
}
