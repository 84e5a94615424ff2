/*
 * Tracks a per-user cumulative recharge total and the claimed state of each tier. Values are kept
 * in encoded form through ChangQiLeiChongDataService and decoded through FaLaoHuHang when read.
 * The total is the decoded text with the user id stripped off. A static bindable int mirrors it so
 * UI listeners can subscribe through the static register methods. InitChangQiLeiChongDataManager
 * should run before AddCurLeiChongJinDu, because the add step only increments that mirror, which
 * otherwise starts at zero.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using BrireRel;
public class ChangQiLeiChongDataManager
{
    /// <summary>
    /// Static, so every instance and every subscriber shares one value; it holds the plain integer
    /// total, not the encoded text.
    /// </summary>
    private static BindableProperty<int> mCurLeiChongJinDu = new BindableProperty<int>(skipSameValue: true, 0);
    private JinxUserInfoService userInfoService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
        }
    }

    private ChangQiLeiChongConfigService configService
    {
        get
        {
            return SingleTon<ChangQiLeiChongConfigService>.ShareSingleTon;
        }
    }

    public void InitChangQiLeiChongDataManager()
    {
        string userId = userInfoService.GetJinxUserId();
        InitBindableProperty(userId);
    }
    /// <summary>
    /// 清除累充数据，不管是否已经发起所有累充奖励的请求了
    /// </summary>
    public void DeleteLeiChongData()
    {
        // Removes the stored total, the stored change-reward list and each config's claimed flag;
        // the static mirror and the cached mCurChangeRewardIdList keep their values.
        ChangQiLeiChongDataService.DeleteLeiChongJinDu();
        ChangQiLeiChongDataService.DeleteCurChangeRewardList();

        foreach (ChangQiLeiChongConfig config in configService.GetChangQiLeiChongConfigs())
        {
            ChangQiLeiChongDataService.DeleteIsGotLeiChongReward(config.UniqueId);
        }
    }

    /// <summary>
    /// Returns the stored encoded total. On first use it creates one from the user id followed by
    /// GetUserChongzhi, so an existing recharge amount seeds the progress. With an empty or "-1"
    /// user id nothing is created and the empty string comes back.
    /// </summary>
    public string GetCurLeiChongJinDu()
    {
        string curLeiChongJinDu = ChangQiLeiChongDataService.GetCurLeiChongJinDu();
        // 玩家第一次进入，生成累充进度
        if (string.IsNullOrEmpty(curLeiChongJinDu))
        {
            string userId = userInfoService.GetJinxUserId();
            if (!string.IsNullOrEmpty(userId) && !"-1".Equals(userId))
            {
                int curRecharge = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi();
                curLeiChongJinDu = FaLaoHuHang.JiaFaLao($"{userId}{curRecharge}");
                ChangQiLeiChongDataService.SetCurLeiChongJinDu(curLeiChongJinDu, true);
            }
            
        }

        return curLeiChongJinDu;
    }

    /// <summary>
    /// Decodes the current total, removes the user id text, parses the rest, adds the decoded addMi
    /// and stores user id plus the sum, encoded again. For user "42" with decoded text "42100" and
    /// an addMi worth 30, "42130" is saved and the mirror grows by 30.
    /// </summary>
    public void AddCurLeiChongJinDu(string addMi, bool flushNow = false)
    {
        string userId = userInfoService.GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        int curJinDu = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GetCurLeiChongJinDu()).Replace(userId, ""));
        int curAdd = FaLaoHuHang.JieFaLaoZheng(addMi);
        ChangQiLeiChongDataService.SetCurLeiChongJinDu(FaLaoHuHang.JiaFaLao($"{userId}{curJinDu + curAdd}"), flushNow);
        mCurLeiChongJinDu.Value += curAdd;
    }
    
    public string GetIsGotLeiChongReward(string uniqueIdMi)
    {
        return ChangQiLeiChongDataService.GetIsGotLeiChongReward(uniqueIdMi);
    }
    public void SetIsGotLeiChongReward(string uniqueIdMi, bool flushNow)
    {
        ChangQiLeiChongDataService.SetIsGotLeiChongReward(uniqueIdMi,FaLaoHuHang.JiaFaLao("YiLingQu"), flushNow);
    }

    /// <summary>
    /// Builds the list on first call, then checks the decoded rewardIdMi against this cache only.
    /// </summary>
    public bool IsChangeReward(string rewardIdMi)
    {
        if (mCurChangeRewardIdList == null)
        {
            InitCurChangeRewardIdList();
        }

        return mCurChangeRewardIdList.Contains(FaLaoHuHang.JieFaLaoZi(rewardIdMi));
    }

    private List<string> mCurChangeRewardIdList;
    /// <summary>
    /// A null from storage means nothing was saved yet, so the list is computed from the configs
    /// and saved. A saved empty string means it was computed and found empty, so no recompute
    /// happens.
    /// </summary>
    private void InitCurChangeRewardIdList()
    {
        mCurChangeRewardIdList = new List<string>();
        string rewardIdStr = ChangQiLeiChongDataService.GetCurChangeRewardList();

        if (rewardIdStr == null)
        {
            rewardIdStr = "";
            List<ChangQiLeiChongConfig> configs = configService.GetChangQiLeiChongConfigs();
            foreach (ChangQiLeiChongConfig config in configs)
            {
                for (int i = 0; i < config.RewardConfigList.Count; i++)
                {
                    ChangQiLeiChongRewardConfig rewardConfig = config.RewardConfigList[i];

                    string changeBiaoShi = FaLaoHuHang.JieFaLaoZi(rewardConfig.RewardTypeMi);
                    // Only rewards whose goods info, looked up by the decoded reward type, passes
                    // isYYHaoinfo with false are listed.
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(
                            SingleTon<GoodsConfigService>.ShareSingleTon
                                .GetGoodsInfo(changeBiaoShi), false))
                    {
                        
                        string biaoShi = FaLaoHuHang.JieFaLaoZi(rewardConfig.RewardBiaoShi);
                        // Each id is followed by a comma, so the saved text ends with one; "a,b,"
                        // splits back into "a", "b" and an empty entry.
                        rewardIdStr += (biaoShi + ",");
                        mCurChangeRewardIdList.Add(biaoShi);
                    }
                }
            }
            
            ChangQiLeiChongDataService.SetCurChangeRewardList(string.IsNullOrEmpty(rewardIdStr) ? "": FaLaoHuHang.JiaFaLao(rewardIdStr), true);
        }
        else
        {
            if (!string.IsNullOrEmpty(rewardIdStr))
            {
                string[] rewardIds = FaLaoHuHang.JieFaLaoZi(rewardIdStr).Split(",");
                for (int i = 0; i < rewardIds.Length; i++)
                {
                    mCurChangeRewardIdList.Add(rewardIds[i]);
                }
            }
        }
    }

    public List<ChangQiLeiChongConfig> GetChangQiLeiChongConfigs()
    {
        return configService.GetChangQiLeiChongConfigs();
    }

    public HashSet<string> GetPreloadEquips()
    {
        return configService.GetPreloadEquips();
    }
    
    /// <summary>
    /// 获取累积的总现金
    /// </summary>
    public string GetLeiChongTargetPrice(LeiChongDataBase dataBase)
    {
        
        // Sums price times count per sale id: A at 4.99 twice plus B at 10 once gives 19.98.
        Dictionary<string,int> ss = dataBase.SaleIDs;
        decimal price = 0;
        foreach (var VARIABLE in ss)
        {
           price += JinxBillingService.SharedJinxBillingService.GetRMBPriceByGoodCode(VARIABLE.Key) * VARIABLE.Value;
        }

        // A zero total, including an empty SaleIDs, returns the localized tip before the [0]
        // lookup below can run.
        if (price == decimal.Zero)
        {
            return  JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(
                "GGplay_no_login_price_tips");
        }
        
        var currencys = JinxBillingService.SharedJinxBillingService.GetIsoCurrencyByGoodCode(ss.ToList(x => x.Key, null)[0]);
        
        string priceStr;
        // For KRW, JPY and CNY the int cast drops the fraction, so 360.7 gives "360"; other
        // currencies keep two decimals, so "USD19.98".
        if (currencys.Equals("KRW") || currencys.Equals("JPY") || currencys.Equals("CNY"))
        {
            priceStr = ((int)price).ToString();
        }
        else
        {
            priceStr = price.ToString("f2");
        }
        
        return $"{currencys}{priceStr}";
    }

    /// <summary>
    /// Uses the same strip-and-parse rule as AddCurLeiChongJinDu; through GetCurLeiChongJinDu it
    /// may also seed the stored total.
    /// </summary>
    private void InitBindableProperty(string userId)
    {
        string curLeiChongJinDu = GetCurLeiChongJinDu();
        curLeiChongJinDu = FaLaoHuHang.JieFaLaoZi(curLeiChongJinDu).Replace(userId, "");
        mCurLeiChongJinDu.Value = IntTool.Parse(curLeiChongJinDu);
    }

    public static void RegisterCurLeiChongJinDuEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack,
        int invokeTimes, bool invokeOnAdded)
    {
        mCurLeiChongJinDu.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterCurLeiChongJinDuEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mCurLeiChongJinDu.RemoveEvent(callBack);
    }

    /// <summary>
    /// Reads the total from storage, not the mirror, and scans configs from last to first. A
    /// reached config whose state strips down to exactly "WeiLingQu" gives true. The first config
    /// met whose UILeiChongTarget is above the total ends the scan with false.
    /// </summary>
    public bool HaveRewardCanGet
    {
        get
        {
            string userId = userInfoService.GetJinxUserId();
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            {
                return false;
            }
            int curLeiChongJinDu = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GetCurLeiChongJinDu()).Replace(userId, ""));
            List<ChangQiLeiChongConfig> configs = configService.GetChangQiLeiChongConfigs();
            for (int i = configs.Count - 1; i >= 0; --i)
            {
                ChangQiLeiChongConfig config = configs[i];
                if (curLeiChongJinDu >= config.UILeiChongTarget)
                {
                    // An unsaved state comes back as user id, unique id and "WeiLingQu", so a
                    // reached tier that was never claimed counts as claimable.
                    string cur = GetIsGotLeiChongReward(config.UniqueId);
                    cur = FaLaoHuHang.JieFaLaoZi(cur).Replace(userId, "").Replace(FaLaoHuHang.JieFaLaoZi(config.UniqueId), "");
                    
                    if (cur == "WeiLingQu")
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
                
            }
            return false;
        }
    }
}
