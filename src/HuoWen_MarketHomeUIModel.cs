/*
 * Runs a prize-wheel screen. A spin costs coins, and it draws weighted random rewards from the
 * items whose stored inventory is still below goodInventory. A coroutine state machine moves a
 * marquee highlight until it lands on the drawn items, and the rewards are then shown through
 * chestPlayingUIManager. Setting current_WhellState starts the cycle: its listener,
 * OnChangeWhellState, runs ChouJiang, which fills list_RandRewardIndex and list_Rewards.
 * IEnumerator_StartAnimation and OpenChest then read and clear those lists. Around the wheel it
 * also wires up the sale, limit-sale, exchange, investment, lucky-gift and ad windows, which all
 * read and write inventory and coins through mHuoWenManager.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using BrireRel;
using Core.Kernel.Cipher;

/// <summary>
/// 货闻市场界面
/// </summary>
public class HuoWen_MarketHomeUIModel : ViewModeBase<HuoWen_MarketHomeUI>, IHuoDongManager
{
    #region 变量
    #region UI物件

    [SerializeField] private HuoWen_SaleWindowUIModel SaleWindow;
    [SerializeField] private HuoWen_LimitSaleWindowUIModel LimitSaleWindow;
    [SerializeField] private HuoWen_DuiHuanPage duiHuanWindow;
    [SerializeField] private HuoWen_Banner Banner;
    [SerializeField] private Animation HuowenBomb;
    [SerializeField] private KvWindow kvWindow;
    [SerializeField] private WeiLaiHeZiUIViewModel heZiUi;
    [SerializeField] private HuoWenTipsWindow tipsWindow;
    /// <summary>
    /// Parent transforms of the wheel slots. The item component is read from each parent's first
    /// child, and its position in this list becomes the item's index, which ChouJiang, OpenChest
    /// and BuyLuckGiftSuccess use to index list_HuoWenItem.
    /// </summary>
    [SerializeField] private List<Transform> list_HuoWenItemPaPa;
    [SerializeField] private ChunJieAdWindow adWindow;
    [SerializeField] private RoleModelDisplayController roleModelDisplayController;

    /// <summary>
    /// Built by InitHuoWenItemList at the start of OnInite. Its Count sets where
    /// currentIndex_LuckWheel wraps, so it must exist before any animation step runs.
    /// </summary>
    private List<HuoWen_MarketHomeUIItem> list_HuoWenItem;

    #endregion

    #region 转动逻辑声明

    /// <summary>
    /// Derived from the first letter of a reward id by GetEquipType. Its ToString value forms the
    /// "SuiPian_" keys that group fragment rewards, and None means the id gets no fragment key.
    /// </summary>
    private enum EquipType
    {
        Hair,
        KuZi,
        ShouTao,
        Weapon,
        Xie,
        YiFu,
        TouXiang,
        Zui,
        None
    }

    /// <summary>
    /// Single draws move from QuickTurning to SelectReward. Multi draws move from
    /// LianChou_QuickTurning to LianChou_SelectReward. Entering either QuickTurning state runs the
    /// actual draw in OnChangeWhellState, so results are fixed before the marquee stops.
    /// </summary>
    private enum WheelState
    {
        idle,
        QuickTurning,//快速转动
        SelectReward,//选中奖励
        LianChou_QuickTurning,//连抽_快速转动
        LianChou_SelectReward//连抽_选中奖励
    }

    private enum WheelButtonState
    {
        StartWheel,
        StopWheel
    }

    /// <summary>
    /// 当前转盘状态
    /// </summary>
    private BindableProperty<WheelState> current_WhellState = new BindableProperty<WheelState>(false, WheelState.idle);

    /// <summary>
    /// 当前按钮状态
    /// </summary>
    private BindableProperty<WheelButtonState> current_WheelButtonState = new BindableProperty<WheelButtonState>(false, WheelButtonState.StartWheel);

    /// <summary>
    /// 抽奖池
    /// </summary>
    private List<int> mLuckPool;

    /// <summary>
    /// 在奖池里的选项的索引
    /// </summary>
    private List<int> InLuckPoolItemUIIndex;

    /// <summary>
    /// 当前用随机数表示用
    /// </summary>
    private int _currentIndex_LuckWheel;
    /// <summary>
    /// Every write is reduced modulo the item count, so stepping past the last slot wraps to the
    /// first. For example, with 12 slots, 11 + 1 becomes 0.
    /// </summary>
    private int currentIndex_LuckWheel
    {
        set
        {
            _currentIndex_LuckWheel = value % list_HuoWenItem.Count;//防止重置抽奖状态时溢出
        }
        get
        {
            return _currentIndex_LuckWheel;
        }
    }

    /// <summary>
    /// 兑换页面
    /// </summary>
    private BindableProperty<bool> mCanDuiHuan = new BindableProperty<bool>(true);

    #endregion

    #region 抽奖相关变量
    /// <summary>
    /// Cost of the current batch. OnChangeHuoWenChouJiangCount writes it, and its listener updates
    /// the cost label.
    /// </summary>
    private BindableProperty<int> HuoWenCost = new BindableProperty<int>(true, -1);

    /// <summary>
    /// Coin balance as displayed. Its listener OnChangeHuoWenCoin tweens the label from the
    /// previously shown value.
    /// </summary>
    private BindableProperty<int> HuoWenCoin = new BindableProperty<int>(true, -1);

    /// <summary>
    /// 能否播放广告
    /// </summary>
    public BindableProperty<bool> mCanWatchAd = new BindableProperty<bool>(true);

    /// <summary>
    /// The count is stored XORed with a key that is redrawn on every write, and _md5_ChouJiangCount
    /// keeps MD5Ex.encrypt of the stored XORed value so every read can check it.
    /// </summary>
    private int _ChouJiangCount;
    private int _ChouJiangCountKey;
    private string _md5_ChouJiangCount = "";
    /// <summary>
    /// 抽奖此数
    /// </summary>
    private int mChouJiangCount
    {
        // Throws if the stored value no longer matches its hash; otherwise XOR with the key
        // returns the plain value. For example, 10 written with key 3 is stored as 9, and 9 ^ 3
        // reads back as 10.
        get
        {
            //验证内存不被更改
            if (_md5_ChouJiangCount != MD5Ex.encrypt(_ChouJiangCount))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return _ChouJiangCount ^ _ChouJiangCountKey;
        }
        set
        {
            // UnityEngine.Random.Range with ints excludes the upper bound, so the key lies in
            // 0..65534.
            _ChouJiangCountKey = UnityEngine.Random.Range(0, 65535);
            _ChouJiangCount = value ^ _ChouJiangCountKey;
            //保存加密后的MD5值(用于检测是否一致)
            _md5_ChouJiangCount = MD5Ex.encrypt(_ChouJiangCount);
            // Every assignment, including OnInite's initial 1 and the clamps in AutoRefreshData,
            // refreshes the multiplier label and HuoWenCost.
            OnChangeHuoWenChouJiangCount(value);
        }
    }
    /// <summary>
    /// Upper bound for a multi-draw batch when BtnClick_GouGou switches to multi mode.
    /// </summary>
    private const int HuoWenChouJiangMaxCount = 10;

	/// <summary>
	/// Seconds the stop slider takes to tween from 1 to 0. When it ends, BtnClick_StopWheel is
	/// called automatically.
	/// </summary>
	private const float duration_Slider = 3;

	/// <summary>
	/// Gate for most sound effects. WatchAD sets it to false while an ad is pending; ad success, ad
	/// failure and OnReadyShowView set it back to true.
	/// </summary>
	private bool needshowYinXiao = true;

	/// <summary>
	/// 货闻里程碑数据
	/// </summary>
	private HuoWenReward_DataContainer HuoWenReward_DataContainer
	{
		// Re-read from the manager on every access, so no copy is kept here.
		get { return mHuoWenManager.RewardData; }
	}

    #endregion

    #region UI
    /// <summary>
    /// Last coin value shown; the coin tween starts from it.
    /// </summary>
    private int _HuoWenCoin;

    /// <summary>
    /// Static, so the limit-sale window opens automatically only once per run, even though
    /// BtnClick_Close destroys this screen and a new instance can be created.
    /// </summary>
    private static bool isShownLimitSaleWindow = false;
    #endregion

    #endregion

    #region BGM
    private const string MarketBGM = "BGM_Eliza";
    #endregion

    #region 奖池
    /// <summary>
    /// UI indices drawn in the current spin, in draw order, and possibly repeated. ChouJiang clears
    /// and refills it, and OpenChest clears it after the reward page.
    /// </summary>
    private List<int> list_RandRewardIndex = new List<int>();

    /// <summary>
    /// Reward id (or "SuiPian_" key) mapped to the total count for the current spin.
    /// </summary>
    private Dictionary<string, int> list_Rewards = new Dictionary<string, int>();

    /// <summary>
    /// Items still drawable during one ChouJiang call, keyed by item index. ChouJiang resets it to
    /// null, and SuiJiYiCi rebuilds it on its first draw.
    /// </summary>
    private Dictionary<int, HuoWen_MarketHomeUIItem> list_CanRandomUIIndex;
    #endregion
    /// <summary>
    /// Same XOR-plus-hash storage as the draw count. It holds the summed, capped inventory written
    /// by RefreshInventory.
    /// </summary>
    private int _totalInventory;
    private int _totalInventoryKey;
    private string _md5_totalInventory = "";
    /// <summary>
    /// 全部都抽完了的次数
    /// </summary>
    private int totalYiChouQu
    {
        get
        {
            //验证内存不被更改
            if (_md5_totalInventory != MD5Ex.encrypt(_totalInventory))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return _totalInventory ^ _totalInventoryKey;
        }
        set
        {
            _totalInventoryKey = UnityEngine.Random.Range(0, 65535);
            _totalInventory = value ^ _totalInventoryKey;
            //保存加密后的MD5值(用于检测是否一致)
            _md5_totalInventory = MD5Ex.encrypt(_totalInventory);
        }
    }
    /// <summary>
    /// Same XOR-plus-hash storage. It holds the sum of every item's goodInventory from
    /// RefreshInventory.
    /// </summary>
    private int _totalStartInventory;
    private int _totalStartInventoryKey;
	private string _md5_totalStartInventory = "";
    /// <summary>
    /// 所有奖励的起始库存
    /// </summary>
    private int totalStartInventory
    {
        get
        {
            //验证内存不被更改
            if (_md5_totalStartInventory != MD5Ex.encrypt(_totalStartInventory))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return _totalStartInventory ^ _totalStartInventoryKey;
        }
        set
        {
            _totalStartInventoryKey = UnityEngine.Random.Range(0, 65535); ;
            _totalStartInventory = value ^ _totalStartInventoryKey;
            //保存加密后的MD5值(用于检测是否一致)
            _md5_totalStartInventory = MD5Ex.encrypt(_totalStartInventory);
        }
    }

    /// <summary>
    /// Resolved through the service factory on every access; nothing is cached.
    /// </summary>
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    private HuoWen_Manager mHuoWenManager => JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager();

    #region 生命周期

    /// <summary>
    /// Takes child 0 of each parent, so every parent in list_HuoWenItemPaPa needs at least one
    /// child.
    /// </summary>
    private void InitHuoWenItemList()
    {
        list_HuoWenItem = new List<HuoWen_MarketHomeUIItem>();
        for (int index = 0; index < list_HuoWenItemPaPa.Count; index++)
        {
            list_HuoWenItem.Add(list_HuoWenItemPaPa[index].GetChild(0).GetComponent<HuoWen_MarketHomeUIItem>());
        }
    }

    /// <summary>
    /// Re-reads the coin balance, then branches on whether every item is full. If so, it hides the
    /// spin buttons, stops the marquee, shows full progress and marks the wheel finished once.
    /// Otherwise it recomputes totals, clamps the batch size, shows progress and restarts the idle
    /// marquee.
    /// </summary>
    public override void AutoRefreshData()
    {
        HuoWenCoin.Value = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi());
        if (IsAllUIItemDone())
        {
            mUIView.ShowButtonParent(false);
            StopAnimation();
            mUIView.SetTotalInventoryValue(1);
            if (!mHuoWenManager.IsChouFinish())
                mHuoWenManager.SetChouFinish(true);
            mCanDuiHuan.Value = true;
        }
        else
        {
            mUIView.ShowButtonParent(true);
            RefreshInventory();
            //2024情人节，抽奖后抽奖数量变化，单独处理抽奖次数的最大值
            int checkChouCount = totalStartInventory - totalYiChouQu;
            if (mChouJiangCount > checkChouCount)
                mChouJiangCount = checkChouCount;
            // The float cast avoids integer division. For example, 45 / 50.0 gives 0.9 instead of
            // 0.
            mUIView.SetTotalInventoryValue(totalYiChouQu / (float)totalStartInventory);
            StartAnimation(WheelState.idle);
            mCanDuiHuan.Value = mHuoWenManager.IsEndBattle();
        }
    }

    /// <summary>
    /// The item list is built first because InitUIItem and the wheel index depend on it. Listeners
    /// are added before mChouJiangCount is set to 1, so that first write already fills the cost
    /// label.
    /// </summary>
    protected override void OnInite()
    {
        InitHuoWenItemList();
        current_WhellState.AddEvent(OnChangeWhellState);
        current_WheelButtonState.AddEvent(OnChangeWheelButtonState);
        HuoWenCost.AddEvent(mUIView.SetLabCost);
        HuoWenCoin.AddEvent(OnChangeHuoWenCoin);
        mCanDuiHuan.AddEvent(mUIView.ShowDuiHuanButton, -1, true);
        mChouJiangCount = 1;
        totalYiChouQu = 0;
        totalStartInventory = 0;
        // Applies the idle wheel and start-button visuals directly instead of waiting for a value
        // change.
        OnChangeWhellState(WheelState.idle);
        OnChangeWheelButtonState(WheelButtonState.StartWheel);
        InitUIItem();

        // Shared close callback for child windows. It puts the Android back button back on this
        // screen's close handler when they close.
        Action TempActionSetAndroidBackBtn = SetAndroidBackBtn;

        SaleWindow.SetWatchAdCallBack(BtnClick_FreeAD);
        SaleWindow.SetOnClickTouZi(OnClickTouZi);
        SaleWindow.SetOnBuyLuckGiftSuccessCallback(BuyLuckGiftSuccess);

        SaleWindow.InitNormalSale(OnBuyNormalSuccess);
        SaleWindow.InitDailySale(OnBuyDailySaleSuccess);
        SaleWindow.InitTouZiWindow();
        SaleWindow.HideView();

        LimitSaleWindow.InitSaleItem(mHuoWenManager.HuoWenLimitSaleDatas, OnBuyLimitSaleSuccess);
        LimitSaleWindow.HideView();
        tipsWindow.HideTipsWindow();
        duiHuanWindow.Initialize();
        // Exchange items receive a per-config lookup of times already used, the purchase handler
        // and the handler for raising the pending times.
        duiHuanWindow.InitDuiHuanItems(mHuoWenManager.GetDuiHuanConfig(), (config) => mHuoWenManager.GetDuiHuanTimes(config.ID), ClickDuiHuanItemCallBack, windowItem => OnClickAddDuiHuanTimes(windowItem));
        duiHuanWindow.SetCloseWindowCallBack(TempActionSetAndroidBackBtn);
        duiHuanWindow.DoHide();


        mUIView.ShowSaleButtonRedPoint(mHuoWenManager.HaveRedPoint());

        heZiUi.SetCunQianGuanConfig(mHuoWenManager.GetCunQianGuanConfig());
        heZiUi.SetOnCloseHeZiPopup(TempActionSetAndroidBackBtn);
        // A successful reward from this popup refreshes coins, inventory and progress through
        // AutoRefreshData.
        heZiUi.SetOnGetRewardSuccess(AutoRefreshData);
        heZiUi.SetRefreshDianQuanCount(null);
        heZiUi.SetHeZiRewardGetWay("GongChangSalePageUIViewModel");
        heZiUi.ShowView();

        kvWindow.ShowGobjWindow(false);
        adWindow.SetActiveEx(false);

        Banner.InitBannerBtn(ClickBannerBtn);
        roleModelDisplayController.HideView();

    }
    #region 货闻触发新手引导

    /// <summary>
    /// Swaps the UI music for the market track and sets GuidePanleSFX.StopALLNoise, which
    /// BtnClick_Close sets back to false.
    /// </summary>
    protected override void OnReadyShowView()
    {
        mAudioService.StopUIBGM();
        mAudioService.PlayBGM(MarketBGM);
		mAudioService.PlaytAudio("SFX_Window_Inform", 1f, false);
		GuidePanleSFX.StopALLNoise = true;
		needshowYinXiao = true;
	}

	#endregion 
    /// <summary>
    /// The first time the screen is opened, the local flag is saved and the banner role model is
    /// shown, with CheckElmeTia deferred until it closes. Later opens run the check directly. The
    /// back button is registered in both cases.
    /// </summary>
    protected override void OnAfterShowView()
    {
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetIsOpenedHuoWen())
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetIsOpenedHuoWen();
            Banner.ShowRoleModel(CheckElmeTia);
        }
        else
        {
            CheckElmeTia();
        }
        SetAndroidBackBtn();
    }

    /// <summary>
    /// While the guide module is not complete, it starts the next step (current step + 1) and
    /// passes itself as the completion callback, so steps run one after another. Once the guide is
    /// done, it shows either the ad window or the limit-sale state.
    /// </summary>
    private void CheckElmeTia()
    {
        // 检查小白大姐姐教程
        if (!ElmeTiaNeiHan.GetXiaoBaiAllWan(mHuoWenManager.GetXiaoBaiModule()))
        {
            int xiaoBaiSte = ElmeTiaNeiHan.GetXiaoBaiSte(mHuoWenManager.GetXiaoBaiModule());
            var jinxBlaBlaBlaModelInfo = mHuoWenManager.GetJinxBlaBlaBlaModelInfo();
            var blaBlaDuiHuaName = mHuoWenManager.GetBlaBlaDuiHuaName();
            GuideStepInvoker.StartGuideByChangeEquip(mHuoWenManager.GetXiaoBaiModule(), xiaoBaiSte + 1, jinxBlaBlaBlaModelInfo, blaBlaDuiHuaName, null, CheckElmeTia);
        }
        else
        {
            if (!CheckNeedShowAdWindow())
            {
                // Reached only when no ad window opened. When the ad window does open, its close
                // callback calls RefreshLimitSale instead.
                RefreshLimitSale();
            }
        }
    }
    #endregion

    private bool CheckNeedShowAdWindow()
    {
        // The ad window needs both the manager's permission and a lifetime draw count of at least
        // 30.
        if (mHuoWenManager.CanPopupAdWindow() && mHuoWenManager.GetChouCount() >= 30)
        {
            ShowChunJieAdWindow();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 计算货闻库存.
    /// <para>注意:不要直接计算货闻库存,因为已领取的料理礼包不可能会再次领取,而且当前界面不知道是否有已领取的奖励</para>
    /// </summary>
    private void RefreshInventory()
    {
        int now = 0;
        int target = 0;
        foreach (HuoWen_MarketHomeUIItem uiItem in list_HuoWenItem)
        {
            HuoWenReward_DataContainer.HuoWenReward_Item data = uiItem.huoWenReward_Item;
            target += data.goodInventory;
            int nowInventory = mHuoWenManager.Get_Inventory(data.keyInventory);
            if (nowInventory > data.goodInventory) nowInventory = data.goodInventory;
            now += nowInventory;
        }
        totalYiChouQu = now;
        totalStartInventory = target;
    }

    /// <summary>
    /// Sets up each slot from the manager's key list, indexed by position, so list_HuoWenItem needs
    /// at least that many entries. Slots that are not yet full and have a positive LuckPool add
    /// LuckPool copies of their UIIndex to mLuckPool.
    /// </summary>
    private void InitUIItem()
    {
        mLuckPool = new List<int>();
        InLuckPoolItemUIIndex = new List<int>();
        var curChouItemKeyInventoryList = mHuoWenManager.GetCurChouItemKeyInventoryList();
        var listCount = curChouItemKeyInventoryList.Length;
        for (int i = 0; i < listCount; i++)
        {
            HuoWen_MarketHomeUIItem box = list_HuoWenItem[i];

            HuoWenReward_DataContainer.HuoWenReward_Item TempInventoryData = HuoWenReward_DataContainer.dic_InventoryReward[curChouItemKeyInventoryList[i]];
            int nowInventory = mHuoWenManager.Get_Inventory(TempInventoryData.keyInventory);

            bool isDone = TempInventoryData.goodInventory <= nowInventory;

            box.Init(TempInventoryData, i);
            box.SetIsDone(isDone);
            box.SetYiChouQu(nowInventory);

            if (isDone)
                continue;

            if (TempInventoryData.LuckPool > 0)
            {
                InLuckPoolItemUIIndex.Add(TempInventoryData.UIIndex);
                for (int j = 0; j < TempInventoryData.LuckPool; j++)
                {
                    mLuckPool.Add(TempInventoryData.UIIndex);
                }
            }
        }
        // Pads the pool with -1 up to 2000 entries. For example, pools of 100 and 50 give 150 real
        // entries and 1850 blanks, so one random pick hits an item with a chance of 150/2000.
        // Larger pools are not padded.
        for (int i = mLuckPool.Count; i < 2000; i++)
        {
            mLuckPool.Add(-1);//防止空奖池
        }
        mLuckPool.RandomSort();
    }

    /// <summary>
    /// Blanks matching entries to -1 instead of removing them, so the pool size and the odds of
    /// every other entry stay the same. The UIIndex is also dropped from InLuckPoolItemUIIndex,
    /// where each item appears once.
    /// </summary>
    public void RemoveLuckPool(int UIIndex)
    {
        for (int index = 0; index < mLuckPool.Count; index++)
        {
            if (mLuckPool[index] == UIIndex)
            {
                mLuckPool[index] = -1;
            }
        }
        InLuckPoolItemUIIndex.Remove(UIIndex);
    }

    /// <summary>
    /// Re-reads stored inventory into every slot's full flag and drawn count. It runs after
    /// lucky-gift rewards, which write inventory outside the spin flow.
    /// </summary>
    private void RefreshRewardItem()
    {
        //刷新货闻库
        foreach (HuoWen_MarketHomeUIItem uiItem in list_HuoWenItem)
        {
            HuoWenReward_DataContainer.HuoWenReward_Item data = uiItem.huoWenReward_Item;

            int nowInventory = mHuoWenManager.Get_Inventory(data.keyInventory);

            bool isDone = data.goodInventory <= nowInventory;

            uiItem.SetIsDone(isDone);
            uiItem.SetYiChouQu(nowInventory);
        }
    }

    /// <summary>
    /// 是否所有的货闻历程碑都抽满了
    /// </summary>
    /// <returns></returns>
    private bool IsAllUIItemDone()
    {
        bool isDone = true;

        foreach (HuoWen_MarketHomeUIItem uiItem in list_HuoWenItem)
        {
            if (uiItem.huoWenReward_Item.goodInventory > mHuoWenManager.Get_Inventory(uiItem.huoWenReward_Item.keyInventory))
            {
                isDone = false;
                break;
            }
        }

        return isDone;
    }

    #region 逻辑事件

    /// <summary>
    /// Listener for current_WhellState, triggered by IEnumerator_StartAnimation when it writes the
    /// state.
    /// </summary>
    private void OnChangeWhellState(WheelState wheelState)
    {
        switch (wheelState)
        {
            case WheelState.idle:
                current_WheelButtonState.Value = WheelButtonState.StartWheel;
                break;
            case WheelState.QuickTurning:
                current_WheelButtonState.Value = WheelButtonState.StopWheel;
                // The single draw happens here, before the marquee starts turning fast.
                ChouJiang(1);
                if (list_Rewards.Count > 0)
                {
                    List<JinxReward> TempDuplicateRewardlist = new List<JinxReward>();
                    foreach (KeyValuePair<string, int> rewardItem in list_Rewards)
                    {
                        TempDuplicateRewardlist.Add(new JinxReward { rewardType = rewardItem.Key, rewardCount = rewardItem.Value });
                        // This one reward id brings an extra companion reward with count 1. The
                        // list is saved to the chest manager now and shown later by OpenChest.
                        if (rewardItem.Key == "FD_zui00_9")
                            TempDuplicateRewardlist.Add(new JinxReward { rewardType = "FD_zui01_9", rewardCount = 1 });
                    }
                    chestPlayingUIManager.chestPlayingUIManagerInstance.SetAndSaveJinxduplicateRewardlist(TempDuplicateRewardlist);
                    HuoWen_Manager.Log($"抽中奖励：{list_RandRewardIndex[0]}", list_HuoWenItem[list_RandRewardIndex[0]]);
                }
                // Resets the stop slider to full and tweens it to 0 over duration_Slider. The
                // previous tween is killed first, so only one auto-stop callback is pending.
                mUIView.SetStopWheelSlider(1);
                mUIView.KillTweenSlider();
                mUIView.StartStopWheelSliderDOValue(0, duration_Slider, BtnClick_StopWheel);
                HuowenBomb.Stop("DevioXin-iDel");
                HuowenBomb.Play("HuoWenModleBomb");

                break;
            case WheelState.SelectReward:
                // The slider tween is killed so BtnClick_StopWheel is not called again after the
                // player already stopped the wheel.
                current_WheelButtonState.Value = WheelButtonState.StartWheel;
                mUIView.KillTweenSlider();
                break;
            case WheelState.LianChou_QuickTurning:
                current_WheelButtonState.Value = WheelButtonState.StopWheel;
                // The batch size is read once, so the draw uses the value that BtnClick_StartWheel
                // already charged for.
                int chouJiangCount = mChouJiangCount;
                ChouJiang(chouJiangCount);
                if (list_Rewards.Count > 0)
                {
                    List<JinxReward> TempDuplicateRewardlist = new List<JinxReward>();
                    foreach (KeyValuePair<string, int> rewardItem in list_Rewards)
                    {
                        TempDuplicateRewardlist.Add(new JinxReward { rewardType = rewardItem.Key, rewardCount = rewardItem.Value });
                        if (rewardItem.Key == "FD_zui00_9")
                            TempDuplicateRewardlist.Add(new JinxReward { rewardType = "FD_zui01_9", rewardCount = 1 });
                    }
                    chestPlayingUIManager.chestPlayingUIManagerInstance.SetAndSaveJinxduplicateRewardlist(TempDuplicateRewardlist);
                }
                mUIView.SetStopWheelSlider(1);
                mUIView.KillTweenSlider();
                mUIView.StartStopWheelSliderDOValue(0, duration_Slider, BtnClick_StopWheel);
                HuowenBomb.Stop("DevioXin-iDel");
                HuowenBomb.Play("HuoWenModleBomb");
                break;
            case WheelState.LianChou_SelectReward:
                current_WheelButtonState.Value = WheelButtonState.StartWheel;
                mUIView.KillTweenSlider();
                break;
        }
    }

    /// <summary>
    /// Shows the start or stop button and toggles MyButton.isFreeze, which blocks other buttons
    /// while the wheel spins.
    /// </summary>
    private void OnChangeWheelButtonState(WheelButtonState state)
    {
        switch (state)
        {
            case WheelButtonState.StartWheel:
                mUIView.ShowButtonStartWheel(true);
                mUIView.ShowButtonStopWheel(false);
                MyButton.isFreeze = false;
                break;

            case WheelButtonState.StopWheel:
                mUIView.ShowButtonStartWheel(false);
                mUIView.ShowButtonStopWheel(true);
                MyButton.isFreeze = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Tweens the label over 0.5 seconds from the last shown value, then stores the new value as
    /// the start for the next tween.
    /// </summary>
    private void OnChangeHuoWenCoin(int count)
    {
        mUIView.TweenHuoWenBiCount(_HuoWenCoin, count, 0.5f);
        _HuoWenCoin = count;
        duiHuanWindow.RefreshHuoWenCountLab(count);
    }

    /// <summary>
    /// A multiplier label appears only for batches above 1. Cost is the unit cost times the count;
    /// for example, a unit of 100 and a count of 10 show 1000.
    /// </summary>
    private void OnChangeHuoWenChouJiangCount(int count)
    {
        if (count > 1)
        {
            mUIView.SetLabelGougouCount("x" + count.ToString());
            mUIView.ShowLianChouGouGou(true);
        }
        else
        {
            mUIView.SetLabelGougouCount("");
            mUIView.ShowLianChouGouGou(false);
        }
        HuoWenCost.Value = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.GetHuoWenCost()) * count;
    }

    /// <summary>
    /// 刷新时限折扣按钮,优惠倒计时
    /// </summary>
    private void RefreshLimitSale(Action onShowWindow = null)
    {
        if (mHuoWenManager.TryGetTimeLimitSaleEndTime(out DateTime endTime))
        {
            mUIView.ShowLimitSaleButton(true);
            mUIView.SetLimitSaleButtonDaoJiShi(endTime, () => mUIView.ShowLimitSaleButton(false));
            LimitSaleWindow.SetSaleEndTime(endTime);
            if (!isShownLimitSaleWindow)
            {
                isShownLimitSaleWindow = true;
                RealOpenLimitSaleWindow();
                onShowWindow?.Invoke();
            }
        }
        else
        {
            mUIView.ShowLimitSaleButton(false);
        }
    }

    /// <summary>
    /// Points the Android back button at BtnClick_Close. Child windows call this when they close,
    /// so back returns to closing this screen.
    /// </summary>
    private void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(BtnClick_Close);
    }

    /// <summary>
    /// If coins fall short, the exchange page is hidden and the sale window opens; closing the sale
    /// window reopens the exchange page. Otherwise coins are deducted with the caller names for
    /// logging, times are recorded, and the reward is the base count times the pending times (for
    /// example, 5 × 3 = 15). The screen stays hidden until the reward page closes.
    /// </summary>
    private void ClickDuiHuanItemCallBack(HuoWen_DuiHuanItem targetItem)
    {
        int chouJiangBi = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi());
        if(chouJiangBi < targetItem.mCurDuiHuanCost)
        {
            duiHuanWindow.DoHide();
            RealOpenSaleWindow(duiHuanWindow.DoShow);
            return;
        }
        mHuoWenManager.GaoChouJiangBi(FaLaoHuHang.JiaFaLao(-targetItem.mCurDuiHuanCost), nameof(HuoWen_MarketHomeUIModel),nameof(ClickDuiHuanItemCallBack));
        mHuoWenManager.AddDuiHuanTimes(targetItem.mConfig.ID, targetItem.WillDuiHuanTimes);
        int leftGev = chouJiangBi - targetItem.mCurDuiHuanCost;
        HuoWenCoin.Value = leftGev;
        JinxReward huoWenDuiHuanReward = new JinxReward { rewardType = targetItem.mConfig.DuiHuanReward.rewardType, rewardCount = targetItem.mConfig.DuiHuanReward.rewardCount * targetItem.WillDuiHuanTimes };
        FlurryStatisticsGame.HuoWen_DuiHuanGetReward(huoWenDuiHuanReward, chouJiangBi, targetItem.mCurDuiHuanCost, leftGev);
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(huoWenDuiHuanReward, () =>
        {
            targetItem.RefreshDuiHuanTimes(mHuoWenManager.GetDuiHuanTimes(targetItem.mConfig.ID));
            mUIView.DoShow();
        }, GetRewardWay.HuoWen);
        mUIView.DoHide();
    }

    /// <summary>
    /// A negative maximum means no limit on times. Otherwise the pending times go up only while
    /// below both the remaining times and the affordable times. For example, a maximum of 5 with 3
    /// used leaves 2; 250 coins at a cost of 100 afford 2; so pending times rise from 1 to 2 and
    /// then stop.
    /// </summary>
    private void OnClickAddDuiHuanTimes(HuoWen_DuiHuanItem targetItem)
    {
        HuoWenDuiHuanConfig config = targetItem.mConfig;
        if (config.MaxDuiHuanTimes < 0)
        {
            targetItem.WillDuiHuanTimes++;
        }
        else
        {
            int leftDuiHuanTimes = config.MaxDuiHuanTimes - mHuoWenManager.GetDuiHuanTimes(config.ID);
            if (targetItem.WillDuiHuanTimes < leftDuiHuanTimes)
            {
                int canDuiHuanTimes = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi()) / config.DuiHuanCost;
                if (targetItem.WillDuiHuanTimes < canDuiHuanTimes)
                {
                    targetItem.WillDuiHuanTimes++;
                }
            }
        }
    }
    #endregion

    #region 相关方法
    /// <summary>
    /// The close callback runs the optional action and then restores the back button. The
    /// investment countdown is started before CanTouZi is checked, so the check sees the current
    /// countdown state.
    /// </summary>
    private void RealOpenSaleWindow(Action OnCloseSaleWindow = null)
    {
        SaleWindow.SetCloseWindowCallBack(() =>
        {
            OnCloseSaleWindow?.Invoke();
            SetAndroidBackBtn();
        });
        SaleWindow.SetIsBuyLuckyGift(mHuoWenManager.IsBuyLuckGift(), CheckNeedShowLcukGift());
        SaleWindow.InitAdButton();
        SaleWindow.ShowView();

        mHuoWenManager.StartTouZiDaoJiShi();
        bool TempCanTouZi = mHuoWenManager.CanTouZi();
        SaleWindow.SetCanTouZi(TempCanTouZi);
        if (TempCanTouZi)
            SaleWindow.SetTouZiDaoJiShi(mHuoWenManager.GetTouZiEndTime());
    }

    /// <summary>
    /// StartAnimation runs after AutoRefreshData, so the idle marquee restarts even when
    /// AutoRefreshData stopped it for a finished wheel.
    /// </summary>
    private void ResetPage()
    {
        mUIView.DoShow();
        AutoRefreshData();
        CheckNeedShowAdWindow();
        StartAnimation();
    }

    /// <summary>
    /// Returns null for ids that map to EquipType.None. Otherwise it returns a "SuiPian_" reward
    /// with the same count.
    /// </summary>
    private JinxReward GetSuiPianReward(JinxReward TempReward)
    {
        JinxReward TempSuiPianReward = new JinxReward();
        EquipType TempEquipType = GetEquipType(TempReward.rewardType);
        if (TempEquipType == EquipType.None)
        {
            return null;
        }
        else
        {
            TempSuiPianReward.rewardType = "SuiPian_" + TempEquipType.ToString();
            TempSuiPianReward.rewardCount = TempReward.rewardCount;
        }
        return TempSuiPianReward;
    }

    /// <summary>
    /// Matching on the first letter ignores case. An E id is further split by its last character:
    /// 0, 1, 2 and 3 map to YiFu, ShouTao, KuZi and Xie, and any other last character gives None.
    /// Unmatched letters and an empty string also give None.
    /// </summary>
    private EquipType GetEquipType(string RewardName)
    {
        EquipType TempEquipType = EquipType.None;
        if (RewardName.StartsWith("W") || RewardName.StartsWith("w"))
        {
            TempEquipType = EquipType.Weapon;
        }
        else if (RewardName.StartsWith("E") || RewardName.StartsWith("e"))
        {
            switch (RewardName.Substring(RewardName.Length - 1, 1))
            {
                case "0":
                    TempEquipType = EquipType.YiFu;
                    break;
                case "1":
                    TempEquipType = EquipType.ShouTao;
                    break;
                case "2":
                    TempEquipType = EquipType.KuZi;
                    break;
                case "3":
                    TempEquipType = EquipType.Xie;
                    break;
            }
        }
        else if (RewardName.StartsWith("H") || RewardName.StartsWith("h"))
        {
            TempEquipType = EquipType.Hair;
        }
        else if (RewardName.StartsWith("A") || RewardName.StartsWith("a"))
        {
            TempEquipType = EquipType.TouXiang;
        }
        else if (RewardName.StartsWith("F") || RewardName.StartsWith("f"))
        {
            TempEquipType = EquipType.Zui;
        }

        return TempEquipType;
    }

    /// <summary>
    /// Hides this screen while the reward page is open. When the page closes, it shows the screen
    /// again and then runs the caller's follow-up.
    /// </summary>
    private void OnBuySaleSuccess(JinxReward reward, Action OnCloseChestUI)
    {
        mUIView.DoHide();
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward, () =>
        {
            mUIView.DoShow();
            OnCloseChestUI?.Invoke();
        }, null, GetRewardWay.HuoWen);
    }

    /// <summary>
    /// Marks the daily sale as bought today, then counts the purchase. The reward is RewardCount
    /// with no bonus.
    /// </summary>
    private void OnBuyDailySaleSuccess(HuoWen_SaleData saleData)
    {
        this.mHuoWenManager.SetTodayIsBuyDailySale(saleData.SaleID);
        this.mHuoWenManager.AddBuySaleTimes(saleData.SaleID);
        JinxReward reward = new JinxReward
        {
            rewardType = saleData.goodListID,
            rewardCount = saleData.RewardCount
        };
        FlurryStatisticsGame.HuoWen_GetCoin($"sale_{saleData.SaleID}", saleData.RewardCount);
        FlurryStatisticsGame.HuoWen_BuySale(saleData.SaleID, this.mHuoWenManager.GetBuySaleTimes(saleData.SaleID));
        OnBuySaleSuccess(reward, AutoRefreshData);
    }

    private void OnBuyNormalSuccess(HuoWen_SaleData saleData)
    {
        // The times bought are read before the increment, so the bonus applies while earlier
        // purchases are below MaxSongTimes. For example, with MaxSongTimes 1, only the first
        // purchase (BuyTimes 0) gets SongRewardCount.
        int BuyTimes = this.mHuoWenManager.GetBuySaleTimes(saleData.SaleID);
        this.mHuoWenManager.AddBuySaleTimes(saleData.SaleID);
        int TempRewardCount = saleData.RewardCount;
        if (BuyTimes < saleData.MaxSongTimes)
            TempRewardCount += saleData.SongRewardCount;
        JinxReward reward = new JinxReward
        {
            rewardType = saleData.goodListID,
            rewardCount = TempRewardCount
        };
        FlurryStatisticsGame.HuoWen_GetCoin($"sale_{saleData.SaleID}", TempRewardCount);
        FlurryStatisticsGame.HuoWen_BuySale(saleData.SaleID, this.mHuoWenManager.GetBuySaleTimes(saleData.SaleID));
        OnBuySaleSuccess(reward, AutoRefreshData);
    }

    /// <summary>
    /// Limit-sale rewards always include SongRewardCount. After the reward page closes, the button
    /// and window are hidden once every limit sale is bought.
    /// </summary>
    private void OnBuyLimitSaleSuccess(HuoWen_SaleData saleData)
    {
        this.mHuoWenManager.AddBuySaleTimes(saleData.SaleID);
        this.mHuoWenManager.SetSaleIsBuy(saleData.SaleID);
        JinxReward reward = new JinxReward
        {
            rewardType = saleData.goodListID,
            rewardCount = saleData.RewardCount + saleData.SongRewardCount,
        };
        FlurryStatisticsGame.HuoWen_GetCoin($"sale_{saleData.SaleID}", saleData.RewardCount);
        FlurryStatisticsGame.HuoWen_BuySale(saleData.SaleID, this.mHuoWenManager.GetBuySaleTimes(saleData.SaleID));
        OnBuySaleSuccess(reward, () =>
        {
            AutoRefreshData();
            if (mHuoWenManager.AllLimitSaleIsBuy())
            {
                mUIView.ShowLimitSaleButton(false);
                LimitSaleWindow.HideView();
            }
        });
    }

    /// <summary>
    /// Freezes buttons and shows the wait indicator for SDKADTotalManager.ADwaitTime, then asks for
    /// the ad. Sounds stay muted through needshowYinXiao until success or failure sets it back to
    /// true.
    /// </summary>
    private IEnumerator WatchAD(Action SuccessCallBack)
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        mAudioService.StopAudio(SFX_Ding2);
        needshowYinXiao = false;
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() => WatchADSucc(SuccessCallBack), WatchADFail, ADWeiZhi.EasyRebirth);
    }

    string HomeBGAudio => "BGM_UIJinx";

    /// <summary>
    /// Uses up one ad view and shows the red point only while views remain. The reward is a random
    /// coin count from 400 to 999, since the int Range upper bound is excluded. Coins and progress
    /// refresh when the reward page closes.
    /// </summary>
    private void WatchADSucc(Action SuccessCallBack)
    {
        needshowYinXiao = true;
        mUIView.DoHide();
        iDelZouMaSFX();
        mHuoWenManager.AD_ReduceGetTime();
        mUIView.ShowSaleButtonRedPoint(mHuoWenManager.GetWatchADGetItemTime() > 0);
        SuccessCallBack?.Invoke();
        JinxReward reward = new JinxReward() { rewardType = mHuoWenManager.GetGoodsInfoId(), rewardCount = UnityEngine.Random.Range(400, 1000) };
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(reward, () => { mUIView.DoShow(); AutoRefreshData(); }, GetRewardWay.HuoWen);
        FlurryStatisticsGame.HuoWen_GetCoin("AD", reward.rewardCount);
    }

    /// <summary>
    /// Only turns sound effects back on; no reward is given.
    /// </summary>
    private void WatchADFail(string msg = "")
    {

       needshowYinXiao = true;

    }

    #endregion

    #region 全局音效

    private const string SFX_Window_Inform = "SFX_Window_Inform";
    /// <summary>
    /// 货闻--转动
    /// </summary>
    private const string SFX_Ding = "SFX_Ding";
    private const string SFX_Ding2 = "SFX_Ding2";
    /// <summary>
    /// 货闻--斩中
    /// </summary>
    private const string SFX_AOE = "SFX_AOE";
    /// <summary>
    /// 货闻--人声反馈概率购买成功
    /// </summary>
    private const string SFX_Buy_Succeed = "SFX_Buy_Succeed";

    /// <summary>
    /// 货闻--斩中人声反馈(使用斩中共享音效)
    /// </summary>
    private const string SFX_BINGO = "SFX_BINGO";

    /// <summary>
    /// 货闻--中奖稀有等别反馈
    /// </summary>
    private const string SFX_Super = "SuperVo";

    private const string SaleAdjustLogEvent = "692vw0";

    /// <summary>
    /// Stops and restarts the tick so rapid steps retrigger it instead of stacking. Unlike the
    /// other effects, it ignores needshowYinXiao.
    /// </summary>
    private void ZouMaSFX()
    {
        mAudioService.StopAudio(SFX_Ding);
        mAudioService.PlaytAudio(SFX_Ding, 1, false);
    }

    private void iDelZouMaSFX()
    {
        if(needshowYinXiao)
        mAudioService.PlayYinXiao(SFX_Ding2, 0.5f);
    }

    /// <summary>
    /// Plays the hit sound and the purchase voice when a spin starts, but only while sounds are
    /// enabled.
    /// </summary>
    private void StartZouMaSFX()
    {
        if (needshowYinXiao) { 
        mAudioService.StopAudio(SFX_AOE);
        mAudioService.PlaytAudio(SFX_AOE, 1, false);
        mAudioService.StopAudio(SFX_Buy_Succeed);
        mAudioService.PlaytAudio(SFX_Buy_Succeed, 1, false);
        }
    }

    /// <summary>
    /// Normal-reward landing: the hit sound plus the voice line, each stopped first so they
    /// restart.
    /// </summary>
    private void GetZouMaSFX()
    {
        if (needshowYinXiao) { 
        mAudioService.StopAudio(SFX_AOE);
        mAudioService.PlaytAudio(SFX_AOE, 1, false);
        mAudioService.StopYuYin(SFX_BINGO);
        mAudioService.PlayYuYin(SFX_BINGO, 1);
        }
    }

    /// <summary>
    /// Landing on an item flagged IsSuper plays this instead of GetZouMaSFX.
    /// </summary>
    private void SuperSFX()
    {
        if (needshowYinXiao) { 
        mAudioService.StopAudio(SFX_Super);
        mAudioService.PlayYinXiao(SFX_Super, 1);
        }
    }

    #endregion

    #region 按钮事件

    /// <summary>
    /// The cost is the unit cost times the batch size. If coins fall short, the sale window opens
    /// and nothing else happens. The draw count is added before the state change, so SuiJiYiCi's
    /// weight choice already counts this spin.
    /// </summary>
    protected void BtnClick_StartWheel()
    {
        int needCost = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.GetHuoWenCost()) * mChouJiangCount;
        int chouJiangBi = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi());
        if (chouJiangBi < needCost)
        {
            RealOpenSaleWindow();
            mAudioService.PlaytAudio(SFX_Window_Inform, 1, false);
            return;
        }

        StartZouMaSFX();
        mHuoWenManager.AddChouCount(mChouJiangCount);
        mHuoWenManager.GaoChouJiangBi(FaLaoHuHang.JiaFaLao(-needCost), nameof(HuoWen_MarketHomeUIModel), nameof(BtnClick_StartWheel));
        int leftGev = chouJiangBi - needCost;
        HuoWenCoin.Value = leftGev;

        if (mChouJiangCount > 1)
        {
            // Batches above 1 use the multi-draw states, and the analytics tag is "1" for multi
            // and "0" for single.
            StartAnimation(WheelState.LianChou_QuickTurning);
            FlurryStatisticsGame.HuoWen_UseCoin("1", needCost);
        }
        else
        {
            StartAnimation(WheelState.QuickTurning);
            FlurryStatisticsGame.HuoWen_UseCoin("0", needCost);
        }
    }

    /// <summary>
    /// Called by the stop button or by the end of the slider tween.
    /// </summary>
    private void BtnClick_StopWheel()
    {
        StartAnimation(mChouJiangCount > 1 ? WheelState.LianChou_SelectReward : WheelState.SelectReward);
    }

    /// <summary>
    /// Restores the UI music and the guide noise flag, destroys this object, then invokes the close
    /// callback stored by ShowHuoDong.
    /// </summary>
    private void BtnClick_Close()
    {
        mAudioService.StopBGM(MarketBGM);
        mAudioService.PlayUIBGM();
        HideView();
		GuidePanleSFX.StopALLNoise = false;
        Destroy(gameObject);
        mOnCloseWindow?.Invoke();
    }
	
	protected void BtnClick_OpenTipsWindow()
	{
		tipsWindow.ShowTipsWindow(HuoWenTipsWindow.TipsType.EventTips, SetAndroidBackBtn);
        mAudioService.PlaytAudio(SFX_Window_Inform, 1, false);
    }

    protected void BtnClick_OpenGaiLvWindow()
    {
        tipsWindow.ShowTipsWindow(HuoWenTipsWindow.TipsType.GaiLvTips, SetAndroidBackBtn);
    }

    protected void BtnClick_OpenSaleWindow()
    {
        RealOpenSaleWindow(null);
    }

    protected void BtnClick_OpenLimitSaleWindow()
    {
        RealOpenLimitSaleWindow(null);
    }

    private void RealOpenLimitSaleWindow(Action OnCloseLimitSaleWindow = null)
    {
        LimitSaleWindow.SetCloseWindowCallBack(() =>
        {
            OnCloseLimitSaleWindow?.Invoke();
            SetAndroidBackBtn();
        });
        LimitSaleWindow.ShowView();
    }

    protected void BtnClick_ShowFirstRecharge()
    {
    }

    protected void BtnClick_ShowTotalAmount()
    {
        // Passes ResetPage and an action that hides this screen to the popup.
        JinxCommonPopup.jinxCommonPopupInstance.ShowTotalAmount(ResetPage, () => mUIView.DoHide());
    }

    /// <summary>
    /// Clears pending exchange counts before showing the page, so every visit starts from zero.
    /// </summary>
    private void BtnClick_ShowDuiHuanWindow()
    {
        duiHuanWindow.ResetAllItemDuiHuanCount();
        duiHuanWindow.DoShow();
        mAudioService.PlaytAudio(SFX_Window_Inform, 1, false);
    }

    /// <summary>
    /// With ad views left, the popup offers two paths: the delayed ad coroutine, or a direct call
    /// to WatchADSucc. They tell the sale window true and false respectively when refreshing ad
    /// times. With none left, a notice is shown.
    /// </summary>
    private void BtnClick_FreeAD()
    {
        if (mHuoWenManager.GetWatchADGetItemTime() > 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                StopCoroutine("WatchAD");
                StartCoroutine(WatchAD(() => SaleWindow.RefreshAdTimes(true)));
            }, () => WatchADSucc(() => SaleWindow.RefreshAdTimes(false)));
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("YR_DUIHUAN_NEXTAY");
        }
    }

    /// <summary>
    /// 点击一下自动切换TenGou/DanChou
    /// </summary>
    protected void BtnClick_GouGou()
    {
        // Ignored unless the wheel is idle, so the batch size cannot change mid-spin.
        if (current_WhellState.Value != WheelState.idle)
            return;

        if (mChouJiangCount > 1)
        {
            mChouJiangCount = 1;
        }
        else
        {

            // Multi mode takes the smaller of the remaining draws and 10. For example, 4 remaining
            // gives a batch of 4.
            int checkChouCount = totalStartInventory - totalYiChouQu;
            mChouJiangCount = Mathf.Min(checkChouCount, HuoWenChouJiangMaxCount);
        }
    }
    #endregion

    #region 货闻动画
    /// <summary>
    /// The coroutine is started by name so StopAnimation can stop it by that name; stopping first
    /// keeps only one marquee loop running.
    /// </summary>
    private void StartAnimation(WheelState wheelState = WheelState.idle)
    {
        StopAnimation();
        StartCoroutine("IEnumerator_StartAnimation", wheelState);
    }

    private void StopAnimation()
    {
        StopCoroutine("IEnumerator_StartAnimation");
    }

    /// <summary>
    /// Writes the state first, which fires OnChangeWhellState and, for the turning states, the
    /// draw. The loop then re-reads current_WhellState on every pass, so a state written elsewhere
    /// changes its behaviour mid-loop. Waits are created once and reused. Each StartAnimation call
    /// restarts this method, which resets lianChou_CurrentIndex to 0.
    /// </summary>
    private IEnumerator IEnumerator_StartAnimation(WheelState wheelState)
    {
        current_WhellState.Value = wheelState;
        HuoWen_Manager.Log("当前状态：" + wheelState.ToString());
        var waitForSeconds_ZoumadengHuowenGet = new WaitForSeconds(1.85f);
        var waitForSeconds_Idle = new WaitForSeconds(0.5f);
        var waitForFixedUpdate = new WaitForFixedUpdate();
        var waitForSeconds_LianChou = new WaitForSeconds(0.2f);
        var waitForSeconds_LianChouIdle = new WaitForSeconds(1f);
        var waitForSeconds_LianChouGet = new WaitForSeconds(1.5f);
        int lianChou_CurrentIndex = 0;
        while (true)
        {
            switch (current_WhellState.Value)
            {
                case WheelState.idle:
                    // Idle marquee: moves one slot every 0.5 seconds.
                    HuoWen_MarketHomeUIItem listitem = list_HuoWenItem[currentIndex_LuckWheel];
                    listitem.Animation.Stop();
                    listitem.Animation.Play("ZouMaDengHuoweniDel");
                    yield return waitForSeconds_Idle;
                    currentIndex_LuckWheel++;
                    break;
                // Fast turning moves one slot per fixed update, with a tick each step.
                case WheelState.QuickTurning:
                    HuoWen_MarketHomeUIItem listitem_una = list_HuoWenItem[currentIndex_LuckWheel];
                    listitem_una.Animation.Stop();
                    listitem_una.Animation.Play("ZouMaDengHuowen");
                    ZouMaSFX();
                    yield return waitForFixedUpdate;
                    currentIndex_LuckWheel++;
                    break;
                case WheelState.SelectReward:
                    MyButton.isFreeze = true;
                    HuoWen_MarketHomeUIItem SelectReward_HuoWenItem = list_HuoWenItem[currentIndex_LuckWheel];
                    // A single spin keeps stepping until the highlight reaches the first drawn
                    // index. It then plays the get animation and sound, waits 1.85 seconds, opens
                    // the chest and ends.
                    if (currentIndex_LuckWheel == list_RandRewardIndex[0])
                    {
                        SelectReward_HuoWenItem.Animation.Stop();
                        SelectReward_HuoWenItem.Animation.Play("ZoumadengHuowenGet");
                        SelectReward_HuoWenItem.ChouOnce(false);
                        if (SelectReward_HuoWenItem.huoWenReward_Item.IsSuper)
                        {
                            SuperSFX();
                        }
                        else GetZouMaSFX();
                        yield return waitForSeconds_ZoumadengHuowenGet;
                        OpenChest();
                        yield break;
                    }
                    SelectReward_HuoWenItem.Animation.Stop();
                    SelectReward_HuoWenItem.Animation.Play("ZouMaDengHuowen");
                    ZouMaSFX();
                    yield return waitForFixedUpdate;
                    currentIndex_LuckWheel++;
                    break;
                case WheelState.LianChou_QuickTurning:
                    HuoWen_MarketHomeUIItem selectReward_HuoWenItem = list_HuoWenItem[currentIndex_LuckWheel];
                    selectReward_HuoWenItem.Animation.Stop();
                    selectReward_HuoWenItem.Animation.Play("ZouMaDengHuowen");
                    ZouMaSFX();
                    yield return waitForFixedUpdate;
                    currentIndex_LuckWheel++;
                    break;
                case WheelState.LianChou_SelectReward:
                    MyButton.isFreeze = true;

                    // A multi spin jumps straight to each drawn index, 0.2 seconds apart. After
                    // the last one it waits 1 second, plays the group animation on every drawn
                    // slot, waits 1.5 seconds and opens the chest. For example, 10 draws take
                    // about 2 + 1 + 1.5 = 4.5 seconds.
                    if (lianChou_CurrentIndex < list_RandRewardIndex.Count)
                    {
                        currentIndex_LuckWheel = list_RandRewardIndex[lianChou_CurrentIndex];
                        HuoWen_MarketHomeUIItem lianChousSelectReward_HuoWenItem = list_HuoWenItem[currentIndex_LuckWheel];
                        lianChousSelectReward_HuoWenItem.Animation.Stop();
                        lianChousSelectReward_HuoWenItem.Animation.Play("ZoumadengHuowenGet");
                        lianChousSelectReward_HuoWenItem.ChouOnce(true);
                        if (lianChousSelectReward_HuoWenItem.huoWenReward_Item.IsSuper)
                        {
                            SuperSFX();
                        }
                        else
                        {
                            GetZouMaSFX();
                        }
                        yield return waitForSeconds_LianChou;
                        lianChou_CurrentIndex++;
                    }
                    else
                    {
                        yield return waitForSeconds_LianChouIdle;
                        foreach (int index in list_RandRewardIndex)
                        {
                            list_HuoWenItem[index].Animation.Play("ZouMaDengHuowenManyGet");
                        }
                        yield return waitForSeconds_LianChouGet;
                        OpenChest();
                        yield break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 不会大量精确计算，抽完就是库存全部被抽完
    /// </summary>
    /// <param name="count"></param>
    private void ChouJiang(int count)
    {
        list_CanRandomUIIndex = null;
        list_RandRewardIndex.Clear();
        list_Rewards.Clear();

        if (IsAllUIItemDone())
        {
            HuoWen_Manager.Log("所有库存都没了，不需要抽奖了");
            return;
        }
        for (int i = 0; i < count; i++)
        {
            int randomIndex = SuiJiYiCi(out bool isChouFinish);
            list_RandRewardIndex.Add(randomIndex);
            HuoWenReward_DataContainer.HuoWenReward_Item data = list_HuoWenItem[randomIndex].huoWenReward_Item;
            // A fragment draw that does not complete its item adds RewardCount to the item's
            // "SuiPian_" type key. A fragment item whose id maps to None adds nothing.
            if (data.IsSuiPian && isChouFinish == false)
            {
                EquipType EquipType = GetEquipType(data.goodInfoId);
                if (EquipType != EquipType.None)
                {
                    string SuiPianKey = "SuiPian_" + EquipType.ToString();
                    if (list_Rewards.ContainsKey(SuiPianKey))
                        list_Rewards[SuiPianKey] += FaLaoHuHang.JieFaLaoZheng(data.RewardCount);
                    else
                        list_Rewards.Add(SuiPianKey, FaLaoHuHang.JieFaLaoZheng(data.RewardCount));
                }
            }
            else
            {
                // A draw that completes an item, or any non-fragment equipment draw, removes that
                // type's fragment key and adds the item id once; TryAdd skips an id already
                // present. The fragment key depends only on EquipType, so items of one type share
                // a single entry.
                EquipType EquipType = GetEquipType(data.goodInfoId);
                if (EquipType != EquipType.None)
                {
                    string SuiPianKey = "SuiPian_" + EquipType.ToString();
                    list_Rewards.Remove(SuiPianKey);
                    list_Rewards.TryAdd(data.goodInfoId, 1);
                    FlurryStatisticsGame.HuoWen_ChouJiangGetRewared(data.goodInfoId, 1, mHuoWenManager.GetChouCount());
                }
                else
                {
                    // Non-equipment rewards accumulate. For example, two draws of an item with
                    // count 50 give 100 under its id.
                    int rewardCount = FaLaoHuHang.JieFaLaoZheng(data.RewardCount);
                    if (list_Rewards.ContainsKey(data.goodInfoId))
                        list_Rewards[data.goodInfoId] += rewardCount;
                    else
                        list_Rewards.Add(data.goodInfoId, rewardCount);
                    FlurryStatisticsGame.HuoWen_ChouJiangGetRewared(data.goodInfoId, rewardCount, mHuoWenManager.GetChouCount());
                }
            }
        }
    }

    /// <summary>
    /// Unfreezes buttons. If the spin produced rewards, it hides this screen and shows the saved
    /// reward list, running the local cleanup when that page closes; otherwise it runs the cleanup
    /// at once.
    /// </summary>
    private void OpenChest()
    {
        MyButton.isFreeze = false;
        if (list_Rewards.Count > 0)
        {
            mUIView.DoHide();
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(OnCloseChestUI);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPageNotSaveRewardList(GetRewardWay.HuoWen);
        }
        else
        {
            OnCloseChestUI();
        }

        void OnCloseChestUI()
        {
            // Sorting groups repeated indices so each slot is reset once. For example, [3, 7, 3]
            // becomes [3, 3, 7], and only 3 and 7 are processed.
            list_RandRewardIndex.Sort();
            int lastIndex = -1;
            foreach (int index in list_RandRewardIndex)
            {
                if (lastIndex == index)
                    continue;
                lastIndex = index;
                HuoWen_MarketHomeUIItem uiItem = list_HuoWenItem[index];
                bool isDone = uiItem.huoWenReward_Item.goodInventory <= mHuoWenManager.Get_Inventory(uiItem.huoWenReward_Item.keyInventory);
                uiItem.Animation.Stop();
                uiItem.Reset_ChouJiangGetCount();
                uiItem.SetIsDone(isDone);
            }
            // ResetPage runs before the lists are cleared, and nothing in it reads them.
            ResetPage();
            list_RandRewardIndex.Clear();
            list_Rewards.Clear();
        }
    }

    /// <summary>
    /// 一次随机
    /// </summary>
    /// <param name="isChouFinish">这一次抽奖是否让某个款项抽空了</param>
    /// <returns></returns>
    private int SuiJiYiCi(out bool isChouFinish)
    {
        if (list_CanRandomUIIndex == null)
        {
            list_CanRandomUIIndex = new Dictionary<int, HuoWen_MarketHomeUIItem>();
            for (int i = 0; i < list_HuoWenItem.Count; i++)
            {
                HuoWen_MarketHomeUIItem uiItem = list_HuoWenItem[i];
                if (uiItem.huoWenReward_Item.goodInventory > mHuoWenManager.Get_Inventory(uiItem.huoWenReward_Item.keyInventory))
                {
                    //如果库存还没达到目标值，就可以随机到
                    list_CanRandomUIIndex.Add(uiItem.index, uiItem);
                }
            }
        }

        HuoWen_MarketHomeUIItem[] list_canRandomHuoWenItem = list_CanRandomUIIndex.Values.ToArray();
        HuoWen_MarketHomeUIItem uiItem1;
        int ItemCount = list_canRandomHuoWenItem.Length;
        float[] list_Weight = new float[ItemCount];
        for (int i = 0; i < ItemCount; i++)
        {
            uiItem1 = list_canRandomHuoWenItem[i];

            // NormalWeight applies once the lifetime draw count reaches the item's ChouCount;
            // before that, LimitedWeight applies. For example, ChouCount 50 with 30 draws uses
            // LimitedWeight.
            int LimitedChouCount = uiItem1.huoWenReward_Item.ChouCount;
            if (mHuoWenManager.GetChouCount() >= LimitedChouCount)
            {
                list_Weight[i] = uiItem1.huoWenReward_Item.NormalWeight;
                HuoWen_Manager.Log($"UIIndex:{uiItem1.index}是正常权重:{list_Weight[i]}");
            }
            else
            {
                list_Weight[i] = uiItem1.huoWenReward_Item.LimitedWeight;
                HuoWen_Manager.Log($"UIIndex:{uiItem1.index}是受限制权重:{list_Weight[i]}");
            }
        }
        HuoWen_MarketHomeUIItem randUIItem = RandomEx.Random_Weight(list_canRandomHuoWenItem, list_Weight);//随机
        int randomIndex = randUIItem.index;
        isChouFinish = false;
        //计算抽出数量
        int gep = mHuoWenManager.Get_Inventory(randUIItem.huoWenReward_Item.keyInventory) + 1;
        mHuoWenManager.Set_Inventory(randUIItem.huoWenReward_Item.keyInventory, gep);
        //如何抽出数量满了就从库中移除
        if (randUIItem.huoWenReward_Item.goodInventory <= gep)
        {
            isChouFinish = true;
            list_CanRandomUIIndex.Remove(randomIndex);
        }
        return randomIndex;
    }
    #endregion

    #region 购买态度
    /// <summary>
    /// Rejected if the investment is already used or coins fall short. Otherwise the reward is base
    /// plus extra in the goods id, the collected flag is set before coins are deducted, and the
    /// coin label updates after the reward page closes.
    /// </summary>
    private void OnClickTouZi()
	{
		if (!mHuoWenManager.CanTouZi())
		{
			JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("yitouzi");
			return;
        }
        int TouZiCost = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.GetTouZiConfig().TouZiCost);
        if (FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi()) < TouZiCost)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("CurrencyBuzu");
            return;
        }
        // 发放奖励，保存投资过必得奖励标识
        int TouZiRewardBase = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.GetTouZiConfig().TouZiReturnBase);
        int TouZiRewardExtra = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.GetTouZiConfig().TouZiReturnExtra);
        JinxReward TouZiReward = new JinxReward { rewardType = mHuoWenManager.GetGoodsInfoId(), rewardCount = TouZiRewardBase + TouZiRewardExtra };
        mHuoWenManager.SetYiLingQuTouZi();
        mHuoWenManager.GaoChouJiangBi(FaLaoHuHang.JiaFaLao(-TouZiCost), nameof(HuoWen_MarketHomeUIModel), nameof(OnClickTouZi));
        SaleWindow.SetCanTouZi(false);
        mUIView.DoHide();
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(TouZiReward, () =>
        {
            HuoWenCoin.Value = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi());
            mUIView.DoShow();
        }, GetRewardWay.Normal);
    }

    /// <summary>
    /// Passed to the sale window as the lucky gift's availability flag. It sums the remaining
    /// inventory of luck-pool items and compares the sum to the gift's fragment count. For example,
    /// 2 + 3 remaining against a count of 4 returns true.
    /// </summary>
    private bool CheckNeedShowLcukGift()
	{
		if (InLuckPoolItemUIIndex == null || InLuckPoolItemUIIndex.Count == 0)
        {
            return false;
        }
        int nowCanGetSuiPianNumber = 0;
        int canFuPianNumber = 0;
        for (int i = 0; i < InLuckPoolItemUIIndex.Count; i++)
        {
            var inventoryReward = list_HuoWenItem[InLuckPoolItemUIIndex[i]].huoWenReward_Item;
            canFuPianNumber = (inventoryReward.goodInventory - mHuoWenManager.Get_Inventory(inventoryReward.keyInventory));
            nowCanGetSuiPianNumber += canFuPianNumber;
        }
        return nowCanGetSuiPianNumber >= mHuoWenManager.GetXingYLBSPCount();
    }
    /// <summary>
    /// 购买货闻碎片礼包
    /// </summary>
    private void BuyLuckGiftSuccess()
    {
        int randomIndex = mLuckPool[UnityEngine.Random.Range(0, mLuckPool.Count)];
        if (randomIndex >= 0)//奖池里有部件
        {
            HuoWenReward_DataContainer.HuoWenReward_Item inventoryReward = list_HuoWenItem[randomIndex].huoWenReward_Item;
            string key = inventoryReward.keyInventory;
            int nowInventory = mHuoWenManager.Get_Inventory(key);
            //部件又没抽满
            if (nowInventory < inventoryReward.goodInventory)
            {
                mHuoWenManager.Set_Inventory(key, inventoryReward.goodInventory);
                List<JinxReward> TempRewardList = new List<JinxReward>();
                JinxReward reward = new JinxReward { rewardType = inventoryReward.goodInfoId, rewardCount = FaLaoHuHang.JieFaLaoZheng(inventoryReward.RewardCount) };

                TempRewardList.Add(reward);
                if (reward.rewardType.Equals("FD_zui00_9"))
                    TempRewardList.Add(new JinxReward { rewardType = "FD_zui01_9", rewardCount = 1 });
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(TempRewardList, () =>
                {
                    mUIView.DoShow();
                    AutoRefreshData();
                    RefreshRewardItem();
                }, null, GetRewardWay.HuoWen);
                mUIView.DoHide();
                return;
            }
        }
        //奖池里部件都已经抽满了
        GetSuiPian();

        void GetSuiPian()
        {
            Dictionary<string, int> TempDuplicateRewardDictionary = new Dictionary<string, int>();
            //碎片是要给玩家的
            string SuiPianKey;
            int giveReward_Count = mHuoWenManager.GetXingYLBSPCount();
            // The counter advances only when a fragment is actually given; slots found full are
            // dropped without counting. For example, with a count of 3 and one slot 2 short, the
            // first pass gives a fragment, the second completes the slot (its fragment key is
            // replaced by the item), and the third moves to another slot.
            for (int i = 0; i < giveReward_Count;)
            {
                //缺的东西
                int giveRewardIndex = UnityEngine.Random.Range(0, InLuckPoolItemUIIndex.Count);
                int giveReward_UIIndex = InLuckPoolItemUIIndex[giveRewardIndex];
                HuoWenReward_DataContainer.HuoWenReward_Item item = list_HuoWenItem[giveReward_UIIndex].huoWenReward_Item;
                //一直给碎片，直到全部清零：如果还没获得足够碎片的话，且库存在减少。
                int lightInventory = mHuoWenManager.Get_Inventory(item.keyInventory);
                if (lightInventory >= item.goodInventory)
                {
                    InLuckPoolItemUIIndex.Remove(giveReward_UIIndex);
                    continue;
                }
                SuiPianKey = "SuiPian_" + GetEquipType(item.goodInfoId).ToString();
                lightInventory++;
                mHuoWenManager.Set_Inventory(item.keyInventory, lightInventory);
                if (lightInventory >= item.goodInventory)
                {
                    TempDuplicateRewardDictionary.Remove(SuiPianKey);
                    TempDuplicateRewardDictionary.Add(item.goodInfoId, 1);
                    InLuckPoolItemUIIndex.Remove(giveReward_UIIndex);
                }
                else if (TempDuplicateRewardDictionary.ContainsKey(SuiPianKey))
                {
                    TempDuplicateRewardDictionary[SuiPianKey] += 1;
                }
                else
                {
                    TempDuplicateRewardDictionary.Add(SuiPianKey, 1);
                }

                i++;
            }
            List<JinxReward> TempRewardList = new List<JinxReward>();
            JinxReward giveRruit;
            foreach (KeyValuePair<string, int> item in TempDuplicateRewardDictionary)
            {
                giveRruit = new JinxReward { rewardType = item.Key, rewardCount = item.Value };
                TempRewardList.Add(giveRruit);
                if (giveRruit.rewardType.Equals("FD_zui00_9"))
                    TempRewardList.Add(new JinxReward { rewardType = "FD_zui01_9", rewardCount = 1 });
            }
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(TempRewardList, () =>
            {
                mUIView.DoShow();
                AutoRefreshData();
                RefreshRewardItem();
            }, null, GetRewardWay.HuoWen);
            mUIView.DoHide();
        }
    }

    /// <summary>
    /// Hides the sale window while the tips are open and shows it again when they close.
    /// </summary>
    private void ShowLuckTipsWindow()
    {
        SaleWindow.HideView();
        tipsWindow.ShowTipsWindow(HuoWenTipsWindow.TipsType.LuckGiftTips, () => SaleWindow.ShowView());
        mAudioService.PlaytAudio(SFX_Window_Inform, 1, false);
    }
    #endregion
    /// <summary>
    /// When the window closes, back is handed to this screen again.
    /// </summary>
    private void ClickShowKvWindow()
    {
        kvWindow.ShowWindow(() =>
        {
            SetAndroidBackBtn();
        });
    }

    private Action mOnCloseWindow;
    /// <summary>
    /// Interface entry point. The close callback is stored for BtnClick_Close, and the show
    /// callback runs before the view opens.
    /// </summary>
    public void ShowHuoDong(Action onShowWindow, Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        onShowWindow?.Invoke();
        ShowView();
    }

    #region 超级作弊窗口
    /// <summary>
    /// Closing the window marks it finished, restores the back button and refreshes the limit sale,
    /// which takes the place of CheckElmeTia's RefreshLimitSale call.
    /// </summary>
    private void ShowChunJieAdWindow()
    {
        Action ClickChunJieAdAction = ClickChunJieAd;
        adWindow.ShowWindow(() =>
        {
            mHuoWenManager.SetIsFinishAdWindow();
            SetAndroidBackBtn();
            RefreshLimitSale();
        }, ClickChunJieAdAction);
    }

    /// <summary>
    /// Started by name so a repeated click can stop the pending run before starting again.
    /// </summary>
    private void ClickChunJieAd()
    {
        string TempCoroutineKey = "WatchChunJieAD";
        StopCoroutine(TempCoroutineKey);
        StartCoroutine(TempCoroutineKey);
    }

    /// <summary>
    /// Same wait-then-ad pattern as WatchAD. On success, the reward is the checked icon if the user
    /// does not own it yet, and a fixed 3000 of the other currency if they do. Coins and progress
    /// refresh after the reward page closes.
    /// </summary>
    private IEnumerator WatchChunJieAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            needshowYinXiao = true;
            iDelZouMaSFX();
            List<JinxReward> rewardDatas = new List<JinxReward>();
            if (JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a554"))
            {
                rewardDatas.Add(new JinxReward { rewardType = "SinCoin", rewardCount = 3000 });
            }
            else
            {
                rewardDatas.Add(new JinxReward { rewardType = "a554", rewardCount = 1 });
            }
            mUIView.DoHide();
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardDatas, () =>
            {
                HuoWenCoin.Value = FaLaoHuHang.JieFaLaoZheng(mHuoWenManager.NaChouJiangBi());
                mUIView.DoShow();
                adWindow.FinishAdCloseWindow();
                AutoRefreshData();
            }, null, GetRewardWay.Normal);
        }, WatchADFail, ADWeiZhi.EasyRebirth);
    }
    #endregion
    
    /// <summary>
    /// Awaits InitModelDisplay before any setter is called. Being async void, it returns to the
    /// banner at the first await, and exceptions are not passed back to the caller.
    /// </summary>
    private async void ClickBannerBtn(BuildRoleModelInfo mModelInfo,string SuitName,string IconName,Action closeWindow)
    {
        await roleModelDisplayController.InitModelDisplay();
        roleModelDisplayController.SetRoleModelInfo(mModelInfo,false);
        roleModelDisplayController.ShowGetButton(false);
        roleModelDisplayController.SetSuitName(SuitName);
        roleModelDisplayController.SetIcon(IconName);
        roleModelDisplayController.SetIntro("");
        roleModelDisplayController.SetOnCloseWindow(() =>
        {
            SetAndroidBackBtn();
            closeWindow?.Invoke();
        });
        roleModelDisplayController.ShowModelDisplay(null,null);
    }
}
