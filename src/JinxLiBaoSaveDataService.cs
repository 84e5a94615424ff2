/*
 * Keeps per-player promotion state in SunnyPlayerPrefs and walks the home promotion chain from
 * HomeLiBaoConfigService, a linked list reached through GetFirstLibao and Next. One stored integer
 * points at the LiBaoID currently pushed. GetCurPushLiBaoID seeds it on first use,
 * SetToNextCanPushLiBao advances it past owned entries, and -1 marks that nothing is left until
 * CheckNeedRestartCuXiao reseeds it. Other keys are built by appending a MarketSaleID or LiBaoID
 * to a fixed prefix, and they hold a shown flag, an end time in ticks and an auto-popup count.
 * Ownership checks dispatch on MarketSaleType to services obtained from JinxServiceFactory.
 */
using System;
using BrireRel;
using PreviewLabs;


public class JinxLiBaoSaveDataService
{
    /// <summary>
    /// Holds the LiBaoID currently pushed on the home page; -1 is written when no later entry in
    /// the chain is unowned.
    /// </summary>
    private static string CUR_XIANSHISHOW_ID_KEY = GMKeys.K_CSS_ID;
    /// <summary>
    /// Prefix; the MarketSaleID is appended and the key stores a bool shown flag.
    /// </summary>
    private static string SHOW_SALE_XIANSHI_KEY_ = GMKeys.K_IS_LTS_;
    /// <summary>
    /// Prefix; the MarketSaleID is appended and the key stores the sale's end time as a long tick
    /// count.
    /// </summary>
    private static string BUY_SALE_ENDTIME_KEY_ = GMKeys.K_BS_ET_;
    /// <summary>
    /// Prefix; the LiBaoID is appended and the key stores how many times that entry popped up
    /// automatically.
    /// </summary>
    private static string AutoShowSaleTimes = GMKeys.K_HLB_APT_;

    HomeLiBaoConfigService mConfigService => HomeLiBaoConfigService.ShareSingleTon;
    /// <summary>
    /// Placeholder sale data built for RichIcon entries by GetSaleData; it is reused only while its
    /// SaleID matches the requested entry.
    /// </summary>
    JinxMarketSaleDataBase mRich;

    /// <summary>
    /// Removes the current pointer and, for every node in the chain, its shown flag and end time;
    /// popup counters keyed by LiBaoID are left as they are.
    /// </summary>
    public void ClearData()
    {
        SunnyPlayerPrefs.DeleteKey(CUR_XIANSHISHOW_ID_KEY, true);
        var node = mConfigService.GetFirstLibao();
        while (node != null)
        {
            SunnyPlayerPrefs.DeleteKey(SHOW_SALE_XIANSHI_KEY_ + node.MarketSaleID, true);
            SunnyPlayerPrefs.DeleteKey(BUY_SALE_ENDTIME_KEY_ + node.MarketSaleID, true);
            node = node.Next;
        }
    }

    /// <summary>
    /// Acts only when the stored pointer exists and is negative. It picks the first unowned node,
    /// and the curLiBaoID &lt; 0 test keeps later matches from overwriting it. It also clears every
    /// node's shown flag and popup counter. Example: nodes A (owned), B, C with pointer -1 end with
    /// the pointer at B. If every node is owned, the original negative value is written back.
    /// </summary>
    public void CheckNeedRestartCuXiao()
    {
        if (SunnyPlayerPrefs.HasKey(CUR_XIANSHISHOW_ID_KEY))
        {
            var curLiBaoID = SunnyPlayerPrefs.GetInt(CUR_XIANSHISHOW_ID_KEY);
            if (curLiBaoID < 0)
            {
                var node = mConfigService.GetFirstLibao();

                while (node != null)
                {
                    if (!GetIsGotLiBao(node.LiBaoID) && curLiBaoID < 0)
                    {
                        curLiBaoID = node.LiBaoID;
                    }
                    SunnyPlayerPrefs.DeleteKey(SHOW_SALE_XIANSHI_KEY_ + node.MarketSaleID, true);
                    SunnyPlayerPrefs.DeleteKey($"{AutoShowSaleTimes}{node.LiBaoID}", true);
                    node = node.Next;
                }
                SunnyPlayerPrefs.SetInt(CUR_XIANSHISHOW_ID_KEY, curLiBaoID, true);
            }
        }
    }

    /// <summary>
    /// Returns an empty string when there is no pushed entry, which JinxMarketLiBaoService reads as
    /// no promotion started.
    /// </summary>
    public string GetCurHomeShowXianShiID()
    {
        var data = GetCurPushLiBaoID();
        if (data != null)
        {
            return data.MarketSaleID;
        }
        return "";
    }

    /// <summary>
    /// Returns null until the newbie-guide service reports step 10202. With no stored pointer it
    /// seeds one: the first node, or the next unowned node after it if the first is owned, storing
    /// -1 and returning null when none remains. An empty chain stores nothing. With a stored
    /// pointer it only looks the ID up and does not recheck ownership. Reading through this method
    /// can therefore write prefs.
    /// </summary>
    public JinxHomeShowLiBaoData GetCurPushLiBaoID()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10202))
        {
            return null;
        }
        JinxHomeShowLiBaoData data;
        if (!SunnyPlayerPrefs.HasKey(CUR_XIANSHISHOW_ID_KEY))
        {
            data = mConfigService.GetFirstLibao();
            if (data != null)
            {
                if (GetIsGotLiBao(data.LiBaoID))
                {
                    data = GetNextLibaoData(data);
                    if (data == null)
                    {
                        SetCurPushLiBaoID(-1);
                        return null;
                    }
                }
                SetCurPushLiBaoID(data.LiBaoID);
            }
        }
        else
        {
            var curLiBaoID = SunnyPlayerPrefs.GetInt(CUR_XIANSHISHOW_ID_KEY);
            data = mConfigService.GetLibaoHomeShowDataByID(curLiBaoID);
        }

        return data;
    }

    private void SetCurPushLiBaoID(int HomePageLibaoID)
    {
        SunnyPlayerPrefs.SetInt(CUR_XIANSHISHOW_ID_KEY, HomePageLibaoID, true);
    }

    /// <summary>
    /// Deletes the current entry's end time so the next entry starts its own countdown, then moves
    /// the pointer to the next unowned node. It stores -1 and returns null when none follows, and
    /// does nothing when there is no current entry.
    /// </summary>
    public JinxHomeShowLiBaoData SetToNextCanPushLiBao()
    {
        var curLiBaoData = GetCurPushLiBaoID();
        if (curLiBaoData != null)
        {
            DeletSaleEndTimeKey(curLiBaoData.MarketSaleID);
            var curLiBaoID = GetNextLibaoData(curLiBaoData);
            if (curLiBaoID == null)
            {
                SetCurPushLiBaoID(-1);
            }
            else
            {
                SetCurPushLiBaoID(curLiBaoID.LiBaoID);
                return curLiBaoID;
            }
        }

        return null;
    }

    /// <summary>
    /// Skips owned nodes after curData and returns the first unowned one. Example: cur → A(owned) →
    /// B → C returns B, and cur → A(owned) returns null. curData itself is never checked.
    /// </summary>
    private JinxHomeShowLiBaoData GetNextLibaoData(JinxHomeShowLiBaoData curData)
    {
        if (curData == null || curData.Next == null)
        {
            return null;
        }

        while (curData.Next != null && GetIsGotLiBao(curData.Next.LiBaoID))
        {
            curData = curData.Next;
        }

        return curData.Next;
    }

    public void SetSaleXianshiIsShow(string SaleID, bool isShow)
    {
        SunnyPlayerPrefs.SetBool(SHOW_SALE_XIANSHI_KEY_ + SaleID, isShow, true);
    }

    /// <summary>
    /// Returns false when the flag was never written.
    /// </summary>
    public bool GetSaleXianshiIsShow(string SaleID)
    {
        bool result = false;
        if (SunnyPlayerPrefs.HasKey(SHOW_SALE_XIANSHI_KEY_ + SaleID))
        {
            result = SunnyPlayerPrefs.GetBool(SHOW_SALE_XIANSHI_KEY_ + SaleID);
        }

        return result;
    }

    /// <summary>
    /// Maps a LiBaoID to its MarketSaleID; unknown IDs read as not shown.
    /// </summary>
    public bool GetSaleXianshiIsShow(int LiBaoID)
    {
        var curData = mConfigService.GetLibaoHomeShowDataByID(LiBaoID);

        if (curData == null)
        {
            return false;
        }
        else
        {
            return GetSaleXianshiIsShow(curData.MarketSaleID);
        }
    }

    public void SetSaleEndTime(string SaleID, long _Ticks)
    {
        SunnyPlayerPrefs.SetLong(BUY_SALE_ENDTIME_KEY_ + SaleID, _Ticks, true);
    }

    public void DeletSaleEndTimeKey(string SaleID)
    {
        SunnyPlayerPrefs.DeleteKey(BUY_SALE_ENDTIME_KEY_ + SaleID, true);
    }

    /// <summary>
    /// Returns 0 when no end time is stored.
    /// </summary>
    public long GetSaleEndTime(string SaleID)
    {
        if (!SunnyPlayerPrefs.HasKey(BUY_SALE_ENDTIME_KEY_ + SaleID))
        {

            return 0;
        }

        return SunnyPlayerPrefs.GetLong(BUY_SALE_ENDTIME_KEY_ + SaleID);
    }

    /// <summary>
    /// A sale counts as running only while the stored end is positive and the converted server time
    /// is strictly before it. With end 1000, now 999 gives true and now 1000 gives false.
    /// </summary>
    public bool GetSaleisSaling(string SaleID)
    {
        if (GetSaleEndTime(SaleID) > 0)
        {
            if (FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()) >= GetSaleEndTime(SaleID))
            {
                return false;
            }
            else
            {

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unknown IDs, and MarketSaleType values outside the three cases, read as not owned. For
    /// weapon sales, the IsOwn value from ZuoLuoData is passed through FaLaoHuHang.JieFaLaoZi and
    /// compared with the entry's UniqueId plus a fixed suffix.
    /// </summary>
    public bool GetIsGotLiBao(int ID)
    {
        bool result = false;

        var curData = mConfigService.GetLibaoHomeShowDataByID(ID);
        if (curData != null)
        {
            switch (curData.MarketSaleType)
            {
                case MarketSaleType.WeaponSale:
                    var weaponSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService().GetTheWeaponSaleDataBySaleID(curData.MarketSaleID);

                    var zuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(weaponSaleData.WeaponID);
                    result = FaLaoHuHang.JieFaLaoZi(zuoluoData.IsOwn).Equals(zuoluoData.UniqueId + "_8888");
                    break;
                case MarketSaleType.MarketLiBao:
                    result = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(curData.MarketSaleID);
                    break;
                case MarketSaleType.RichIcon:
                    result = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(curData.MarketSaleID);
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Weapon and market entries take XianShiMiao from their own config; RichIcon and any other
    /// type keep the 64800 default.
    /// </summary>
    public int GetLimitTime(JinxHomeShowLiBaoData data)
    {
        int result = 64800;

        switch (data.MarketSaleType)
        {
            case MarketSaleType.WeaponSale:
                var weaponSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService().GetTheWeaponSaleDataBySaleID(data.MarketSaleID);
                result = weaponSaleData.XianShiMiao;
                break;
            case MarketSaleType.MarketLiBao:
                var libaoData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(data.MarketSaleID);
                result = libaoData.XianShiMiao;
                break;
            case MarketSaleType.RichIcon:
                break;
        }
        return result;
    }

    /// <summary>
    /// Weapon and market entries come from their config services. RichIcon entries have no config
    /// row, so a placeholder is built and reused while the same MarketSaleID is requested, and
    /// rebuilt when the ID changes.
    /// </summary>
    public JinxMarketSaleDataBase GetSaleData(JinxHomeShowLiBaoData data)
    {
        JinxMarketSaleDataBase result = null;

        switch (data.MarketSaleType)
        {
            case MarketSaleType.WeaponSale:
                var weaponSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetMarketWeaponPageLiBaoService().GetTheWeaponSaleDataBySaleID(data.MarketSaleID);
                result = weaponSaleData;
                break;
            case MarketSaleType.MarketLiBao:
                var libaoData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().FindLiBaoDataByID(data.MarketSaleID);
                result = libaoData;
                break;
            case MarketSaleType.RichIcon:
                if (mRich != null && mRich.SaleID != data.MarketSaleID)
                {
                    mRich = null;
                }
                mRich ??= new JinxMarketSaleDataBase
                {
                    SaleID = data.MarketSaleID,
                    Price = "",
                    NormalMoneyType = "",
                    Zhekou = 0.5f,
                    SaleMoneytype = "",
                    XianShiMiao = 76000,
                    SaleNameLocalKey = "",
                };
                result = mRich;
                break;
        }

        return result;
    }

    /// <summary>
    /// Goes through GetCurPushLiBaoID, so the first call after the guide step may seed the stored
    /// pointer.
    /// </summary>
    public bool CurLiBaoCanAutoPopupInHome()
    {
        return GetCurPushLiBaoID() != null;
    }

    private int GetHomeLiBaoAutoPopupTimes(int liBaoId)
    {
        string key = $"{AutoShowSaleTimes}{liBaoId}";
        if (!SunnyPlayerPrefs.HasKey(key))
            return 0;
        return SunnyPlayerPrefs.GetInt(key);
    }

    /// <summary>
    /// Reads, increments and writes back the per-LiBaoID counter. A missing key counts as 0, so the
    /// first call stores 1. CheckNeedRestartCuXiao deletes these counters.
    /// </summary>
    public void AddHomeLiBaoAutoPopupTimes(int liBaoId)
    {
        int popupTimes = GetHomeLiBaoAutoPopupTimes(liBaoId);
        popupTimes++;
        string key = $"{AutoShowSaleTimes}{liBaoId}";
        SunnyPlayerPrefs.SetInt(key, popupTimes, true);
    }
}
