/*
 * Backs the weapon optional sale. It selects SS-grade parts unlocked through HeiDong or
 * ObsoleteHoliday, minus three fixed ids, and lists unowned parts first. It counts purchases in
 * SunnyPlayerPrefs against a cap of two. It reads the end time from the HuoDong service and treats
 * the sale as open once the player's highest owned MeiLi reaches 9.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;

public class WeaponOptionalSaleManager : BrireRel.SingleTon<WeaponOptionalSaleManager>
{
    private ZuoLuoManager zuoLuoManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService(); }
    }

    string Key_BuyTimes = "K_WOSBY";

    public override void OnInitService()
    {
    }

    public List<ZuoLuoData> GetZuoLuoDatas()
    {
        List<ZuoLuoData> datas = new List<ZuoLuoData>();
        List<ZuoLuoData> sdatas = zuoLuoManager.GetZuoLuoDatas(ItemPinJie.SS);
        for (int i = 0; i < sdatas.Count; i++)
        {
            ZuoLuoData data = sdatas[i];
            if (data.UnlockConfig.UnlockType == ItemUnlockType.HeiDong || data.UnlockConfig.UnlockType == ItemUnlockType.ObsoleteHoliday)
            {
                if (data.UniqueIdInt != 324 && data.UniqueIdInt != 329 && data.UniqueIdInt != 330)
                {
                    datas.Add(data);
                }
            }
        }

        // false sorts before true, so unowned parts come first; List.Sort is unstable, so the
        // order among equal entries may change.
        datas.Sort((ZuoLuoData x, ZuoLuoData y) => { return x.IsOwnForSort.CompareTo(y.IsOwnForSort); });
        return datas;
    }

    private int GetBuyTimes()
    {
        return SunnyPlayerPrefs.GetInt(Key_BuyTimes);
    }

    public int GetLessBuyTimes()
    {
        // For example, with no recorded buys this returns 2, and after one AddBuyTimes it returns
        // 1.
        return 2 - GetBuyTimes(); //最大购买两次
    }

    public void AddBuyTimes()
    {
        int times = GetBuyTimes();
        // The count is read and then written back incremented, so each call adds exactly one.
        SunnyPlayerPrefs.SetInt(Key_BuyTimes, times+1);
    }

    public DateTime GetEndTime()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().EndActiveTime(false);
    }

    public bool IsOpen()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi() >= 9;
    }
}
