/*
 * Drives the single-recharge reward window, showing recharge progress toward a configured target,
 * a countdown, a claim button and a dressed character model. The window state is derived on each
 * read from RechargeService and RechargeConfigService and is not held here. The running total is
 * held in a bindable property whose change event redraws the progress bar. Claiming the reward
 * hides the window, marks the reward as taken, shows the reward page and then re-shows the window.
 * Closing runs the caller's callback once and then destroys the GameObject.
 */
using System;
using BrireRel;
using UnityEngine;

public class SingleRechargeWindowUIViewModel : ViewModeBase<SingleRechargeWindowUIView>
{
    /// <summary>
    /// Set in the inspector; weapon must be a numeric id because OnAfterShowView parses it with
    /// int.Parse.
    /// </summary>
    [SerializeField] private BuildRoleModelInfo roleInfo;
    private System.Action mOnCloseWindow;
    private System.Action mOnCloseChestUI;

    /// <summary>
    /// Both flags are re-queried on every read, so they reflect the service state at that moment.
    /// </summary>
    private bool mCanGetReward => mRechargeService.CanGetSingleRechargeReward();
    private bool mIsGot => mRechargeService.IsGetDuLiLeiChong();

    private RechargeService mRechargeService => JinxServiceFactory.SharedJinxServiceFactory().GetRechargeService();
    private RechargeConfigService mConfigService => JinxServiceFactory.SharedJinxServiceFactory().GetRechargeConfigService();
    private int mTargetAmount => mConfigService.GetRechargeBaseData().SingleRechargeTargetAmount;

    public override void AutoRefreshData()
    {
        // Assigning here fires OnChangeRechargeAmount only when the total differs, because of
        // skipSameValue.
        mTotalRecharge.Value = mRechargeService.GetSingleRechargeTotalAmount();

        // The progress bar is visible only while the reward is not yet reachable.
        mUIView.ShowGobjJinDu(!mCanGetReward);
        RefreshGetButton();
        mUIView.ShowDaoJiShi(true);
        // When the recharge event's end time passes, OnTimeOut hides the bar and the countdown.
        mUIView.SetDaoJiShi(mRechargeService.AllEndTime(), OnTimeOut);
    }

    private void OnTimeOut()
    {
        mUIView.ShowGobjJinDu(false);
        RefreshGetButton();
        mUIView.ShowDaoJiShi(false);
    }

    private void RefreshGetButton()
    {
        // The claim button shows only when the reward is reachable and not yet taken; once it is
        // taken, the got marker replaces the button.
        mUIView.ShowGetButton((mCanGetReward == true) && (mIsGot == false));
        mUIView.ShowGobjGot(mIsGot);
    }

    private BindableProperty<int> mTotalRecharge = new BindableProperty<int>(skipSameValue: true);

    protected override void OnInite()
    {
        // The handler is subscribed before any AutoRefreshData assignment, so the first total
        // draws the bar.
        mTotalRecharge.AddEvent(OnChangeRechargeAmount);

        string language = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("LJCZ_Lingjiangtishi");

        // The localized template receives the formatted target price from GetTargetJiFen.
        mUIView.SetLabTips(string.Format(JinxServerTimeServiceImpl.cultureInfo, language, GetTargetJiFen()));

        mUIView.RoleModel(SetEquipment);
        
    }

    protected override void OnRest() { }

    private void CloseWindow()
    {
        AlneNorADManager.SetAndBackBthQuitGame();
        HideView();
        if (mOnCloseWindow != null)
        {
            mOnCloseWindow();
            // The callback is cleared after it runs so it fires at most once, even if CloseWindow
            // runs again.
            mOnCloseWindow = null;
        }
        GameObject.Destroy(gameObject);
    }

    protected override void OnAfterShowView()
    {
        // int.Parse throws if roleInfo.weapon is empty or not numeric.
        int zuoluoId = int.Parse(roleInfo.weapon);
        ZuoLuoData zuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(zuoluoId);
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao("KejiTaskIn", 0.6f);
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayWeaponUIAudioDelayResuceBGM(zuoluoData.UIAudio, zuoluoData.UIAudioVolume);
        // Sets the back action to CloseWindow while the window is shown.
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    public void SetCloseWindowCallBack(System.Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
    }

    public void SetOnCloseChestUI(System.Action callBack)
    {
        mOnCloseChestUI = callBack;
    }

    void OnChangeRechargeAmount(int amount)
    {
        // Cast to float to avoid integer division; a total of 30 against a target of 60 gives 0.5.
        float tempValue = (float)amount / (float)mTargetAmount;
        mUIView.SetJinDuValue(tempValue);
        mUIView.SetLabJinDu("");
    }

    /// <summary>
    /// Builds the target price as the ISO code plus the summed price, for example 0.99 × 2 plus
    /// 4.99 × 1 gives "USD6.97" when the currency is USD.
    /// </summary>
    string GetTargetJiFen()
    {
        var ids = mConfigService.GetRechargeBaseData().SingleRechargePurchaseIDs;

        decimal total = 0;
        foreach (var pair in ids)
        {
            total += JinxBillingService.SharedJinxBillingService.GetPriceByGoodCode(pair.Key) * pair.Value;
        }

        // A zero sum means no priced item contributed, so a localized tip is returned instead of a
        // price.
        if ((total == decimal.Zero) == true)
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GGplay_no_login_price_tips");
        }
        
        string price = "";
        
        // The currency is taken from the first entry's good code only, so all codes are assumed to
        // share one currency.
        string iso = JinxBillingService.SharedJinxBillingService.GetIsoCurrencyByGoodCode(ids.ToList(x => x.Key)[0]);

        if (iso.Equals("KRW") || iso.Equals("JPY") || iso.Equals("CNY"))
        {
            // For these currencies the cast to int truncates, so 1200.75 is shown as "1200".
            price = ((int)total).ToString();
        }
        else
        {
            price = total.ToString("f2");
        }

        return iso + price;
    }

    void ClickGetReward()
    {
        if ((mCanGetReward == true) && (mIsGot == false))
        {
            HideView();
            // The reward is checked again after hiding, and if it fails, GameGate is notified with
            // the key "JinLiLeiChong".
            if (mRechargeService.CanGetSingleRechargeReward() == true)
            {
                // The reward is marked as taken before the reward page opens, so reopening the
                // window shows the got state.
                JinxServiceFactory.SharedJinxServiceFactory().GetRechargeService().SetIsGetDuLiLeiChong(true);
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(
                mConfigService.GetRechargeBaseData().SingleRechargeReward,
                 () =>
                 {
                     // After the reward page closes, the window re-shows through ShowView with
                     // isInit set, and then the chest-close callback runs.
                     ShowView(isInit: true);
                     mOnCloseChestUI?.Invoke();
                 },
                null);
            }
            else
            {
                GameGate.sharedInstance.ShowYouCHEATme("JinLiLeiChong");
            }
        }
        else
        {
            // Shown when the reward is unavailable or already claimed; the popup repeats the
            // target price.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("LJCZ_Lingjiangtishi", GetTargetJiFen());
        }
    }

    void SetEquipment(GameObject roleModel)
    {
        int charaID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        bool flag = true;

        // Applies the configured parts to slot indexes 0–4 and 6.
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, charaID,
        0, roleInfo.equipment_0, flag, false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, charaID,
        1, roleInfo.equipment_1, flag, false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, charaID,
        2, roleInfo.equipment_2, flag, false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, charaID,
        3, roleInfo.equipment_3, flag, false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, charaID,
        4, roleInfo.hair, flag, false);
        JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(
            roleModel, charaID, 6, roleInfo.weapon, flag, false);

        // Requires the model's first child to carry SwitchAnimationPlayerInUI.
        roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().SetAnimationControllerToRolePage();

        LuFeiData luFeiData = null;
        // With no skin configured, the default skin is used by calling GetCharacterDefaultLuFei
        // with an empty string.
        if (string.IsNullOrEmpty(roleInfo.skin))
        {
            luFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei("");
        }
        else
        {
            luFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(roleInfo.skin);
        }

        ModelNodeAttrs.changeCharacterSkin(roleModel, luFeiData, roleInfo.eyes, roleInfo.mouth, roleInfo.yanying, roleInfo.eyes2);
    }

    void ShowWeaponDetail()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowWeaponDetailWindow(324);
    }
}
