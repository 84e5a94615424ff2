/*
 * Keeps the runtime state of a time-limited idle fishing event and serves it through the event
 * interfaces this class implements. The state covers three currencies (ZhanChangBi, HeiMaoBi,
 * BaiMaoBi), fish stock in a warehouse with a capacity limit, upgradable skills, stamina, fever
 * and ten-times modes, sales, and entry and lifecycle checks. Stored values live in
 * XunBaoDataService as strings converted with the JiaFaLao and JieFaLao helpers. BindableProperty
 * fields mirror those values for the UI and are seeded by InitDataManager, which has to run before
 * anything reads them. Online income is a StartOnceGuaJi or StartOnceFeverGuaJi call followed by
 * the matching CheckSave call, offline income is paid by CheckLiXianGuaJi, and both paths move the
 * stored last-income time forward.
 */
using DG.Tweening;
using BrireRel;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class XunBaoDataManager : IHuoDongAdWingConfig, IHuoDongService, IHuoDongHomeRuKou, ILimitHuoBiBattleRuKouService, IHuoDongBattleRuKouService, IHuoDongRewardService, IWenHaoXiangZiInGameConfig, IHuoDongInGameConfig, ITouZiService
{
    #region 功能函数
    /// <summary>
    /// Resolves the shared XunBaoConfigService singleton on each access. Every config read goes
    /// through it: fish list, skill levels, fever durations, sale lists and base event settings.
    /// </summary>
    private XunBaoConfigService configService
    {
        get { return BrireRel.SingleTon<XunBaoConfigService>.ShareSingleTon; }
    }

    /// <summary>
    /// Current server time as a tick string, fetched again on every read, so two reads within one
    /// method can differ slightly. Callers turn it into a long with JieFaLaoChang or into a
    /// DateTime built from those ticks.
    /// </summary>
    private string mCurSvTime
    {
        get { return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime(); }
    }
    #endregion

    #region 初始化
    //进入游戏必须初始化
    public void InitDataManager()
    {
        // Runs once per session and in this order. InitJiNengBind adds one binding per skill and
        // would throw on a second run, because Dictionary.Add rejects duplicate keys. It also sets
        // the backpack maximum before InitYuCountBind adds the used amounts. InitTiLiZhi runs last
        // with isInit set, so the idle state is written even if it already matches.
        InitHuoBiBind();
        InitJiNengBind();
        InitYuCountBind();
        InitTiLiZhi();
    }

    //进入游戏必须初始化
    public void JinRuHuoDong()
    {
        // XunBaoDataService decides when this callback runs. HuiFuTiLiZhi refills stamina to the
        // ShiChang skill value and reports whether the idle state is Finish.
        XunBaoDataService.SetJinRuHuoDongTime(() => HuiFuTiLiZhi());
    }
    #endregion

    #region 战场币HuoBi
    //操作这个用GaoZhanChangBi
    private void GaoZhanChangBi(string GaoDianHuo, string ClassName, string FunName)
    {
        // Reads the stored balance, adds the signed delta, and writes the sum both to the bound
        // display value and to storage, always with the second argument true. Example: balance 120
        // and delta "-50" store 70. Nothing here stops the balance going negative, so spenders
        // such as JiNengLevelUp check the balance first. Each change is reported to analytics with
        // the caller's class and function names.
        int CurZhanChangBi = NaZhanChangBi().JieFaLaoZheng();
        int JiaJiaDian = GaoDianHuo.JieFaLaoZheng();

        int GaoHouPing = CurZhanChangBi + JiaJiaDian;

        SetZhanChangBiCountBindData(GaoHouPing);
        XunBaoDataService.GaoZhanChangBi((GaoHouPing).JiaFaLao(), true);
        FlurryStatisticsGame.XunBao_AddZhanChangBi(ClassName, FunName, GaoDianHuo);
    }
    private string NaZhanChangBi()
    {
        return XunBaoDataService.NaZhanChangBi();
    }

    //操作这个用GaoHeiMaoBi
    private void GaoHeiMaoBi(string GaoDianHuo, string ClassName, string FunName, bool needRefreshBindData, bool needFlush = true)
    {
        // The second argument to GaoHeiMaoBi is true only when the delta is zero or negative and
        // needFlush is set. A positive gain is stored with false there.
        long CurHeiMaoBi = NaHeiMaoBi().JieFaLaoChang();
        long JiaJiaDian = GaoDianHuo.JieFaLaoChang();

        XunBaoDataService.GaoHeiMaoBi((CurHeiMaoBi + JiaJiaDian).JiaFaLao(), JiaJiaDian <= 0 && needFlush);
        FlurryStatisticsGame.XunBao_AddHeiMaoBi(ClassName, FunName, GaoDianHuo);

        // When needRefreshBindData is false the displayed HeiMaoBiCount stays unchanged.
        // RefreshHeiMaoBiCount (which can animate) or CheckRealHeiMaoBiCount must bring it in line
        // later.
        if (needRefreshBindData)
        {
            RefreshHeiMaoBiCount(false, JiaJiaDian);
        }

        // Only gains add to the cumulative total; spending never lowers it. Once the total reaches
        // GetHeiMaoBiShangXian the idle state is pushed to Finish. Example: cumulative 9,800, cap
        // 10,000, gain 300 gives 10,100, which triggers Finish.
        if (JiaJiaDian > 0)
        {
            long TotalHeiMaoBi = NaLeiJiHeiMaoBi().JieFaLaoChang() + JiaJiaDian;
            XunBaoDataService.GaoLeiJiHeiMaoBi(TotalHeiMaoBi.JiaFaLao(), needFlush);

            long OkHeiMaoBi = GetHeiMaoBiShangXian().JieFaLaoChang();
            if (TotalHeiMaoBi >= OkHeiMaoBi)
            {
                SetGuaJiState(GuaJiState.Finish, false);
            }
        }
    }
    private string NaHeiMaoBi()
    {
        return XunBaoDataService.NaHeiMaoBi();
    }
    public string NaLeiJiHeiMaoBi()
    {
        return XunBaoDataService.NaLeiJiHeiMaoBi();
    }

    //操作这个用GaoBaiMaoBi
    private void GaoBaiMaoBi(string GaoDianHuo, string ClassName, string FunName, bool needFlush = true)
    {
        // Same pattern as the other currencies: signed add, bound display value set first, then
        // stored. needFlush is passed straight through as the second storage argument.
        long CurBaiMaoBi = NaBaiMaoBi().JieFaLaoChang();
        long JiaJiaDian = GaoDianHuo.JieFaLaoChang();
        long GaoHouPing = CurBaiMaoBi + JiaJiaDian;

        SetBaiMaoBiCountBindData(GaoHouPing);
        XunBaoDataService.GaoBaiMaoBi(GaoHouPing.JiaFaLao(), needFlush);
        FlurryStatisticsGame.XunBao_AddBaiMaoBi(ClassName, FunName, GaoDianHuo);
    }
    private string NaBaiMaoBi()
    {
        return XunBaoDataService.NaBaiMaoBi();
    }

    //黑猫币按比例兑换白猫币
    public long HeiMaoChangeToBaiMao(string ClassName, string FunName)
    {
        // Converts at a fixed 1000:1 with integer division. Example: 2,500 HeiMaoBi gives
        // canGetBai 2, so 2 BaiMaoBi are added and 2,000 HeiMaoBi removed, leaving 500. Below
        // 1,000 nothing changes and 0 is returned.
        long heiCount = NaHeiMaoBi().JieFaLaoChang();
        Debug.Log("heiCount===" + heiCount);
        long canGetBai = heiCount / 1000;
        Debug.Log("canGetBai===" + canGetBai);

        if (canGetBai <= 0)
        {
            return 0;
        }

        // BaiMaoBi is credited first, with needFlush false. HeiMaoBi is then debited with the
        // bound value refreshed; because that delta is negative and needFlush defaults to true,
        // the HeiMaoBi write passes true.
        GaoBaiMaoBi(canGetBai.JiaFaLao(), ClassName, FunName, false);
        GaoHeiMaoBi((-canGetBai * 1000).JiaFaLao(), ClassName, FunName, true);
        return canGetBai;
    }
    #endregion

    #region 鱼和兑换币

    #region 鱼
    //得到鱼的配置
    public List<XunBaoYuConfig> GetYuConfigs()
    {
        return configService.GetYuConfigs();
    }

    public string GetYuIcon(string yuId)
    {
        return configService.GetYuIcon(yuId);
    }

    //得到仓库的鱼数量
    public string GetCangKuYuCount(string YuIdMi)
    {
        return XunBaoDataService.GetCangKuYuCount(YuIdMi);
    }

    //添加鱼数量
    private int AddYuCount(string YuIdMi, string GaoDianHuo, bool needRefreshBindData, bool needSave)
    {
        // Applies a signed change to one fish's stored count with no clamp and returns the new
        // count. With needRefreshBindData the same change moves the backpack "used" binding, which
        // AddBeiBaoCurUsed keeps at zero or above.
        int ChangeCount = GaoDianHuo.JieFaLaoZheng();

        int CurCount = (GetCangKuYuCount(YuIdMi).JieFaLaoZheng() + ChangeCount);

        XunBaoDataService.SetCangKuYuCount(YuIdMi, CurCount.JiaFaLao(), needSave);

        if (needRefreshBindData)
        {
            AddBeiBaoCurUsed(ChangeCount);
        }

        return CurCount;
    }

    //给仓库增加鱼获
    private XunBaoGuaJiReward AddCangKuYuCount(string yuIdMi, string addCountMi, string multiple, bool needRefreshBindData, bool needSave)
    {
        //获取背包容量
        int cangkuConfigMax = GetCurJiNengConfig(XunBaoJiNengType.CangKu.ToString().JiaFaLao()).NowLevelValue.JieFaLaoZheng();
        //获取当前背包占用
        int usedYulCangkuCount = 0;
        // Free space is the CangKu skill value minus the sum of every configured fish in the
        // warehouse. Example: capacity 100, stock 90 gives 10 free.
        List<XunBaoYuConfig> yulist = GetYuConfigs();
        for (int i = 0; i < yulist.Count; i++)
        {
            usedYulCangkuCount += GetCangKuYuCount(yulist[i].YuId).JieFaLaoZheng();
        }

        //剩余容量
        cangkuConfigMax -= usedYulCangkuCount;

        //倍数
        int mulCount = multiple.JieFaLaoZheng();

        //生成一个钓鱼的结果
        XunBaoGuaJiReward gettingYuNormal = new XunBaoGuaJiReward();
        gettingYuNormal.YuId = yuIdMi;
        int count = addCountMi.JieFaLaoZheng();

        //最终鱼获个数
        count = mulCount * count;

        gettingYuNormal.YuCount = count;

        // YuCount keeps the full multiplied amount and RealAddYuCount keeps what fits. Example:
        // base 2 times multiple 30 is 60 wanted; with 10 free, RealAddYuCount is 10. When nothing
        // is free, RealAddYuCount is not positive and the warehouse is left untouched.
        if (count > cangkuConfigMax)
        {
            count = cangkuConfigMax;
        }

        gettingYuNormal.RealAddYuCount = count;

        if (count > 0)
        {
            AddYuCount(gettingYuNormal.YuId, count.JiaFaLao(), needRefreshBindData, needSave);
        }

        return gettingYuNormal;
    }

    /// <summary>
    /// Sells the whole stock of one fish for HeiMaoBi. maiCount is the amount sold, lessCount the
    /// amount left afterwards, and curShangYeValue the ShangYe skill multiplier as read. isTenMode
    /// reports whether the ten-times price applied.
    /// </summary>
    public void YuChange2DuiHuanBi(XunBaoYuConfig targetYu, out long maiCount, out long totalDuiHuanBi, out long lessCount, out float curShangYeValue, out bool isTenMode)
    {
        lessCount = GetCangKuYuCount(targetYu.YuId).JieFaLaoZheng();
        maiCount = lessCount;
        //兑换币
        totalDuiHuanBi = 0;

        curShangYeValue = GetCurJiNengConfig(XunBaoJiNengType.ShangYe.ToString().JiaFaLao()).NowLevelValue.JieFaLaoFu();

        isTenMode = false;

        // With no stock the method returns with totalDuiHuanBi 0 and isTenMode false, and nothing
        // is written.
        if (maiCount == 0)
        {
            return;
        }

        totalDuiHuanBi = targetYu.MaiJiaGe.JieFaLaoZheng() * maiCount;
        // The fish are removed before the currency is paid, and the backpack "used" binding drops
        // by the amount sold.
        lessCount = AddYuCount(targetYu.YuId, (-maiCount).JiaFaLao(), true, true);

        DateTime endTime = new DateTime(GetFeverTenEndTime(false).JieFaLaoChang());
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());
        // Ten-times mode holds while server time is still before the stored FeverTenEndTime.
        isTenMode = curTime.Ticks < endTime.Ticks;

        // Payout is price × count × 10 in ten-times mode, otherwise × the ShangYe value, rounded
        // to a long by Convert.ToInt64. Example: 5 fish at price 20 with ShangYe 1.5 give 150
        // HeiMaoBi. The displayed HeiMaoBi is not refreshed here.
        GaoHeiMaoBi(Convert.ToInt64(totalDuiHuanBi * (isTenMode ? 10 : curShangYeValue)).JiaFaLao(), "XunBaoDataManager", "YuChange2DuiHuanBi", false);
    }

    /// <summary>
    /// Sells every unlocked fish at once and pays the combined price as a single HeiMaoBi credit.
    /// lessCounts maps each sold fish id to its remaining count.
    /// </summary>
    public void YiJianYuChange2DuiHuanBi(out long totalMaiCount, out long totalDuiHuanBi, out Dictionary<string, long> lessCounts, out float curShangYeValue, out bool isTenMode)
    {
        totalMaiCount = 0;
        totalDuiHuanBi = 0;

        lessCounts = new Dictionary<string, long>();

        curShangYeValue = GetCurJiNengConfig(XunBaoJiNengType.ShangYe.ToString().JiaFaLao()).NowLevelValue.JieFaLaoFu();

        isTenMode = false;

        List<XunBaoYuConfig> yulist = GetYuConfigs();

        //玉谱当前等级
        int nowYuPuLevel = GetCurJiNengConfig(XunBaoJiNengType.YuPu.ToString().JiaFaLao()).NowLevelValue.JieFaLaoZheng();

        for (int i = 0; i < yulist.Count; i++)
        {
            XunBaoYuConfig targetYu = yulist[i];
            //解锁等级在玉谱等级之上，不出售
            if (targetYu.UnlockLevel > nowYuPuLevel)
            {
                // The loop stops at the first fish whose UnlockLevel is above the current YuPu
                // level. Fish later in the list are not sold in this call, whatever their own
                // UnlockLevel is.
                break;
            }

            int maiCount = GetCangKuYuCount(targetYu.YuId).JieFaLaoZheng();

            //过滤为0的鱼
            int lessCount = maiCount;
            // Fish with zero stock are skipped, so they get no entry in lessCounts.
            if (lessCount == 0)
            {
                continue;
            }

            totalMaiCount += lessCount;
            totalDuiHuanBi += targetYu.MaiJiaGe.JieFaLaoZheng() * lessCount;
            lessCount = AddYuCount(targetYu.YuId, (-lessCount).JiaFaLao(), true, true);
            lessCounts.Add(targetYu.YuId, lessCount);
        }

        DateTime endTime = new DateTime(GetFeverTenEndTime(false).JieFaLaoChang());
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());
        isTenMode = curTime.Ticks < endTime.Ticks;

        // One currency credit covers all fish. The ten-times check happens once, after the loop,
        // against the server time at that moment.
        GaoHeiMaoBi(Convert.ToInt64(totalDuiHuanBi * (isTenMode ? 10 : curShangYeValue)).JiaFaLao(), "XunBaoDataManager", "YiJianYuChange2DuiHuanBi", false);
    }

    #endregion

    #region 兑换币
    //得到当前的体力
    private string GetCurTiLi()
    {
        return XunBaoDataService.GetCurTiLi();
    }

    //设置剩余的体力值
    private void SetCurTiLi(string miCount)
    {
        // Stamina is stored first. The binding update then also recomputes the idle state, for
        // example TiLiEmpty when the value reaches 0.
        XunBaoDataService.SetCurTiLi(miCount);
        SetTiLiLessBindData(miCount.JieFaLaoZheng(), false);
    }

    /// <summary>
    /// Stamina is refilled to the ShiChang skill's NowLevelValue rather than by adding to it. The
    /// return value tells the caller whether the event is in the Finish state even after the
    /// refill.
    /// </summary>
    public bool HuiFuTiLiZhi()
    {
        //增加加次数
        string maxTiLiMi = GetCurJiNengConfig(XunBaoJiNengType.ShiChang.ToString().JiaFaLao()).NowLevelValue;
        SetCurTiLi(maxTiLiMi);

        return GuaJiStateType.Value == GuaJiState.Finish;
    }

    //获得兑换配置
    public LinkedList<XunBaoDuiHuanConfig> GetCurDuiHuanConfigs()
    {
        return configService.GetCurDuiHuanConfigs();
    }

    public string YiDuiHuanJiangLi(int ID)
    {
        return XunBaoDataService.YiDuiHuanJiangLi(ID);
    }

    /// <summary>
    /// Checks the BaiMaoBi balance against CostCountMi. When the balance is enough, it marks the
    /// exchange, deducts the cost and returns the config's reward list. Otherwise it returns null
    /// and changes nothing. Example: balance 30 and cost 25 leave 5.
    /// </summary>
    public List<JinxReward> DuiHuanItem(XunBaoDuiHuanConfig data)
    {
        int costCnt = data.CostCountMi.JieFaLaoZheng();
        if (NaBaiMaoBi().JieFaLaoChang() >= costCnt)
        {
            // Writes the value 6666 for this DuiHuanID through SetYiDuiHuanJiangLi before the
            // currency is taken. YiDuiHuanJiangLi reads that record back.
            XunBaoDataService.SetYiDuiHuanJiangLi(data.DuiHuanID, 6666.JiaFaLao(), false);
            GaoBaiMaoBi((-costCnt).JiaFaLao(), "XunBaoDataManager", string.Format("DuiHuanItem{0}", data.DuiHuanID), false);
            return data.DuiHuanRewards;
        }
        else
        {
            return null;
        }
    }

    public string GetHeiMaoBiShangXian()
    {
        return configService.GetHeiMaoBiShangXian();
    }

    public bool GetIsFinishDuiHuan()
    {
        return XunBaoDataService.GetIsFinishDuiHuan();
    }

    public void SetIsFinishDuiHuan(bool isFinish, bool needSaveData)
    {
        XunBaoDataService.SetIsFinishDuiHuan(isFinish, needSaveData);
    }
    #endregion

    #endregion

    #region 显示用的绑定数据

    #region 货币类
    /// <summary>
    /// Goods id of the battle currency, taken from the base config and passed through JiaFaLao.
    /// </summary>
    public string HuoBiGoodsId => GetHuoBiGoodsInfo().goodListID.JiaFaLao();
    /// <summary>
    /// Returns the fixed value 88 through JiaFaLao; it reads no stored balance.
    /// </summary>
    public string HuoBiCount => 88.JiaFaLao();

    #region 广告翅膀倒计时
    /// <summary>
    /// LeftSeconds starts at zero. Until RefreshNextOpenHuoDongNeedShowADWing sets it to 1,800
    /// seconds, the first counted frame after StartAdWingDaoJiShi already times out.
    /// </summary>
    private double LeftSeconds;
    private bool pauseADWingDaoJiShi;
    private bool isStartAdWingDaoJiShi;
    /// <summary>
    /// Set when the countdown ends with no subscriber, so that the next RegisterOnTimeOutCallback
    /// call fires at once instead of the timeout being lost.
    /// </summary>
    private bool needInvokeOnRigister;

    private event Action<Action> mOnTimeOutCallback;
    /// <summary>
    /// Each subscriber receives RefreshNextOpenHuoDongNeedShowADWing as its argument and calls it
    /// to restart the countdown. A pending timeout goes only to the subscriber that registers
    /// first.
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

    public void StartAdWingDaoJiShi()
    {
        isStartAdWingDaoJiShi = true;
    }

    public void RefreshNextOpenHuoDongNeedShowADWing()
    {
        pauseADWingDaoJiShi = false;
        LeftSeconds = TimeSpan.FromMinutes(30).TotalSeconds;
    }

    /// <summary>
    /// Counts down with unscaled delta time, and only after StartAdWingDaoJiShi, while not paused,
    /// after the guide is finished and before the battle has ended. On reaching zero it pauses
    /// itself and notifies, or defers the notice if no subscriber is registered.
    /// </summary>
    public void DoAdWingDaoJiShi(double unscaledDeltaTime)
    {
        if (!isStartAdWingDaoJiShi || pauseADWingDaoJiShi || !IsFinishGuide() || IsEndBattle())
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
                return;
            }

            needInvokeOnRigister = false;
            mOnTimeOutCallback?.Invoke(RefreshNextOpenHuoDongNeedShowADWing);
        }
    }
    #endregion

    //进入游戏必须初始化
    private void InitHuoBiBind()
    {
        // Seeds the bound display values from storage. InitBuyFeverTimesBind may also reset the
        // daily fever purchase count through GetBuyFeverTimes.
        SetZhanChangBiCountBindData(NaZhanChangBi().JieFaLaoZheng());
        SetHeiMaoBiCountBindData(NaHeiMaoBi().JieFaLaoChang());
        SetBaiMaoBiCountBindData(NaBaiMaoBi().JieFaLaoChang());
        InitBuyFeverTimesBind();
    }

    //进入游戏必须初始化
    private void InitTiLiZhi()
    {
        SetTiLiLessBindData(GetCurTiLi().JieFaLaoZheng(), true);
    }

    /// <summary>
    /// Value1 is today's fever purchase count and Value2 the fixed limit of 2, which matches the
    /// check in HuiFuFever.
    /// </summary>
    public void InitBuyFeverTimesBind()
    {
        BuyFeverTimes.Value1 = GetBuyFeverTimes(false).JieFaLaoZheng();
        BuyFeverTimes.Value2 = 2;
    }

    /// <summary>
    /// BindableProperty fields mirror stored values for the UI. The Register methods take an
    /// invoke-count limit (−1 by default) and a flag that fires the callback once right after
    /// adding.
    /// </summary>
    private BindableProperty<int> ZhanChangBiCount = new BindableProperty<int>(true, 0);
    public void RegisterZhanChangBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        ZhanChangBiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterZhanChangBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        ZhanChangBiCount.RemoveEvent(callBack);
    }
    private void SetZhanChangBiCountBindData(int count)
    {
        ZhanChangBiCount.Value = count;
    }

    private BindableProperty<long> HeiMaoBiCount = new BindableProperty<long>(true, 0L);
    public void RegisterHeiMaoBiCountEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        HeiMaoBiCount.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterHeiMaoBiCountEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack)
    {
        HeiMaoBiCount.RemoveEvent(callBack);
    }
    /// <summary>
    /// Any running count-up tween is killed before the value is set, so an animation cannot write
    /// an old value over the new one.
    /// </summary>
    private void SetHeiMaoBiCountBindData(long count)
    {
        KillHeiMaoBiCountTweener();
        HeiMaoBiCount.Value = count;
    }

    private Tweener heiMaoBiCountTweener;
    //黑猫币的动画
    public void RefreshHeiMaoBiCount(bool tween, long addCount)
    {
        // Finishes any earlier tween first, so back-to-back calls add onto the completed value
        // rather than onto a half-way value.
        KillHeiMaoBiCountTweener();

        if (tween)
        {
            // With tween set, the displayed HeiMaoBi counts up by addCount over 0.2 seconds
            // through TweenAddValue. Otherwise the delta is added at once. Storage is not touched
            // either way.
            heiMaoBiCountTweener = HeiMaoBiCount.TweenAddValue(addCount, 0.2f);
        }
        else
        {
            HeiMaoBiCount.Value += addCount;
        }
    }

    public long GetHeiMaoBiCount()
    {
        return HeiMaoBiCount.Value;
    }

    //检查真实的黑猫币，服务器推送结算时用
    public void CheckRealHeiMaoBiCount()
    {
        // Overwrites the displayed HeiMaoBi with the stored balance, dropping any pending tween
        // and any display-only drift.
        SetHeiMaoBiCountBindData(NaHeiMaoBi().JieFaLaoChang());
    }

    private void KillHeiMaoBiCountTweener()
    {
        // DOTween's Kill(true) completes the tween before killing it, so its end value is applied
        // first.
        heiMaoBiCountTweener?.Kill(true);
    }

    private BindableProperty<long> BaiMaoBiCount = new BindableProperty<long>(true, 0L);
    public void RegisterBaiMaoBiCountEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack, int invokeTimes = -1, bool InvokeAfterRegisting = true)
    {
        BaiMaoBiCount.AddEvent(callBack, invokeTimes, InvokeAfterRegisting);
    }
    public void UnregisterBaiMaoBiCountEvent(BindablePropertyValueChangeDelegate<long>.CallBack callBack)
    {
        BaiMaoBiCount.RemoveEvent(callBack);
    }
    private void SetBaiMaoBiCountBindData(long count)
    {
        BaiMaoBiCount.Value = count;
    }

    #endregion

    #region 技能类，刷新主面板和技能面板显示
    /// <summary>
    /// One binding per skill type, holding that skill's current level config. The main and skill
    /// panels listen to it; JiNengLevelUp and ClearEvent replace the values.
    /// </summary>
    private Dictionary<XunBaoJiNengType, BindableProperty<XunBaoJiNengConfig>> JiNengLevelBind = new Dictionary<XunBaoJiNengType, BindableProperty<XunBaoJiNengConfig>>();
    public void RegisterJiNengLevelEvent(XunBaoJiNengType jiNengType, BindablePropertyValueChangeDelegate<XunBaoJiNengConfig>.CallBack callBack, int invokeTimes = -1, bool isCallRightNow = true)
    {
        // Registering for a type with no binding only logs an error. Bindings exist only after
        // InitJiNengBind has run.
        if (TryGetJiNengLevelBind(jiNengType, out var bind))
        {
            bind.AddEvent(callBack, invokeTimes, isCallRightNow);
        }
        else
        {
            Debug.LogError("未记录的技能类型===" + jiNengType.ToString());
        }

    }
    public void RegisterJiNengLevelEvent(XunBaoJiNengType jiNengType, BindablePropertyValueChangeDelegate<XunBaoJiNengConfig>.CallBack callBack, bool InvokeAfterRegisting) => RegisterJiNengLevelEvent(jiNengType, callBack, -1, InvokeAfterRegisting);
    public void UnregisterJiNengLevelEvent(XunBaoJiNengType jiNengType, BindablePropertyValueChangeDelegate<XunBaoJiNengConfig>.CallBack callBack)
    {
        if (TryGetJiNengLevelBind(jiNengType, out var bind))
        {
            bind.RemoveEvent(callBack);
        }
        else
        {
            Debug.LogError("未记录的技能类型===" + jiNengType.ToString());
        }
    }
    private bool TryGetJiNengLevelBind(XunBaoJiNengType jiNengType, out BindableProperty<XunBaoJiNengConfig> bind)
    {
        return JiNengLevelBind.TryGetValue(jiNengType, out bind);
    }

    //进入游戏必须初始化
    private void InitJiNengBind()
    {
        // Builds a binding for every XunBaoJiNengType value. GetCurJiNengConfig throws for types
        // outside its switch, so every enum value needs a case there.
        var enums = Enum.GetValues(typeof(XunBaoJiNengType));
        foreach (XunBaoJiNengType jiNengType in enums)
        {
            BindableProperty<XunBaoJiNengConfig> bind = new BindableProperty<XunBaoJiNengConfig>(true, null);
            bind.Value = GetCurJiNengConfig(jiNengType.ToString().JiaFaLao());
            JiNengLevelBind.Add(jiNengType, bind);

            if (jiNengType == XunBaoJiNengType.CangKu)
            {
                // The CangKu skill value doubles as the backpack maximum shown with the used
                // count.
                SetBeiBaoCurMax(bind.Value.NowLevelValue.JieFaLaoZheng());
            }
        }
    }
    #endregion

    #region 鱼背包显示绑定数据
    //进入游戏必须初始化
    private void InitYuCountBind()
    {
        // Adds each configured fish's stored count to the backpack "used" binding. Because it adds
        // rather than sets, a second run would double the total.
        List<XunBaoYuConfig> yulist = GetYuConfigs();
        for (int i = 0; i < yulist.Count; i++)
        {
           int cangkuCount = GetCangKuYuCount(yulist[i].YuId).JieFaLaoZheng();
           AddBeiBaoCurUsed(cangkuCount);
        }
    }
    #endregion

    #region 离线收益显示绑定数据
    //在线挂机收益通知，离线收益完成后播放动画
    private event Action<List<XunBaoGuaJiReward>> onGuaJiAddYuCount;
    /// <summary>
    /// 注册在线挂机给予奖励时的回调
    /// </summary>
    public void RegisterZaiXianGuaJiAddReward(Action<List<XunBaoGuaJiReward>> callback)
    {
        // Fired by CheckSaveGuaJiReward and CheckSaveFeverGuaJiReward with a one-item list
        // describing the fish just added, including YuCount and RealAddYuCount.
        onGuaJiAddYuCount += callback;
    }
    /// <summary>
    /// 解除在线挂机给予奖励时的回调
    /// </summary>
    public void UnregisterZaiXianGuaJiAddReward(Action<List<XunBaoGuaJiReward>> callback)
    {
        onGuaJiAddYuCount -= callback;
    }

    //在线挂机时发现时间异常的通知
    private event Action<DateTime> onGuaJiGaiShiJian;
    /// <summary>
    /// Fired with the stored last-income time when server time has not moved past it, the case
    /// StartOnceGuaJi and StartOnceFeverGuaJi treat as a time anomaly.
    /// </summary>
    public void RegisterZaiXianGuaJiGaiTiemZuoBi(Action<DateTime> callback)
    {
        onGuaJiGaiShiJian += callback;
    }
    public void UnregisterZaiXianGuaJiGaiTiemZuoBi(Action<DateTime> callback)
    {
        onGuaJiGaiShiJian -= callback;
    }
    #endregion

    #region 体力 绑定数据
    /// <summary>
    /// Mirrors stored stamina. Every write through SetTiLiLessBindData also recomputes the idle
    /// state.
    /// </summary>
    private BindablePropertyUseOldValue<int> TiLiLess = new BindablePropertyUseOldValue<int>(true, 0);
    public void RegisterTiLiLessEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack, int invokeTimes = -1, bool isCallRightNow = true)
    {
        TiLiLess.AddEvent(callBack, invokeTimes, isCallRightNow);
    }
    public void UnregisterTiLiLessEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        TiLiLess.RemoveEvent(callBack);
    }
    private void SetTiLiLessBindData(int less, bool isInit)
    {
        TiLiLess.Value = less;
        // Positive stamina maps to XunBao and zero or less to TiLiEmpty. SetGuaJiState can still
        // override either with Finish.
        SetGuaJiState(TiLiLess.Value > 0 ? GuaJiState.XunBao : GuaJiState.TiLiEmpty, isInit);
    }
    #endregion

    #region 挂机状态类，绑定数据
    private BindableProperty<GuaJiState> GuaJiStateType = new BindableProperty<GuaJiState>(true, GuaJiState.XunBao);
    public void RegisterGuaJiStateTypeEvent(BindablePropertyValueChangeDelegate<GuaJiState>.CallBack callBack, int invokeTimes, bool invokeOnAdded)
    {
        GuaJiStateType.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterGuaJiStateTypeEvent(BindablePropertyValueChangeDelegate<GuaJiState>.CallBack callBack)
    {
        GuaJiStateType.RemoveEvent(callBack);
    }
    private void SetGuaJiState(GuaJiState state, bool isInit)
    {
        // Unchanged states are ignored unless isInit forces a write, as the init path and the
        // currency cap check need.
        if (!isInit && GuaJiStateType.Value == state)
        {
            return;
        }

        // Finish takes precedence over every requested state once the cumulative HeiMaoBi reaches
        // the cap or the battle period has ended. For example, a stamina refill cannot bring back
        // XunBao after that point.
        if (NaLeiJiHeiMaoBi().JieFaLaoChang() >= GetHeiMaoBiShangXian().JieFaLaoChang() || IsEndBattle())
        {
            GuaJiStateType.Value = GuaJiState.Finish;
            return;
        }

        GuaJiStateType.Value = state;
    }
    public GuaJiState GetCurGuaJiStateType()
    {
        return GuaJiStateType.Value;
    }

    //地图类绑定数据
    private BindableProperty<XunBaoMapState> MapState = new BindableProperty<XunBaoMapState>(true, XunBaoMapState.BaiTian);
    /// <summary>
    /// The map state is BaiTian, YeWan or Fever. Fever is set by the fever start paths and left by
    /// FeverModeEnd, which picks day or night from the local clock.
    /// </summary>
    public void RegisterMapStateEvent(BindablePropertyValueChangeDelegate<XunBaoMapState>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        MapState.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterMapStateEvent(BindablePropertyValueChangeDelegate<XunBaoMapState>.CallBack callBack)
    {
        MapState.RemoveEvent(callBack);
    }
    private void SetMapStateBindData(XunBaoMapState mapState)
    {
        MapState.Value = mapState;
    }
    #endregion

    #region 背包绑定区
    //背包满绑定
    private BindableProperty<bool> BeiBaoIsMax = new BindableProperty<bool>(true, false);
    /// <summary>
    /// Only outside callers set this flag; inside this class only ClearEvent resets it.
    /// </summary>
    public void RegisterBeiBaoIsMaxEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool InvokeAfterRegisting = true)
    {
        BeiBaoIsMax.AddEvent(callBack, invokeTimes, InvokeAfterRegisting);
    }
    public void UnregisterBeiBaoIsMaxEvent(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        BeiBaoIsMax.RemoveEvent(callBack);
    }
    public void SetBeiBaoIsMax(bool isMax)
    {
        BeiBaoIsMax.Value = isMax;
    }

    //背包数量绑定
    private BindablePropertyTwoValue<int, int> BeiBaoValue = new BindablePropertyTwoValue<int, int>(true, 0, 0);
    /// <summary>
    /// Value1 is the number of fish in the backpack and Value2 the CangKu capacity.
    /// </summary>
    public void RegisterBeiBaoValueEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack, int invokeTimes = -1, bool isCallRightNow = true)
    {
        BeiBaoValue.AddEvent(callBack, invokeTimes, isCallRightNow);
    }
    public void UnregisterBeiBaoValueEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        BeiBaoValue.RemoveEvent(callBack);
    }
    private void AddBeiBaoCurUsed(int used)
    {
        // Applies a signed change and clamps the result at zero. Example: used 5 and change −8
        // give 0.
        int curUsed = BeiBaoValue.Value1 + used;
        if (curUsed < 0)
        {
            curUsed = 0;
        }

        SetBeiBaoValue(curUsed);
    }
    private void SetBeiBaoValue(int value)
    {
        BeiBaoValue.Value1 = value;
    }
    private void SetBeiBaoCurMax(int max)
    {
        BeiBaoValue.Value2 = max;
    }

    //fever购买次数绑定
    private BindablePropertyTwoValue<int, int> BuyFeverTimes = new BindablePropertyTwoValue<int, int>(true, 0, 0);
    /// <summary>
    /// Value1 counts today's fever purchases and Value2 holds the limit of 2.
    /// </summary>
    public void RegisterBuyFeverTimesEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = true)
    {
        BuyFeverTimes.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterBuyFeverTimesEvent(BindablePropertyValueChangeDelegate<int, int>.CallBack callBack)
    {
        BuyFeverTimes.RemoveEvent(callBack);
    }
    #endregion

    #region 收益计算
    private string GetLastGetGuaJiShouYiTime()
    {
        // If the stored time equals the JiaFaLao form of 0, it is treated as never set, so server
        // now is stored and returned. The first income calculation therefore finds no elapsed
        // time.
        string result = XunBaoDataService.GetLastGetGuaJiShouYiTime();
        if (result.Equals(0.JiaFaLao()))
        {
            result = mCurSvTime;
            XunBaoDataService.SetLastGetGuaJiShouYiTime(result);
        }

        return result;
    }
    private void SetLastGetGuaJiShouYiTimeToXianZai()
    {
        SetLastGetGuaJiShouYiTime(mCurSvTime);
    }
    private void SetLastGetGuaJiShouYiTime(string lastTimeMi)
    {
        // The stored last-income time only moves forward; an earlier or equal value is ignored.
        // Example: stored 1,000 and new 900 leave 1,000.
        long oldTime = GetLastGetGuaJiShouYiTime().JieFaLaoChang();
        long setTime = lastTimeMi.JieFaLaoChang();
        if (oldTime < setTime)
        {
            XunBaoDataService.SetLastGetGuaJiShouYiTime(lastTimeMi);
        }
    }
    /// <summary>
    /// JianGeTime is an interval in milliseconds; the offline code divides elapsed milliseconds by
    /// it, and the online check multiplies it by 10,000 to get ticks.
    /// </summary>
    public string GetFaJiangJianGe()
    {
        return configService.GetGuaJiConfig().JianGeTime;
    }
    public string GetTiLiCost()
    {
        return configService.GetGuaJiConfig().TiLiCost;
    }

    //fever模式
    public string GetFeverEndTime()
    {
        return XunBaoDataService.GetFeverEndTime();
    }

    public string GetFeverTenEndTime(bool needSave)
    {
        return XunBaoDataService.GetFeverTenEndTime(needSave);
    }

    public bool FeverModeStart()
    {
        // No fever once the idle state is Finish. The next-allowed time is then also left
        // unchanged.
        if (GuaJiStateType.Value == GuaJiState.Finish)
        {
            //黑猫币已满，不再触发fever
            return false;
        }

        DateTime lastCanStart = new DateTime(XunBaoDataService.GetNextFeverCanOpenTime().JieFaLaoChang());
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());

        // A new fever opens once server time reaches the stored next-allowed time. It clears the
        // refresh flag, resets the ten-times use count, and ends FeverKeepTime milliseconds from
        // now.
        if (curTime.Ticks >= lastCanStart.Ticks)
        {
            SetIsRefreshEnterFever(false);
            //刷新十倍次数
            XunBaoDataService.SetFeverTenOpenTimes(0.JiaFaLao(), false);
            long keepTime = configService.GetGuaJiConfig().FeverKeepTime.JieFaLaoChang();
            DateTime endTime = curTime.AddMilliseconds(keepTime);
            XunBaoDataService.SetFeverEndTime(endTime.Ticks.JiaFaLao(), true);

            {
                //设置下次可触发时间
                DateTime nextFeverCanTime = curTime.AddDays(1).Date;
                // The next fever is allowed from midnight at the start of the following day.
                // Example: a start at 15:30 allows the next one from 00:00 the next day.
                XunBaoDataService.SetNextFeverCanOpenTime(nextFeverCanTime.Ticks.JiaFaLao(), true);
                SetMapStateBindData(XunBaoMapState.Fever);
                return true;
            }
        }

        return false;
    }

    //回复
    public void HuiFuFever()
    {
        // Buys an extra fever, at most 2 per reset period. GetBuyFeverTimes has already zeroed the
        // count when its reset date has passed. Example: count 2 means 3 > 2, so nothing happens.
        int buyTimes = GetBuyFeverTimes(false).JieFaLaoZheng() + 1;
        if (buyTimes > 2)
        {
            return;
        }
        XunBaoDataService.SetBuyFeverTimes(buyTimes.JiaFaLao(), false);
        BuyFeverTimes.Value1 = buyTimes;
        // Setting the refresh flag makes GetFeverTenOpenTimes report 1. A bought fever therefore
        // cannot start a ten-times phase through FeverTenModeStart.
        SetIsRefreshEnterFever(true);

        // A bought fever restarts from now for the full FeverKeepTime and replaces any end time
        // still pending. It does not change the next-allowed time.
        long keepTime = configService.GetGuaJiConfig().FeverKeepTime.JieFaLaoChang();
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());
        DateTime endTime = curTime.AddMilliseconds(keepTime);
        XunBaoDataService.SetFeverEndTime(endTime.Ticks.JiaFaLao(), true);
        SetMapStateBindData(XunBaoMapState.Fever);
    }

    public bool GetIsRefreshEnterFever()
    {
        return XunBaoDataService.GetIsRefreshEnterFever();
    }

    private void SetIsRefreshEnterFever(bool isRfresh)
    {
        XunBaoDataService.SetIsRefreshEnterFever(isRfresh);
    }

    public void FeverTenModeStart()
    {
        // Ten-times mode only opens while the map is in Fever, and only once per fever. The count
        // is reset to 0 when FeverModeStart opens a new fever.
        if (MapState.Value != XunBaoMapState.Fever)
        {
            return;
        }
        int openTimes = GetFeverTenOpenTimes().JieFaLaoZheng();

        if (openTimes < 1)
        {
            DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());
            long keepTime = configService.GetGuaJiConfig().FeverTenKeepTime.JieFaLaoChang();
            DateTime endTime = curTime.AddMilliseconds(keepTime);
            XunBaoDataService.SetFeverTenEndTime(endTime.Ticks.JiaFaLao(), false);

            XunBaoDataService.SetFeverTenOpenTimes((openTimes + 1).JiaFaLao(), false);
        }
    }

    public string GetNextFeverCanOpenTime()
    {
        return XunBaoDataService.GetNextFeverCanOpenTime();
    }

    //fever10倍显示类次数取值
    public string GetFeverTenOpenTimes()
    {
        //刷新后的通知
        if (XunBaoDataService.GetIsRefreshEnterFever())
        {
            // After a bought fever this reports 1, so the ten-times phase counts as already used.
            return 1.JiaFaLao();
        }

        return XunBaoDataService.GetFeverTenOpenTimes(false);
    }

    //fever模式结束事件
    public void FeverModeEnd()
    {
        //清除结束时间
        XunBaoDataService.DeleteFeverEndTime();
        // Once the end time is deleted, the map goes back to BaiTian or YeWan depending on the
        // local hour.
        CheckMapModeDateTimeState();
    }
    private string GetFeverFaJiangJianGe()
    {
        return configService.GetGuaJiConfig().FeverJianGeTime;
    }
    public string GetBuyFeverTimes(bool needSave)
    {
        // On a new reset date the purchase count goes back to 0 and the reset date is recorded.
        // needSave is passed through to storage.
        if (XunBaoDataService.GetNeedResetBuyFeverTimesDate())
        {
            string times = 0.JiaFaLao();
            XunBaoDataService.SetBuyFeverTimes(times, false);
            XunBaoDataService.SetLastResetBuyFeverTimesDate(needSave);
            return times;
        }

        return XunBaoDataService.GetBuyFeverTimes(needSave);
    }

    //挂机发奖励
    private void XunBaoFaJiang(out string YuIdMi, out string YuCount)
    {
        // One payout's amount is the ChanNeng skill value, as a string.
        YuCount = GetCurJiNengConfig(XunBaoJiNengType.ChanNeng.ToString().JiaFaLao()).NowLevelValue;

        //鱼的类型
        List<XunBaoYuConfig> yulist = GetYuConfigs();
        int nowYuPuLevel = GetCurJiNengConfig(XunBaoJiNengType.YuPu.ToString().JiaFaLao()).NowLevelValue.JieFaLaoZheng();
        // The fish is picked at random with RandomEx.ForLoopNext between index 0 and the YuPu
        // level, so the YuPu level bounds how far into the fish list a pick can reach.
        YuIdMi = yulist[RandomEx.ForLoopNext(0, nowYuPuLevel)].YuId;
    }

    /// <summary>
    /// These hold the server tick strings at which fever or ten-times mode was paused.
    /// CheckPauseFeverGuaJi reads them and clears them back to empty.
    /// </summary>
    private string PauseFeverTime;//暂停fever的时间，用于加时
    private string PauseFeverTenModeTime;//暂停十倍的的时间，用于加时

    //暂停fever
    public bool PauseFeverGuaJi()
    {
        // Records pause times only for modes that are running now: fever by map state, ten-times
        // by its end time. The return value also counts a pause left from an earlier call that has
        // not yet been resumed.
        string curTime = mCurSvTime;
        if (MapState.Value == XunBaoMapState.Fever)
        {
            PauseFeverTime = curTime;
        }

        //暂停fever10倍
        DateTime endTime = new DateTime(GetFeverTenEndTime(false).JieFaLaoChang());
        DateTime curTime2 = new DateTime(curTime.JieFaLaoChang());
        if (curTime2.Ticks < endTime.Ticks)
        {
            PauseFeverTenModeTime = curTime;
        }
        return !string.IsNullOrEmpty(PauseFeverTime) || !string.IsNullOrEmpty(PauseFeverTenModeTime);
    }

    //回复fever
    public bool CheckPauseFeverGuaJi()
    {
        // Extends each paused mode's end time by the paused span. Example: paused at 10:00,
        // resumed at 10:05, fever end 10:08 becomes 10:13.
        bool result = false;

        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());

        if (!string.IsNullOrEmpty(PauseFeverTime))
        {
            DateTime pauseTime = new DateTime(PauseFeverTime.JieFaLaoChang());
            TimeSpan cha = curTime.Subtract(pauseTime);

            DateTime endTime = new DateTime(GetFeverEndTime().JieFaLaoChang());
            XunBaoDataService.SetFeverEndTime(endTime.AddMilliseconds(cha.TotalMilliseconds).Ticks.JiaFaLao(), false);

            PauseFeverTime = "";
            result = true;
        }

        if (!string.IsNullOrEmpty(PauseFeverTenModeTime))
        {
            DateTime pauseTime2 = new DateTime(PauseFeverTenModeTime.JieFaLaoChang());
            TimeSpan cha2 = curTime.Subtract(pauseTime2);

            DateTime endTime2 = new DateTime(GetFeverTenEndTime(false).JieFaLaoChang());
            XunBaoDataService.SetFeverTenEndTime(endTime2.AddMilliseconds(cha2.TotalMilliseconds).Ticks.JiaFaLao(), true);

            PauseFeverTenModeTime = "";
            result = true;
        }

        //挂机收益重算
        if (result)
        {
            // After a resume, the last-income time is set to now so the paused span earns nothing.
            SetLastGetGuaJiShouYiTimeToXianZai();
        }

        return result;
    }

    /// <summary>
    /// These hold one online payout between StartOnce…GuaJi and the CheckSave call that pays it.
    /// They are cleared once paid.
    /// </summary>
    private string TempZaiXianJiangLiYuID;
    private string TempZaiXianJiangLiYuCount;
    //在线挂机单次收益
    public void StartOnceGuaJi(out string YuIdMi, out string YuCount)
    {
        // Empty outputs mean no payout; stamina ran out or the clock did not advance.
        YuIdMi = "";
        YuCount = "";

        long lastTime = GetLastGetGuaJiShouYiTime().JieFaLaoChang();
        long curTime = mCurSvTime.JieFaLaoChang();

        // When server time has not moved past the last-income time, no fish is picked and the time
        // anomaly event fires instead.
        if (lastTime < curTime)
        {
            int curTili = GetCurTiLi().JieFaLaoZheng();
            if (curTili > 0)
            {
                //总体力减少
                int jianGeTiLi = GetTiLiCost().JieFaLaoZheng();
                // Stamina drops by TiLiCost per payout, floored at 0. Example: stamina 3 and cost
                // 5 give 0, and the payout is still granted.
                int allLess = curTili - jianGeTiLi;
                if (allLess < 0)
                {
                    allLess = 0;
                }

                SetCurTiLi(allLess.JiaFaLao());

                //增加玉
                XunBaoFaJiang(out YuIdMi, out YuCount);
            }
        }
        else
        {
            onGuaJiGaiShiJian?.Invoke(new DateTime(lastTime));
        }


        TempZaiXianJiangLiYuID = YuIdMi;
        TempZaiXianJiangLiYuCount = YuCount;
    }

    //在线给奖
    public void CheckSaveGuaJiReward()
    {
        long lastTime = GetLastGetGuaJiShouYiTime().JieFaLaoChang();
        long curTime = mCurSvTime.JieFaLaoChang();
        // The interval is turned from milliseconds to ticks, at 10,000 ticks per millisecond.
        long jianGeTime = GetFaJiangJianGe().JieFaLaoZheng() * 10000L;
        long cha = curTime - lastTime;

        //手动击杀,则领取无效
        if (cha < jianGeTime && Math.Abs(cha - jianGeTime) > 5000000)
        {
            SetLastGetGuaJiShouYiTimeToXianZai();
            return;
        }

        // A stored payout is added with multiple 1, and the warehouse may cut it down. Listeners
        // get the result, and the held payout is cleared so it cannot be paid twice.
        if (!string.IsNullOrEmpty(TempZaiXianJiangLiYuID) && !string.IsNullOrEmpty(TempZaiXianJiangLiYuCount))
        {
            int multiple = 1;
            var gainCangKus = AddCangKuYuCount(TempZaiXianJiangLiYuID, TempZaiXianJiangLiYuCount, multiple.JiaFaLao(), true, true);

            onGuaJiAddYuCount?.Invoke(new List<XunBaoGuaJiReward> { gainCangKus });

            TempZaiXianJiangLiYuID = "";
            TempZaiXianJiangLiYuCount = "";
        }

        //记录结束挂机的时间
        SetLastGetGuaJiShouYiTimeToXianZai();
    }

    //在线fever单次收益
    public void StartOnceFeverGuaJi(out string YuIdMi, out string YuCount)
    {
        YuIdMi = "";
        YuCount = "";

        long lastTime = GetLastGetGuaJiShouYiTime().JieFaLaoChang();
        long curTime = mCurSvTime.JieFaLaoChang();

        // The fever version uses no stamina; only the clock check applies before a fish is picked.
        if (lastTime < curTime)
        {
            //增加玉
            XunBaoFaJiang(out YuIdMi, out YuCount);
        }
        else
        {
            onGuaJiGaiShiJian?.Invoke(new DateTime(lastTime));
        }

        TempZaiXianJiangLiYuID = YuIdMi;
        TempZaiXianJiangLiYuCount = YuCount;
    }

    public void CheckSaveFeverGuaJiReward()
    {
        long lastTime = GetLastGetGuaJiShouYiTime().JieFaLaoChang();
        long curTime = mCurSvTime.JieFaLaoChang();

        // Uses FeverJianGeTime instead of JianGeTime, and a tolerance of 625,000 ticks (62.5 ms)
        // for early arrival instead of 0.5 s.
        long jianGeTime = GetFeverFaJiangJianGe().JieFaLaoZheng() * 10000L;
        long cha = curTime - lastTime;
        //手动击杀,则领取无效
        if (cha < jianGeTime && Math.Abs(cha - jianGeTime) > 625000)
        {
            SetLastGetGuaJiShouYiTimeToXianZai();
            return;
        }

        if (!string.IsNullOrEmpty(TempZaiXianJiangLiYuID) && !string.IsNullOrEmpty(TempZaiXianJiangLiYuCount))
        {
            // Fever payouts are 30 times the single amount, cut to the warehouse's free space
            // inside AddCangKuYuCount.
            int multiple = 30;
            var gainCangKus = AddCangKuYuCount(TempZaiXianJiangLiYuID, TempZaiXianJiangLiYuCount, multiple.JiaFaLao(), true, true);

            onGuaJiAddYuCount?.Invoke(new List<XunBaoGuaJiReward> { gainCangKus });

            TempZaiXianJiangLiYuID = "";
            TempZaiXianJiangLiYuCount = "";
        }

        //记录结束挂机的时间
        SetLastGetGuaJiShouYiTimeToXianZai();
    }

    //离线收益，计算并结算
    private int mLiXianYuCountCache;
    public void AddLiXianYuCountToBindData()
    {
        // Offline fish were stored without touching the backpack binding. Their count waits in
        // mLiXianYuCountCache until this call adds it, once, and resets the cache.
        AddBeiBaoCurUsed(mLiXianYuCountCache);
        mLiXianYuCountCache = 0;
    }
    /// <summary>
    /// Works out and stores offline income. liXianTotalTime is the elapsed span in whole intervals,
    /// liXianTime the part actually paid, and liXianShouYi the fish merged by id.
    /// </summary>
    public void CheckLiXianGuaJi(out long liXianTime, out long liXianTotalTime, out List<XunBaoGuaJiReward> liXianShouYi)
    {
        liXianTime = 0;
        liXianTotalTime = 0;

        // 检查是否达到上限
        long laLeiJi = NaLeiJiHeiMaoBi().JieFaLaoChang();
        long shangXian = GetHeiMaoBiShangXian().JieFaLaoChang();
        // Nothing is paid once the cumulative HeiMaoBi cap is reached, and the same holds while a
        // fever pause is pending. Both return an empty list and leave the last-income time alone.
        if (laLeiJi >= shangXian)
        {
            liXianShouYi = new List<XunBaoGuaJiReward>();
            return;
        }

        if (!string.IsNullOrEmpty(PauseFeverTime) || !string.IsNullOrEmpty(PauseFeverTenModeTime))
        {
            liXianShouYi = new List<XunBaoGuaJiReward>();
            return;
        }

        int cangku = 0;
        {
            // Free warehouse space is shared. The fever pass runs first and lowers cangku through
            // ref, so the normal pass only gets what is left.
            int cangkuMax = GetCurJiNengConfig(XunBaoJiNengType.CangKu.ToString().JiaFaLao()).NowLevelValue.JieFaLaoZheng();
            int usedYulCangkuCount = 0;
            List<XunBaoYuConfig> yulist = GetYuConfigs();
            for (int i = 0; i < yulist.Count; i++)
            {
                usedYulCangkuCount += GetCangKuYuCount(yulist[i].YuId).JieFaLaoZheng();
            }
            cangku = cangkuMax - usedYulCangkuCount;
        }

        Dictionary<string, XunBaoGuaJiReward> temp = new Dictionary<string, XunBaoGuaJiReward>();

        // The fever pass moves the last-income time to the point where fever ended. The normal
        // pass after it therefore only counts the time since then.
        CheckFeverLiXianReward(ref cangku, out var feverLiXianReward, out var feverLiXianShouYi, out var feverLiXianOpenTime);

        InserRewardList(feverLiXianReward);
        liXianTime += feverLiXianShouYi;
        liXianTotalTime += feverLiXianOpenTime;

        // The normal pass is skipped when the fever pass filled the warehouse, so its stamina cost
        // and time update do not happen.
        if (cangku > 0)
        {
            CheckNormalLiXianReward(ref cangku, out var normalLiXianReward, out var normalLiXianShouYi, out var normalLiXianOpenTime);

            InserRewardList(normalLiXianReward);
            liXianTime += normalLiXianShouYi;
            liXianTotalTime += normalLiXianOpenTime;
        }

        ///最终离线收益
        liXianShouYi = temp.Values.ToList(value => value);

        //插入奖励池
        void InserRewardList(List<XunBaoGuaJiReward> target)
        {
            // Merges entries by YuId: counts add up into the first entry, which is copied so the
            // input lists stay unchanged. Example: [A:30, B:30] and [A:2] merge to A:32, B:30.
            if (target == null || target.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < target.Count; i++)
            {
                if (temp.TryGetValue(target[i].YuId, out var data))
                {
                    data.YuCount += target[i].YuCount;
                    data.RealAddYuCount += target[i].RealAddYuCount;
                }
                else
                {
                    temp.Add(target[i].YuId, new XunBaoGuaJiReward(target[i]));
                }
            }
        }

        //总结离线收益
        mLiXianYuCountCache = 0;
        // This summary still runs after the local function. The cache ends up with the sum of
        // RealAddYuCount across all merged fish.
        foreach (var reward in temp.Values)
        {
            mLiXianYuCountCache += reward.RealAddYuCount;
        }
    }

    void CheckFeverLiXianReward(ref int CangKu, out List<XunBaoGuaJiReward> rewards, out long liXianShouYiTime, out long liXianTotalTime)
    {
        rewards = new List<XunBaoGuaJiReward>();
        liXianShouYiTime = 0;
        liXianTotalTime = 0;

        DateTime lastTime = new DateTime(GetLastGetGuaJiShouYiTime().JieFaLaoChang());
        DateTime endTime = new DateTime(GetFeverEndTime().JieFaLaoChang());
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());
        DateTime battleEndTime = GetBattleEndTime();
        // Time is capped at the battle end, so no income builds up after the event's battle
        // period.
        if (curTime.Ticks > battleEndTime.Ticks)
        {
            curTime = battleEndTime;
        }

        // If fever is still running, income counts up to now and the map stays in Fever. Otherwise
        // fever is closed and income counts up to the stored fever end.
        if (endTime.Ticks > curTime.Ticks)
        {
            endTime = curTime;
            SetMapStateBindData(XunBaoMapState.Fever);
        }
        else
        {
            FeverModeEnd();
        }

        //不足一次不处理
        long timeCount = 0;
        long jianGeTime = GetFeverFaJiangJianGe().JieFaLaoChang();
        if (endTime.Ticks > lastTime.Ticks)
        {
            // Whole fever intervals between the last-income time and the fever end, truncated.
            // Example: 60,000 ms elapsed at a 5,000 ms interval gives 12 payouts.
            timeCount = (long)(endTime.Subtract(lastTime).TotalMilliseconds) / jianGeTime;
        }
        if (timeCount <= 0)
        {
            return;
        }

        //总结算时长
        liXianTotalTime = timeCount * jianGeTime;

        //能结算份数
        liXianShouYiTime = timeCount * jianGeTime;

        //增加玉
        string yuSingleCount = GetCurJiNengConfig(XunBaoJiNengType.ChanNeng.ToString().JiaFaLao()).NowLevelValue;

        //鱼的类型
        List<XunBaoYuConfig> yulist = GetYuConfigs();
        int nowYuPuLevel = GetCurJiNengConfig(XunBaoJiNengType.YuPu.ToString().JiaFaLao()).NowLevelValue.JieFaLaoZheng();

        string yuId;
        Dictionary<string, XunBaoGuaJiReward> temp = new Dictionary<string, XunBaoGuaJiReward>();
        for (int i = 0; i < timeCount; i++)
        {
            yuId = yulist[RandomEx.ForLoopNext(0, nowYuPuLevel)].YuId;
            XunBaoGuaJiReward reward = new XunBaoGuaJiReward();
            reward.YuId = yuId;

            //fever鱼数量翻倍
            int count = yuSingleCount.JieFaLaoZheng();
            // Each fever payout is ChanNeng × 30, cut to the remaining space. Example: ChanNeng 2
            // and 45 free give 60 wanted and 45 real, then the loop stops.
            count *= 30;
            reward.YuCount = count;

            if (count > CangKu)
            {
                count = CangKu;
            }
            reward.RealAddYuCount = count;

            if (temp.TryGetValue(yuId, out var data))
            {
                data.YuCount += reward.YuCount;
                data.RealAddYuCount += reward.RealAddYuCount;
            }
            else
            {
                temp.Add(yuId, reward);
            }

            // Free space shrinks by what was really added, and the loop ends when the warehouse is
            // full, even with payouts left.
            CangKu -= count;
            if (CangKu <= 0)
            {
                break;
            }
        }

        //储存鱼
        foreach (var reward in temp.Values)
        {
            rewards.Add(reward);
            // Fish are stored without saving or refreshing the binding; CheckLiXianGuaJi reports
            // them through mLiXianYuCountCache. The last-income time then moves to endTime, not to
            // now.
            AddYuCount(reward.YuId, reward.RealAddYuCount.JiaFaLao(), false, false);
        }

        //记录上次给收益的时间
        SetLastGetGuaJiShouYiTime(endTime.Ticks.JiaFaLao());
    }

    void CheckNormalLiXianReward(ref int CangKu, out List<XunBaoGuaJiReward> rewards, out long liXianShouYiTime, out long liXianTotalTime)
    {
        rewards = new List<XunBaoGuaJiReward>();
        liXianShouYiTime = 0;
        liXianTotalTime = 0;


        // Without stamina the normal pass pays nothing and leaves the last-income time unchanged.
        long curLiLiCount = GetCurTiLi().JieFaLaoZheng();
        if (curLiLiCount <= 0)
        {
            return;
        }

        DateTime lastTime = new DateTime(GetLastGetGuaJiShouYiTime().JieFaLaoChang());
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());
        DateTime battleEndTime = GetBattleEndTime();
        if (curTime.Ticks > battleEndTime.Ticks)
        {
            curTime = battleEndTime;
        }

        //不足一次不处理
        long timeCount = 0;
        long jianGeTime = GetFaJiangJianGe().JieFaLaoChang();
        // Whole normal intervals between the last-income time and now, with now capped at the
        // battle end, truncated.
        if (curTime.Ticks > lastTime.Ticks)
        {
            timeCount = (long)(curTime.Subtract(lastTime).TotalMilliseconds) / jianGeTime;
        }
        if (timeCount <= 0)
        {
            return;
        }


        //总结算时长
        liXianTotalTime = timeCount * jianGeTime;

        int oneSendCost = GetTiLiCost().JieFaLaoZheng();
        // When stamina cannot cover every interval, payouts are stamina ÷ cost rounded up and
        // stamina ends at 0. Example: stamina 7, cost 2, 10 intervals gives 4 payouts.
        if (curLiLiCount - timeCount * oneSendCost < 0)
        {
            //体力不足这么多次
            timeCount = curLiLiCount / oneSendCost;
            if (curLiLiCount % oneSendCost > 0)
            {
                timeCount++;
            }
            curLiLiCount = 0;
        }
        else
        {
            // Otherwise each payout costs its full stamina. Example: stamina 30, cost 2, 10
            // intervals leave 10.
            curLiLiCount -= timeCount * oneSendCost;
        }

        //能结算份数
        liXianShouYiTime = timeCount * jianGeTime;

        //增加玉
        string yuSingleCount = GetCurJiNengConfig(XunBaoJiNengType.ChanNeng.ToString().JiaFaLao()).NowLevelValue;
        //鱼的类型
        List<XunBaoYuConfig> yulist = GetYuConfigs();
        int nowYuPuLevel = GetCurJiNengConfig(XunBaoJiNengType.YuPu.ToString().JiaFaLao()).NowLevelValue.JieFaLaoZheng();

        string yuId;
        Dictionary<string, XunBaoGuaJiReward> temp = new Dictionary<string, XunBaoGuaJiReward>();
        for (int i = 0; i < timeCount; i++)
        {
            yuId = yulist[RandomEx.ForLoopNext(0, nowYuPuLevel)].YuId;
            XunBaoGuaJiReward gettingYuNormal = new XunBaoGuaJiReward();
            gettingYuNormal.YuId = yuId;
            // A normal payout is the ChanNeng value with no multiplier, cut to the remaining
            // space.
            int count = yuSingleCount.JieFaLaoZheng();

            gettingYuNormal.YuCount = count;

            if (count > CangKu)
            {
                count = CangKu;
            }

            gettingYuNormal.RealAddYuCount = count;

            if (temp.TryGetValue(yuId, out var data))
            {
                data.YuCount += gettingYuNormal.YuCount;
                data.RealAddYuCount += gettingYuNormal.RealAddYuCount;
            }
            else
            {
                temp.Add(yuId, gettingYuNormal);
            }

            CangKu -= count;
            if (CangKu <= 0)
            {
                break;
            }
        }

        //储存鱼
        foreach (var reward in temp.Values)
        {
            // Fish are stored before stamina is written, and the stamina write can change the idle
            // state. The last-income time then moves to the real server now, even if time was
            // capped at the battle end.
            rewards.Add(reward);
            AddYuCount(reward.YuId, reward.RealAddYuCount.JiaFaLao(), false, false);
        }

        //消耗体力
        SetCurTiLi(curLiLiCount.JiaFaLao());

        //记录上次给收益的时间
        SetLastGetGuaJiShouYiTime(mCurSvTime);
    }
    #endregion

    #endregion

    #region 处理地图mode
    //检测地图模式的切换
    public void CheckMapMode()
    {
        // Fever is never replaced by the day or night check; only FeverModeEnd ends it.
        if (MapState.Value == XunBaoMapState.Fever)
        {
            return;
        }

        CheckMapModeDateTimeState();
    }

    private void CheckMapModeDateTimeState()
    {
        // Uses the device's local hour, not server time. From 06:00 to 17:59 is BaiTian, the rest
        // is YeWan.
        int hour = DateTime.Now.Hour;
        if (hour >= 6 && hour < 18)
        {
            SetMapStateBindData(XunBaoMapState.BaiTian);
        }
        else
        {
            SetMapStateBindData(XunBaoMapState.YeWan);
        }
    }
    #endregion

    #region 引导

    /// <summary>
    /// Guide module key used both to read the saved guide step and to start guide windows.
    /// </summary>
    private ElmeTiaXiaoBaiModule module = ElmeTiaXiaoBaiModule.XunBaoEvent;

    private XunBaoEventGuideState CurGuideSet
    {
        // Loaded lazily. While the cached value is None, the saved step for this module is read
        // and raised to at least 1. ClearEvent sets None to force a fresh read.
        get
        {
            if (mCurGuideSet == XunBaoEventGuideState.None)
            {
                int curState = ElmeTiaNeiHan.GetXiaoBaiSte(module);
                if (curState < 1)
                {
                    curState = 1;
                }
                mCurGuideSet = EnumGetter<XunBaoEventGuideState>.GetEnum(curState);
            }
            return mCurGuideSet;
        }
        set { mCurGuideSet = value; }
    }
    private XunBaoEventGuideState mCurGuideSet = XunBaoEventGuideState.None;

    /// <summary>
    /// Raised with the current guide state when a guide window reports it has finished.
    /// </summary>
    private event Action<XunBaoEventGuideState> mOnGuideFinish;
    public void RegisterOnGuideFinishEvent(Action<XunBaoEventGuideState> onGuideFinish)
    {
        mOnGuideFinish += onGuideFinish;
    }
    public void UnregisterOnGuideFinishEvent(Action<XunBaoEventGuideState> onGuideFinish)
    {
        mOnGuideFinish -= onGuideFinish;
    }

    public bool IsFinishGuide()
    {
        // Once the battle period is over the guide counts as finished, so checks such as the ad
        // wing countdown no longer wait for it.
        if (IsEndBattle())
        {
            return true;
        }

        return ElmeTiaNeiHan.GetXiaoBaiAllWan(module);
    }

    public void StartGuide()
    {
        ShowGuideWindow();
    }

    public void TrySetToNextGuide()
    {
        // Moves to the next guide state and shows it only when TryGetNext gives one; at the last
        // state nothing happens.
        if (CurGuideSet.TryGetNext(out var nextGuideSet))
        {
            CurGuideSet = nextGuideSet;
            ShowGuideWindow();
        }
    }

    private void ShowGuideWindow()
    {
        // Opens the guide step named after the current state, with the role model and dialogue
        // name. These come from HuoDongRoleConfig when set, otherwise from the local config.
        GuideStepInvoker.StartGuideByChangeEquip(module,
                                                 CurGuideSet.ToString(),
                                                 GetJinxBlaBlaBlaModelInfo(),
                                                 GetBlaBlaDuiHuaName(),
                                                 null,
                                                 GuideOnFinishCallBack,
                                                 null);
    }

    private void GuideOnFinishCallBack()
    {
        mOnGuideFinish?.Invoke(CurGuideSet);
    }
    #endregion

    #region 活动入口

    #region 入口
    public HuoDongRoleConfig HuoDongRoleConfig { get; private set; }

    public string HomeRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("TangPingMaoMao");
    }

    /// <summary>
    /// Server-side config replaces the entry name key and the role config. Every GetTry… and
    /// dialogue getter then prefers HuoDongRoleConfig.
    /// </summary>
    public void UpdateHuoDongConfig(HuoDongConfig.Config config)
    {
        GameRuKouNameKey = config.GameRuKouNameKey;
        HuoDongRoleConfig = config.RoleConfig;
    }
    #endregion

    #region 活动状态

    #region 主页入口活动状态
    /// <summary>
    /// Language key for the battle entry name until UpdateHuoDongConfig replaces it.
    /// </summary>
    private string GameRuKouNameKey = "202604EventName";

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
    /// True only between StartActiveTime (inclusive) and EndActiveTime (exclusive), compared
    /// against server ticks.
    /// </summary>
    public bool CanActiveEvent()
    {
        return !IsNotStartActiveEvent() && !IsStopActiveEvent();
    }
    #endregion

    #region 战斗入口活动状态
    /// <summary>
    /// Battle entry settings: a fixed battle mode, the piggy-bank config singleton, and localized
    /// names and tips.
    /// </summary>
    public GameBattleMode GetGameBattleMode()
    {
        return GameBattleMode.WenHaoXiangZi;
    }

    public ICunQianGuanConfig GetCunQianGuanConfig()
    {
        return BrireRel.SingleTon<XunBaoCunQianGuanConfig>.ShareSingleTon;
    }

    public string GameRuKouName()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(GameRuKouNameKey);
    }

    public string UnlockTips()
    {
        string unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string noramal = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");

        // Builds the tip with colour tags around the localized words and the unlock level from
        // UnlockTravel; isAR reverses the order of the parts.
        if (!GameLanguageIP.isAR)
        {
            return $"[00F4FFFF]{noramal}[FFE163FF]{configService.UnlockTravel()}[808080FF]  |  [FFFFFFFF]{unlock}";
        }

        return $"{unlock}[808080FF]  |  [FFE163FF]{configService.UnlockTravel()} [00F4FFFF]{noramal}";
    }

    public string RuKouButtonUnlockTips()
    {
        string result;
        string unlock = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string noramal = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("FarTravel_Noramal");
        if (GameLanguageIP.isAR)
        {
            result = unlock + " " + configService.UnlockTravel().ToString() + " " + noramal;
        }
        else
        {
            result = noramal + " " + configService.UnlockTravel().ToString() + " " + unlock;
        }

        return result;
    }

    public bool IsEndBattle()
    {
        // Also true when the event was never activated, because GetBattleEndTime then returns the
        // current server time.
        return GetBattleEndTime().Ticks <= mCurSvTime.JieFaLaoChang();
    }

    public string EndBattleTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }

    //挑战结束时间
    public DateTime GetBattleEndTime()
    {
        // Without activation the end time is now. With activation it is the stored activation time
        // plus ChiXuDays. Example: activated day 1 with ChiXuDays 14 ends on day 15.
        DateTime battleEndTime = new DateTime(mCurSvTime.JieFaLaoChang());
        if (!IsActiveEvent())
        {
            return battleEndTime;
        }

        return GetActiveTime().AddDays(configService.GetBaseConfig().ChiXuDays.JieFaLaoZheng());
    }

    public bool IsActiveEvent()
    {
        // Reading this can activate the event: when the player has unlocked it and the window is
        // open, XunBaoDataService.ActiveEvent is called before the started flag is read.
        if (IsUnlock() && CanActiveEvent())
        {
            XunBaoDataService.ActiveEvent();
        }

        return XunBaoDataService.GetHuoDongIsStart();
    }
    public bool IsStopActiveEvent()
    {
        return EndActiveTime().Ticks <= mCurSvTime.JieFaLaoChang();
    }

    public bool IsNotStartActiveEvent()
    {
        return StartActiveTime().Ticks > mCurSvTime.JieFaLaoChang();
    }

    public string StopActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WeaponUnlock_WeaponButton_HolidayEventClosed");
    }
    public string NotStartActiveTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime") + StartActiveTime().ToString();
    }

    //达到NORMALTRAVEL关卡数才可使用
    public bool IsUnlock()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") >= configService.UnlockTravel();
    }

    public bool IsRealEnd()
    {
        // An event that can neither activate nor has activated is fully over.
        if (!CanActiveEvent() && !IsActiveEvent())
        {
            return true;
        }

        // Fully over means 4 days after the battle end, or at EndActiveTime if that is later.
        DateTime realEndTime = GetBattleEndTime().AddDays(4);
        if (realEndTime.Ticks < EndActiveTime().Ticks)
        {
            realEndTime = EndActiveTime();
        }

        return realEndTime.Ticks <= mCurSvTime.JieFaLaoChang();
    }

    /// <summary>
    /// Built once on first use: resource paths under BigEvent/XunBao mapped to integer counts for a
    /// pool.
    /// </summary>
    private Dictionary<string, int> poolItemRules;
    public Dictionary<string, int> PoolItemRules()
    {
        if (poolItemRules == null)
        {
            poolItemRules = new Dictionary<string, int>();
            poolItemRules.Add("BigEvent/XunBao/~~AiNiLuGift", 13);
            poolItemRules.Add("BigEvent/XunBao/~~AiNiLuItem", 12);
            poolItemRules.Add("BigEvent/XunBao/MiaoAJiNeng", 1);
            poolItemRules.Add("BigEvent/XunBao/YuPuJiNeng", 1);
            poolItemRules.Add("BigEvent/XunBao/TiLiJiNeng", 1);
            poolItemRules.Add("BigEvent/XunBao/ShangYeJiNeng", 1);
            poolItemRules.Add("BigEvent/XunBao/CangKuJiNeng", 1);
            poolItemRules.Add("BigEvent/XunBao/~~AiNiLuShengJiEffect", 5);
            poolItemRules.Add("BigEvent/XunBao/~~AiNiLuSheng-GetCoins", 5);
        }
        return poolItemRules;
    }
    #endregion

    #region 主页入口模型状态
    public HuoDongXiongType GetHuoDongXiongType()
    {
        return HuoDongXiongType.ABao;
    }
    public string RealEndTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayDuiHuanEvent_TimeOut");
    }

    public string PrefabPath()
    {
        return configService.GetBaseConfig().PrefabPath;
    }

    public bool HaveRedPoint()
    {
        // No red point once the idle state is Finish.
        if (GuaJiStateType.Value == GuaJiState.Finish)
        {
            return false;
        }

        DateTime lastCanStart = new DateTime(GetNextFeverCanOpenTime().JieFaLaoChang());
        DateTime curTime = new DateTime(mCurSvTime.JieFaLaoChang());

        // Shown from 0.9 seconds before the next fever is allowed, so a timer that fires a little
        // early still lights it.
        return curTime.Subtract(lastCanStart).TotalSeconds > -0.9;
    }

    public bool HaveSalePageRedPoint()
    {
        return true;
    }

    public void SetSalePageRedPoint()
    {
        // Calls SetCanShowHuoDongSaleNew for "XunBao" only when GetCanShowHuoDongSaleNew returns
        // true.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowHuoDongSaleNew("XunBao"))
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetCanShowHuoDongSaleNew("XunBao");
        }
    }
    #endregion

    //主页入口和战场入口共用的时间
    public DateTime GetRuKouEndTime()
    {
        return GetBattleEndTime();
    }

    public DateTime GetActiveTime()
    {
        return XunBaoDataService.GetActiveTime();
    }
    #endregion

    #endregion

    #region 清除活动数据 主要调试用

    /// <summary>
    /// Clears stored event data and resets the bindings to match. It relies on InitJiNengBind
    /// having filled JiNengLevelBind, because the indexer below throws for missing keys.
    /// </summary>
    public void ClearEvent()
    {
        XunBaoDataService.DeleteActiveTime();
        XunBaoDataService.DeleteZhanChangBi();
        SetZhanChangBiCountBindData(0);
        XunBaoDataService.DeleteHeiMaoBi();
        XunBaoDataService.DeleteLeiJiHeiMaoBi();
        SetHeiMaoBiCountBindData(0);
        XunBaoDataService.DeleteBaiMaoBi();
        SetBaiMaoBiCountBindData(0);

        //肉鸽余额
        XunBaoDataService.DeleteBattleGetCoin();
        XunBaoDataService.DeleteBattleGetExtraCoin();
        XunBaoDataService.DeleteTodayErWaiCangStatus();
        XunBaoDataService.DeleteLastBattleGetHuoBiCount(false);
        XunBaoDataService.DeleteLastBattleSpecialRewardIsGet(false);

        var enums = Enum.GetValues(typeof(XunBaoJiNengType));
        foreach (XunBaoJiNengType jiNengType in enums)
        {
            //技能等级
            XunBaoDataService.DeleteJiNengLevel(jiNengType);
            // After the stored level is deleted, GetCurJiNengConfig reads the level again and
            // writes level 1 when it equals the JiaFaLao form of 0, so each binding goes back to
            // that config.
            JiNengLevelBind[jiNengType].Value = GetCurJiNengConfig(jiNengType.ToString().JiaFaLao());

            if (jiNengType == XunBaoJiNengType.CangKu)
            {
                // Backpack use is set to 0 directly, because the fish counts are deleted further
                // down without passing through AddYuCount.
                SetBeiBaoValue(0);
                SetBeiBaoCurMax(JiNengLevelBind[jiNengType].Value.NowLevelValue.JieFaLaoZheng());
            }
        }

        //试穿
        XunBaoDataService.DeleteIsTryClothToday();

        //多少鱼
        List<XunBaoYuConfig> yulist = GetYuConfigs();
        for (int i = 0; i < yulist.Count; i++)
        {
            XunBaoDataService.DeleteCangKuYuCount(yulist[i].YuId);
        }

        //上次给收益的时间
        XunBaoDataService.DeleteLastGetGuaJiShouYiTime();

        //fever时间
        {
            XunBaoDataService.DeleteFeverEndTime();
            XunBaoDataService.DeleteNextFeverCanOpenTime();
            XunBaoDataService.DeleteFeverTenEndTime(false);
            XunBaoDataService.DeleteNextFeverTenCanOpenTime(false);
            XunBaoDataService.DeleteBuyFeverTimes(false);
            BuyFeverTimes.Value1 = 0;
            XunBaoDataService.DeleteLastResetBuyFeverTimesDate(false);
        }

        //体力
        XunBaoDataService.DeleteCurTiLi();
        SetTiLiLessBindData(0, false);

        //广告挑战结束时间
        XunBaoDataService.DeleteNextADWingLestTime();

        //进入活动时间
        XunBaoDataService.DeleteJinRuHuoDongTime();

        //清除兑换标记
        var configs = GetCurDuiHuanConfigs();
        for (var node = configs.First; node != null; node = node.Next)
        {
            XunBaoDataService.DeleteYiDuiHuanJiangLi(node.Value.DuiHuanID);
        }

        //fever进入提示重新计算
        XunBaoDataService.DeleteIsRefreshEnterFever();

        //完成兑换情况
        XunBaoDataService.DeleteIsFinishDuiHuan(false);

        //清除折扣信息
        {
            XunBaoDataService.ClearSaleData();
            XunBaoDataService.DeleteSaleBuyTimes(GetDailySaleConfig().SaleID);
            XunBaoDataService.DeleteSaleBuyTimes(GetDailyAdConfig().SaleID);

            var limitConfigs = GetLimitSaleConfigs();
            foreach (var config in limitConfigs)
            {
                XunBaoDataService.DeleteSaleBuyTimes(config.SaleID);
            }

            var dhbConfigs = GetDuiHuanBiSaleConfigs();
            foreach (var config in dhbConfigs)
            {
                XunBaoDataService.DeleteSaleBuyTimes(config.SaleID);
            }

            var zcbConfigs = GetZhanChangBiSaleConfigs();
            foreach (var config in zcbConfigs)
            {
                XunBaoDataService.DeleteSaleBuyTimes(config.SaleID);
            }
        }

        // Setting None makes the next CurGuideSet read load the step from the guide store again.
        CurGuideSet = XunBaoEventGuideState.None;
        BeiBaoIsMax.Value = false;
    }
    #endregion

    #region 肉鸽
    /// <summary>
    /// The interface query always answers false here.
    /// </summary>
    public bool CanUpgradeCangKu()
    {
        return false;
    }

    //今天世船币余额
    public string TodayCanGetBattleCoinByZC()
    {
        // Today's normal allowance left: the daily cap minus the coins already recorded. Example:
        // cap 500, recorded 300 gives 200.
        string GetToDayCanGetBattleCoinByNomarlBtattle()
        {
            int HaDeDianShu = GetGongChangBattleBiMeiTianJiLuNoExtra().JieFaLaoZheng();
            int quDuan = GetMeiRiZuiDaHuoBiCount().JieFaLaoZheng() - HaDeDianShu;

            return quDuan.JiaFaLao();
        }

        string GetToDayCanGetBattleCoinByErWaiCangStatus()
        {
            int HaDeDianShu = GetGongChangBattleBiExtra().JieFaLaoZheng();
            int quDuan = GetMeiRiMaxExtraBattleCount().JieFaLaoZheng() - HaDeDianShu;
            return quDuan.JiaFaLao();
        }

        // When the extra status equals 1111, the extra allowance left is added. Example: extra cap
        // 200, extra recorded 50 gives 150, so 200 + 150 = 350.
        string TodayErWai = XunBaoDataService.GetTodayErWaiCangStatus(true);
        bool IsExi = TodayErWai.JieFaLaoZheng() == 1111;

        if (!IsExi)
        {
            return GetToDayCanGetBattleCoinByNomarlBtattle();
        }
        else
        {
            int ExiCnaGet = GetToDayCanGetBattleCoinByErWaiCangStatus().JieFaLaoZheng();
            int NormalCangStatus = GetToDayCanGetBattleCoinByNomarlBtattle().JieFaLaoZheng();

            return (ExiCnaGet + NormalCangStatus).JiaFaLao();
        }
    }

    //今天已得的货币
    public string GetGongChangBattleBiMeiTianJiLuNoExtra()
    {
        return XunBaoDataService.GetBattleGetCoin(true);
    }

    public string GetGongChangBattleBiExtra()
    {
        return XunBaoDataService.GetBattleGetExtraCoin();
    }

    //每日获取总数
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
        XunBaoDataService.SetTodayErWaiCangStatus(ShiFoKai);
    }

    public string GetToDayEtraBCState()
    {
        return XunBaoDataService.GetTodayErWaiCangStatus(true);
    }

    public GoodsInfo GetBaiMaoBiGoodsInfo()
    {
        return configService.GetBaseConfig().BaiMaoCoinGoodsInfo;
    }
    public GoodsInfo GetHeiMaoBiGoodsInfo()
    {
        return configService.GetBaseConfig().HeiMaoCoinGoodsInfo;
    }


    public bool IsHuoDongReward(string rewardType)
    {
        // Matches any of the three currency goods ids: battle coin, HeiMaoBi or BaiMaoBi.
        return GetHuoBiGoodsInfo().goodListID.Equals(rewardType) || GetHeiMaoBiGoodsInfo().goodListID.Equals(rewardType) || GetBaiMaoBiGoodsInfo().goodListID.Equals(rewardType);
    }

    public void AddHuoDongReward(string rewardType, string rewardCount, string LM, string FFM)
    {
        // Checks the battle coin id first, then HeiMaoBi, then BaiMaoBi; the first match wins and
        // unknown ids are ignored. HeiMaoBi rewards refresh the bound display value at once.
        if (GetHuoBiGoodsInfo().goodListID.Equals(rewardType))
        {
            GaoZhanChangBi(rewardCount, LM, FFM);
        }
        else if (GetHeiMaoBiGoodsInfo().goodListID.Equals(rewardType))
        {
            GaoHeiMaoBi(rewardCount, LM, FFM, true);
        }
        else if (GetBaiMaoBiGoodsInfo().goodListID.Equals(rewardType))
        {
            GaoBaiMaoBi(rewardCount, LM, FFM);
        }
    }

    public string CheckLastBattleSpecialReward()
    {
        string suiJi = "a588";
        int getCount = 0;

        // Reward "a588" counts as not yet received when the statistics service does not list it as
        // owned and the stored marker is different.
        bool isNotGetSuiJi = !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(suiJi) && !(suiJi == XunBaoDataService.GetLastBattleSpecialRewardIsGet(false).JieFaLaoZi());

        if (isNotGetSuiJi)
        {
            getCount = XunBaoDataService.GetLastBattleGetHuoBiCount(false).JieFaLaoZheng();
        }

        // Returns the "a588" id when the last battle's coin count was at least 7,000 and the
        // reward is unclaimed; in every other case it returns "BuYaoZuoBi". Both results go
        // through JiaFaLao.
        return (getCount >= 7000 ? suiJi : "BuYaoZuoBi").JiaFaLao();
    }

    public void SetIsGetLastBattleSpecialReward()
    {
        XunBaoDataService.SetLastBattleSpecialRewardIsGet(("a588").JiaFaLao(), true);
    }

    public GoodsInfo GetHuoBiGoodsInfo()
    {
        return configService.GetBaseConfig().BattleCoinGoodsInfo;
    }

    public GoodsInfo GetChestGoodsInfo()
    {
        return null;
    }

    public string GetHuoBiGamePerfebLuJin()
    {
        return configService.GetXunBaoZhanChangConfig().HuoBiGamePerfebLuJin;
    }

    public string GetCheckPointHuoBiPrefabPath()
    {
        return configService.GetXunBaoZhanChangConfig().CheckPointHuoBiPrefabPath;
    }

    public string GetHuoBiGetParticalLuJin()
    {
        return configService.GetXunBaoZhanChangConfig().HuoBiGetParticalLuJin;
    }

    public string GetChestGetParticalLuJin()
    {
        return configService.GetXunBaoZhanChangConfig().ChestGetParticalLuJin;
    }

    public string GetHuoBiGetAudioKey()
    {
        return configService.GetXunBaoZhanChangConfig().HuoBiGetAudioKey;
    }

    public int GetCheckPoinHuoDongBi(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointHuowenBi;
    }

    public void AddHuoDongCoin(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        //世船币记录
        void AddBattleCoinJiLu()
        {
            // The daily record stops at the normal cap; any overflow goes to the extra record, but
            // only when the extra status equals 1111.
            int MaxCount = GetMeiRiZuiDaHuoBiCount().JieFaLaoZheng();
            int JinTianYiJing = XunBaoDataService.GetBattleGetCoin(false).JieFaLaoZheng() + JMC.JieFaLaoZheng();


            int left = 0;
            int leftExtra = 0;
            // Example: cap 500, recorded 450, JMC 100. The total of 550 exceeds the cap, so 500 is
            // recorded and the overflow is 50. With 20 extra recorded and an extra cap of 200,
            // extra becomes 70.
            if (JinTianYiJing <= MaxCount)
            {
                left = JinTianYiJing;
            }
            else
            {
                left = MaxCount;
                JinTianYiJing -= MaxCount;

                var curError = XunBaoDataService.GetTodayErWaiCangStatus(false);
                if (curError == 1111.JiaFaLao())
                {
                    leftExtra = Mathf.Min(JinTianYiJing + XunBaoDataService.GetBattleGetExtraCoin().JieFaLaoZheng(), GetMeiRiMaxExtraBattleCount().JieFaLaoZheng());
                }
            }

            // Only positive results are written, so a zero result leaves the stored record as it
            // was.
            if (left > 0)
            {
                XunBaoDataService.SetBattleGetCoin(left.JiaFaLao());
            }

            if (leftExtra > 0)
            {
                XunBaoDataService.SetBattleGetExtraCoin(leftExtra.JiaFaLao());
            }
        }

        AddBattleCoinJiLu();

        // The full JMC is credited to the balance regardless of the daily caps, which only limit
        // the records above.
        GaoZhanChangBi(JMC, WoDeMingZi, NiDeMingzi);
        XunBaoDataService.SetLastBattleGetHuoBiCount(JMC, false);

        //增加存钱罐金额，按配置的百分比返还
        int returnPercent = GetCunQianGuanConfig().CunQianReturnMultiple.JieFaLaoZheng();
        // The piggy bank gets a percentage of JMC, rounded with Mathf.RoundToInt. Example: JMC 250
        // at 20 percent gives 50.
        int CunQianCount = Mathf.RoundToInt(JMC.JieFaLaoZheng() * (returnPercent / 100.0f));
        GetCunQianGuanConfig().AddCunQianCount(CunQianCount.JiaFaLao());
    }

    public void AddHuoDongChest(string JMC, string WoDeMingZi, string NiDeMingzi)
    {
        // Returns at once; chests are not granted here.
        return;
    }

    public bool GetIsCanGetChest()
    {
        return configService.GetXunBaoZhanChangConfig().IsCanGetChest;
    }

    public string GetJieSuanBiaoShiName()
    {
        return configService.GetXunBaoZhanChangConfig().JieSuanBiaoShiName;
    }

    public string GetJieSuanModelName()
    {
        return configService.GetXunBaoZhanChangConfig().JieSuanModelName;
    }

    public bool GetIsTryClothToday()
    {
        // Counts as done after the event's fourth day, or once the stored flag is set.
        int trueSatrtDays = XunBaoDataService.GetHuoDongIsStart() ? XunBaoDataService.GetStartDays() : 0;

        return trueSatrtDays > 3 ||
               XunBaoDataService.GetIsTryClothToday();
    }

    public void SetIsTryClothToday()
    {
        XunBaoDataService.SetIsTryClothToday();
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
        // The weapon from HuoDongRoleConfig overrides the local config. A negative value falls
        // back to the default ZuoLuo's UniqueIdInt.
        int value = configService.GetRoleConfig().weapon;
        if (HuoDongRoleConfig != null)
        {
            value = HuoDongRoleConfig.weapon;
        }

        if (value < 0)
        {
            value = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().UniqueIdInt;
        }

        return value;
    }

    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo()
    {
        if (HuoDongRoleConfig != null)
        {
            // The server role config builds a new ModelInfo with its MeiMaoIndex; otherwise the
            // local config's model info is used.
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

    #endregion

    #region 战斗引续
    public ElmeTiaXiaoBaiModule GetBattleXiaoBaiModule()
    {
        // Settings for the battle continuation, passed straight from HuoWenBattleConfig and fixed
        // values.
        return ElmeTiaXiaoBaiModule.WenHaoHeZiBattleNew;
    }

    public int GetCheckPointAddTimes(int currecTravelcount)
    {
        return BrireRel.SingleTon<HuoWenBattleConfig>.ShareSingleTon.GetHuoWenCurrentData(currecTravelcount).CheckpointAddTimes;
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

    public string GetSuiJiHeZiPrefabName()
    {
        return "HuoDongSuiJiZhangAi_new";
    }


    #endregion

    #region 功能 升级
    public bool JiNengLevelUp(string jMType, string vdname, string nName)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Upgrades are refused, with an error log, when the user id is empty or "-1".
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空，盗版升不了级");
            return false;
        }

        var levelCfg = GetCurJiNengConfig(jMType);
        // A null NextLevelData means the top level; nothing is charged.
        if (levelCfg.NextLevelData == null)
        {
            Debug.Log("满级了");
            return false;
        }

        bool result = false;

        {
            // The cost comes from the current level's LevelUpCost. The ZhanChangBi balance is
            // checked before the negative delta is applied.
            int cost = levelCfg.LevelUpCost.JieFaLaoZheng();
            if (NaZhanChangBi().JieFaLaoZheng() >= cost)
            {
                GaoZhanChangBi((cost * -1).JiaFaLao(), vdname, nName);

                XunBaoDataService.ZengJiNengLevel(jMType, levelCfg.NextLevelData.Level);

                // jMType is read back through JieFaLaoZi and turned into the enum value, so the
                // binding for that skill shows NextLevelData at once.
                var type = EnumGetter<XunBaoJiNengType>.GetEnum(jMType.JieFaLaoZi());

                if (TryGetJiNengLevelBind(type, out var bind))
                {
                    bind.Value = levelCfg.NextLevelData;

                    // Upgrading CangKu also raises the backpack maximum shown in the UI.
                    if (type == XunBaoJiNengType.CangKu)
                    {
                        SetBeiBaoCurMax(bind.Value.NowLevelValue.JieFaLaoZheng());
                    }
                }

                result = true;
            }
        }

        return result;
    }

    public XunBaoJiNengConfig GetCurJiNengConfig(string JMType)
    {
        // A stored level equal to the JiaFaLao form of 0 is treated as unset: level 1 is written
        // and used.
        string level = XunBaoDataService.NaJiNengLevel(JMType);
        if (level.Equals(0.JiaFaLao()))
        {
            level = 1.JiaFaLao();
            XunBaoDataService.ZengJiNengLevel(JMType, level);
        }

        XunBaoJiNengType Type = EnumGetter<XunBaoJiNengType>.GetEnum(JMType.JieFaLaoZi());

        XunBaoJiNengConfig result;
        // Each skill type reads its level config from its own table. Any other type throws
        // ArgumentOutOfRangeException.
        switch (Type)
        {
            case XunBaoJiNengType.ChanNeng:
                result = GetChanNengJiNengConfigs(level);
                break;
            case XunBaoJiNengType.YuPu:
                result = GetYuPuJiNengConfigs(level);
                break;
            case XunBaoJiNengType.ShiChang:
                result = GetGuaJiJiNengConfigs(level);
                break;
            case XunBaoJiNengType.ShangYe:
                result = GetShangYeJiNengConfigs(level);
                break;
            case XunBaoJiNengType.CangKu:
                result = GetCangKuJiNengConfigs(level);
                break;
            default:
                throw new ArgumentOutOfRangeException("jiNengType", Type, null);
        }

        return result;
    }

    private XunBaoJiNengConfig GetChanNengJiNengConfigs(string level)
    {
        return configService.GetChanNengJiNengConfigs(level);
    }
    private XunBaoJiNengConfig GetYuPuJiNengConfigs(string level)
    {
        return configService.GetYuPuJiNengConfigs(level);
    }
    private XunBaoJiNengConfig GetGuaJiJiNengConfigs(string level)
    {
        return configService.GetGuaJiJiNengConfigs(level);
    }

    private XunBaoJiNengConfig GetShangYeJiNengConfigs(string level)
    {
        return configService.GetShangYeJiNengConfigs(level);
    }

    private XunBaoJiNengConfig GetCangKuJiNengConfigs(string level)
    {
        return configService.GetCangKuJiNengConfigs(level);
    }

    #endregion

    #region 投资与促销
    //获取投资配置
    public BrownTouZiConfig GetTouZiConfig()
    {
        // Sale settings: configs come from configService, and purchase counts and dates from
        // XunBaoDataService keyed by sale id.
        return configService.GetTouZiConfig();
    }

    public List<XunBaoCuXiaoConfig> GetZhanChangBiSaleConfigs()
    {
        return configService.GetZhanChangBiSaleConfigs();
    }

    public List<XunBaoCuXiaoConfig> GetDuiHuanBiSaleConfigs()
    {
        return configService.GetDuiHuanBiSaleConfigs();
    }

    public List<XunBaoCuXiaoLimitSaleConfig> GetLimitSaleConfigs()
    {
        return configService.GetLimitSaleConfigs();
    }

    public XunBaoCuXiaoDailySaleConfig GetDailySaleConfig()
    {
        return configService.GetDailySaleConfig();
    }

    public XunBaoCuXiaoDailyAdConfig GetDailyAdConfig()
    {
        return configService.GetDailyAdConfig();
    }

    public string GetGouMaiCiShu(int id)
    {
        return XunBaoDataService.GetGouMaiCiShu(id);
    }

    public void AddGouMaiCiShu(int id, string className, string funName)
    {
        // Adds one to the stored purchase count for this sale id.
        int buyTimes = GetGouMaiCiShu(id).JieFaLaoZheng() + 1;
        XunBaoDataService.SetGouMaiCiShu(id, buyTimes.JiaFaLao());
    }

    public void ClearGouMaiCiShu(int id)
    {
        XunBaoDataService.SetGouMaiCiShu(id, 0.JiaFaLao());
    }

    /// <summary>
    /// When the daily sale was last bought before today's reset, its count goes back to 0 and the
    /// purchase date is updated before returning.
    /// </summary>
    public string GetDailySaleBuyTimes()
    {
        var id = GetDailySaleConfig().SaleID;
        //如果不是今天买的，则重置数据
        if (XunBaoDataService.GetIsAfterLastBuySaleDateTime(id))
        {
            string buyTime = 0.JiaFaLao();
            XunBaoDataService.SetGouMaiCiShu(id, buyTime);
            XunBaoDataService.SetLastBuySaleDateTime(id);
            return buyTime;
        }

        return GetGouMaiCiShu(id);
    }

    public bool AllLimitSaleIsBuy()
    {
        // True when every limited sale has reached its BuyTimes, and also when the list is empty.
        var xianshiCuXiaoConfig = GetLimitSaleConfigs();
        bool hasNotBuy = false;
        foreach (var config in xianshiCuXiaoConfig)
        {
            if (GetGouMaiCiShu(config.SaleID).JieFaLaoZheng() < config.BuyTimes.JieFaLaoZheng())
            {
                hasNotBuy = true;
                break;
            }
        }

        return !hasNotBuy;
    }

    //获取当前限时促销结束时间
    public bool TryGetTimeLimitSaleEndTime(out long endTime)
    {
        endTime = 0;
        // No timer while the event is inactive, every limited sale is bought out, the exchange is
        // finished or the battle has ended, or when XunBaoDataService reports no limited-sale
        // slots left.
        if (!IsActiveEvent() || AllLimitSaleIsBuy() || GetIsFinishDuiHuan() || IsEndBattle())
        {
            return false;
        }

        if (!XunBaoDataService.HaveLimitCuXiaoTimes())
        {
            return false;
        }

        endTime = XunBaoDataService.GetXianShiCuXiaoEndTime(false).JieFaLaoChang();
        return true;
    }

    public void AddTimeLimitSaleEndTime(long haoMiao)
    {
        // Pushes the stored limited-sale end time later by the given number of milliseconds.
        var endTime = new DateTime(XunBaoDataService.GetXianShiCuXiaoEndTime(false).JieFaLaoChang());
        XunBaoDataService.SetXianShiCuXiaoEndTime(endTime.AddMilliseconds(haoMiao).Ticks.JiaFaLao(), true);
    }


    public bool StartLimitSale()
    {
        if (AllLimitSaleIsBuy() || GetIsFinishDuiHuan())
        {
            return false;
        }

        // curDay is the number of event start days plus one, or 1 if the event has not started.
        var curDay = XunBaoDataService.GetHuoDongIsStart() ? XunBaoDataService.GetStartDays() : 0;
        curDay++;

        // The first sale's start day is drawn once with RandomEx.ForLoopNext(2, 4) and saved; 0
        // means not drawn yet.
        int firstDay = XunBaoDataService.GetXianShiSaleStartDay(1);
        if (firstDay == 0)
        {
            firstDay = RandomEx.ForLoopNext(2, 4);
            XunBaoDataService.SetXianShiSaleStartDay(1, firstDay, false);
        }

        if (curDay >= firstDay && !XunBaoDataService.GetXianShiSaleIsOpen(1))
        {
            var curSvDateTime = new DateTime(mCurSvTime.JieFaLaoChang());
            // An opened sale lasts 180,000 ms (3 minutes) from now, and its slot is marked open so
            // it cannot open again. Example: curDay 3 and firstDay 3 open sale 1.
            XunBaoDataService.SetXianShiCuXiaoEndTime(curSvDateTime.AddMilliseconds(180000).Ticks.JiaFaLao(), false);
            XunBaoDataService.SetXianShiCuXiaoLastTime(curSvDateTime.Ticks, false);
            XunBaoDataService.SetXianShiSaleIsOpen(1, true, true);

            return true;
        }

        int secDay = XunBaoDataService.GetXianShiSaleStartDay(2);
        if (secDay == 0)
        {
            // The second sale works the same way with its day drawn by ForLoopNext(13, 14). At
            // most one sale opens per call, and the first is checked first.
            secDay = RandomEx.ForLoopNext(13, 14);
            XunBaoDataService.SetXianShiSaleStartDay(2, secDay, false);
        }
        if (curDay >= secDay && !XunBaoDataService.GetXianShiSaleIsOpen(2))
        {
            var curSvDateTime = new DateTime(mCurSvTime.JieFaLaoChang());
            XunBaoDataService.SetXianShiCuXiaoEndTime(curSvDateTime.AddMilliseconds(180000).Ticks.JiaFaLao(), false);
            XunBaoDataService.SetXianShiCuXiaoLastTime(curSvDateTime.Ticks, false);
            XunBaoDataService.SetXianShiSaleIsOpen(2, true, true);

            return true;
        }

        return false;
    }

    public string GetDailyAdShengYuTimes()
    {
        var id = GetDailyAdConfig().SaleID;

        // Three ad claims per day. On a new day the count resets and all 3 are returned; otherwise
        // 3 minus today's purchases, floored at 0.
        int maxTimes = 3;

        //如果需要重置，则重置数量
        if (XunBaoDataService.GetIsAfterLastBuySaleDateTime(id))
        {
            XunBaoDataService.SetGouMaiCiShu(id, 0.JiaFaLao());
            XunBaoDataService.SetLastBuySaleDateTime(id);
        }
        else
        {
            int buyTimes = GetGouMaiCiShu(id).JieFaLaoZheng();
            maxTimes -= buyTimes;
        }

        if (maxTimes < 0)
        {
            maxTimes = 0;
        }

        return maxTimes.JiaFaLao();
    }
    public string GetIsBuyTouZi()
    {
        return XunBaoDataService.GetIsBuyTouZi();
    }

    public void SetIsBuyTouZi()
    {
        XunBaoDataService.SetIsBuyTouZi();
    }

    public void StartTouZiDaoJiShi()
    {
        // Starts the investment timer only once: the end is one day after the current server time.
        if (!XunBaoDataService.IsStartTouZi())
        {
            DateTime dt = new DateTime(mCurSvTime.JieFaLaoChang());
            XunBaoDataService.SetTouZiDaoJiShi(dt.AddDays(1).Ticks.JiaFaLao());
        }
    }

    public string GetTouZiDaoJiShi()
    {
        return XunBaoDataService.GetTouZiDaoJiShi();
    }

    /// <summary>
    /// Investment is paid in BaiMaoBi: its goods id goes through AddHuoDongReward, and the cost
    /// balance is the raw stored BaiMaoBi string.
    /// </summary>
    public string GetTouZiHuoBiName()
    {
        return GetBaiMaoBiGoodsInfo().goodListID;
    }

    public string GetOwnTouZiCostHuoBi()
    {
        return NaBaiMaoBi();
    }

    public void AddTouZiHuoBi(string ADB, string LM, string FFM)
    {
        AddHuoDongReward(GetTouZiHuoBiName(), ADB, LM, FFM);
    }

    public string ZouTiHuoBiBuZuTips()
    {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("CurrencyBuzu");
    }

    public string GetIsBuyCunQianGuan()
    {
        return XunBaoDataService.GetIsBuyCunQianGuan();
    }
    public void SetIsBuyCunQianGuan(string isBuy)
    {
        XunBaoDataService.SetIsBuyCunQianGuan(isBuy);
    }

    public string GetCunQianCount()
    {
        return XunBaoDataService.GetCunQianCount();
    }
    public void SetCunQianCount(string count)
    {
        XunBaoDataService.SetCunQianCount(count);
    }
    #endregion
}
