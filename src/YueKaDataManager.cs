/*
 * Tracks the card the current user has bought, which is kept in YueKaDataService storage, and
 * works out how many daily rewards can still be claimed. The stored card id, purchase date and
 * claimed count are each written with a random key from a paired MiYao entry and passed through
 * BoJiBan. They are read back with LianHuaQingWenstr and the key removed, and the card id carries
 * a trailing "_753" segment that readers check. Results are published through static
 * BindableProperty fields that UI code subscribes to: OwnYueKaId, CurCanGetTimes per card id, and
 * mBuyTimes. InitManager must run first, because it creates the CurCanGetTimes entries that the
 * other methods index into.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;
using BrireRel;
using UnityEngine;

public class YueKaDataManager
{
    /// <summary>
    /// This is re-read from the server time service on each access. Callers pass it to FaLaoHuHang
    /// methods and use the result as DateTime ticks.
    /// </summary>
    private string mCurSvTime => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();

    private YueKaConfigService configService = SingleTon<YueKaConfigService>.ShareSingleTon;
    private YueKaDataService dataService = SingleTon<YueKaDataService>.ShareSingleTon;

    /// <summary>
    /// Static, so it is shared by every manager instance. It holds the card id with the key and
    /// "_753" suffix removed, or "" when no card is owned.
    /// </summary>
    private static BindableProperty<string> OwnYueKaId = new BindableProperty<string>();

    /// <summary>
    /// Keyed by config YueKaId. Indexing with an id that InitManager did not add throws
    /// KeyNotFoundException, which applies to the register and unregister methods too.
    /// </summary>
    private static Dictionary<string, BindableProperty<int>> CurCanGetTimes =
        new Dictionary<string, BindableProperty<int>>();

    public void InitManager()
    {
        // Assigning new BindableProperty objects replaces any earlier ones, so callbacks
        // registered before a repeated InitManager call remain on the discarded objects.
        CurCanGetTimes[GetYueKaConfig().YueKaId] = new BindableProperty<int>(true);
        CurCanGetTimes[GetJiKaConfig().YueKaId] = new BindableProperty<int>(true);
        // GetCurYiGouMaiYueKaId can also wipe an expired record before returning. An expired card
        // therefore falls into the else branch here.
        var yueKaId = GetCurYiGouMaiYueKaId();
        if (!string.IsNullOrEmpty(yueKaId))
        {
            var miYao = GetCurYiGouMaiYueKaIdMiYao();
            // If the read-back value is the key followed by "abc_753", Replace leaves "abc_753"
            // and the Substring drops the last four characters, giving "abc".
            var yueKaIdNoMi = yueKaId.LianHuaQingWenstr().Replace(miYao, "");
            yueKaIdNoMi = yueKaIdNoMi.Substring(0, yueKaIdNoMi.Length - "_753".Length);
            OwnYueKaId.Value = yueKaIdNoMi;
            RefreshCanGetTimes(yueKaIdNoMi);
        }
        else
        {
            OwnYueKaId.Value = "";
            foreach (var bindableProperty in CurCanGetTimes.Values)
            {
                bindableProperty.Value = 0;
            }
        }

        // This receives the still-stored form of the id, or "", and decodes it itself.
        RefreshCurBuyTimes(yueKaId);
    }

    /// <summary>
    /// Uses the cached OwnYueKaId without re-reading storage, so it reflects only what InitManager,
    /// SetYueKaYiGouMai or GetCurYiGouMaiYueKaId last set.
    /// </summary>
    public void RefreshCanGetTimes()
    {
        if (!string.IsNullOrEmpty(OwnYueKaId.Value))
        {
            RefreshCanGetTimes(OwnYueKaId.Value);
        }
        else
        {
            foreach (var bindableProperty in CurCanGetTimes.Values)
            {
                bindableProperty.Value = 0;
            }
        }
    }

    /// <summary>
    /// 这个方法虽然有大量重复部分但 是请不要怕性能开销的问题 也不要改动 User ID被用户修改了 我们也能显示出正确的东西
    /// </summary>
    /// <param name="yueKaId"></param>
    private void RefreshCanGetTimes(string yueKaId)
    {
        // The config is found by appending the config key to the plain id and passing the result
        // through BoJiBan. That same lookup form is used throughout this class.
        var mi = GetConfigMiYao();
        var yueKa = GetYueKaConfig((yueKaId + mi).BoJiBan());
        int maxGetTimes = int.Parse(yueKa.LingQuCiShu.LianHuaQingWenstr().Replace(mi, ""));

        var yiLingQuCiShuMi = GetCurLingQuTimes();
        var cishuMi = GetCurLingQuTimesMiYao();
        int yiLingQuCiShu = int.Parse(yiLingQuCiShuMi.LianHuaQingWenstr().Replace(cishuMi, ""));

        string tickMi = dataService.GetGouMaiYueKaDate();
        var timeMi = dataService.GetCurGouMaiYueKaDateMiYao();

        // .Date truncates the purchase time to midnight. Subtracting it from the current time
        // therefore counts calendar days since the purchase day.
        var buyTime =
            new DateTime(longTool.Parse(tickMi.LianHuaQingWenstr().Replace(timeMi, ""))).Date;
        var curTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        // The +1 counts the purchase day itself. For example, bought on day D and now on D+2: Days
        // is 2, so days is 3. With a maximum of 30 and 1 already claimed, canGetTime is 2.
        int days = curTime.Subtract(buyTime).Days + 1;

        var canGetTime = Mathf.Min(days, maxGetTimes) - yiLingQuCiShu;
        // Clamped at zero so that a claimed count above the allowed days never publishes a
        // negative value.
        if (canGetTime < 0) canGetTime = 0;
        CurCanGetTimes[yueKa.YueKaId].Value = canGetTime;
    }

    private void RefreshCurBuyTimes(string yueKaIdMi)
    {
        string yueKaId = "";
        // With no owned card, the purchase count shown is that of the default card from
        // GetYueKaConfig().
        if (string.IsNullOrEmpty(yueKaIdMi))
        {
            yueKaId = GetYueKaConfig().YueKaId;
        }
        else
        {
            var miYao = GetCurYiGouMaiYueKaIdMiYao();
            var yueKaIdNoMiYao1 =
                yueKaIdMi.LianHuaQingWenstr().Replace(miYao, "");
            var yueKaIdNoMi = yueKaIdNoMiYao1.Substring(0, yueKaIdNoMiYao1.Length - "_753".Length);
            var configMi = GetConfigMiYao();
            yueKaId = GetYueKaConfig((yueKaIdNoMi + configMi).BoJiBan()).YueKaId;
        }

        var curTimes = GetCurGouMaiTimes(yueKaId);
        // Purchase counts are stored as "n_nn", for example "3_33". detail[0] is the count and
        // detail[1] must equal that count written twice.
        var detail = curTimes.LianHuaQingWenstr().Split("_");

        long times = longTool.Parse(detail[0]);
        var timeMiYao = $"{times}{times}";
        // If the check fails, for example with "3_34", mBuyTimes keeps its old value. The default
        // "0_00" publishes 0.
        if (timeMiYao == detail[1])
        {
            mBuyTimes.Value = times;
        }
    }

    #region 混淆相关

    public string GetConfigMiYao()
    {
        return configService.GetConfigMiYao();
    }

    #endregion

    public YueKaConfig GetYueKaConfig()
    {
        return configService.GetYueKaConfig();
    }

    public YueKaConfig GetJiKaConfig()
    {
        return configService.GetJiKaConfig();
    }

    /// <summary>
    /// Returns null for a null or empty id without calling configService. Callers that read fields
    /// of the result need a non-empty id.
    /// </summary>
    public YueKaConfig GetYueKaConfig(string yueKaId)
    {
        if (string.IsNullOrEmpty(yueKaId))
            return null;
        return configService.GetYueKaConfig(yueKaId);
    }

    /// <summary>
    /// Only cards in the JiKa state consult stored flags. Every other state returns false.
    /// </summary>
    public bool NeedShowNextBtnRedPoint(YueKaConfig yueKa)
    {
        if (yueKa.State == YueKaState.JiKa)
        {
            return dataService.NeedShowNextBtnRedPoint(yueKa.State);
        }

        return false;
    }

    public void SetNeedShowNextBtnRedPoint(YueKaConfig yueKa, bool need)
    {
        dataService.SetNeedShowNextBtnRedPoint(yueKa.State, need);
    }

    /// <summary>
    /// 这里会获取到本地持久化的月卡信息 并判断是否超过了领取时限
    /// </summary>
    /// <returns></returns>
    public string GetCurYiGouMaiYueKaId()
    {
        // Returns the stored form of the id, not the plain one, and "" when there is no record,
        // the "_753" check fails or no config matches. It has a side effect: once the required
        // claims are done and the interval has passed, it erases the record.
        var yueKaId = dataService.GetCurYiGouMaiYueKaId();
        if (!string.IsNullOrEmpty(yueKaId))
        {
            var mi = GetConfigMiYao();
            var miyao = dataService.GetCurYiGouMaiYueKaIdMiYao();
            var yueKaIdNoMi = yueKaId.LianHuaQingWenstr().Replace(miyao, "");
            var tiShi = yueKaIdNoMi.Split("_");
            // IntTool.Parse reads the last "_"-separated piece. Anything other than 753 is treated
            // as no card.
            if (IntTool.Parse(tiShi[tiShi.Length - 1]) != 753)
            {
                return "";
            }

            yueKaIdNoMi = yueKaIdNoMi.Substring(0, yueKaIdNoMi.Length - "_753".Length);

            yueKaIdNoMi = (yueKaIdNoMi + mi).BoJiBan();
            var yueKa = configService.GetYueKaConfig(yueKaIdNoMi);
            if (yueKa == null)
            {
                return "";
            }

            var times = int.Parse(yueKa.LingQuCiShu.LianHuaQingWenstr().Replace(mi, ""));
            var cishump = int.Parse(GetCurLingQuTimes().LianHuaQingWenstr().Replace(GetCurLingQuTimesMiYao(), ""));
            // For example, if LingQuCiShu gives 30 and 30 claims are recorded, the expiry check
            // below runs. With 29 claims the record is kept regardless of date.
            if (times <= cishump) //如果已经领取了要求的天数了 并且超过了间隔天数 那么删除记录
            {
                var tickmi = dataService.GetGouMaiYueKaDate();
                var timemi = dataService.GetCurGouMaiYueKaDateMiYao();
                var buytime = new DateTime(longTool.Parse(tickmi.LianHuaQingWenstr().Replace(timemi, ""))).Date;
                var curtime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
                // Unlike RefreshCanGetTimes there is no +1 here. Bought on D and checked on D+30
                // gives 30, which meets a JianGeDays of 30.
                var days = curtime.Subtract(buytime).Days;
                int jianGeDays = int.Parse(yueKa.JianGeDays.LianHuaQingWenstr().Replace(mi, ""));
                if (days >= jianGeDays)
                {
                    // SetCurLingQuTimesMiYao stores a fresh key and returns it. The zero count is
                    // then written with that same key, so later reads with GetCurLingQuTimesMiYao
                    // remove the matching key.
                    var mm = dataService.SetCurLingQuTimesMiYao();
                    dataService.SetCurLingQuTimes($"{0}{mm}".BoJiBan());
                    yueKaId = "";
                    dataService.SetCurYiGouMaiYueKaId(yueKaId);
                    OwnYueKaId.Value = "";
                    CurCanGetTimes[yueKa.YueKaId].Value = 0; //月卡更新可领取的天数
                }
            }
        }

        return yueKaId;
    }

    /// <summary>
    /// 单纯获取本地记录的月卡 不判断领取天数条件
    /// </summary>
    /// <returns></returns>
    public string GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian()
    {
        // Runs the same validation as GetCurYiGouMaiYueKaId but never writes anything. It returns
        // "" once JianGeDays have passed, whatever the claimed count.
        var yueKaId = dataService.GetCurYiGouMaiYueKaId();
        if (!string.IsNullOrEmpty(yueKaId))
        {
            var mi = GetConfigMiYao();
            var miyao = dataService.GetCurYiGouMaiYueKaIdMiYao();
            var yueKaIdNoMi = yueKaId.LianHuaQingWenstr().Replace(miyao, "");
            var tihuan = yueKaIdNoMi.Split("_");
            if (IntTool.Parse(tihuan[tihuan.Length - 1]) != 753)
            {
                return "";
            }

            yueKaIdNoMi = yueKaIdNoMi.Substring(0, yueKaIdNoMi.Length - "_753".Length);

            yueKaIdNoMi = (yueKaIdNoMi + mi).BoJiBan();
            var yueKa = configService.GetYueKaConfig(yueKaIdNoMi);
            if (yueKa == null)
            {
                return "";
            }

            var tickmi = dataService.GetGouMaiYueKaDate();
            var timemi = dataService.GetCurGouMaiYueKaDateMiYao();
            var buytime = new DateTime(longTool.Parse(tickmi.LianHuaQingWenstr().Replace(timemi, ""))).Date;
            var curtime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            var days = curtime.Subtract(buytime).Days;
            int jianGeDays = int.Parse(yueKa.JianGeDays.LianHuaQingWenstr().Replace(mi, ""));
            if (days >= jianGeDays)
            {
                yueKaId = "";
            }
        }

        return yueKaId;
    }

    /// <summary>
    /// The incoming id is run through LianHuaQingWenstr with the config key removed to get the
    /// plain id. The id, purchase time and a zero claimed count are each then stored with a newly
    /// generated key.
    /// </summary>
    public void SetYueKaYiGouMai(string yueKaId)
    {
        var mi = GetConfigMiYao();
        var yueKaIdMi = yueKaId.LianHuaQingWenstr().Replace(mi, "");

        // Each Set...MiYao call replaces the stored key. The matching value must be written right
        // after, using the returned key, or later reads will remove the wrong key.
        var miyao = dataService.SetCurYiGouMaiYueKaIdMiYao();
        dataService.SetCurYiGouMaiYueKaId($"{miyao}{yueKaIdMi}_{753}".BoJiBan());
        var miyao_time = dataService.SetCurGouMaiYueKaDateMiYao();
        // The value from JieFaLaoZi is stored, and readers later parse it with longTool.Parse as
        // DateTime ticks.
        var tick = FaLaoHuHang.JieFaLaoZi(mCurSvTime);
        dataService.SetCurGouMaiYueKaDate(($"{tick}{miyao_time}").BoJiBan());
        var yiLingQu_miyao = dataService.SetCurLingQuTimesMiYao();
        dataService.SetCurLingQuTimes($"{0}{yiLingQu_miyao}".BoJiBan());

        OwnYueKaId.Value = yueKaIdMi;
        //刷新领取天数 
        var config = configService.GetYueKaConfig((yueKaIdMi + mi).BoJiBan());
        // The count is set to 1 because the purchase day is claimable at once, matching days = 1
        // in RefreshCanGetTimes.
        CurCanGetTimes[config.YueKaId].Value = 1;
    }

    public string GetCurYiGouMaiYueKaIdMiYao()
    {
        return dataService.GetCurYiGouMaiYueKaIdMiYao();
    }

    public string GetGouMaiYueKaDate()
    {
        return dataService.GetGouMaiYueKaDate();
    }

    public string GetCurGouMaiYueKaDateMiYao()
    {
        return dataService.GetCurGouMaiYueKaDateMiYao();
    }

    /// <summary>
    /// 获取到本次自动领取的次数(在领取之前 先删除了可以领取的)
    /// </summary>
    /// <returns></returns>
    private string GetCurLingQuTimes()
    {
        // The service creates and stores a zero record when none exists, so this does not return
        // an empty count for a valid user.
        return dataService.GetCurLingQuTimes();
    }

    /// <summary>
    /// 自动领取时调用 会保存新的领取信息 并返回可领取界面的个数
    /// </summary>
    /// <returns></returns>
    public string CheckAndSaveCurLingQuTimes()
    {
        //如果本地并没有持久化月卡信息 那么直接返回
        var yueKaId = dataService.GetCurYiGouMaiYueKaId();
        // This value is returned on every path that grants nothing: no record, a failed "_753"
        // check, no config, or nothing left to claim.
        var back = QiaoGeNiuBi.BoJiBan(0);
        if (string.IsNullOrEmpty(yueKaId))
        {
            return back;
        }

        var mi = GetConfigMiYao();
        var miyao = dataService.GetCurYiGouMaiYueKaIdMiYao();
        var yueKaIdNoMi = yueKaId.LianHuaQingWenstr().Replace(miyao, "");
        var tishi = yueKaIdNoMi.Split("_");
        if (IntTool.Parse(tishi[tishi.Length - 1]) != 753)
        {
            return back;
        }

        yueKaIdNoMi = yueKaIdNoMi.Substring(0, yueKaIdNoMi.Length - "_753".Length);

        yueKaIdNoMi = (yueKaIdNoMi + mi).BoJiBan();
        var yueKa = configService.GetYueKaConfig(yueKaIdNoMi);
        if (yueKa == null)
        {
            return back;
        }

        var tickmi = dataService.GetGouMaiYueKaDate();
        var timemi = dataService.GetCurGouMaiYueKaDateMiYao();
        var buytime = new DateTime(longTool.Parse(tickmi.LianHuaQingWenstr().Replace(timemi, ""))).Date;
        var curtime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        int maxGetTimes = int.Parse(yueKa.LingQuCiShu.LianHuaQingWenstr().Replace(mi, ""));

        // For example, bought on D and now on D+4 with a maximum of 30 gives 5. With 2 already
        // claimed, times is 3.
        var haveToGetTimes = Mathf.Min(curtime.Subtract(buytime).Days + 1, maxGetTimes);
        var yiLingQuCiShuMi = GetCurLingQuTimes();
        var cishuMi = GetCurLingQuTimesMiYao();
        int yiLingQuCiShu = int.Parse(yiLingQuCiShuMi.LianHuaQingWenstr().Replace(cishuMi, ""));
        var times = haveToGetTimes - yiLingQuCiShu;

        // JianGeDays is not checked here. Expiry is handled only in GetCurYiGouMaiYueKaId.
        if (times > 0)
        {
            CurCanGetTimes[yueKa.YueKaId].Value = 0;
            // The claimed count becomes haveToGetTimes, so an immediate second call gets times =
            // 0. The existing cishuMi key is reused rather than a new one, so the stored key still
            // matches.
            dataService.SetCurLingQuTimes($"{haveToGetTimes}{cishuMi}".BoJiBan());
            return QiaoGeNiuBi.BoJiBan(times);
        }

        return back;
    }

    /// <summary>
    /// 获取领取记录之前的混淆信息 用于转换存储格式
    /// </summary>
    /// <returns></returns>
    private string GetCurLingQuTimesMiYao()
    {
        return dataService.GetCurLingQuTimesMiYao();
    }

    public void ClearData()
    {
        dataService.ClearData();
    }

    /// <summary>
    /// 购买多少次
    /// </summary>
    /// <returns></returns>
    public string GetCurGouMaiTimes(string yueKaId)
    {
        // The id passed in is run through LianHuaQingWenstr with the config key removed before it
        // is used as part of the storage key. A missing value falls back to "0_00" through
        // BoJiBan.
        var backDefault = "0_00".BoJiBan();
        var mm = dataService.GetCurGouMaiTimes(yueKaId.LianHuaQingWenstr().Replace(GetConfigMiYao(), ""));
        if (!string.IsNullOrEmpty(mm)) return mm;
        return backDefault;
    }

    /// <summary>
    /// Increments only when the stored value passes the "n_nn" check. For example, "3_33" is
    /// rewritten as "4_44" and publishes 4. A value that fails the check is left unchanged.
    /// </summary>
    public void AddCurGouMaiTimes(string yueKaId)
    {
        var curString = GetCurGouMaiTimes(yueKaId);
        var detail = curString.LianHuaQingWenstr().Split("_");

        long times = longTool.Parse(detail[0]);
        var timeMiYao = $"{times}{times}";
        if (timeMiYao == detail[1])
        {
            times++;
            dataService.SetCurGouMaiTimes(yueKaId.LianHuaQingWenstr().Replace(GetConfigMiYao(), ""),
                $"{times}_{times}{times}".BoJiBan());
            mBuyTimes.Value = times;
        }
    }

    #region 暴露属性

    public string GetOwnYueKaId()
    {
        return OwnYueKaId.Value;
    }

    /// <summary>
    /// By default the callback has no invoke limit (-1) and is invoked when added.
    /// </summary>
    public static void RegisterOwnYueKaIdEvent(BindablePropertyValueChangeDelegate<string>.CallBack callBack,
        int invokeTimes = -1, bool invokeOnAdded = true)
    {
        OwnYueKaId.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterOwnYueKaIdEvent(BindablePropertyValueChangeDelegate<string>.CallBack callBack)
    {
        OwnYueKaId.RemoveEvent(callBack);
    }

    /// <summary>
    /// Returns true if any card's claimable count is positive. It is false when CurCanGetTimes is
    /// empty.
    /// </summary>
    public bool HaveRewardCanGet()
    {
        foreach (var bindableProperty in CurCanGetTimes.Values)
        {
            if (bindableProperty.Value > 0) return true;
        }

        return false;
    }

    public static void RegisterCurCanGetTimesEvent(string yueKaId,
        BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        CurCanGetTimes[yueKaId].AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterCurCanGetTimesEvent(string yueKaId,
        BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        CurCanGetTimes[yueKaId].RemoveEvent(callBack);
    }


    /// <summary>
    /// 如果有购买记录的话那么 可以获取到购买的次数
    /// </summary>
    private static BindableProperty<long> mBuyTimes = new BindableProperty<long>();

    /// <summary>
    /// mBuyTimes is only set by RefreshCurBuyTimes and AddCurGouMaiTimes, and then only when the
    /// "n_nn" check passes.
    /// </summary>
    public static void RegisterBuyTimesEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack,
        int invokeTimes, bool invokeOnAdded)
    {
        mBuyTimes.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public static void UnregisterBuyTimesEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack)
    {
        mBuyTimes.RemoveEvent(callBack);
    }

    #endregion
}
