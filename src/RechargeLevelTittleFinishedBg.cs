/*
 * Adds get and already-got buttons and backgrounds that mirror RechargeRewardIsGot to the priced
 * title row.
 */
using UnityEngine;

public class RechargeLevelTittleFinishedBg : RechargeLevelTittleBg
{
    //是否已领取奖励
    [SerializeField] private GameObject gobjGetBtn;
    [SerializeField] private GameObject gobjIsGotBtn;
    [SerializeField] private GameObject gobjGetBg;
    [SerializeField] private GameObject gobjIsGotBg;


    public override bool RefreshTitleBg(ChangQiLeiChongConfig data)
    {
        // The base chain sets RechargeRewardIsGot, so it must run before the buttons are toggled.
        base.RefreshTitleBg(data);

        RefreshBtnShow();

        return RechargeRewardIsGot;
    }


    /// <summary>
    /// Exactly one pair is visible: the got pair when the reward is claimed, the get pair
    /// otherwise.
    /// </summary>
    private void RefreshBtnShow()
    {
        gobjIsGotBtn.SetActive(RechargeRewardIsGot);
        gobjIsGotBg.SetActive(RechargeRewardIsGot);
        gobjGetBtn.SetActive(!RechargeRewardIsGot);
        gobjGetBg.SetActive(!RechargeRewardIsGot);
    }
}
