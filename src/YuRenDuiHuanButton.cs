/*
 * Drives one exchange entry in the YuRen shop: it shows the entry's price and whether its reward
 * is already owned, and on click spends YuRen coins to grant the reward. Ownership is first read
 * from a per-entry flag in YuRenShopService. If that flag is unset, the code falls back to the
 * game statistics service, and a positive answer writes the flag so later checks skip the
 * fallback. SetDuiHuanData must run before ClickGetButton, since the click reads the stored
 * DuiHuanData.
 */
using Core.Kernel.Cipher;
using BrireRel;
using UnityEngine;

public class YuRenDuiHuanButton : MonoBehaviour
{
    [SerializeField] private UILabel LabRewardPrice;
    [SerializeField] private GameObject GobjRewardNotGot;
    [SerializeField] private GameObject GobjRewardGot;

    private System.Action onDuiHuanSuccess;
    private YuRenDuiHuanData DuiHuanData;

    public void SetDuiHuanData(YuRenDuiHuanData data)
    {
        DuiHuanData = data;
        // Get starts from the saved per-entry flag and is widened below by the statistics check.
        var Get = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetOwnMarketDuiHuanInfoInPrefs(data.DuiHuanID);
        if (Get == false)
        {
            var own = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetRewardIsOwn(data.Reward.rewardType);
            if (own)
            {
                SingleTon<YuRenShopService>.ShareSingleTon.SetOwnMarketDuiHuanInfoInPrefs(data.DuiHuanID, true, true);
                Get = true;
            }
        }

        SetRewardIsGot(Get);
        BrireRel.UIViewEx.SetTextEx(LabRewardPrice, data.price.JieFaLaoZi());
    }

    private void SetRewardIsGot(bool isOwn)
    {
        BrireRel.UIViewEx.SetActiveEx(GobjRewardNotGot, !isOwn);
        BrireRel.UIViewEx.SetActiveEx(GobjRewardGot, isOwn);
    }

    public void SetOnClickGetButton(System.Action callBack)
    {
        onDuiHuanSuccess = callBack;
    }

    private void ClickGetButton()
    {
        // Ownership is checked again at click time rather than reused from SetDuiHuanData, so a
        // reward owned since the view was filled is reported as got instead of bought again.
        var Get = BrireRel.SingleTon<YuRenShopService>.ShareSingleTon.GetOwnMarketDuiHuanInfoInPrefs(DuiHuanData.DuiHuanID);
        if (Get == false)
        {
            var own = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetRewardIsOwn(DuiHuanData.Reward.rewardType);
            if (own)
            {
                SingleTon<YuRenShopService>.ShareSingleTon.SetOwnMarketDuiHuanInfoInPrefs(DuiHuanData.DuiHuanID, true, true);
                Get = true;
            }
        }
        if (Get == true)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("GOT");
            return;
        }

        // Both the balance and the price are decoded with JieFaLaoZheng before comparing, and the
        // negated price is passed back through JiaFaLao; e.g. coin 120 and need 100 deducts -100,
        // leaving 20.
        var coin = SingleTon<YuRenShopService>.ShareSingleTon.GetYuRenCoinCount().JieFaLaoZheng();
        var need = DuiHuanData.price.JieFaLaoZheng();
        if (coin >= need)
        {
            SingleTon<YuRenShopService>.ShareSingleTon.AddYuRenCoinCount((-need).JiaFaLao(),
                "JinxMarketYuRenDuiHuan", "DuiHuanFunc");
            FlurryStatisticsGame.YRCoin_Use_Way_DuiHuanItem(need);
            // A reward type starting with w or W is logged as a weapon whose number follows the
            // first letter, so "w12" logs weapon 12.
            if (DuiHuanData.Reward.rewardType.StartsWith("w") || DuiHuanData.Reward.rewardType.StartsWith("W"))
            {
                FlurryStatisticsGame.Get_Weapon_Success_Detail(int.Parse(DuiHuanData.Reward.rewardType.Substring(1)),
                    "yr_duihuan");
            }
            // The view and the saved flag are marked as owned before the reward display opens;
            // onDuiHuanSuccess is handed to ChestRwdShowNEW rather than invoked here.
            SetRewardIsGot(true);
            SingleTon<YuRenShopService>.ShareSingleTon.SetOwnMarketDuiHuanInfoInPrefs(DuiHuanData.DuiHuanID, true, true);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(DuiHuanData.Reward, onDuiHuanSuccess);
        }
        else
        {
            // Reached only when the decoded balance is below the decoded price; nothing is
            // deducted.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(
                "JinxCommonPopup_NeedMoreeYuRen_Tips");
        }
    }
}
