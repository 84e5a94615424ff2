/*
 * A nurse page that converts all held pills of four kinds into coins. Both the refresh and the
 * exchange read each count from the nurse shop service and each per-pill rate from the config
 * service through FaLaoHuHang.JieFaLaoZheng, then multiply them to get the coins per kind. The
 * exchange removes all four counts, shows one q000 reward holding the summed coins, and on popup
 * close refreshes the page manager's pill counts and this page's labels. When the total is zero or
 * less, it shows the popup for the HuShi_DuiHuanBuZu key.
 */
using BrireRel;
using UnityEngine;

public class JinxNurseYiChuDuiHuan : JinxNursePageBase
{
    [SerializeField] private UILabel labLanCount;
    [SerializeField] private UILabel labHongCount;
    [SerializeField] private UILabel labJinCount;
    [SerializeField] private UILabel labLanHongCount;

    [SerializeField] private UILabel labLan2CoinCount;
    [SerializeField] private UILabel labHong2CoinCount;
    [SerializeField] private UILabel labJin2CoinCount;
    [SerializeField] private UILabel labLanHong2CoinCount;

    /// <summary>
    /// Both properties resolve their source again on each access.
    /// </summary>
    private NurseShopDataService nurseShopDataService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService(); }
    }

    private JinxNurseConfigService configService
    {
        get { return JinxNurseConfigService.ShareSingleTon; }
    }

    protected override void OnShow()
    {
        base.OnShow();

        RefreshDuiHuanItem();
    }

    private void RefreshDuiHuanItem()
    {
        // Counts are read the same way ClickDuiHuanAll reads them, so the labels show exactly what
        // an exchange would convert.
        int lanCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanYaoCount());
        int hongCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseHongYaoCount());
        int jinCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount());
        int lanHongCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount());

        // Coins per kind are the rate times the count; for example, a rate of 5 with 3 pills shows
        // 15.
        int lanYao2Coin = FaLaoHuHang.JieFaLaoZheng(configService.LanYao2Coin) * lanCount;
        int hongYao2Coin = FaLaoHuHang.JieFaLaoZheng(configService.HongYao2Coin) * hongCount;
        int jinYao2Coin = FaLaoHuHang.JieFaLaoZheng(configService.JinYao2Coin) * jinCount;
        int lanHongYao2Coin =
            FaLaoHuHang.JieFaLaoZheng(configService.LanHongYao2Coin) * lanHongCount;

        labLanCount.SetTextEx(lanCount);
        labHongCount.SetTextEx(hongCount);
        labJinCount.SetTextEx(jinCount);
        labLanHongCount.SetTextEx(lanHongCount);

        labLan2CoinCount.SetTextEx(lanYao2Coin);
        labHong2CoinCount.SetTextEx(hongYao2Coin);
        labJin2CoinCount.SetTextEx(jinYao2Coin);
        labLanHong2CoinCount.SetTextEx(lanHongYao2Coin);
    }

    private void ClickDuiHuanAll()
    {
        // The values are recomputed instead of taken from the labels, so the exchange uses the
        // counts as they are at click time.
        int lanCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanYaoCount());
        int hongCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseHongYaoCount());
        int jinCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount());
        int lanHongCount = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount());

        int lanYao2Coin = FaLaoHuHang.JieFaLaoZheng(configService.LanYao2Coin) * lanCount;
        int hongYao2Coin = FaLaoHuHang.JieFaLaoZheng(configService.HongYao2Coin) * hongCount;
        int jinYao2Coin = FaLaoHuHang.JieFaLaoZheng(configService.JinYao2Coin) * jinCount;
        int lanHongYao2Coin =
            FaLaoHuHang.JieFaLaoZheng(configService.LanHongYao2Coin) * lanHongCount;

        // Only the total is tested; once it is positive, all four counts are subtracted.
        if (lanYao2Coin + hongYao2Coin + jinYao2Coin + lanHongYao2Coin > 0)
        {
            // Each kind is reduced by adding its negated count, passed through JiaFaLao.
            nurseShopDataService.AddNurseLanYaoCount(FaLaoHuHang.JiaFaLao(-lanCount));
            nurseShopDataService.AddNurseHongYaoCount(FaLaoHuHang.JiaFaLao(-hongCount));
            nurseShopDataService.AddNurseJinYaoCount(FaLaoHuHang.JiaFaLao(-jinCount));
            nurseShopDataService.AddNurseLanHongYaoCount(FaLaoHuHang.JiaFaLao(-lanHongCount));

            // A single reward carries the summed coins; for example, 15 + 0 + 20 + 0 gives a
            // rewardCount of 35.
            JinxReward _AddReward = new JinxReward
            {
                rewardType = "q000",
                rewardCount = lanYao2Coin + hongYao2Coin + jinYao2Coin + lanHongYao2Coin
            };
            chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(_AddReward, 
                () =>
                {
                    // This runs when the reward popup closes, after the counts were already
                    // changed above, so both refreshes read the new values.
                    mJinxNursePageManager.RefreshPillCount();
                    RefreshDuiHuanItem();
                });
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HuShi_DuiHuanBuZu");
        }
    }
}
