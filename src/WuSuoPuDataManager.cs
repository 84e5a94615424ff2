using System;
using System.Collections.Generic;
using DG.Tweening;
using static JinxBlaBlaBla;
using BrireRel;
using UnityEngine;

public class WuSuoPuDataManager : IHuoDongAdWingConfig, IHuoDongService, IHuoDongHomeRuKou, ILimitHuoBiBattleRuKouService, IHuoDongBattleRuKouService,
    IHuoDongRewardService, IWuSuoPuInGameConfig, IHuoDongInGameConfig, ITouZiService
{
    /// <summary>
    /// Looked up from the singleton on every access rather than cached in a field.
    /// </summary>
    private WuSuoPuConfigService configService => BrireRel.SingleTon<WuSuoPuConfigService>.ShareSingleTon;

    /// <summary>
    /// Each read asks the server time service again, so two reads inside one method can return
    /// different values; callers parse the string with JieFaLaoChang into DateTime ticks.
    /// </summary>
    private string mCurSvTime => JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime();
    
    /// <summary>
    /// Holds the tween most recently started by RefreshDuiHuanBiCount; every direct write to
    /// DuiHuanBiCount first kills it with completion, so a running tween cannot write over the
    /// assigned value afterwards.
    /// </summary>
    private Tweener DuiHuanBiCountTweener;

    /// <summary>
    /// Call once, before any Register* method or any JiNengLevelBind lookup: a second call would
    /// reach JiNengLevelBind.Add with keys already present, which throws. Currency bindings are
    /// filled first, then one binding per skill type, then GuaJiBi/XinNengBi, then the buy count,
    /// and the state is settled last.
    /// </summary>
    public void InitDataManager()
    {
        InitHuoBiBind();
        InitJiNengBind();
        InitGuaJiBind();
        InitBuyXinNengTimesBind();
        // isInit true skips the same-state early return, so the Finish value InitGuaJiBind just
        // wrote is always re-evaluated here and becomes GuaJi, or stays Finish when the battle has
        // ended or the LeiJiGuaJiBi total is at the ceiling.
        SetGuaJiState(WuSuoPuGuaJiState.GuaJi, true);
    }

    public void JinRuHuoDong()
    {
        // The data service records the entry time; the callback only writes a log line.
        WuSuoPuDataService.SetJinRuHuoDongTime(() => { Debug.Log("SetJinRuHuoDongTime==="); });
    }

    /// <summary>
    /// 修仙系统用法，TryAddGuaJiBi
    /// </summary>
    private bool AddGuaJiBiCount(int multiple, out int addCount, out bool isTenMode, string ClassName,
        string FunName, bool needRefreshBindData, bool needSave)
    {
        // addCount is the ChanNeng skill value × multiple × 30 (inside the Fever ten window) or ×
        // 1, cut down to the room left under the CangKu skill value. Example: ChanNeng 5, multiple
        // 6, ten window active gives 900; with CangKu 1000 and 400 already stored the room is 600,
        // so 600 is added. Returns true on every path; a full CangKu gives addCount 0 and
        // isTenMode false.
        isTenMode = false;
        int maxGuaJiBi =
            FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.CangKu, false).NowLevelValue);

        int nowGuaJiBi = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        // From here maxGuaJiBi holds the remaining room, not the CangKu value itself.
        maxGuaJiBi -= nowGuaJiBi;

        if (maxGuaJiBi <= 0)
        {
            addCount = 0;
            return true;
        }

        // The ten window only counts while the state is Fever and server time is still before
        // FeverTenEndTime; Ten state alone does not raise the multiplier here.
        if (GetCurGuaJiStateType() == WuSuoPuGuaJiState.Fever)
        {
            DateTime feverTenEndTime = new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverTenEndTime(needSave)));
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            if (curSvDateTime.Ticks < feverTenEndTime.Ticks)
            {
                isTenMode = true;
            }
        }

        addCount = FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.ChanNeng, false).NowLevelValue);
        addCount = addCount * multiple * (isTenMode ? 30 : 1);
        if (addCount > maxGuaJiBi) //如果掉落数量大于最大掉落值
        {
            addCount = maxGuaJiBi;
        }

        // Zero adds skip GaoGuaJiBi, so no report is sent and the LeiJiGuaJiBi total is untouched.
        if (addCount > 0)
        {
            GaoGuaJiBi(addCount, ClassName, FunName, needRefreshBindData, needSave);
        }

        return true;
    }

    /// <summary>
    /// Values below 1000 (negatives included) print as the plain integer; otherwise temp is divided
    /// by 1000, 1e6 or 1e9, formatted with "F" plus fixedPoint through floatTool.ToStringEX, and
    /// given " k", " m" or " b". Example: 2,500,000 with fixedPoint 2 is divided by one million to
    /// 2.5, formatted with "F2" and suffixed " m".
    /// </summary>
    public string GetUnitString(long temp, int fixedPoint = 2)
    {
        string result;
        double thousand = 1000.0;
        if (temp < thousand)
        {
            result = temp.ToString();
        }
        else
        {
            string format = string.Format("F{0}", fixedPoint);
            double million = thousand * 1000.0;
            if (temp < million)
            {
                result = floatTool.ToStringEX(temp / thousand, format) + " k";
            }
            else
            {
                double billion = million * 1000.0;
                if (temp < billion)
                {
                    result = floatTool.ToStringEX(temp / million, format) + " m";
                }
                else
                {
                    result = floatTool.ToStringEX(temp / billion, format) + " b";
                }
            }
        }

        return result;
    }

    //战场币、技能、挂机币、新能币、兑换币、技能绑定、挂机状态绑定和时间
    #region 更新数据和绑定数据

    private void InitHuoBiBind()
    {
        // Both reads pass needSave false; the DuiHuanBi path also kills any running tween before
        // assigning.
        SetZhanChangBiCountBindData(FaLaoHuHang.JieFaLaoZheng(NaZhanChangBi(false)));
        SetDuiHuanBiCountBindData(FaLaoHuHang.JieFaLaoZheng(NaDuiHuanBi(false)));
    }

    private void InitJiNengBind()
    {
        // Creates one binding per WuSuoPuJiNengType value; GetCurJiNengConfig may write level 1
        // into storage, without saving, for a skill that has no stored level yet.
        foreach (WuSuoPuJiNengType curJiNengType in Enum.GetValues(typeof(WuSuoPuJiNengType)))
        {
            BindableProperty<WuSuoPuJiNengConfig> bind = new BindableProperty<WuSuoPuJiNengConfig>(true, null);
            bind.Value = GetCurJiNengConfig(curJiNengType, false);
            JiNengLevelBind.Add(curJiNengType, bind);
        }
    }

    private void InitGuaJiBind()
    {
        // Finish is only a starting value; InitDataManager calls SetGuaJiState right after, which
        // settles the real state.
        GuaJiBiCount.Value = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        XinNengBiCount.Value = FaLaoHuHang.JieFaLaoZheng(NaXinNengBi(false));
        GuaJiStateType.Value = WuSuoPuGuaJiState.Finish;
    }

    public void InitBuyXinNengTimesBind()
    {
        // Value1 goes through GetBuyXinNengTimes, so a pending daily reset is applied here; Value2
        // is the constant 3, and nothing else in this class writes it.
        BuyXinNengTimes.Value1 = FaLaoHuHang.JieFaLaoZheng(GetBuyXinNengTimes(false));
        BuyXinNengTimes.Value2 = 3;
    }

    public void RegisterZhanChangBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack,
        int invokeTimes = -1, bool invokeOnAdded = true)
    {
        // invokeTimes and invokeOnAdded are passed unchanged to BindableProperty.AddEvent.
        ZhanChangBiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterZhanChangBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        ZhanChangBiCount.RemoveEvent(callBack);
    }

    /// <param name="count">Mi</param>
    private void SetZhanChangBiCountBindData(int count)
    {
        ZhanChangBiCount.Value = count;
    }

    public void RegisterDuiHuanBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack,
        int invokeTimes, bool invokeOnAdded)
    {
        DuiHuanBiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterDuiHuanBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        DuiHuanBiCount.RemoveEvent(callBack);
    }

    /// <param name="count">Mi</param>
    private void SetDuiHuanBiCountBindData(int count)
    {
        // The tween is completed before the assignment, so the count written here is the final
        // value of the binding.
        KillDuiHuanBiCountTweener();
        DuiHuanBiCount.Value = count;
    }

    //兑换币只在兑换界面按兑换换
    public void RefreshDuiHuanBiCount(bool tween, int addCount)
    {
        // Changes only the binding, never storage; CheckRealDuiHuanBiCount re-reads storage when
        // the two must match again. With tween true the addCount is animated over 0.2 seconds
        // after any earlier tween has been completed.
        KillDuiHuanBiCountTweener();
        if (tween)
        {
            DuiHuanBiCountTweener = DuiHuanBiCount.TweenAddValue(addCount, 0.2f);
        }
        else
        {
            DuiHuanBiCount.Value += addCount;
        }
    }

    public void CheckRealDuiHuanBiCount()
    {
        // Resyncs the binding with the stored DuiHuanBi, discarding any difference left by
        // RefreshDuiHuanBiCount.
        SetDuiHuanBiCountBindData(FaLaoHuHang.JieFaLaoZheng(NaDuiHuanBi(false)));
    }

    private void KillDuiHuanBiCountTweener()
    {
        // With no tween started yet the field is null and this does nothing.
        DuiHuanBiCountTweener?.Kill(true);
    }

    /// <summary>
    /// Mirrors stored ZhanChangBi; GaoZhanChangBi and ClearEvent update it.
    /// </summary>
    private BindableProperty<int> ZhanChangBiCount = new BindableProperty<int>(true, 0);
    
    /// <summary>
    /// Can differ from stored DuiHuanBi because RefreshDuiHuanBiCount and GaoDuiHuanBi with
    /// needRefreshBindData false change only one side.
    /// </summary>
    private BindableProperty<int> DuiHuanBiCount = new BindableProperty<int>(true, 0);

    /// <summary>
    /// Filled by InitJiNengBind with one entry per WuSuoPuJiNengType; ClearEvent indexes it
    /// directly, so it must already be filled there.
    /// </summary>
    private Dictionary<WuSuoPuJiNengType, BindableProperty<WuSuoPuJiNengConfig>> JiNengLevelBind =
        new Dictionary<WuSuoPuJiNengType, BindableProperty<WuSuoPuJiNengConfig>>();

    private BindableProperty<WuSuoPuGuaJiState> GuaJiStateType =
        new BindableProperty<WuSuoPuGuaJiState>(true, WuSuoPuGuaJiState.GuaJi);

    /// <summary>
    /// Callbacks receive two ints through BindablePropertyUseOldValue. The value is updated only
    /// when GaoGuaJiBi is told to refresh bindings, by RefreshGuaJiBiCount and by ClearEvent, so it
    /// can lag storage; ChangeDuiHuanBi relies on that lower value.
    /// </summary>
    private BindablePropertyUseOldValue<int> GuaJiBiCount = new BindablePropertyUseOldValue<int>(true, 0);

    /// <summary>
    /// GaoXinNengBi adds every change to this binding, whatever its flush flag.
    /// </summary>
    private BindablePropertyUseOldValue<int> XinNengBiCount = new BindablePropertyUseOldValue<int>(true, 0);
    
    /// <summary>
    /// Value1 tracks the BuyXinNengTimes count; Value2 is set to 3 in InitBuyXinNengTimesBind.
    /// </summary>
    private BindablePropertyTwoValue<int, int> BuyXinNengTimes = new BindablePropertyTwoValue<int, int>(true, 0, 0);

    public void RegisterGuaJiBiCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack,
        int invokeTimes, bool invokeOnAdded)
    {
        GuaJiBiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterGuaJiBiCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        GuaJiBiCount.RemoveEvent(callBack);
    }

    /// <summary>
    /// 刷新挂机币绑定
    /// </summary>
    public void RefreshGuaJiBiCount()
    {
        // The static flag on WuSuoPuCangKuViewModel is false while the assignment runs, so
        // listeners triggered synchronously by this resync see it off; it is turned back on
        // afterwards.
        WuSuoPuCangKuViewModel.canShowChangeGuaJiBiEffect = false;
        GuaJiBiCount.Value = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        WuSuoPuCangKuViewModel.canShowChangeGuaJiBiEffect = true;
    }

    public void RegisterXinNengBiCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack,
        int invokeTimes, bool invokeOnAdded)
    {
        XinNengBiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterXinNengBiCountEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        XinNengBiCount.RemoveEvent(callBack);
    }

    public void RegisterJiNengLevelEvent(WuSuoPuJiNengType jiNengType,
        BindablePropertyValueChangeDelegate<WuSuoPuJiNengConfig>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        // An unknown type only logs an error; nothing is thrown and the callback is not
        // registered.
        if (TryGetJiNengLevelBind(jiNengType, out BindableProperty<WuSuoPuJiNengConfig> bind))
        {
            bind.AddEvent(callBack, invokeTimes, invokeOnAdded);
        }
        else
        {
            Debug.LogError("未记录的技能类型===" + jiNengType);
        }
    }

    public void UnregisterJiNengLevelEvent(WuSuoPuJiNengType jiNengType,
        BindablePropertyValueChangeDelegate<WuSuoPuJiNengConfig>.CallBack callBack)
    {
        if (TryGetJiNengLevelBind(jiNengType, out BindableProperty<WuSuoPuJiNengConfig> bind))
        {
            bind.RemoveEvent(callBack);
        }
        else
        {
            Debug.LogError("未记录的技能类型===" + jiNengType);
        }
    }

    private bool TryGetJiNengLevelBind(WuSuoPuJiNengType jiNengType, out BindableProperty<WuSuoPuJiNengConfig> bind)
    {
        return JiNengLevelBind.TryGetValue(jiNengType, out bind);
    }

    public void RegisterGuaJiStateTypeEvent(BindablePropertyValueChangeDelegate<WuSuoPuGuaJiState>.CallBack callBack,
        int invokeTimes = -1, bool invokeOnAdded = true)
    {
        GuaJiStateType.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterGuaJiStateTypeEvent(BindablePropertyValueChangeDelegate<WuSuoPuGuaJiState>.CallBack callBack)
    {
        GuaJiStateType.RemoveEvent(callBack);
    }

    /// <summary>
    /// Outside init, requesting the current state does nothing. Any request becomes Finish while
    /// the battle has ended or the LeiJiGuaJiBi total is at or above GetGuaJiBiShangXian, so Finish
    /// holds only while one of those conditions holds; a GuaJi request after both clear replaces
    /// it. Example: ceiling 50000 with 50000 accumulated turns a Fever request into Finish.
    /// </summary>
    private void SetGuaJiState(WuSuoPuGuaJiState state, bool isInit)
    {
        if (!isInit)
        {
            if (GuaJiStateType.Value == state)
            {
                return;
            }
        }

        // IsEndBattle goes through IsActiveEvent, which can activate the event as a side effect.
        if (IsEndBattle() || FaLaoHuHang.JieFaLaoChang(NaLeiJiGuaJiBi(false)) >= GetGuaJiBiShangXian())
        {
            GuaJiStateType.Value = WuSuoPuGuaJiState.Finish;
        }
        else
        {
            GuaJiStateType.Value = state;
        }
    }

    public WuSuoPuGuaJiState GetCurGuaJiStateType()
    {
        return GuaJiStateType.Value;
    }

    public void RegisterBuyXinNengTimesEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack,
        int invokeTimes, bool invokeOnAdded)
    {
        BuyXinNengTimes.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }

    public void UnregisterBuyXinNengTimesEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        BuyXinNengTimes.RemoveEvent(callBack);
    }

    #endregion

    /// <summary>
    /// Raised by ShiQuXinPian, with the stored XinNeng income time, when server time is not past
    /// that time.
    /// </summary>
    private event Action<DateTime> onGuaJiGaiShiJian;

    public void RegisterZaiXianGuaJiGaiTiemZuoBi(Action<DateTime> callback)
    {
        onGuaJiGaiShiJian += callback;
    }

    public void UnregisterZaiXianGuaJiGaiTiemZuoBi(Action<DateTime> callback)
    {
        onGuaJiGaiShiJian -= callback;
    }

    /// <summary>
    /// Cost comes from data.CostCountMi. When stored DuiHuanBi covers it, the item is marked in
    /// storage with JiaFaLao(6666), unsaved, then the cost is subtracted with binding refresh and
    /// flush, and the config's reward list is returned; this method does not grant the rewards
    /// itself. Too little DuiHuanBi returns null and changes nothing.
    /// </summary>
    public List<JinxReward> DuiHuanItem(WuSuoPuDuiHuanConfig data)
    {
        int costCount = FaLaoHuHang.JieFaLaoZheng(data.CostCountMi);
        if (FaLaoHuHang.JieFaLaoChang(NaDuiHuanBi(false)) >= costCount)
        {
            WuSuoPuDataService.SetYiDuiHuanJiangLi(data.DuiHuanID, FaLaoHuHang.JiaFaLao(6666), false);
            GaoDuiHuanBi(-costCount, "WuSuoPuDataManager", $"DuiHuanItem{data.DuiHuanID}", true, true);
            return data.DuiHuanRewards;
        }

        return null;
    }

    
    /// <summary>
    /// The pass-throughs below delegate straight to WuSuoPuDataService or the config service.
    /// </summary>
    public bool GetIsFinishDuiHuan()
    {
        return WuSuoPuDataService.GetIsFinishDuiHuan();
    }

    public void SetIsFinishDuiHuan(bool isFinish, bool needSaveData = false)
    {
        WuSuoPuDataService.SetIsFinishDuiHuan(isFinish, needSaveData);
    }

    public LinkedList<WuSuoPuDuiHuanConfig> GetCurDuiHuanConfigs()
    {
        return configService.GetCurDuiHuanConfigs();
    }

    public string YiDuiHuanJiangLi(int ID, bool needSave)
    {
        return WuSuoPuDataService.YiDuiHuanJiangLi(ID, needSave);
    }

    /// <summary>
    /// 上次挂机收益时间戳字符串
    /// </summary>
    private string GetLastGetGuaJiShouYiTime(bool needSave)
    {
        // A stored value equal to JiaFaLao(0) means unset: it is replaced by the current server
        // time and stored, so the first read starts the clock now and no earlier time is ever
        // paid.
        string result = WuSuoPuDataService.GetLastGetGuaJiShouYiTime(false);

        if (result.Equals(FaLaoHuHang.JiaFaLao(0)))
        {
            result = mCurSvTime;
            WuSuoPuDataService.SetLastGetGuaJiShouYiTime(result, needSave);
        }

        return result;
    }

    /// <summary>
    /// Goes through the forward-only setter, so an equal or earlier server time leaves the stored
    /// value as it is.
    /// </summary>
    private void SetLastGetGuaJiShouYiTimeToXianZai(bool needSave)
    {
        SetLastGetGuaJiShouYiTime(mCurSvTime, needSave);
    }

    /// <summary>
    /// Only moves the stored time forward: with 100 stored, 90 is ignored and 120 is written. The
    /// comparison read passes false, so an unset value is first filled with now, after which any
    /// earlier lastTimeMi is ignored.
    /// </summary>
    private void SetLastGetGuaJiShouYiTime(string lastTimeMi, bool needSave)
    {
        long nowLastTime = FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiTime(false));
        long newLastTime = FaLaoHuHang.JieFaLaoChang(lastTimeMi);
        if (nowLastTime < newLastTime)
        {
            WuSuoPuDataService.SetLastGetGuaJiShouYiTime(lastTimeMi, needSave);
        }
    }

    /// <summary>
    /// Interval string from the GuaJi config; callers parse it with JieFaLaoChang and use it as
    /// milliseconds.
    /// </summary>
    private string GetFaJiangJianGe()
    {
        return configService.GetGuaJiConfig().JianGeTime;
    }

    /// <summary>
    /// 上次心能收益时间戳字符串
    /// </summary>
    private string GetLastGetXinNengShouYiTime(bool needSave)
    {
        // Same unset rule as the GuaJi income time: JiaFaLao(0) is replaced by now and stored.
        string result = WuSuoPuDataService.GetLastGetXinNengShouYiTime(false);

        if (result.Equals(FaLaoHuHang.JiaFaLao(0)))
        {
            result = mCurSvTime;
            WuSuoPuDataService.SetLastGetXinNengShouYiTime(result, needSave);
        }

        return result;
    }

    private void SetLastGetXinNengShouYiTimeToXianZai(bool needSave)
    {
        SetLastGetXinNengShouYiTime(mCurSvTime, needSave);
    }

    /// <summary>
    /// Forward-only like SetLastGetGuaJiShouYiTime, using the XinNeng time.
    /// </summary>
    private void SetLastGetXinNengShouYiTime(string lastTimeMi, bool needSave)
    {
        long nowLastTime = FaLaoHuHang.JieFaLaoChang(GetLastGetXinNengShouYiTime(false));
        long newLastTime = FaLaoHuHang.JieFaLaoChang(lastTimeMi);
        if (nowLastTime < newLastTime)
        {
            WuSuoPuDataService.SetLastGetXinNengShouYiTime(lastTimeMi, needSave);
        }
    }

    /// <summary>
    /// 购买心能次数 自动重置
    /// </summary>
    public string GetBuyXinNengTimes(bool needSave)
    {
        // Reading can write: when the data service reports a reset is due, the count is stored as
        // JiaFaLao(0) unsaved, the reset date is recorded with needSave, and the zero string is
        // returned.
        if (WuSuoPuDataService.GetNeedResetBuyXinNengTimesDate())
        {
            string result = FaLaoHuHang.JiaFaLao(0);
            WuSuoPuDataService.SetBuyXinNengTimes(result, false);
            WuSuoPuDataService.SetLastResetBuyXinNengTimesDate(needSave);
            return result;
        }

        return WuSuoPuDataService.GetBuyXinNengTimes(needSave);
    }

    /// <summary>
    /// Adds one to the BuyXinNengTimes count in storage (unsaved) and in the binding, then tops
    /// XinNengBi up to the XinNeng skill value. Example: value 200 with 35 stored adds 165. Because
    /// GaoXinNengBi flushes only non-positive amounts, a positive top-up is not flushed here even
    /// though true is passed; a stored count above the value gives a negative amount that brings it
    /// down to the value.
    /// </summary>
    public void HuiFuXinNeng(string ClassName, string FunName)
    {
        int nowCount = FaLaoHuHang.JieFaLaoZheng(GetBuyXinNengTimes(false));
        int newCount = nowCount + 1;
        WuSuoPuDataService.SetBuyXinNengTimes(FaLaoHuHang.JiaFaLao(newCount), false);
        BuyXinNengTimes.Value1 = newCount;
        int maxXinNengBi =
            FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.XinNeng, false).NowLevelValue);

        int nowXinNengCount = FaLaoHuHang.JieFaLaoZheng(NaXinNengBi(false));
        GaoXinNengBi(maxXinNengBi - nowXinNengCount, ClassName, FunName, true);
    }

    /// <summary>
    /// Called from JiNengLevelUp after a XinNeng upgrade; the count zero is saved and the binding
    /// cleared.
    /// </summary>
    private void OnUpgradeXinNengSuccess()
    {
        WuSuoPuDataService.SetBuyXinNengTimes(FaLaoHuHang.JiaFaLao(0), true);
        BuyXinNengTimes.Value1 = 0;
    }

    /// <summary>
    /// Keep-time strings are parsed by callers as milliseconds; the end-time strings below hold
    /// DateTime ticks.
    /// </summary>
    public string GetFeverKeepTime()
    {
        return configService.GetGuaJiConfig().FeverKeepTime;
    }

    public string GetTenKeepTime()
    {
        return configService.GetGuaJiConfig().TenKeepTime;
    }

    public string GetFeverMultiple(bool needSave)
    {
        return WuSuoPuDataService.GetFeverMultiple(needSave);
    }

    public void SetFeverMultiple(string miMultiple, bool needSave)
    {
        WuSuoPuDataService.SetFeverMultiple(miMultiple, needSave);
    }

    public string GetFeverEndTime(bool needSave)
    {
        return WuSuoPuDataService.GetFeverEndTime(needSave);
    }

    public string GetTenEndTime(bool needSave)
    {
        return WuSuoPuDataService.GetTenEndTime(needSave);
    }

    public string GetFeverTenEndTime(bool needSave)
    {
        return WuSuoPuDataService.GetFeverTenEndTime(needSave);
    }

    /// <summary>
    /// Ignored while Fever or Ten is running. Allowed once server time reaches
    /// NextFeverCanOpenTime: FeverEndTime becomes now plus FeverKeepTime ms (unsaved), the next
    /// allowed time becomes now plus 8 hours (saved), then Fever is requested and may resolve to
    /// Finish. Example: now 12:00 with 600000 ms keep ends at 12:10 and reopens at 20:00.
    /// FeverMultiple is not set here; SetFeverMultiple is a separate call.
    /// </summary>
    public void FeverModeStart()
    {
        WuSuoPuGuaJiState state = GetCurGuaJiStateType();
        if (state == WuSuoPuGuaJiState.Fever || state == WuSuoPuGuaJiState.Ten)
        {
            return;
        }

        DateTime nextFeverCanOpenTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(WuSuoPuDataService.GetNextFeverCanOpenTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (curSvDateTime.Ticks >= nextFeverCanOpenTime.Ticks)
        {
            long keepTimeMi = FaLaoHuHang.JieFaLaoChang(GetFeverKeepTime());
            DateTime endTime = curSvDateTime.AddMilliseconds(keepTimeMi);
            WuSuoPuDataService.SetFeverEndTime(FaLaoHuHang.JiaFaLao(endTime.Ticks), false);
            WuSuoPuDataService.SetNextFeverCanOpenTime(FaLaoHuHang.JiaFaLao(curSvDateTime.AddHours(8f).Ticks), true);
            SetGuaJiState(WuSuoPuGuaJiState.Fever, false);
        }
    }

    /// <summary>
    /// Only acts inside Fever. The open count restarts at 0 when the data service says the last
    /// opening date has passed, and at most 2 openings fit in one period. FeverTenEndTime becomes
    /// now plus TenKeepTime ms; the state does not change, because the ten window is checked by
    /// time in AddGuaJiBiCount and PauseFeverGuaJi.
    /// </summary>
    public void FeverTenModeStart()
    {
        WuSuoPuGuaJiState state = GetCurGuaJiStateType();
        if (state != WuSuoPuGuaJiState.Fever)
        {
            return;
        }

        int openTimes;
        if (WuSuoPuDataService.GetIsAfterLastFeverTenOpenDate())
        {
            openTimes = 0;
        }
        else
        {
            openTimes = FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetFeverTenOpenTimes(false));
        }

        if (openTimes < 2)
        {
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            long keepTimeMi = FaLaoHuHang.JieFaLaoChang(GetTenKeepTime());
            WuSuoPuDataService.SetFeverTenEndTime(FaLaoHuHang.JiaFaLao(curSvDateTime.AddMilliseconds(keepTimeMi).Ticks),
                false);
            WuSuoPuDataService.SetFeverTenOpenTimes(FaLaoHuHang.JiaFaLao(openTimes + 1), false);
        }
    }

    /// <summary>
    /// Uses its own open counter, also limited to 2 per period, and unlike FeverTenModeStart it
    /// changes the state to Ten. Both writes are unsaved; the end time is now plus TenKeepTime ms.
    /// </summary>
    public void TenModeStart()
    {
        WuSuoPuGuaJiState state = GetCurGuaJiStateType();
        if (state == WuSuoPuGuaJiState.Fever || state == WuSuoPuGuaJiState.Ten)
        {
            return;
        }

        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));

        int openTimes;
        if (WuSuoPuDataService.GetIsAfterLastTenOpenDate())
        {
            openTimes = 0;
        }
        else
        {
            openTimes = FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetTenOpenTimes(false));
        }

        if (openTimes < 2)
        {
            long keepTimeMi = FaLaoHuHang.JieFaLaoChang(GetTenKeepTime());
            Debug.Log("feverKeepTime===" + keepTimeMi);

            DateTime endTime = curSvDateTime.AddMilliseconds(keepTimeMi);
            Debug.Log("endTime===" + endTime);

            WuSuoPuDataService.SetTenEndTime(FaLaoHuHang.JiaFaLao(endTime.Ticks), false);
            WuSuoPuDataService.SetTenOpenTimes(FaLaoHuHang.JiaFaLao(openTimes + 1), false);
            SetGuaJiState(WuSuoPuGuaJiState.Ten, false);
        }
    }

    public string GetNextFeverCanOpenTime(bool needSave)
    {
        return WuSuoPuDataService.GetNextFeverCanOpenTime(needSave);
    }

    /// <summary>
    /// 返回能否开启下次聚宝盆，以及距离下次开启时间戳
    /// </summary>
    public bool GetNextFeverTenCanOpenTime(bool needSave, out string nextTicks)
    {
        // After the period rolls over an opening is available at once. Otherwise, with fewer than
        // 2 openings used, the next time is FeverTenEndTime plus 5 seconds as a ticks string, e.g.
        // 12:10:00 gives 12:10:05; true means an opening remains, and the caller compares
        // nextTicks with now. With both used it returns false and an empty string.
        if (WuSuoPuDataService.GetIsAfterLastFeverTenOpenDate())
        {
            nextTicks = mCurSvTime;
            return true;
        }

        if (FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetFeverTenOpenTimes(false)) < 2)
        {
            DateTime curFeverEndTime =
                new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverTenEndTime(needSave)));
            nextTicks = FaLaoHuHang.JiaFaLao(curFeverEndTime.AddSeconds(5).Ticks);
            return true;
        }

        nextTicks = "";
        return false;
    }

    /// <summary>
    /// 返回能否开启下次大力点赞，以及距离下次开启时间戳
    /// </summary>
    public bool GetNextTenCanOpenTime(bool needSave, out string nextTicks)
    {
        // Same shape for Ten, using TenEndTime plus 30 seconds; the local named curFeverEndTime
        // holds the Ten end time.
        if (WuSuoPuDataService.GetIsAfterLastTenOpenDate())
        {
            nextTicks = mCurSvTime;
            return true;
        }

        if (FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetTenOpenTimes(false)) < 2)
        {
            DateTime curFeverEndTime =
                new DateTime(FaLaoHuHang.JieFaLaoChang(WuSuoPuDataService.GetTenEndTime(needSave)));
            nextTicks = FaLaoHuHang.JiaFaLao(curFeverEndTime.AddSeconds(30).Ticks);
            return true;
        }

        nextTicks = "";
        return false;
    }

    /// <summary>
    /// Removes the ten end, Fever end and multiple (only the last call takes needSave) and requests
    /// GuaJi. NextFeverCanOpenTime is kept, so the 8-hour wait still applies.
    /// </summary>
    public void FeverModeEnd(bool needSave)
    {
        WuSuoPuDataService.DeleteFeverTenEndTime(false);
        WuSuoPuDataService.DeleteFeverEndTime(false);
        WuSuoPuDataService.DeleteFeverMultiple(needSave);
        SetGuaJiState(WuSuoPuGuaJiState.GuaJi, false);
    }

    /// <summary>
    /// Only the state changes; TenEndTime stays in storage.
    /// </summary>
    public void TenModeEnd()
    {
        SetGuaJiState(WuSuoPuGuaJiState.GuaJi, false);
    }

    private string GetFeverFaJiangJianGe()
    {
        return configService.GetGuaJiConfig().FeverJianGeTime;
    }

    private string GetTenFaJiangJianGe()
    {
        return configService.GetGuaJiConfig().TenJianGeTime;
    }


    public void StartGuaJi()
    {
        SetGuaJiState(WuSuoPuGuaJiState.GuaJi, false);
    }

    /// <summary>
    /// Server time string taken when Fever was paused; null or empty means no pause is pending, and
    /// CheckLiXianGuaJi returns early while one is.
    /// </summary>
    private string PauseFeverTime;
    /// <summary>
    /// Whether the Fever ten window was still running at the pause, which decides whether
    /// CheckPauseFeverGuaJi also extends FeverTenEndTime.
    /// </summary>
    private bool PauseIsOnTenMode;

    /// <summary>
    /// Records a pause only in Fever; any other state returns false and leaves earlier pause values
    /// untouched.
    /// </summary>
    public bool PauseFeverGuaJi()
    {
        if (GetCurGuaJiStateType() == WuSuoPuGuaJiState.Fever)
        {
            PauseFeverTime = mCurSvTime;
            DateTime feverTenEndTime =
                new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverTenEndTime(false)));
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            PauseIsOnTenMode = curSvDateTime.Ticks < feverTenEndTime.Ticks;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Extends FeverEndTime, NextFeverCanOpenTime and, if paused inside the ten window,
    /// FeverTenEndTime by the paused span, so pausing does not use up Fever time. Example: paused
    /// 10:00, resumed 10:03, end 10:05 becomes 10:08. The GuaJi income time is not touched. Pause
    /// data is cleared only on this Fever path.
    /// </summary>
    public bool CheckPauseFeverGuaJi()
    {
        if (GetCurGuaJiStateType() == WuSuoPuGuaJiState.Fever && !String.IsNullOrEmpty(PauseFeverTime))
        {
            SetLastGetXinNengShouYiTimeToXianZai(true); // 此处仅置为服务器时间, 为离线收益表现
            DateTime pauseTime =
                new DateTime(FaLaoHuHang.JieFaLaoChang(PauseFeverTime));
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            TimeSpan timeSpan = curSvDateTime.Subtract(pauseTime);
            if (PauseIsOnTenMode)
            {
                DateTime tenEndTime =
                    new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverTenEndTime(false)));
                WuSuoPuDataService.SetFeverTenEndTime(
                    FaLaoHuHang.JiaFaLao(tenEndTime.AddMilliseconds(timeSpan.TotalMilliseconds).Ticks), false);
            }

            DateTime feverEndTime =
                new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverEndTime(false)));
            WuSuoPuDataService.SetFeverEndTime(
                FaLaoHuHang.JiaFaLao(feverEndTime.AddMilliseconds(timeSpan.TotalMilliseconds).Ticks), false);
            DateTime nextFeverTime =
                new DateTime(FaLaoHuHang.JieFaLaoChang(WuSuoPuDataService.GetNextFeverCanOpenTime(false)));
            WuSuoPuDataService.SetNextFeverCanOpenTime(
                FaLaoHuHang.JiaFaLao(nextFeverTime.AddMilliseconds(timeSpan.TotalMilliseconds).Ticks), true);

            PauseFeverTime = "";
            PauseIsOnTenMode = false;

            return true;
        }

        return false;
    }


    /// <summary>
    /// The GaiLv skill value scaled by 10000 becomes a weight; each role type gets Double when a
    /// RandomEx.ForLoopNext(0, 10000) draw is below it, otherwise Normal. Example: 0.25 gives
    /// weight 2500. Every role type is rolled; ShiQuXinPian later keeps only those below the
    /// RoleCount skill value.
    /// </summary>
    public Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> StartOnceGuaJi()
    {
        int totalWeight = 10000;
        int meHaveWeight = Convert.ToInt32(
            FaLaoHuHang.JieFaLaoFu(GetCurJiNengConfig(WuSuoPuJiNengType.GaiLv, false).NowLevelValue) * totalWeight);
        Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> guaJiReward =
            new Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>();
        foreach (WuSuoPuRoleType curFangKuai in Enum.GetValues(typeof(WuSuoPuRoleType)))
        {
            WuSuoPuXinPianType xinPianType =
                RandomEx.ForLoopNext(0, totalWeight) < meHaveWeight ? WuSuoPuXinPianType.Double : WuSuoPuXinPianType.Normal;
            guaJiReward.Add(curFangKuai, xinPianType);
        }

        return guaJiReward;
    }

    /// <summary>
    /// Repeats the single roll FeverMultiple times; a stored multiple of 0 returns an empty list.
    /// </summary>
    public List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> StartOnceFeverGuaJi()
    {
        int totalWeight = 10000;
        int meHaveWeight = Convert.ToInt32(
            FaLaoHuHang.JieFaLaoFu(GetCurJiNengConfig(WuSuoPuJiNengType.GaiLv, false).NowLevelValue) * totalWeight);
        int multiple = FaLaoHuHang.JieFaLaoZheng(GetFeverMultiple(false));
        List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> multipleGuaJiReward =
            new List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>>();
        for (int i = 0; i < multiple; i++)
        {
            Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> guaJiReward =
                new Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>();
            foreach (WuSuoPuRoleType curFangKuai in Enum.GetValues(typeof(WuSuoPuRoleType)))
            {
                WuSuoPuXinPianType xinPianType = RandomEx.ForLoopNext(0, totalWeight) < meHaveWeight
                    ? WuSuoPuXinPianType.Double
                    : WuSuoPuXinPianType.Normal;
                guaJiReward.Add(curFangKuai, xinPianType);
            }

            multipleGuaJiReward.Add(guaJiReward);
        }

        return multipleGuaJiReward;
    }

    /// <summary>
    /// Same rolls as the Fever version with a fixed 10 rounds.
    /// </summary>
    public List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> StartOnceTenGuaJi()
    {
        int totalWeight = 10000;
        int meHaveWeight = Convert.ToInt32(
            FaLaoHuHang.JieFaLaoFu(GetCurJiNengConfig(WuSuoPuJiNengType.GaiLv, false).NowLevelValue) * totalWeight);
        int multiple = 10;
        List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>> multipleGuaJiReward =
            new List<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>>();
        for (int i = 0; i < multiple; i++)
        {
            Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> guaJiReward =
                new Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>();
            foreach (WuSuoPuRoleType curFangKuai in Enum.GetValues(typeof(WuSuoPuRoleType)))
            {
                WuSuoPuXinPianType xinPianType = RandomEx.ForLoopNext(0, totalWeight) < meHaveWeight
                    ? WuSuoPuXinPianType.Double
                    : WuSuoPuXinPianType.Normal;
                guaJiReward.Add(curFangKuai, xinPianType);
            }

            multipleGuaJiReward.Add(guaJiReward);
        }

        return multipleGuaJiReward;
    }

    /// <summary>
    /// Collects one roll while online. Finish state or an ended battle reports (null, 0, false) at
    /// once. If server time is not past the XinNeng income time, it reports the same and raises
    /// onGuaJiGaiShiJian with that stored time. Otherwise the XinPian type values of role types
    /// below RoleCount are summed and passed to AddGuaJiBiCount as the multiple, the GuaJi income
    /// time moves to now, and the callback gets the roll, the amount added and the ten-window flag.
    /// </summary>
    public void ShiQuXinPian(Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType> guaJiReward,
        Action<Dictionary<WuSuoPuRoleType, WuSuoPuXinPianType>, int, bool> onGetCoin)
    {
        if (GetCurGuaJiStateType() == WuSuoPuGuaJiState.Finish || IsEndBattle())
        {
            if (onGetCoin != null)
            {
                onGetCoin(null, 0, false);
            }

            return;
        }

        DateTime lastSvDateTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetLastGetXinNengShouYiTime(false)));
        DateTime curSvDateTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (curSvDateTime.Subtract(lastSvDateTime).Ticks <= 0)
        {
            if (onGetCoin != null)
            {
                onGetCoin(null, 0, false);
            }

            onGuaJiGaiShiJian?.Invoke(lastSvDateTime);
            return;
        }

        int gongChangBiCount = 0;
        bool isFever = false;
        if (guaJiReward != null && guaJiReward.Count > 0)
        {
            int totalGaoZhiXingCount = 0;
            // Example: RoleCount 3 keeps only role types whose integer value is 0, 1 or 2.
            int validRoleCount =
                FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.RoleCount, false)
                    .NowLevelValue);
            foreach (var keyValuePair in guaJiReward)
            {
                if ((int) keyValuePair.Key < validRoleCount) //从小到大，本质上从头到尾
                {
                    totalGaoZhiXingCount += (int) keyValuePair.Value;
                }
            }

            // Both the refresh and save flags are false, so neither the GuaJiBiCount binding nor a
            // save is requested here.
            if (!AddGuaJiBiCount(totalGaoZhiXingCount, out gongChangBiCount, out isFever, "WuSuoPuDataManager",
                    "ShiQuXinPian", false, false))
            {
                gongChangBiCount = 0;
            }
        }

        // Advanced even for a null or empty roll, so the time passes without income.
        SetLastGetGuaJiShouYiTimeToXianZai(false);
        if (onGetCoin != null)
        {
            onGetCoin(guaJiReward, gongChangBiCount, isFever);
        }
    }

    /// <summary>
    /// Catch-up for time since the stored income time. Skipped entirely, XinNeng included, while a
    /// Fever pause is pending or the LeiJiGuaJiBi total is at the ceiling. Fever intervals are paid
    /// first; only when that step reports true does the normal rate also run, starting from where
    /// the Fever step left the income time, and both results are added together. XinNeng catch-up
    /// runs last.
    /// </summary>
    public void CheckLiXianGuaJi(out int guaJiReward, out long liXianShouYiTime)
    {
        guaJiReward = 0;
        liXianShouYiTime = 0;

        if (!String.IsNullOrEmpty(PauseFeverTime))
        {
            return;
        }

        if (FaLaoHuHang.JieFaLaoChang(NaLeiJiGuaJiBi(false)) >= GetGuaJiBiShangXian())
        {
            return;
        }

        if (CheckFeverLiXianReward(out guaJiReward, out liXianShouYiTime))
        {
            CheckNormalLiXianReward(out int normalReward, out long normalShouYiTime);
            guaJiReward += normalReward;
            liXianShouYiTime += normalShouYiTime;
        }

        CheckLiXianXinNengReward("WuSuoPuDataManager", "LiXianNormal");
    }

    /// <summary>
    /// Returns true (run normal income too) when no Fever end is stored. Now is clamped to the
    /// battle end. A still-running Fever clips its window to now, requests Fever and returns false;
    /// an expired one is closed by FeverModeEnd. The multiple and ten end are read before that
    /// branch deletes them, so an expired Fever still pays at its multiple.
    /// </summary>
    private bool CheckFeverLiXianReward(out int guaJiReward, out long liXianShouYiTime)
    {
        guaJiReward = 0;
        liXianShouYiTime = 0;
        if (!WuSuoPuDataService.HasFeverEndTime())
        {
            return true;
        }

        bool isNormalMod = true;
        DateTime lastSvDateTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiTime(false)));
        DateTime feverAllEndTime = new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverEndTime(false)));
        DateTime feverTenEndTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetFeverTenEndTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        DateTime battleEndTime = GetBattleEndTime();
        int multiple = FaLaoHuHang.JieFaLaoZheng(GetFeverMultiple(false));

        if (curSvDateTime.Ticks > battleEndTime.Ticks)
        {
            curSvDateTime = battleEndTime;
        }

        if (feverAllEndTime.Ticks > curSvDateTime.Ticks)
        {
            feverAllEndTime = curSvDateTime;
            SetGuaJiState(WuSuoPuGuaJiState.Fever, false);
            isNormalMod = false;
        }
        else
        {
            FeverModeEnd(false);
        }

        long feverCount = 0;
        long feverTenCount = 0;
        long jianGeMi = FaLaoHuHang.JieFaLaoChang(GetFeverFaJiangJianGe());
        // Intervals are whole multiples of the Fever interval between the income time and the
        // window end. Example: income 10:00, end 10:05, interval 10000 ms gives 30. Ten-window
        // intervals are counted to FeverTenEndTime clipped to now; a ten end before the income
        // time gives a count of zero or less, which means no ×10 bonus.
        if (feverAllEndTime.Ticks > lastSvDateTime.Ticks)
        {
            //至今日之前能执行的次数
            feverCount = (long) (new TimeSpan(feverAllEndTime.Ticks).Subtract(new TimeSpan(lastSvDateTime.Ticks))
                .TotalMilliseconds / jianGeMi);
            if (feverTenEndTime.Ticks > curSvDateTime.Ticks)
            {
                feverTenEndTime = curSvDateTime;
            }

            feverTenCount =
                (long) (new TimeSpan(feverTenEndTime.Ticks).Subtract(new TimeSpan(lastSvDateTime.Ticks))
                    .TotalMilliseconds / jianGeMi);
        }

        // With no whole interval it returns true even while Fever is still running, so the caller
        // runs normal income as well.
        if (feverCount <= 0)
        {
            return true;
        }

        //概率
        int totalWeight = 10000;
        int meHaveWeight = Convert.ToInt32(
            FaLaoHuHang.JieFaLaoFu(GetCurJiNengConfig(WuSuoPuJiNengType.GaiLv, false).NowLevelValue) * totalWeight);
        int maxDorlRole = FaLaoHuHang.JieFaLaoZheng(
            GetCurJiNengConfig(WuSuoPuJiNengType.RoleCount, false).NowLevelValue);
        int addTimes = FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.ChanNeng, false)
            .NowLevelValue);

        int maxLiXianCangKu =
            FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.CangKu, false).NowLevelValue);

        int nowGaoZhiXingCount = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        maxLiXianCangKu -= nowGaoZhiXingCount;

        long aliveCount = feverCount;
        // For each interval, every round of the multiple adds 2 per Double draw or 1 per Normal
        // for each role type below RoleCount; the first feverTenCount intervals are ×10. Each
        // interval pays ChanNeng × that sum. Example: multiple 2, RoleCount 3, all Normal gives 6;
        // ChanNeng 5 pays 30, or 300 in a ten interval.
        for (int i = 0; i < feverCount; i++)
        {
            int levelCount = 0;
            for (int j = 0; j < multiple; j++)
            {
                foreach (WuSuoPuRoleType curFangKuai in Enum.GetValues(typeof(WuSuoPuRoleType)))
                {
                    // Enum.GetValues returns values sorted by their numeric value, so the break
                    // skips every role type at or above RoleCount.
                    if ((int) curFangKuai >= maxDorlRole)
                    {
                        break;
                    }

                    levelCount += RandomEx.ForLoopNext(0, totalWeight) < meHaveWeight ? 2 : 1;
                }
            }

            if (feverTenCount > 0)
            {
                levelCount *= 10;
                feverTenCount--;
            }

            guaJiReward += addTimes * levelCount;
            if (guaJiReward >= maxLiXianCangKu)
            {
                guaJiReward = maxLiXianCangKu;
                // When the total reaches the CangKu room it is set to the room; the interval that
                // filled it is counted, unless the room was zero or less. Example: room 100, third
                // interval (i = 2) reaches 120, so 100 is paid for 3 intervals.
                aliveCount = guaJiReward > 0 ? i + 1 : i;
                break;
            }
        }

        // Reported time is paid intervals × interval length in ms, not the full elapsed time.
        liXianShouYiTime = aliveCount * jianGeMi;
        // No binding refresh and no flush; the positive add still raises the LeiJiGuaJiBi total
        // and can switch to Finish.
        GaoGuaJiBi(guaJiReward, "WuSuoPuDataManager", "LiXianFever", false, false);

        // The income time moves only to the Fever window end, so time after it is left for the
        // normal-rate step.
        SetLastGetGuaJiShouYiTime(FaLaoHuHang.JiaFaLao(feverAllEndTime.Ticks), false);
        return isNormalMod;
    }
    
    /// <summary>
    /// Same shape as the Fever catch-up, applied to Ten: TenEndTime, a fixed 10 rounds, the Ten
    /// interval and no extra ×10 step; it returns false while Ten is still running and calls
    /// TenModeEnd once it has expired.
    /// </summary>
    private bool CheckTenLiXianReward(out int guaJiReward, out long liXianShouYiTime)
    {
        guaJiReward = 0;
        liXianShouYiTime = 0;
        bool isNormalMod = true;

        DateTime lastSvDateTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiTime(false)));
        DateTime feverTenEndTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetTenEndTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        DateTime battleEndTime = GetBattleEndTime();
        int multiple = 10;

        if (curSvDateTime.Ticks > battleEndTime.Ticks)
        {
            curSvDateTime = battleEndTime;
        }

        if (feverTenEndTime.Ticks > curSvDateTime.Ticks)
        {
            feverTenEndTime = curSvDateTime;
            SetGuaJiState(WuSuoPuGuaJiState.Ten, false);
            isNormalMod = false;
        }
        else
        {
            TenModeEnd();
        }

        long tenCount = 0;
        long jianGeMi = FaLaoHuHang.JieFaLaoChang(GetTenFaJiangJianGe());
        if (feverTenEndTime.Ticks > lastSvDateTime.Ticks)
        {
            //至今日之前能执行的次数
            tenCount = (long) (new TimeSpan(feverTenEndTime.Ticks).Subtract(new TimeSpan(lastSvDateTime.Ticks))
                .TotalMilliseconds / jianGeMi);
        }

        if (tenCount <= 0)
        {
            return true;
        }

        //概率
        int totalWeight = 10000;
        int meHaveWeight = Convert.ToInt32(
            FaLaoHuHang.JieFaLaoFu(GetCurJiNengConfig(WuSuoPuJiNengType.GaiLv, false).NowLevelValue) * totalWeight);
        int maxDorlRole = FaLaoHuHang.JieFaLaoZheng(
            GetCurJiNengConfig(WuSuoPuJiNengType.RoleCount, false).NowLevelValue);
        int addTimes = FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.ChanNeng, false)
            .NowLevelValue);

        int maxLiXianCangKu =
            FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.CangKu, false).NowLevelValue);

        int nowGaoZhiXingCount = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        maxLiXianCangKu -= nowGaoZhiXingCount;

        long aliveCount = tenCount;
        for (int i = 0; i < tenCount; i++)
        {
            int levelCount = 0;
            for (int j = 0; j < multiple; j++)
            {
                foreach (WuSuoPuRoleType curFangKuai in Enum.GetValues(typeof(WuSuoPuRoleType)))
                {
                    if ((int) curFangKuai >= maxDorlRole)
                    {
                        break;
                    }
                    levelCount += RandomEx.ForLoopNext(0, totalWeight) < meHaveWeight ? 2 : 1;
                }
            }

            guaJiReward += addTimes * levelCount;
            if (guaJiReward >= maxLiXianCangKu)
            {
                guaJiReward = maxLiXianCangKu;
                aliveCount = guaJiReward > 0 ? i + 1 : i;
                break;
            }
        }

        liXianShouYiTime = aliveCount * jianGeMi;
        GaoGuaJiBi(guaJiReward, "WuSuoPuDataManager", "LiXianTen", false, false);

        SetLastGetGuaJiShouYiTime(FaLaoHuHang.JiaFaLao(feverTenEndTime.Ticks), false);
        return isNormalMod;
    }

    /// <summary>
    /// Pays the normal rate for whole intervals between the income time and now clamped to the
    /// battle end. The income time is set to now before paying, so a partial interval is dropped.
    /// Example: income 10:00:00, now 10:00:25, 10-second interval pays 2 intervals and the
    /// remaining 5 seconds are not carried over.
    /// </summary>
    private void CheckNormalLiXianReward(out int guaJiReward, out long liXianShouYiTime)
    {
        guaJiReward = 0;
        liXianShouYiTime = 0;

        DateTime lastSvDateTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetLastGetGuaJiShouYiTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        DateTime battleEndTime = GetBattleEndTime();
        if (curSvDateTime.Ticks > battleEndTime.Ticks)
        {
            curSvDateTime = battleEndTime;
        }

        long normalCount = 0;
        long jianGeMi = FaLaoHuHang.JieFaLaoChang(GetFaJiangJianGe());
        if (curSvDateTime.Ticks > lastSvDateTime.Ticks)
        {
            //至今日之前能执行的次数
            normalCount = (long) (new TimeSpan(curSvDateTime.Ticks).Subtract(new TimeSpan(lastSvDateTime.Ticks))
                .TotalMilliseconds / jianGeMi);
        }

        if (normalCount <= 0)
        {
            return;
        }

        SetLastGetGuaJiShouYiTime(mCurSvTime, false);
        //概率
        int totalWeight = 10000;
        int meHaveWeight = Convert.ToInt32(
            FaLaoHuHang.JieFaLaoFu(GetCurJiNengConfig(WuSuoPuJiNengType.GaiLv, false).NowLevelValue) * totalWeight);
        int maxDorlRole = FaLaoHuHang.JieFaLaoZheng(
            GetCurJiNengConfig(WuSuoPuJiNengType.RoleCount, false).NowLevelValue);
        int addTimesBasic = FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.ChanNeng, false)
            .NowLevelValue);

        int maxLiXianCangKu =
            FaLaoHuHang.JieFaLaoZheng(GetCurJiNengConfig(WuSuoPuJiNengType.CangKu, false).NowLevelValue);

        int nowGaoZhiXingCount = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        maxLiXianCangKu -= nowGaoZhiXingCount;

        long aliveCount = normalCount;
        // One roll per interval: 2 per Double, 1 per Normal for role types below RoleCount, times
        // ChanNeng, stopping at the CangKu room as in the Fever catch-up.
        for (int i = 0; i < normalCount; i++)
        {
            int levelCount = 0;
            foreach (WuSuoPuRoleType curFangKuai in Enum.GetValues(typeof(WuSuoPuRoleType)))
            {
                if ((int) curFangKuai >= maxDorlRole)
                {
                    break;
                }

                levelCount += RandomEx.ForLoopNext(0, totalWeight) < meHaveWeight ? 2 : 1;
            }

            guaJiReward += addTimesBasic * levelCount;
            if (guaJiReward >= maxLiXianCangKu)
            {
                guaJiReward = maxLiXianCangKu;
                aliveCount = guaJiReward > 0 ? i + 1 : i;
                break;
            }
        }

        liXianShouYiTime = aliveCount * jianGeMi;
        GaoGuaJiBi(guaJiReward, "WuSuoPuDataManager", "LiXianNormal", false, false);
    }

    /// <summary>
    /// 检查新能离线周期
    /// </summary>
    public void CheckLiXianXinNengReward(string ClassName, string FunName)
    {
        // XinNeng grows at maxXinNengCount per (NowLevelValue2 × 2 hours), from the XinNeng income
        // time to now clamped to the battle end, truncated and capped at the room under the
        // maximum. Example: maximum 100, NowLevelValue2 3 fills over 6 hours, so 90 minutes gives
        // 25. The income time is saved only when at least one point is granted, so remainders
        // below one point keep accumulating between calls.
        DateTime lastSvDateTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetLastGetXinNengShouYiTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        DateTime battleEndTime = GetBattleEndTime();
        if (curSvDateTime.Ticks > battleEndTime.Ticks)
        {
            curSvDateTime = battleEndTime;
        }

        long xinNengMiPastTime = curSvDateTime.Subtract(lastSvDateTime).Ticks;
        if (xinNengMiPastTime <= 0)
        {
            return;
        }

        //获得相关param
        WuSuoPuJiNengConfig xinNengConfig =
            GetCurJiNengConfig(WuSuoPuJiNengType.XinNeng, false);
        int maxXinNengCount = FaLaoHuHang.JieFaLaoZheng(xinNengConfig.NowLevelValue);
        int nowXinNengCount = FaLaoHuHang.JieFaLaoZheng(NaXinNengBi(false));
        int validCount = maxXinNengCount - nowXinNengCount;
        // While XinNengBi is at its maximum the income time is not advanced, so elapsed time keeps
        // counting from the last grant.
        if (validCount <= 0)
        {
            return;
        }

        // Ticks for a full refill: NowLevelValue2 × 2 × TimeSpan.TicksPerHour; genZheHuFu is then
        // points per tick.
        double xinNengHaoFuQiou = FaLaoHuHang.JieFaLaoZheng(xinNengConfig.NowLevelValue2) * 2.0 *
                                  TimeSpan.TicksPerHour;

        double genZheHuFu = maxXinNengCount / xinNengHaoFuQiou;
        int xinNengGetCount = (int) (xinNengMiPastTime * genZheHuFu);
        if (xinNengGetCount <= 0)
        {
            return;
        }

        if (xinNengGetCount > validCount)
        {
            xinNengGetCount = validCount;
        }

        GaoXinNengBi(xinNengGetCount, ClassName, FunName, false);
        SetLastGetXinNengShouYiTime(mCurSvTime, true);
    }

    /// <summary>
    /// Each DuiHuanBi costs 100 GuaJiBi and 100 XinNengBi. Usable GuaJiBi is the smaller of storage
    /// and the GuaJiBiCount binding, which lags storage after income added without a refresh.
    /// Example: stored 350, binding 320, XinNengBi 250 gives 3 and 2, so 2 are made: −200 GuaJiBi
    /// (binding refreshed), −200 XinNengBi, +2 DuiHuanBi saved without touching its binding. The
    /// callback receives all three counts, even when none are made.
    /// </summary>
    public void ChangeDuiHuanBi(Action<int, int, int> onDuiHuanSuccess)
    {
        int costNum = 100;

        int gaoZhiXingGoodsCount = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        if (gaoZhiXingGoodsCount > GuaJiBiCount.Value)
        {
            gaoZhiXingGoodsCount = GuaJiBiCount.Value;
        }

        int canDuiHuanCountGuaJiBi = gaoZhiXingGoodsCount / costNum;
        int canDuiHuanCountXinNeng = FaLaoHuHang.JieFaLaoZheng(NaXinNengBi(false)) / costNum;
        int realDuiHuanCount = Math.Min(canDuiHuanCountGuaJiBi, canDuiHuanCountXinNeng);
        if (realDuiHuanCount > 0)
        {
            int costNumTotal = realDuiHuanCount * costNum;
            GaoGuaJiBi(-costNumTotal, "WuSuoPuDataManager", "ChangeDuiHuanBi", true, false);
            GaoXinNengBi(-costNumTotal, "WuSuoPuDataManager", "ChangeDuiHuanBi", false);
            GaoDuiHuanBi(realDuiHuanCount, "WuSuoPuDataManager", "ChangeDuiHuanBi", false, true);
        }

        if (onDuiHuanSuccess != null)
        {
            onDuiHuanSuccess(canDuiHuanCountGuaJiBi, canDuiHuanCountXinNeng, realDuiHuanCount);
        }
    }

    #region 活动数据

    /// <summary>
    /// String of the battle-coin goods list id, built through JiaFaLao.
    /// </summary>
    public string HuoBiGoodsId => FaLaoHuHang.JiaFaLao(GetHuoBiGoodsInfo().goodListID);
    /// <summary>
    /// The constant 88 as a JiaFaLao string.
    /// </summary>
    public string HuoBiCount => FaLaoHuHang.JiaFaLao(88);
    /// <summary>
    /// Each subscriber receives RefreshNextOpenHuoDongNeedShowADWing as the action that restarts
    /// the countdown.
    /// </summary>
    private event Action<Action> mOnTimeOutCallback;

    /// <summary>
    /// If the countdown ran out while nobody was registered, this registrant is called at once with
    /// the restart action and the pending flag is cleared, so only the first registrant after the
    /// timeout gets that immediate call.
    /// </summary>
    public void RegisterOnTimeOutCallback(Action<Action> callback)
    {
        mOnTimeOutCallback += callback;
        if (needInvokeOnRigister)
        {
            callback?.Invoke(RefreshNextOpenHuoDongNeedShowADWing);
            needInvokeOnRigister = false;
        }
    }

    public void UnregisterOnTimeOutCallback(Action<Action> callback)
    {
        mOnTimeOutCallback -= callback;
    }

    /// <summary>
    /// Seconds remaining; it starts at 0, so if counting starts before
    /// RefreshNextOpenHuoDongNeedShowADWing runs, the first tick already times out.
    /// </summary>
    private double LeftSeconds;
    /// <summary>
    /// Set on timeout and cleared by the restart action, so the countdown stays stopped until a
    /// subscriber restarts it.
    /// </summary>
    private bool pauseADWingDaoJiShi;
    private bool isStartAdWingDaoJiShi;
    /// <summary>
    /// Set when the countdown ends with no subscriber, so RegisterOnTimeOutCallback delivers the
    /// timeout late.
    /// </summary>
    private bool needInvokeOnRigister;

    public void StartAdWingDaoJiShi()
    {
        isStartAdWingDaoJiShi = true;
    }

    /// <summary>
    /// Restarts at 30 minutes (1800 seconds) and resumes counting.
    /// </summary>
    public void RefreshNextOpenHuoDongNeedShowADWing()
    {
        pauseADWingDaoJiShi = false;
        LeftSeconds = TimeSpan.FromMinutes(30.0).TotalSeconds;
    }

    /// <summary>
    /// Per-frame tick with unscaled delta time. It does not count before StartAdWingDaoJiShi, while
    /// paused, before the guide is finished or after the battle ends. At zero it pauses and either
    /// notifies subscribers or marks the timeout as pending for the next registrant.
    /// </summary>
    public void DoAdWingDaoJiShi(double unscaledDeltaTime)
    {
        if (!isStartAdWingDaoJiShi || pauseADWingDaoJiShi)
        {
            return;
        }

        if (!IsFinishGuide())
        {
            return;
        }

        if (IsEndBattle())
        {
            return;
        }

        LeftSeconds -= unscaledDeltaTime;
        if (LeftSeconds <= 0)
        {
            pauseADWingDaoJiShi = true;
            if (mOnTimeOutCallback == null)
            {
                needInvokeOnRigister = true;
            }
            else
            {
                needInvokeOnRigister = false;
                mOnTimeOutCallback?.Invoke(RefreshNextOpenHuoDongNeedShowADWing);
            }
        }
    }

    private ElmeTiaXiaoBaiModule module = ElmeTiaXiaoBaiModule.WuSuoPuEvent;

    private WuSuoPuEventGuideState mCurGuideSet = WuSuoPuEventGuideState.None;

    /// <summary>
    /// Loaded lazily from ElmeTiaNeiHan.GetXiaoBaiSte with a floor of 1 and converted through
    /// EnumGetter, with None's integer as the second argument. A result of None is reloaded on the
    /// next read, which is how ClearEvent forces a reload.
    /// </summary>
    private WuSuoPuEventGuideState CurGuideSet
    {
        get
        {
            if (mCurGuideSet == WuSuoPuEventGuideState.None)
            {
                int cur = ElmeTiaNeiHan.GetXiaoBaiSte(module);
                if (cur < 1)
                {
                    cur = 1;
                }

                mCurGuideSet = BrireRel.EnumGetter<WuSuoPuEventGuideState>.GetEnum(cur, (int)WuSuoPuEventGuideState.None);
            }

            return mCurGuideSet;
        }
        set { mCurGuideSet = value; }
    }

    private event Action<WuSuoPuEventGuideState> mOnGuideFinish;

    public void RegisterOnGuideFinishEvent(Action<WuSuoPuEventGuideState> onGuideFinish)
    {
        mOnGuideFinish += onGuideFinish;
    }

    public void UnregisterOnGuideFinishEvent(Action<WuSuoPuEventGuideState> onGuideFinish)
    {
        mOnGuideFinish -= onGuideFinish;
    }

    /// <summary>
    /// Once the battle has ended the guide counts as finished, whatever its stored progress.
    /// </summary>
    public bool IsFinishGuide()
    {
        if (IsEndBattle())
        {
            return true;
        }

        return ElmeTiaNeiHan.GetXiaoBaiAllWan(module);
    }
    

    public bool GetIsShowFeverGuide()
    {
        return WuSuoPuDataService.GetIsShowFeverGuide();
    }

    public void SetIsShowFeverGuide()
    {
        WuSuoPuDataService.SetIsShowFeverGuide(true, true);
    }

    public void StartGuide()
    {
        ShowGuideWindow();
    }

    /// <summary>
    /// Advances only when TryGetNext yields a step, then shows it; on the last step nothing
    /// happens.
    /// </summary>
    public void TrySetToNextGuide()
    {
        if (CurGuideSet.TryGetNext(out WuSuoPuEventGuideState next))
        {
            CurGuideSet = next;
            ShowGuideWindow();
        }
    }

    /// <summary>
    /// The step name is the enum's ToString; model and dialogue name come from HuoDongRoleConfig
    /// when set.
    /// </summary>
    private void ShowGuideWindow()
    {
        GuideStepInvoker.StartGuideByChangeEquip(module, CurGuideSet.ToString(), GetJinxBlaBlaBlaModelInfo(),
            GetBlaBlaDuiHuaName(),
            null, GuideOnFinishCallBack, null);
    }

    /// <summary>
    /// Reports CurGuideSet as it is when the guide finishes, which is the step last shown.
    /// </summary>
    private void GuideOnFinishCallBack()
    {
        mOnGuideFinish?.Invoke(CurGuideSet);
    }

    #endregion

    #region 修仙方法

    /// <summary>
    /// newCount is stored plus addCount (negative when spending); the binding is updated before
    /// storage, and nothing keeps the result at zero or above, so spenders such as JiNengLevelUp
    /// check the balance first.
    /// </summary>
    private void GaoZhanChangBi(int addCount, string ClassName, string FunName, bool needSave)
    {
        int newCount = FaLaoHuHang.JieFaLaoZheng(NaZhanChangBi(false)) + addCount;
        SetZhanChangBiCountBindData(newCount);
        WuSuoPuDataService.GaoZhanChangBi(FaLaoHuHang.JiaFaLao(newCount), needSave);

        FlurryStatisticsGame.WuSuoPu_AddZhanChangBi(ClassName, FunName, addCount);
    }

    private string NaZhanChangBi(bool needSave)
    {
        return WuSuoPuDataService.NaZhanChangBi(needSave);
    }

    /// <summary>
    /// Positive adds raise the LeiJiGuaJiBi total (unsaved) and request Finish at the ceiling;
    /// spending never lowers that total. Example: ceiling 10000, total 9950, add 80 gives 10030 and
    /// Finish. Storage becomes stored plus addCount and is flushed per needFlush; the binding
    /// changes only when asked.
    /// </summary>
    private void GaoGuaJiBi(int addCount, string ClassName, string FunName, bool needRefreshBindData, bool needFlush)
    {
        if (needRefreshBindData)
        {
            GuaJiBiCount.Value += addCount;
        }

        if (addCount > 0)
        {
            int leiJiGuaJiBi = FaLaoHuHang.JieFaLaoZheng(NaLeiJiGuaJiBi(false)) + addCount;
            WuSuoPuDataService.GaoLeiJiGuaJiBi(FaLaoHuHang.JiaFaLao(leiJiGuaJiBi), false);
            if (leiJiGuaJiBi >= GetGuaJiBiShangXian())
            {
                SetGuaJiState(WuSuoPuGuaJiState.Finish, false);
            }
        }

        WuSuoPuDataService.GaoGuaJiBi(
            FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false)) + addCount),
            needFlush);

        FlurryStatisticsGame.WuSuoPu_AddGuaJiBi(ClassName, FunName, addCount);
    }

    /// <summary>
    /// The level-1 CangKu NowLevelValue is passed to the data service as its second argument.
    /// </summary>
    private string NaGuaJiBi(bool needSave)
    {
        return WuSuoPuDataService.NaGuaJiBi(needSave,
            GetCangKuJiNengConfigs(FaLaoHuHang.JiaFaLao(1)).NowLevelValue);
    }

    /// <summary>
    /// Same second argument as NaGuaJiBi.
    /// </summary>
    private string NaLeiJiGuaJiBi(bool needSave)
    {
        return WuSuoPuDataService.NaLeiJiGuaJiBi(needSave,
            GetCangKuJiNengConfigs(FaLaoHuHang.JiaFaLao(1)).NowLevelValue);
    }

    /// <summary>
    /// A flush is requested only for zero or negative amounts with needFlush set; the binding
    /// always takes the change.
    /// </summary>
    private void GaoXinNengBi(int addCount, string ClassName, string FunName, bool needFlush)
    {
        WuSuoPuDataService.GaoXinNengBi(
            FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(NaXinNengBi(false)) + addCount),
            (addCount <= 0) && needFlush);

        FlurryStatisticsGame.WuSuoPu_AddXinNengBi(ClassName, FunName, addCount);
        XinNengBiCount.Value += addCount;
    }

    /// <summary>
    /// The level-1 XinNeng NowLevelValue is passed as the second argument.
    /// </summary>
    private string NaXinNengBi(bool needSave)
    {
        return WuSuoPuDataService.NaXinNengBi(needSave,
            GetXinNengJiNengConfigs(FaLaoHuHang.JiaFaLao(1)).NowLevelValue);
    }

    /// <summary>
    /// Storage is written first, then the report, then, if asked, the binding through
    /// SetDuiHuanBiCountBindData, which also kills a running tween.
    /// </summary>
    private void GaoDuiHuanBi(int addCount, string ClassName, string FunName, bool needRefreshBindData, bool needFlush)
    {
        int newCount = FaLaoHuHang.JieFaLaoZheng(NaDuiHuanBi(false)) + addCount;
        WuSuoPuDataService.GaoDuiHuanBi(FaLaoHuHang.JiaFaLao(newCount), needFlush);
        FlurryStatisticsGame.WuSuoPu_AddDuiHuanBi(ClassName, FunName, addCount);
        if (needRefreshBindData)
        {
            SetDuiHuanBiCountBindData(newCount);
        }
    }

    private string NaDuiHuanBi(bool needSave)
    {
        return WuSuoPuDataService.NaDuiHuanBi(needSave);
    }

    public long GetGuaJiBiShangXian()
    {
        return configService.GetGuaJiBiShangXian();
    }

    #endregion

    #region 首页入口绑定

    /// <summary>
    /// When UpdateHuoDongConfig supplies one, it overrides the base role config in the GetTry*
    /// methods, the model info and the dialogue name.
    /// </summary>
    public HuoDongRoleConfig HuoDongRoleConfig { get; private set; }

    /// <summary>
    /// Default language key, replaced by UpdateHuoDongConfig.
    /// </summary>
    private string GameRuKouNameKey = "202406EventName";


    public string GameRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(GameRuKouNameKey);
    }

    public string HomeRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("WuSuoPuEventName");
    }

    public void UpdateHuoDongConfig(HuoDongConfig.Config config)
    {
        GameRuKouNameKey = config.GameRuKouNameKey;
        HuoDongRoleConfig = config.RoleConfig;
    }

    public string GetEventName()
    {
        return configService.GetBaseConfig().EventName;
    }

    public DateTime StartActiveTime()
    {
        return configService.GetBaseConfig().StartActiveTime;
    }

    public DateTime EndActiveTime()
    {
        return configService.GetBaseConfig().EndActiveTime;
    }

    /// <summary>
    /// True while StartActiveTime ≤ now &lt; EndActiveTime, by the two checks below.
    /// </summary>
    public bool CanActiveEvent()
    {
        return !IsNotStartActiveEvent() && !IsStopActiveEvent();
    }

    public GameBattleMode GetGameBattleMode()
    {
        return GameBattleMode.WuSuoPu;
    }

    public ICunQianGuanConfig GetCunQianGuanConfig()
    {
        return BrireRel.SingleTon<WuSuoPuCunQianGuanConfig>.ShareSingleTon;
    }

    public string UnlockTips()
    {
        string unLock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("UNLOCK");
        string milu = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("FarTravel_Noramal");
        // With GameLanguageIP.isAR set, the parts are ordered the other way round; the bracketed
        // codes are colour tags inside the format strings.
        if (GameLanguageIP.isAR)
        {
            return string.Format("{0}[808080FF]  |  [FFE163FF]{1} [00F4FFFF]{2}", unLock,
                configService.UnlockTravel(),
                milu);
        }

        return string.Format("[00F4FFFF]{0}[FFE163FF]{1}[808080FF]  |  [FFFFFFFF]{2}", milu,
            configService.UnlockTravel(), unLock);
    }

    public string RuKouButtonUnlockTips()
    {
        string unLock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("UNLOCK");
        string noral = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("FarTravel_Noramal");
        if (GameLanguageIP.isAR)
        {
            return unLock + " " + configService.UnlockTravel() + " " + noral;
        }

        return noral + " " + configService.UnlockTravel() + " " + unLock;
    }

    /// <summary>
    /// GetBattleEndTime returns now for an event that is not active, so an inactive event always
    /// counts as ended.
    /// </summary>
    public bool IsEndBattle()
    {
        return GetBattleEndTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    public string EndBattleTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }

    /// <summary>
    /// Activation time plus ChiXuDays days; e.g. activated day 1 00:00 with 14 days ends day 15
    /// 00:00. If IsActiveEvent reports false, the current server time is returned instead.
    /// </summary>
    public DateTime GetBattleEndTime()
    {
        DateTime defaultDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        if (!IsActiveEvent())
        {
            return defaultDateTime;
        }

        return GetActiveTime()
            .AddDays(FaLaoHuHang.JieFaLaoZheng(configService.GetBaseConfig().ChiXuDays));
    }

    /// <summary>
    /// Side effect: when unlocked and inside the active window, the data service is asked to
    /// activate, with a callback that sets GuaJi. The stored started flag is returned, so an event
    /// activated earlier still reports true after the window closes.
    /// </summary>
    public bool IsActiveEvent()
    {
        if (IsUnlock() && CanActiveEvent())
        {
            WuSuoPuDataService.ActiveEvent(() => { GuaJiStateType.Value = WuSuoPuGuaJiState.GuaJi; });
        }

        return WuSuoPuDataService.GetHuoDongIsStart();
    }

    public bool IsStopActiveEvent()
    {
        return EndActiveTime().Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    public bool IsNotStartActiveEvent()
    {
        return StartActiveTime().Ticks > FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    public string StopActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }

    public string NotStartActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("HolidayEventOpenTime") + StartActiveTime();
    }

    public bool IsUnlock()
    {
        // Unlocked once the highest NORMALTRAVEL value reaches the config's UnlockTravel.
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                   .GetMaxTravel("NORMALTRAVEL") >=
               configService.UnlockTravel();
    }

    /// <summary>
    /// True when the event is neither inside its window nor activated. Otherwise it ends at the
    /// later of battle end plus 4 days and EndActiveTime. Example: battle end day 15, EndActiveTime
    /// day 17 gives day 19.
    /// </summary>
    public bool IsRealEnd()
    {
        if (!CanActiveEvent() && !IsActiveEvent())
        {
            return true;
        }

        DateTime lastShowTime = GetBattleEndTime().AddDays(4.0);
        if (lastShowTime.Ticks < EndActiveTime().Ticks)
        {
            lastShowTime = EndActiveTime();
        }

        return lastShowTime.Ticks <= FaLaoHuHang.JieFaLaoChang(mCurSvTime);
    }

    private Dictionary<string, int> poolItemRules;

    /// <summary>
    /// Built once on first call with six prefab paths, each mapped to 10; later calls return the
    /// same dictionary instance.
    /// </summary>
    public Dictionary<string, int> PoolItemRules()
    {
        if (poolItemRules == null)
        {
            poolItemRules = new Dictionary<string, int>();
            poolItemRules.Add("BigEvent/WuSuoPu/FlyCoin-Letty", 10);
            poolItemRules.Add("BigEvent/WuSuoPu/FlyCoin-FreeStyle", 10);
            poolItemRules.Add("BigEvent/WuSuoPu/FlyCoin-Work", 10);
            poolItemRules.Add("BigEvent/WuSuoPu/FlyCoin-KuLou", 10);
            poolItemRules.Add("BigEvent/WuSuoPu/FlyCoin-Lian", 10);
            poolItemRules.Add("BigEvent/WuSuoPu/WuSuoPuAddXinPianEffect", 10);
        }

        return poolItemRules;
    }

    public HuoDongXiongType GetHuoDongXiongType()
    {
        return HuoDongXiongType.Wynne;
    }

    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }

    public string PrefabPath()
    {
        return configService.GetBaseConfig().PrefabPath;
    }

    /// <summary>
    /// False in Finish. Otherwise true once now is within 0.9 seconds before NextFeverCanOpenTime
    /// or later. Example: next 12:00:00, now 11:59:59.5 gives −0.5, which is above −0.9.
    /// </summary>
    public bool HaveRedPoint()
    {
        if (GetCurGuaJiStateType() == WuSuoPuGuaJiState.Finish)
        {
            return false;
        }

        DateTime nextFeverCanOpenTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(GetNextFeverCanOpenTime(false)));
        DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
        return curSvDateTime.Subtract(nextFeverCanOpenTime).TotalSeconds > -0.9d;
    }

    public bool HaveSalePageRedPoint()
    {
        return true;
    }

    public void SetSalePageRedPoint()
    {
        // Set is called only when Get reports true for the "WuSuoPu" key.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowHuoDongSaleNew(
                "WuSuoPu"))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowHuoDongSaleNew(
                "WuSuoPu");
        }
    }

    #endregion

    #region 战斗入口绑定

    public DateTime GetRuKouEndTime()
    {
        return GetBattleEndTime();
    }

    public DateTime GetActiveTime()
    {
        return WuSuoPuDataService.GetActiveTime();
    }

    // 重置活动
    public void ClearEvent()
    {
        // Deletes the per-event stored keys with needSave false; only the final ClearSaleData
        // passes true. Each binding is reset right after its key, usually by re-reading storage,
        // so it takes whatever value the data service gives for a deleted key.
        WuSuoPuDataService.DeleteIsShowFeverGuide(false);

        WuSuoPuDataService.DeleteActiveTime(false);

        WuSuoPuDataService.DeleteZhanChangBi(false);
        SetZhanChangBiCountBindData(0);

        WuSuoPuDataService.DeleteGuaJiBi(false);
        GuaJiBiCount.Value = FaLaoHuHang.JieFaLaoZheng(NaGuaJiBi(false));
        WuSuoPuDataService.DeleteLeiJiGuaJiBi(false);

        WuSuoPuDataService.DeleteXinNengBi(false);
        XinNengBiCount.Value = FaLaoHuHang.JieFaLaoZheng(NaXinNengBi(false));

        WuSuoPuDataService.DeleteDuiHuanBi(false);
        SetDuiHuanBiCountBindData(0);

        WuSuoPuDataService.DeleteBattleGetCoin(false);
        WuSuoPuDataService.DeleteBattleGetExtraCoin(false);
        WuSuoPuDataService.DeleteTodayErWaiCangStatus(false);

        foreach (WuSuoPuJiNengType curJiNengType in Enum.GetValues(typeof(WuSuoPuJiNengType)))
        {
            WuSuoPuDataService.DeleteJiNengLevel(curJiNengType, false);
            // After deletion GetCurJiNengConfig sees the unset level and writes level 1 back
            // (unsaved); the indexer throws if InitJiNengBind never ran.
            JiNengLevelBind[curJiNengType].Value = GetCurJiNengConfig(curJiNengType, false);
        }

        WuSuoPuDataService.DeleteIsTryClothToday(false);

        WuSuoPuDataService.DeleteLastGetGuaJiShouYiTime(false);

        WuSuoPuDataService.DeleteFeverEndTime(false);
        WuSuoPuDataService.DeleteTenEndTime(false);
        WuSuoPuDataService.DeleteFeverTenEndTime(false);
        WuSuoPuDataService.DeleteFeverMultiple(false);
        WuSuoPuDataService.DeleteNextADWingLestTime(false);

        WuSuoPuDataService.DeleteNextFeverCanOpenTime(false);
        WuSuoPuDataService.DeleteNextTenCanOpenTime(false);
        WuSuoPuDataService.DeleteNextFeverTenCanOpenTime(false);

        WuSuoPuDataService.DeleteLastGetXinNengShouYiTime(false);
        WuSuoPuDataService.DeleteBuyXinNengTimes(false);
        WuSuoPuDataService.DeleteLastResetBuyXinNengTimesDate(false);
        // Re-read through GetBuyXinNengTimes, which can apply a daily reset as it reads.
        BuyXinNengTimes.Value1 = FaLaoHuHang.JieFaLaoZheng(GetBuyXinNengTimes(false));


        WuSuoPuDataService.DeleteJinRuHuoDongTime(false);

        WuSuoPuDataService.DeleteLastBattleGetHuoBiCount(false);

        WuSuoPuDataService.DeleteLastBattleSpecialRewardIsGet(false);

        // Clears the marks for the DuiHuan configs currently returned by the config service.
        for (LinkedListNode<WuSuoPuDuiHuanConfig> curNode = GetCurDuiHuanConfigs().First;
             curNode != null;
             curNode = curNode.Next)
        {
            WuSuoPuDataService.DeleteYiDuiHuanJiangLi(curNode.Value.DuiHuanID, false);
        }

        WuSuoPuDataService.DeleteIsFinishDuiHuan(false);

        // Buy counts are deleted for the daily sale, the daily ad, and each limit, DuiHuanBi and
        // ZhanChangBi sale ID.
        WuSuoPuDataService.DeleteSaleBuyTimes(GetDailySaleConfig().SaleID, false);
        WuSuoPuDataService.DeleteSaleBuyTimes(GetDailyAdConfig().SaleID, false);

        foreach (WuSuoPuCuXiaoLimitSaleConfig curSaleConfig in GetLimitSaleConfigs())
        {
            WuSuoPuDataService.DeleteSaleBuyTimes(curSaleConfig.SaleID, false);
        }

        foreach (WuSuoPuCuXiaoConfig curSaleConfig in GetDuiHuanBiSaleConfigs())
        {
            WuSuoPuDataService.DeleteSaleBuyTimes(curSaleConfig.SaleID, false);
        }

        foreach (WuSuoPuCuXiaoConfig curSaleConfig in GetZhanChangBiSaleConfigs())
        {
            WuSuoPuDataService.DeleteSaleBuyTimes(curSaleConfig.SaleID, false);
        }

        // None makes the next CurGuideSet read reload from ElmeTiaNeiHan.
        CurGuideSet = WuSuoPuEventGuideState.None;

        WuSuoPuDataService.ClearSaleData(true);
    }

    public bool CanUpgradeCangKu()
    {
        return false;
    }

    /// <summary>
    /// Remaining normal coins today are DailyBattleCangKu minus today's normal tally; when the
    /// stored extra status equals 1111, the remaining extra (DailyBattleADCangKu minus today's
    /// extra) is added. Example: cap 500, earned 320 leaves 180; with the status set, extra cap 300
    /// and nothing earned gives 480.
    /// </summary>
    public string TodayCanGetBattleCoinByZC()
    {
        string GetToDayCanGetBattleBiByNomarlBtattle()
        {
            int todayHaveBattleNormalCoinCount =
                FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiMeiTianJiLuNoExtra());
            return FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(GetMeiRiZuiDaHuoBiCount()) -
                                        todayHaveBattleNormalCoinCount);
        }

        string GetToDayCanGetEtraBC()
        {
            int todayHaveExtraCoinCount =
                FaLaoHuHang.JieFaLaoZheng(GetGongChangBattleBiExtra());
            return FaLaoHuHang.JiaFaLao(
                FaLaoHuHang.JieFaLaoZheng(GetMeiRiMaxExtraBattleCount()) - todayHaveExtraCoinCount);
        }

        int isSelectShuangBei =
            FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetTodayErWaiCangStatus(true, false));


        if (isSelectShuangBei == 1111)
        {
            int wuSuoPuTodaySelectERBiCount =
                FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetEtraBC());
            int wuSuoPuTodaySelectPTBiCount =
                FaLaoHuHang.JieFaLaoZheng(GetToDayCanGetBattleBiByNomarlBtattle());
            return FaLaoHuHang.JiaFaLao(wuSuoPuTodaySelectERBiCount + wuSuoPuTodaySelectPTBiCount);
        }
        else
        {
            return GetToDayCanGetBattleBiByNomarlBtattle();
        }
    }

    /// <summary>
    /// Both flags are passed to the data service as they stand.
    /// </summary>
    public string GetGongChangBattleBiMeiTianJiLuNoExtra()
    {
        return WuSuoPuDataService.GetBattleGetCoin(true, false);
    }

    public string GetGongChangBattleBiExtra()
    {
        return WuSuoPuDataService.GetBattleGetExtraCoin(false);
    }

    public string GetMeiRiZuiDaHuoBiCount()
    {
        return configService.GetBaseConfig().DailyBattleCangKu;
    }

    public string GetMeiRiMaxExtraBattleCount()
    {
        return configService.GetBaseConfig().DailyBattleADCangKu;
    }

    public void SetToDayEtraBCState(string ShiFoKai)
    {
        WuSuoPuDataService.SetTodayErWaiCangStatus(ShiFoKai, true);
    }

    public string GetToDayEtraBCState()
    {
        return WuSuoPuDataService.GetTodayErWaiCangStatus(true, true);
    }

    public GoodsInfo GetDuiHuanBiGoodsInfo()
    {
        return configService.GetBaseConfig().DuiHuanCoinGoodsInfo;
    }

    public bool IsHuoDongReward(string rewardType)
    {
        return GetHuoBiGoodsInfo().goodListID.Equals(rewardType) ||
               GetDuiHuanBiGoodsInfo().goodListID.Equals(rewardType);
    }

    /// <summary>
    /// Battle coins go to ZhanChangBi (saved); DuiHuanBi is saved and its binding refreshed; any
    /// other type is ignored.
    /// </summary>
    public void AddHuoDongReward(string rewardType, string rewardCount, string LM, string FFM)
    {
        if (GetHuoBiGoodsInfo().goodListID.Equals(rewardType))
        {
            GaoZhanChangBi(FaLaoHuHang.JieFaLaoZheng(rewardCount), LM, FFM, true);
        }
        else if (GetDuiHuanBiGoodsInfo().goodListID.Equals(rewardType))
        {
            GaoDuiHuanBi(FaLaoHuHang.JieFaLaoZheng(rewardCount), LM, FFM, true, true);
        }
    }

    /// <summary>
    /// The stored count is read only when reward "a588" is neither owned nor already marked as
    /// taken. A count of 12000 or more returns JiaFaLao("a588"); otherwise JiaFaLao("BuYaoZuoBi")
    /// is returned.
    /// </summary>
    public string CheckLastBattleSpecialReward()
    {
        string needShowRewardType = "a588";
        int needShowRewardCount = 0;
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                .GetRewardIsOwn(needShowRewardType)
            && !(needShowRewardType == FaLaoHuHang.JieFaLaoZi(
                WuSuoPuDataService.GetLastBattleSpecialRewardIsGet(false))))
        {
            needShowRewardCount = FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetLastBattleGetHuoBiCount(false));
        }

        return FaLaoHuHang.JiaFaLao(needShowRewardCount >= 12000
            ? needShowRewardType
            : "BuYaoZuoBi");
    }

    public void SetIsGetLastBattleSpecialReward()
    {
        WuSuoPuDataService.SetLastBattleSpecialRewardIsGet(FaLaoHuHang.JiaFaLao("a588"), true);
    }

    #endregion

    #region 战斗配置

    public GoodsInfo GetHuoBiGoodsInfo()
    {
        return configService.GetBaseConfig().BattleCoinGoodsInfo;
    }

    public GoodsInfo GetChestGoodsInfo()
    {
        // Returns null, with no chest goods here.
        return null;
    }

    public string GetHuoBiGamePerfebLuJin()
    {
        return configService.GetWuSuoPuZhanChangConfig().HuoBiGamePerfebLuJin;
    }

    public string GetCheckPointHuoBiPrefabPath()
    {
        return configService.GetWuSuoPuZhanChangConfig().CheckPointHuoBiPrefabPath;
    }

    public string GetHuoBiGetParticalLuJin()
    {
        return configService.GetWuSuoPuZhanChangConfig().HuoBiGetParticalLuJin;
    }

    public string GetChestGetParticalLuJin()
    {
        return configService.GetWuSuoPuZhanChangConfig().ChestGetParticalLuJin;
    }

    public string GetHuoBiGetAudioKey()
    {
        return configService.GetWuSuoPuZhanChangConfig().HuoBiGetAudioKey;
    }

    public int GetCheckPoinHuoDongBi(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount)
            .CheckpointHuowenBi;
    }

    /// <summary>
    /// Updates the daily tallies first, then adds JMC as ZhanChangBi (unsaved) and stores it as the
    /// last battle count, then adds JMC × CunQianReturnMultiple / 100, rounded, to CunQianGuan.
    /// Example: JMC 250 with multiple 40 adds 100.
    /// </summary>
    public void AddHuoDongCoin(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        // Total is JMC plus today's normal tally, and normal is capped at the daily maximum.
        // Overflow goes to extra only when the status equals JiaFaLao(1111), up to the extra cap.
        // Example: cap 500, tally 450, JMC 100 gives normal 500 and overflow 50; existing extra 20
        // with cap 300 gives 70. Zero values are not written.
        void AddBattleCoinJiLu()
        {
            int maxNormalCount = FaLaoHuHang.JieFaLaoZheng(GetMeiRiZuiDaHuoBiCount());
            int totalCount = FaLaoHuHang.JieFaLaoZheng(JMC) +
                             FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetBattleGetCoin(false, false));
            int normalCount;
            int extraCount = 0;
            if (totalCount <= maxNormalCount)
            {
                normalCount = totalCount;
            }
            else
            {
                normalCount = maxNormalCount;
                totalCount -= maxNormalCount;
                if (WuSuoPuDataService.GetTodayErWaiCangStatus(false, false) == FaLaoHuHang.JiaFaLao(1111))
                {
                    extraCount = Mathf.Min(
                        totalCount + FaLaoHuHang.JieFaLaoZheng(WuSuoPuDataService.GetBattleGetExtraCoin(false)),
                        FaLaoHuHang.JieFaLaoZheng(GetMeiRiMaxExtraBattleCount()));
                }
            }

            if (normalCount > 0)
            {
                WuSuoPuDataService.SetBattleGetCoin(FaLaoHuHang.JiaFaLao(normalCount), false);
            }

            if (extraCount > 0)
            {
                WuSuoPuDataService.SetBattleGetExtraCoin(FaLaoHuHang.JiaFaLao(extraCount), false);
            }
        }

        AddBattleCoinJiLu();
        GaoZhanChangBi(FaLaoHuHang.JieFaLaoZheng(JMC), WoDeMingZi, NiDeMingzi, false);
        WuSuoPuDataService.SetLastBattleGetHuoBiCount(JMC, false);

        int multiple = FaLaoHuHang.JieFaLaoZheng(GetCunQianGuanConfig().CunQianReturnMultiple);
        int cunQianve = Mathf.RoundToInt(FaLaoHuHang.JieFaLaoZheng(JMC) * (multiple / 100.0f));
        GetCunQianGuanConfig().AddCunQianCount(FaLaoHuHang.JiaFaLao(cunQianve));
    }

    public void AddHuoDongChest(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
    }

    public bool GetIsCanGetChest()
    {
        return configService.GetWuSuoPuZhanChangConfig().IsCanGetChest;
    }


    public string GetJieSuanBiaoShiName()
    {
        return configService.GetWuSuoPuZhanChangConfig().JieSuanBiaoShiName;
    }

    public string GetJieSuanModelName()
    {
        return configService.GetWuSuoPuZhanChangConfig().JieSuanModelName;
    }

    public bool GetIsTryClothToday()
    {
        // True once the event has run more than 3 days, or when today's flag is set; an unstarted
        // event counts as day 0.
        return ((WuSuoPuDataService.GetHuoDongIsStart() ? WuSuoPuDataService.GetStartDays() : 0) > 3) ||
               WuSuoPuDataService.GetIsTryClothToday();
    }

    public void SetIsTryClothToday()
    {
        WuSuoPuDataService.SetIsTryClothToday(true);
    }

    public string GetTryEquip0()
    {
        if (HuoDongRoleConfig != null)
        {
            return HuoDongRoleConfig.equipment_0;
        }

        return configService.GetRoleConfig().equipment_0;
    }

    public string GetTryEquip1()
    {
        if (HuoDongRoleConfig != null)
        {
            return HuoDongRoleConfig.equipment_1;
        }

        return configService.GetRoleConfig().equipment_1;
    }

    public string GetTryEquip2()
    {
        if (HuoDongRoleConfig != null)
        {
            return HuoDongRoleConfig.equipment_2;
        }

        return configService.GetRoleConfig().equipment_2;
    }

    public string GetTryEquip3()
    {
        if (HuoDongRoleConfig != null)
        {
            return HuoDongRoleConfig.equipment_3;
        }

        return configService.GetRoleConfig().equipment_3;
    }

    public string GetTryHair()
    {
        if (HuoDongRoleConfig != null)
        {
            return HuoDongRoleConfig.hair;
        }

        return configService.GetRoleConfig().hair;
    }

    public int GetTryWeapon()
    {
        // The override wins when present; a negative result falls back to the default ZuoLuo's
        // UniqueIdInt.
        int result = configService.GetRoleConfig().weapon;
        if (HuoDongRoleConfig != null)
        {
            result = HuoDongRoleConfig.weapon;
        }

        if (result < 0)
        {
            result = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo()
                .UniqueIdInt;
        }

        return result;
    }

    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo()
    {
        if (HuoDongRoleConfig != null)
        {
            return new JinxBlaBlaBla.ModelInfo(HuoDongRoleConfig, HuoDongRoleConfig.MeiMaoIndex);
        }

        return configService.GetBlaBlaBlaModelInfo();
    }

    public string GetBlaBlaDuiHuaName()
    {
        if (HuoDongRoleConfig != null)
        {
            return HuoDongRoleConfig.DuiHuaName;
        }

        return configService.GetRoleConfig().DuiHuaName;
    }

    public ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule()
    {
        return ElmeTiaXiaoBaiModule.RedKuLouBattle;
    }

    public int GetCheckPointAddTimes(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount)
            .CheckpointAddTimes;
    }

    public int GetHuoWenCanAddShijianCishu()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattleAddShijianCishu();
    }

    public int GetHuoWenBattleAddShijianWhenRebirth()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattleAddShijianWhenRebirth();
    }

    public int GetHuoWenBattlePreToolAddTimes()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GethuoBattlePreToolAddTimes();
    }

    public long GetHuoWenZhanBSJForMil()
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenBattleBaseLeftSeconds();
    }

    public string GetWuSuoPuMonsterPrefabName()
    {
        return "BlueXinPian-Game";
    }

    #endregion

    #region 技能

    /// <summary>
    /// Refuses, with a log, when the user id is empty or "-1", and at max level (NextLevelData
    /// null); too little ZhanChangBi returns false without logging. On success the cost is spent
    /// unsaved, the new level saved, the binding given NextLevelData, and a XinNeng upgrade resets
    /// the BuyXinNengTimes count.
    /// </summary>
    public bool JiNengLevelUp(WuSuoPuJiNengType curShuXingType, string vdname, string nName)
    {
        string udid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(udid) || "-1".Equals(udid))
        {
            Debug.LogError("代码错误UDERID为空，盗版升不了级");
            return false;
        }

        WuSuoPuJiNengConfig curJiNengData = GetCurJiNengConfig(curShuXingType, false);
        if (curJiNengData.NextLevelData == null)
        {
            Debug.Log("满级了");
            return false;
        }

        bool success = false;
        int levelCost = FaLaoHuHang.JieFaLaoZheng(curJiNengData.LevelUpCost);
        if (FaLaoHuHang.JieFaLaoZheng(NaZhanChangBi(false)) >= levelCost)
        {
            GaoZhanChangBi(levelCost * -1, vdname, nName, false);

            WuSuoPuDataService.ZengJiNengLevel(curShuXingType, curJiNengData.NextLevelData.Level, true);

            if (TryGetJiNengLevelBind(curJiNengData.JiNengType, out BindableProperty<WuSuoPuJiNengConfig> bind))
            {
                bind.Value = curJiNengData.NextLevelData;
            }

            // Only XinNeng has a follow-up step; the other cases do nothing.
            switch (curJiNengData.JiNengType)
            {
                case WuSuoPuJiNengType.XinNeng:
                    OnUpgradeXinNengSuccess();
                    break;
                case WuSuoPuJiNengType.ChanNeng:
                    break;
                case WuSuoPuJiNengType.RoleCount:
                    break;
                case WuSuoPuJiNengType.GaiLv:
                    break;
                case WuSuoPuJiNengType.CangKu:
                    break;
            }


            success = true;
        }

        return success;
    }

    /// <summary>
    /// A stored level equal to JiaFaLao(0) counts as unset: level 1 is written (saved per needSave)
    /// and its config returned.
    /// </summary>
    public WuSuoPuJiNengConfig GetCurJiNengConfig(WuSuoPuJiNengType curShuXingType, bool needSave)
    {
        string curShuXingLevel = WuSuoPuDataService.NaJiNengLevel(curShuXingType, false);
        if (curShuXingLevel.Equals(FaLaoHuHang.JiaFaLao(0)))
        {
            curShuXingLevel = FaLaoHuHang.JiaFaLao(1);
            WuSuoPuDataService.ZengJiNengLevel(curShuXingType, curShuXingLevel, needSave);
        }

        return GetJiNengConfig(curShuXingType, curShuXingLevel);
    }

    /// <summary>
    /// Any type outside the five listed throws ArgumentOutOfRangeException.
    /// </summary>
    public WuSuoPuJiNengConfig GetJiNengConfig(WuSuoPuJiNengType jiNengType, string level)
    {
        switch (jiNengType)
        {
            case WuSuoPuJiNengType.ChanNeng:
                return GetChanNengJiNengConfigs(level);
            case WuSuoPuJiNengType.RoleCount:
                return GetRoleCountJiNengConfigs(level);
            case WuSuoPuJiNengType.XinNeng:
                return GetXinNengJiNengConfigs(level);
            case WuSuoPuJiNengType.GaiLv:
                return GetGaiLvJiNengConfigs(level);
            case WuSuoPuJiNengType.CangKu:
                return GetCangKuJiNengConfigs(level);
        }

        throw new ArgumentOutOfRangeException(nameof(jiNengType), jiNengType, null);
    }

    private WuSuoPuJiNengConfig GetChanNengJiNengConfigs(string level)
    {
        return configService.GetChanNengJiNengConfigs(level);
    }

    private WuSuoPuJiNengConfig GetRoleCountJiNengConfigs(string level)
    {
        return configService.GetRoleCountJiNengConfigs(level);
    }

    private WuSuoPuJiNengConfig GetXinNengJiNengConfigs(string level)
    {
        return configService.GetXinNengJiNengConfigs(level);
    }

    private WuSuoPuJiNengConfig GetGaiLvJiNengConfigs(string level)
    {
        return configService.GetGaiLvJiNengConfigs(level);
    }

    private WuSuoPuJiNengConfig GetCangKuJiNengConfigs(string level)
    {
        return configService.GetCangKuJiNengConfigs(level);
    }

    #endregion

    #region 投资

    /// <summary>
    /// 获取投资配置
    /// </summary>
    public BrownTouZiConfig GetTouZiConfig()
    {
        return configService.GetTouZiConfig();
    }

    #endregion

    #region 强销

    public List<WuSuoPuCuXiaoConfig> GetZhanChangBiSaleConfigs()
    {
        return configService.GetZhanChangBiSaleConfigs();
    }

    public List<WuSuoPuCuXiaoConfig> GetDuiHuanBiSaleConfigs()
    {
        return configService.GetDuiHuanBiSaleConfigs();
    }

    public List<WuSuoPuCuXiaoLimitSaleConfig> GetLimitSaleConfigs()
    {
        return configService.GetLimitSaleConfigs();
    }

    public WuSuoPuCuXiaoDailySaleConfig GetDailySaleConfig()
    {
        return configService.GetDailySaleConfig();
    }

    public WuSuoPuCuXiaoDailyAdConfig GetDailyAdConfig()
    {
        return configService.GetDailyAdConfig();
    }

    public string GetGouMaiCiShu(int id, bool needSave = false)
    {
        return WuSuoPuDataService.GetGouMaiCiShu(id, needSave);
    }

    public void AddGouMaiCiShu(int id, string className, string funName, bool needSave)
    {
        // Adds one to the stored count; className and funName do not affect the result.
        int newCount = FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(id, false)) + 1;
        WuSuoPuDataService.SetGouMaiCiShu(id, FaLaoHuHang.JiaFaLao(newCount), needSave);
    }

    public void ClearGouMaiCiShu(int id, bool needSave)
    {
        WuSuoPuDataService.SetGouMaiCiShu(id, FaLaoHuHang.JiaFaLao(0), needSave);
    }

    /// <summary>
    /// Like GetBuyXinNengTimes: when the data service reports a new period for the sale, the count
    /// is stored as zero, the date recorded with needSave, and zero returned.
    /// </summary>
    public string GetDailySaleBuyTimes(bool needSave)
    {
        int id = GetDailySaleConfig().SaleID;
        if (WuSuoPuDataService.GetIsAfterLastBuySaleDateTime(id))
        {
            string zero = FaLaoHuHang.JiaFaLao(0);
            WuSuoPuDataService.SetGouMaiCiShu(id, zero, false);
            WuSuoPuDataService.SetLastBuySaleDateTime(id, needSave);
            return zero;
        }
        else
        {
            return GetGouMaiCiShu(id, needSave);
        }
    }

    /// <summary>
    /// True only when every limit sale has reached its BuyTimes; an empty list gives true.
    /// </summary>
    public bool AllLimitSaleIsBuy()
    {
        bool result = true;
        foreach (WuSuoPuCuXiaoLimitSaleConfig curSaleConfig in GetLimitSaleConfigs())
        {
            if (FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(curSaleConfig.SaleID, false)) <
                FaLaoHuHang.JieFaLaoZheng(curSaleConfig.BuyTimes))
            {
                result = false;
                break;
            }
        }

        return result;
    }


    /// <summary>
    /// Reports an end time only for an active event with limit sales left, DuiHuan not finished,
    /// battle running and limit times available from the data service; endTime is then the stored
    /// ticks.
    /// </summary>
    public bool TryGetTimeLimitSaleEndTime(out long endTime)
    {
        endTime = 0;
        if (!IsActiveEvent())
        {
            return false;
        }

        if (AllLimitSaleIsBuy())
        {
            return false;
        }

        if (GetIsFinishDuiHuan())
        {
            return false;
        }

        if (IsEndBattle())
        {
            return false;
        }

        if (!WuSuoPuDataService.HaveLimitCuXiaoTimes())
        {
            return false;
        }

        endTime = FaLaoHuHang.JieFaLaoChang(WuSuoPuDataService.GetXianShiCuXiaoEndTime(false));
        return true;
    }

    /// <summary>
    /// Adds haoMiao milliseconds to the stored end and saves it; e.g. 60000 moves the end one
    /// minute later.
    /// </summary>
    public void AddTimeLimitSaleEndTime(long haoMiao)
    {
        DateTime endTime =
            new DateTime(FaLaoHuHang.JieFaLaoChang(
                WuSuoPuDataService.GetXianShiCuXiaoEndTime(false)));
        WuSuoPuDataService.SetXianShiCuXiaoEndTime(FaLaoHuHang.JiaFaLao(endTime.AddMilliseconds(haoMiao).Ticks),
            true);
    }

    /// <summary>
    /// Two one-time openings. Today counts as start days + 1 (day 1 if not started). Each opening
    /// day is drawn once with RandomEx.ForLoopNext, (2, 4) and (13, 14), and stored; 0 means not
    /// drawn yet. An opening sets the end to now + 180000 ms, stores the start ticks and saves the
    /// open flag. The first is checked first; once it has opened, the second is tried.
    /// </summary>
    public bool StartLimitSale()
    {
        if (AllLimitSaleIsBuy())
        {
            return false;
        }

        if (GetIsFinishDuiHuan())
        {
            return false;
        }

        int curDays = (WuSuoPuDataService.GetHuoDongIsStart() ? WuSuoPuDataService.GetStartDays() : 0) + 1;
        int firstOpenDay = WuSuoPuDataService.GetXianShiSaleStartDay(1);
        if (firstOpenDay == 0)
        {
            firstOpenDay = RandomEx.ForLoopNext(2, 4);
            WuSuoPuDataService.SetXianShiSaleStartDay(1, firstOpenDay, false);
        }

        if (curDays >= firstOpenDay && !WuSuoPuDataService.GetXianShiSaleIsOpen(1))
        {
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            WuSuoPuDataService.SetXianShiCuXiaoEndTime(
                FaLaoHuHang.JiaFaLao(curSvDateTime.AddMilliseconds(180000).Ticks), false);
            WuSuoPuDataService.SetXianShiCuXiaoLastTime(curSvDateTime.Ticks, false);
            WuSuoPuDataService.SetXianShiSaleIsOpen(1, true, true);
            return true;
        }

        int secondOpenSay = WuSuoPuDataService.GetXianShiSaleStartDay(2);
        if (secondOpenSay == 0)
        {
            secondOpenSay = RandomEx.ForLoopNext(13, 14);
            WuSuoPuDataService.SetXianShiSaleStartDay(2, secondOpenSay, false);
        }

        if (curDays >= secondOpenSay && !WuSuoPuDataService.GetXianShiSaleIsOpen(2))
        {
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            WuSuoPuDataService.SetXianShiCuXiaoEndTime(
                FaLaoHuHang.JiaFaLao(curSvDateTime.AddMilliseconds(180000).Ticks), false);
            WuSuoPuDataService.SetXianShiCuXiaoLastTime(curSvDateTime.Ticks, false);
            WuSuoPuDataService.SetXianShiSaleIsOpen(2, true, true);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Three per day minus today's buys, never below 0; e.g. 1 buy leaves 2. On a new period the
    /// count is zeroed and 3 returned.
    /// </summary>
    public string GetDailyAdShengYuTimes(bool needSave)
    {
        int id = GetDailyAdConfig().SaleID;
        int initialTimes = 3;
        if (WuSuoPuDataService.GetIsAfterLastBuySaleDateTime(id))
        {
            WuSuoPuDataService.SetGouMaiCiShu(id, FaLaoHuHang.JiaFaLao(0), false);
            WuSuoPuDataService.SetLastBuySaleDateTime(id, needSave);
        }
        else
        {
            int nowBuyTimes = FaLaoHuHang.JieFaLaoZheng(GetGouMaiCiShu(id, needSave));
            initialTimes -= nowBuyTimes;
        }

        if (initialTimes < 0)
        {
            initialTimes = 0;
        }

        return FaLaoHuHang.JiaFaLao(initialTimes);
    }

    #endregion

    #region 内部强销礼包

    public string GetIsBuyTouZi()
    {
        return WuSuoPuDataService.GetIsBuyTouZi(true);
    }

    public void SetIsBuyTouZi()
    {
        WuSuoPuDataService.SetIsBuyTouZi(true);
    }

    /// <summary>
    /// Only the first call sets an end of now plus one day (saved); later calls leave it.
    /// </summary>
    public void StartTouZiDaoJiShi()
    {
        if (!WuSuoPuDataService.IsStartTouZi())
        {
            DateTime curSvDateTime = new DateTime(FaLaoHuHang.JieFaLaoChang(mCurSvTime));
            WuSuoPuDataService.SetTouZiDaoJiShi(FaLaoHuHang.JiaFaLao(curSvDateTime.AddDays(1).Ticks), true);
        }
    }

    public string GetTouZiDaoJiShi()
    {
        return WuSuoPuDataService.GetTouZiDaoJiShi(true);
    }

    public string GetTouZiHuoBiName()
    {
        return GetDuiHuanBiGoodsInfo().goodListID;
    }

    public string GetOwnTouZiCostHuoBi()
    {
        // Reads stored DuiHuanBi with needSave true.
        return NaDuiHuanBi(true);
    }

    public void AddTouZiHuoBi(string ADB, string LM, string FFM)
    {
        // Routed through AddHuoDongReward with the DuiHuanBi goods id, so the amount is saved and
        // its binding refreshed.
        AddHuoDongReward(GetTouZiHuoBiName(), ADB, LM, FFM);
    }

    public string ZouTiHuoBiBuZuTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("TouZiTips_ShuMiao");
    }

    public string GetIsBuyCunQianGuan()
    {
        return WuSuoPuDataService.GetIsBuyCunQianGuan(true);
    }

    public void SetIsBuyCunQianGuan(string isBuy)
    {
        WuSuoPuDataService.SetIsBuyCunQianGuan(isBuy, true);
    }

    public string GetCunQianCount()
    {
        return WuSuoPuDataService.GetCunQianCount(true);
    }

    public void SetCunQianCount(string count)
    {
        WuSuoPuDataService.SetCunQianCount(count, true);
    }

    #endregion
}
