/*
 * Builds and runs the market page. InitItem awaits each section in a fixed order and pulls pooled
 * prefabs into gridContainer: the sign-in panel, the promotion row, limited-sale banners, the
 * daily diamond offer, the free chest, the no-ad gift and finally the configurable goods rows. A
 * goods row click goes to Onclick, which records the item's realmoneytype and count in two
 * tamper-checked fields, and then to Buy, which routes by cost type to coin, diamond, ad or
 * billing handling. Coin, diamond and billing successes end in PaySuccess, which reads the
 * recorded moneytype to grant the reward and then resets it, while ad-based items call their own
 * success methods. Update drives the free chest countdown every half second while isRunning is
 * set.
 */
using Core.Kernel.Cipher;
using Newtonsoft.Json;
using BrireRel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using UnityEngine;
using Debug = UnityEngine.Debug;
/// <summary>
/// Expects gridContainer, ZhuaYiHa and ZiDongDuiQi to be assigned in the inspector, since every
/// builder attaches rows to the first and RefreshListPosDuiQi dereferences the other two.
/// </summary>
public class JinxMarketSale : MonoBehaviour
{
    /// <summary>
    /// Parent of every pooled row this component creates; each row is attached with AddChildEx as
    /// soon as it is fetched, so the awaits in InitItem set the order in which rows are added.
    /// </summary>
    [SerializeField]
    private Transform gridContainer;

    /// <summary>
    /// RefreshListPosDuiQi sets this scroll view's pivot to top left and resets it.
    /// </summary>
    [SerializeField]
    private UIScrollView ZhuaYiHa;
    /// <summary>
    /// Repositioned by RefreshListPosDuiQi and, one frame later, by DelayRestDuiQiJianGe.
    /// </summary>
    [SerializeField]
    private ZiDongDuiqiUITable ZiDongDuiQi;



    /// <summary>
    /// Goods rows, reused by position across InitMarketCoin calls; FindgoodsitemsGameobject
    /// iterates it directly, so lookups assume InitMarketCoin has already created the list.
    /// </summary>
    private List<JinxMarketItemBar> goodsitemsList = null;
    /// <summary>
    /// Null means the limited-sale banners have not been built; IniteSaleGift uses that as its
    /// only-once guard, and RefreshSaleItemBuyButton walks it.
    /// </summary>
    private List<IMarketSaleBannerUIViewModel> SaleitemList = null;
    /// <summary>
    /// ShowUnlockReward shows these rewards only when the list is non-null and has at least one
    /// entry.
    /// </summary>
    private List<JinxReward> MarketSaleReward = null;
    /// <summary>
    /// Holds the last daily diamond row created; being non-null also stops InitDailyDiamondSale
    /// from building its rows again.
    /// </summary>
    private JinxMarketDailyDiamondItemBar dailyDiamondSale = null;
    /// <summary>
    /// Backing value for the purchase in progress, keyed by realmoneytype; it must only be changed
    /// through the moneytype setter so its check value stays in step.
    /// </summary>
    private string _moneytype = "";
    /// <summary>
    /// Each read recomputes MD5Ex.encrypt of the backing value and throws if the result differs
    /// from the value stored at the last set, so any direct write to _moneytype makes the next read
    /// fail.
    /// </summary>
    private string moneytype
    {
        get
        {
            if (!_md5_moneytype.Equals(MD5Ex.encrypt(_moneytype)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _moneytype;
        }

        set
        {
            _moneytype = value;
            // The check value is refreshed in the same setter, which keeps the pair consistent
            // after every assignment.
            _md5_moneytype = MD5Ex.encrypt(_moneytype);
        }
    }
    /// <summary>
    /// Both fields start empty without going through the setter; Start assigns through the setter
    /// so the check value is computed before Onclick or PaySuccess reads it.
    /// </summary>
    private string _md5_moneytype = "";


    /// <summary>
    /// Amount string of the item being bought, guarded exactly like moneytype; PaySuccess and
    /// BuyGoldenTicksSuccess parse it with int.Parse, so for those items it must hold digits.
    /// </summary>
    private string _count = "";
    /// <summary>
    /// Same read check as moneytype: a mismatch between MD5Ex.encrypt(_count) and _md5_count throws
    /// on read.
    /// </summary>
    private string count
    {
        get
        {
            if (!_md5_count.Equals(MD5Ex.encrypt(_count)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _count;
        }

        set
        {
            _count = value;
            _md5_count = MD5Ex.encrypt(_count);
        }
    }
    private string _md5_count = "";

    /// <summary>
    /// These look the service up through the shared factory on every access instead of caching it.
    /// </summary>
    JinxUserInfoService m_mgrUserInfo => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    ITimeService gmTime => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
    AdvertisingCollectionServiceImpl advertisingCollectionService => JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService();
    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    /// <summary>
    /// Public and static, so other code can read or change it; 60*60 gives 3600 seconds.
    /// </summary>
    public static int limitDiamondTimeSecond = 3600; //60*60s

    /// <summary>
    /// Routing both empty values through their setters makes each stored check value match its
    /// backing field before the first purchase.
    /// </summary>
    private void Start()
    {
        count = "";
        moneytype = "";
    }

    /// <summary>
    /// True while the free chest countdown runs; SetFreeChestTimeStrInTime sets it on every tick
    /// and SetFreeChestEndTime clears it.
    /// </summary>
    private bool isRunning = false;
    private bool ismarketsalerunning = false;
    /// <summary>
    /// Accumulated frame time toward the next countdown refresh.
    /// </summary>
    private float next_time = 0;
    private JinxMarketItemBar marketFreeChestitem;
    /// <summary>
    /// Target of the free chest countdown, the start of the next server day; written by
    /// SetTomorrowTime.
    /// </summary>
    private DateTime TomorrowTime;
    /// <summary>
    /// SetMarketitem stores the rows for Infinite_NoADsFreecoin and Infinite_NoADsRebirth here when
    /// it configures them.
    /// </summary>
    JinxMarketItemBar NoAdsForFreeCoinItem = null;
    JinxMarketItemBar NoAdsForRebrithItem = null;
    /// <summary>
    /// The no-ad gift row; CheckGuangGaoDaLiBao creates it, and RefreshSaleItemBuyButton refreshes
    /// its button.
    /// </summary>
    JinxMarketNoAdGiftUIViewModel NoAdGiftItem;

    HeiDongFuPinCuXiaoItemUIViewModel HeiDongFuPinItem = null;

    /// <summary>
    /// Supplied by InitItem; BuyWithDianQuan invokes it when the top-up window's second action is
    /// chosen.
    /// </summary>
    System.Action mSetBackBtnToCloseMarket;

    /// <summary>
    /// Only the isRunning branch does any work, so the countdown advances only while the free chest
    /// row is in its waiting state.
    /// </summary>
    private void Update()
    {
        if (isRunning || ismarketsalerunning)
        {
            if (isRunning)
            {
                next_time += Time.deltaTime;
                if (next_time >= 0.5f)
                {
                    // Subtracting 0.5 instead of resetting keeps the leftover time: two 0.3 s
                    // frames reach 0.6, trigger one refresh and carry 0.1 forward, so ticks stay
                    // on a half-second cadence.
                    next_time -= 0.5f;
                    UpdateTimeStr();
                }
            }
            
        }
    }

    /// <summary>
    /// Each builder checks its own field before creating anything, so calling InitItem again reuses
    /// the existing sections. The exception is InitMarketCoin, which reuses goods rows by index and
    /// creates rows only for extra entries.
    /// </summary>
    public async Task InitItem(Action<JinxMarketSaleDataBase> onClickBuyLimitSale,Action refreshLimitSale,Action setBackBtnToCloseMarket)
    {
        // Stored first so BuyWithDianQuan's cancel path can reach it later.
        mSetBackBtnToCloseMarket=setBackBtnToCloseMarket;
        await InitHeiDongFuPinQianDao();
        await InitHeiDongFuPinCuXiao();
        await IniteSaleGift(onClickBuyLimitSale,refreshLimitSale);
        await InitDailyDiamondSale();
        await RefreshFreeChestList();
        await CheckGuangGaoDaLiBao();
        await InitMarketCoin();
    }

    private void SetTomorrowTime()
    {
        // The value returned by FaLaoHuHang.JieFaLaoChang for the current server time is used as
        // DateTime ticks.
        DateTime dt = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));

        DateTime today = dt.AddDays(1);
        // Rebuilds the next day at 0:00 from a month/day/year string parsed with
        // JinxServerTimeServiceImpl.cultureInfo, so that culture must read the month first. For
        // example, 15:20 on 3 May becomes midnight at the start of 4 May.
        TomorrowTime = Convert.ToDateTime(today.Month.ToString() + "/" + today.Day.ToString() + "/" + today.Year.ToString() + " 0:00:00 AM", JinxServerTimeServiceImpl.cultureInfo);
    }

    /// <summary>
    /// Re-evaluates buy state for every row whose availability can change after a purchase or as
    /// time passes. It is also passed as a callback to the daily diamond row and to the golden
    /// ticket reward.
    /// </summary>
    public void RefreshSaleItemBuyButton()
    {
        if (dailyDiamondSale != null)
        {
            dailyDiamondSale.SetDiamondDailyButton();
        }

        if(NoAdGiftItem!=null)
        {
            NoAdGiftItem.RefreshBuyButtonStatus();
        }

        // Every limited-sale banner is refreshed against the same currently pushed sale ID, which
        // is read once up front.
        string curshowPushID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID();
        if (SaleitemList != null)
        {
            for (int i = 0; i < SaleitemList.Count; i++)
            {
                SaleitemList[i].RefreshBannerInfo(curshowPushID);
            }
        }

        // A lookup returns null when InitMarketCoin has not built the row or InitMarketDataList
        // filtered it out, so each row is checked before use.
        JinxMarketItemBar item3 = FindgoodsitemsGameobject("Event_GoldenTicks_GOODS_2");
        if (item3 != null)
        {
            item3.SetBuyzhuangtai(true, JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai("Event_GoldenTicks_GOODS_2"), JinxBillingService.IsPayForDouZuan);
        }

        JinxMarketItemBar item_hh_card = FindgoodsitemsGameobject("HUANHHUACARD_GOODS");

        if (item_hh_card != null)
        {
            // isWatchAD is true once the GET_HUANHUA_CARD_TIME_KEY time has passed, and the paid
            // state is set to its exact opposite, so exactly one of the two buttons is active.
            bool isWatchAD = gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);
            item_hh_card.SetBuyzhuangtai(!isWatchAD, JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai("HUANHHUACARD_GOODS"), JinxBillingService.IsPayForDouZuan);
            item_hh_card.SetWatchADBuyzhuangtai(isWatchAD);
        }
    }

    /// <summary>
    /// Filters the full market config in its original order. The four Infinite_ unlocks are dropped
    /// once the default character owns them, and the two no-ads items are also dropped when
    /// IsSubscription_Type0 is set. HUANHHUACARD_GOODS appears only after IsUnlockHuanHua, and
    /// every other realmoneytype passes through unchanged.
    /// </summary>
    private IList<JinxMarketFunctionData> InitMarketDataList()
    {
        IList<JinxMarketFunctionData> _MarketDataList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketFuctionData();
        IList<JinxMarketFunctionData> _NewMarketSaleList = new List<JinxMarketFunctionData>();
        for (int i = 0; i < _MarketDataList.Count; i++)
        {
            JinxMarketFunctionData _TempSaleData = null;
            switch (_MarketDataList[i].realmoneytype)
            {
                case "Infinite_Power":
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().isInfinitePower)
                    {
                        _TempSaleData = null;
                    }
                    else
                    {
                        _TempSaleData = _MarketDataList[i];
                    }
                    break;
                case "Infinite_NoADsFreecoin":
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsInFreecoin || JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsSubscription_Type0)
                    {
                        _TempSaleData = null;
                    }
                    else
                    {
                        _TempSaleData = _MarketDataList[i];
                    }
                    break;
                case "Infinite_TripleFreecoin":
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINTripleInFreecoin)
                    {
                        _TempSaleData = null;
                    }
                    else
                    {
                        _TempSaleData = _MarketDataList[i];
                    }
                    break;
                case "Infinite_NoADsRebirth":
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsRebirth || JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsSubscription_Type0)
                    {
                        _TempSaleData = null;
                    }
                    else
                    {
                        _TempSaleData = _MarketDataList[i];
                    }
                    break;

                case "HUANHHUACARD_GOODS":
                    if (JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().IsUnlockHuanHua())
                    {
                        _TempSaleData = _MarketDataList[i];
                    }
                    else
                    {
                        _TempSaleData = null;
                    }
                    break;
                default:
                    _TempSaleData = _MarketDataList[i];
                    break;
            }

            // Dropped entries leave no gap, so the list's positions map one to one onto
            // goodsitemsList positions in InitMarketCoin.
            if (_TempSaleData != null)
            {
                _NewMarketSaleList.Add(_TempSaleData);
            }
        }
        return _NewMarketSaleList;
    }

    /// <summary>
    /// Reconfigures existing rows by position and takes new rows from the pool only for extra
    /// entries. For example, with 5 rows and 7 filtered entries, rows 0 to 4 are rewritten and 2
    /// new rows are created. Rows past the new entry count are left as they are.
    /// </summary>
    private async Task InitMarketCoin()
    {
        if (goodsitemsList == null)
        {
            goodsitemsList = new List<JinxMarketItemBar>();
        }

        IList<JinxMarketFunctionData> _MarketCoinDataList = InitMarketDataList();
        for (int i = 0; i < _MarketCoinDataList.Count; i++)
        {
            JinxMarketItemBar _temp = null;
            if ((i < goodsitemsList.Count))
            {
                _temp = goodsitemsList[i];
            }
            else
            {
                // The pooled object is activated and parented before GetComponent, so the prefab
                // must carry JinxMarketItemBar.
                GameObject GOtemp = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/Market/MarketItemBar");
                GOtemp.SetActive(true);
                gridContainer.AddChildEx(GOtemp);
                _temp = GOtemp.GetComponent<JinxMarketItemBar>();
                goodsitemsList.Add(_temp);
            }
            SetMarketitem(_MarketCoinDataList[i], _temp);
        }

    }

    /// <summary>
    /// Builds a row's display from one config entry plus role state. The cost type decides between
    /// watch mode and buy mode, and a few realmoneytype values override the icon, the Describe1
    /// text or the owned state. Then every setter on the row is applied, whatever was chosen.
    /// </summary>
    private void SetMarketitem(JinxMarketFunctionData _coinData, JinxMarketItemBar marketitem)
    {
        ////资源类型替换
        string _costicon = GetRewadIcon(_coinData.costType);

        ////Icon替换
        string _goodsicon = _coinData.icon;
        string _itemDescribe2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.Describe2);
        string _itemDescribe1 = _coinData.Describe1;
        string _itemNameStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.ItemName);
        string _itemDescribe = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.InfoDetail);

        // Buy mode and watch mode start as opposites derived from costType; only
        // HUANHHUACARD_GOODS recomputes both, from the ad cooldown instead.
        bool _isbuyzhuangtai = !(GetItemCostType(_coinData.costType) == MarketSaleItemCostType.WATCHAD);
        bool _isgotzhuangtai = false;

        bool isWatchAD = GetItemCostType(_coinData.costType) == MarketSaleItemCostType.WATCHAD;

        string _getcount = _coinData.count;

        // Only Infinite_ items localize Describe1 through GetLanguage; for every other item the
        // raw config value is shown.
        bool canUseDQ = JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(_coinData.realmoneytype);
        switch (_coinData.realmoneytype)
        {
            case "Infinite_Power":
                _goodsicon = "tili";
                _itemDescribe1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.Describe1);
                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().isInfinitePower)
                {
                    _isbuyzhuangtai = false;
                    _isgotzhuangtai = true;
                }
                break;
            case "Infinite_NoADsFreecoin":
                _itemDescribe1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.Describe1);
                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsInFreecoin)
                {
                    _isbuyzhuangtai = false;
                    _isgotzhuangtai = true;
                }
                NoAdsForFreeCoinItem = marketitem;
                break;
            case "Infinite_TripleFreecoin":
                _itemDescribe1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.Describe1);
                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINTripleInFreecoin)
                {
                    _isbuyzhuangtai = false;
                    _isgotzhuangtai = true;
                }
                break;
            case "Infinite_NoADsRebirth":
                _itemDescribe1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.Describe1);
                if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsRebirth)
                {
                    _isbuyzhuangtai = false;
                    _isgotzhuangtai = true;
                }
                NoAdsForRebrithItem = marketitem;
                break;
            case "CHANGE_NAME_GOODS":
                _goodsicon = "changing_name"; //改名卡
                break;
            case "CHANGE_GENDER_GOODS":
                _goodsicon = GetRewadIcon("GenderCard");
                break;
            case "HUANHHUACARD_GOODS":
                // A passed cooldown switches this card to watch mode and removes the paid button,
                // whatever its configured cost type.
                _isbuyzhuangtai = !gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);

                isWatchAD = gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);
                break;
        }

        // All three price strings are computed from the same realmoneytype and price and handed to
        // the row.
        marketitem.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(_coinData.realmoneytype, _coinData.price));
        marketitem.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_coinData.realmoneytype, _coinData.price));
        marketitem.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_coinData.realmoneytype, _coinData.price));
        marketitem.SetDescribe2(_itemDescribe2);
        marketitem.SetDescribe1(_itemDescribe1);
        marketitem.SetMoneyIcon(_costicon);
        marketitem.SetGoodsIcon(_goodsicon);
        marketitem.SetInfoWindow(_itemDescribe, _itemNameStr);
        // Handlers are attached only for the modes that apply, and both route to Onclick. An owned
        // item whose cost type is not watchad gets no handler at all.
        if (_isbuyzhuangtai)
        {
            marketitem.SetOnclick(_getcount, _coinData.realmoneytype, Onclick);
        }

        if (isWatchAD)
        {
            marketitem.SetWatchOnclick(_getcount, _coinData.realmoneytype, Onclick);
        }

        marketitem.SetWatchADBuyzhuangtai(isWatchAD);
        // canUseDQ and IsPayForDouZuan are passed along so the row can pick its payment display.
        marketitem.SetBuyzhuangtai(_isbuyzhuangtai, canUseDQ, JinxBillingService.IsPayForDouZuan);
        marketitem.SetGotzhuangtai(_isgotzhuangtai);
        marketitem.SetRecommendShow(false);
    }

    /// <summary>
    /// Returns ChineseSize1 when sysLanguage is one of the three Chinese spellings checked; any
    /// other value returns EnglishSize1.
    /// </summary>
    private string ChooseRealSize1(JinxMarketFunctionData _coinData)
    {
        string _gettemp = _coinData.EnglishSize1;
        string syslanguage = GameLanguageIP.sysLanguage;
        if (syslanguage == "Chinese" || syslanguage == "Chines" || syslanguage == "def_cn")
        {
            _gettemp = _coinData.ChineseSize1;
        }
        return _gettemp;
    }

    /// <summary>
    /// Same language rule as ChooseRealSize1, applied to the second size field.
    /// </summary>
    private string ChooseRealSize2(JinxMarketFunctionData _coinData)
    {
        string _gettemp = _coinData.EnglishSize2;
        string syslanguage = GameLanguageIP.sysLanguage;
        if (syslanguage == "Chinese" || syslanguage == "Chines" || syslanguage == "def_cn")
        {
            _gettemp = _coinData.ChineseSize2;
        }
        return _gettemp;
    }

    /// <summary>
    /// Passing false and null to SetADBuyButtonICON clears the row's ad buy icon.
    /// </summary>
    private void SetHuanHuaNoADS(JinxMarketItemBar marketitem)
    {
        marketitem.SetADBuyButtonICON(false, null);
    }
    /// <summary>
    /// Every goods row click enters here. moneytype and count must be recorded before Buy, because
    /// PaySuccess and the success helpers read them later, possibly from a billing callback. A
    /// second click before completion overwrites both.
    /// </summary>
    public void Onclick(string Getcount, string realmoneytype)
    {

        moneytype = realmoneytype;
        count = Getcount;
        // Logged with step 1 and false at the click; PaySuccess logs the same item with 0 and true
        // on completion.
        FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 1, false);
        Buy(realmoneytype);
    }

    /// <summary>
    /// Grants the reward for the item recorded in moneytype. The four permanent unlocks mark their
    /// row as owned and show a one-count reward, while the golden ticket, name, gender and card
    /// items go to their own success methods. Any other item is treated as a coin pack.
    /// </summary>
    public void PaySuccess(string payType = "")
    {
        // In the four Infinite_ cases this row is used without a null check, so those purchases
        // need the row to exist.
        JinxMarketItemBar item = FindgoodsitemsGameobject(moneytype);

        JinxReward rd = new JinxReward();

        switch (moneytype)
        {
            case "Infinite_Power":
                item.SetGotzhuangtai(true);
                item.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);
                rd.rewardType = "freepower";
                rd.rewardCount = 1;
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, null, GetRewardWay.Normal);
                break;
            case "Infinite_NoADsFreecoin":
                rd.rewardType = "noadsfreecoin";
                rd.rewardCount = 1;
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, null, GetRewardWay.Normal);
                item.SetGotzhuangtai(true);
                item.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);

                break;
            case "Infinite_TripleFreecoin":
                rd.rewardType = "freecointriplecard";
                rd.rewardCount = 1;
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, null, GetRewardWay.Normal);
                item.SetGotzhuangtai(true);
                item.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);

                break;
            case "Infinite_NoADsRebirth":
                item.SetGotzhuangtai(true);
                item.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);
                rd.rewardType = "noadsrebirth";
                rd.rewardCount = 1;
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, null, GetRewardWay.Normal);

                break;
            case "Event_GoldenTicks_GOODS_2"://金券双倍
                // The amount comes from count as Onclick recorded it, parsed here.
                BuyGoldenTicksSuccess(int.Parse(count));
                break;
            case "CHANGE_NAME_GOODS":
                BuyChangNameSuccess();
                break;
            case "CHANGE_GENDER_GOODS":
                BuyGenderCardSuccess();
                break;
            case "HUANHHUACARD_GOODS":

                /////购买完成以后
                BuyHuanHuaCardSuccess(false);

                break;
            default:
                mAudioService.PlaytAudio("SFX_Buy_Succeed");
                rd.rewardType = "q000";
                // A count of "500" grants 500 q000 and logs the same 500 to Coin_Get_Way_RMB.
                rd.rewardCount = int.Parse(count);
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, null, GetRewardWay.Normal);
                FlurryStatisticsGame.Coin_Get_Way_RMB(true, int.Parse(count));
                break;
        }

        // The log and the reset run after every branch, so moneytype is empty once PaySuccess
        // returns.
        FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 0, true);
        moneytype = "";
    }
    /// <summary>
    /// Clears the pending item and shows the failure popup; count keeps its last value until the
    /// next Onclick.
    /// </summary>
    public void PayFail(string payType = "")
    {
        moneytype = "";
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }
    /// <summary>
    /// Linear search that returns the first row whose GetRealMoneyType equals the argument, or null
    /// if none match.
    /// </summary>
    public JinxMarketItemBar FindgoodsitemsGameobject(string goodsitemmoneytype)
    {
        JinxMarketItemBar _getitem = null;
        for (int i = 0; i < goodsitemsList.Count; i++)
        {
            if (goodsitemsList[i].GetRealMoneyType() == goodsitemmoneytype)
            {
                _getitem = goodsitemsList[i];
                break;
            }
        }
        return _getitem;
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="realmoneytype"></param>
    public void Buy(string realmoneytype)
    {
        // Routes by the item's config costType; the config entry must exist, since its costType is
        // read in every branch but the first. HUANHHUACARD_GOODS is checked first and takes the ad
        // route while its cooldown has passed, whatever its cost type.
        JinxMarketFunctionData _TempSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketFuctionDataFromRealMoneyType(realmoneytype);
        // ShowGuangGaoJuanWindows receives two callbacks: the first starts the ad coroutine, and
        // the second grants at once with isUseJuan set to true.
        if (realmoneytype == "HUANHHUACARD_GOODS" && gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY))
        {
            //看视频
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                // Stopping the coroutine by name before starting it leaves only one HuanHuaWatchAD
                // running if the callback fires again.
                StopCoroutine("HuanHuaWatchAD");
                StartCoroutine("HuanHuaWatchAD");
            }, () =>
            {
                WatchADGetHuanHua(true);
            });
        }
        else if (_TempSaleData.costType == "q000")//金币购买
        {
            int _count = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount();
            // The price is parsed as an int, so coin-cost items need a numeric price.
            int _costcount = int.Parse(_TempSaleData.price);
            //计算花费的金币
            if (_count >= _costcount)
            {
                // The negated cost goes through FaLaoHuHang.JiaFaLao before JiaJinB. For example,
                // with 1200 coins and a price of "1000", 1000 is taken and PaySuccess runs; with
                // 800 coins, only the popup shows.
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaJinB(FaLaoHuHang.JiaFaLao(-_costcount), "JinxMarketSale", "Buy");
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupNeedMoreGold();
            }
            // Both steps test the balance read before the deduction, so success always follows a
            // deduction within the same call.
            if (_count >= _costcount)
                PaySuccess("");
        }
        else if (_TempSaleData.costType == "q001")//钻石购买
        {
            int _count = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
            // Diamond prices are parsed the same way and must also be numeric.
            int _costcount = int.Parse(_TempSaleData.price);
            //计算花费的钻石
            if (_count >= _costcount)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-_costcount), "JinxMarketSale", "Buy");
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
            }

            // The same pre-deduction balance decides the grant, as in the coin branch.
            if (_count >= _costcount)
                PaySuccess("");
        }
        else if (_TempSaleData.costType == "watchad")//看视频领取的
        {
            // Among watchad items, only the name and gender cards are handled in this branch.
            if (realmoneytype == "CHANGE_NAME_GOODS")
            {
                // Step 0 is logged with true here only on the ticket route; on the ad route
                // WatchADGetReward logs step 0 with false when the ad starts. Step 1 is logged
                // either way.
                ShowWatchADGetReward("改名卡", ((isUseJuan) =>
                {
                    if (isUseJuan)
                    {
                        FlurryWatchAd(0, "改名卡", true);
                    }

                    FlurryWatchAd(1, "改名卡", isUseJuan);

                    BuyChangNameSuccess();
                }));
              
            }
            else if (realmoneytype == "CHANGE_GENDER_GOODS")
            {
                ShowWatchADGetReward("性别卡", ((isUseJuan) =>
                {
                    if (isUseJuan)
                    {
                        FlurryWatchAd(0, "性别卡", true);
                    }

                    FlurryWatchAd(1, "性别卡", isUseJuan);

                    BuyGenderCardSuccess();
                }));
            }
        }
        else//美元或者金卷购买
        {
            // Buy always passes true, which allows the RMB fallback when the first billing request
            // fails.
            BuyWithDianQuan(true);
        }

        // Local helper sharing Buy's scope: the ad route reports false to onSuccess after the ad,
        // and the other route reports true immediately.
        void ShowWatchADGetReward(string adPosition, Action<bool> onSuccess)
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
            {
                StartCoroutine(WatchADGetReward(adPosition, onSuccess));
            }, () =>
            {
                onSuccess?.Invoke(true);
            });
        }

        // First requests YouDianDonxi. Its failure callback either falls back to YouDianDonXiRMB
        // when canUseRmb is true, or opens the top-up window, whose first action closes the window
        // and calls Buy again.
        void BuyWithDianQuan(bool canUseRmb)
        {
            JinxBillingService.SharedJinxBillingService.YouDianDonxi(realmoneytype, (msg) =>
            {
                // The success message must echo realmoneytype exactly; any other value goes to
                // ShowYouCHEATme and grants nothing.
                if (msg != realmoneytype)
                {
                    GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao" + "===" + realmoneytype + "===" + msg);
                    return;
                }
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(realmoneytype, "JinxMarketSale", "Buy");
                PaySuccess(msg);
            }, (msg) =>
            {
                if (canUseRmb)
                {
                    //花费的真钱
                    JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(realmoneytype, (rmbMsg) =>
                    {
                        // The RMB success message must equal the goodsCode stored for this item in
                        // LocDBFeeChargingOpt. A missing record or any other code goes to PayFail,
                        // which clears moneytype.
                        LocDBFeeCharging feeCharging= LocDBFeeChargingOpt.instance.getFee(realmoneytype);
                        if (feeCharging == null || feeCharging.goodsCode!= rmbMsg)
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao" + "===" + realmoneytype + "===" + rmbMsg);
                            PayFail("");
                            return;
                        }

                        FlurryStatisticsGame.GaoChengGGetReward(rmbMsg, "JinxMarketSale", "Buy");
                        PaySuccess(rmbMsg);
                    }, PayFail);

                    // Logged right after the RMB request is issued, not inside its callbacks.
                    FlurryStatisticsGame.PurchaseInfo(realmoneytype, "JinxMarketSale", "Buy");
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(() =>
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                        // Calling Buy again re-reads the config and repeats the whole routing for
                        // the same item.
                        Buy(realmoneytype);//更改花费到rmb,递归调用
                    }, () =>
                    {
                        mSetBackBtnToCloseMarket?.Invoke();
                    }, true);
                }
            });
        }
    }

    ////////看视频内容//////////////////
    private IEnumerator WatchADGetReward(string adPosition, Action<bool> onSuccess)
    {
        // Freezes buttons and shows the spinner for ADwaitTime seconds so no other click starts
        // during the wait. Both are undone before ShowAd is called. ShowAd's first callback
        // reports success with false, and its last callback logs step 0.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            onSuccess?.Invoke(false);
        }, null, ADWeiZhi.FreeGift, 0, () =>
        {
            FlurryWatchAd(0, adPosition, false);
        });
    }

    /// <summary>
    /// Thin pass-through to FlurryStatisticsGame.FlurryWatchAd with the same three arguments.
    /// </summary>
    private void FlurryWatchAd(int step, string adPosition, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, adPosition, ifAdCoin);
    }


    /// <summary>
    /// Completes the pending item through PaySuccess, using whatever moneytype and count hold at
    /// that moment.
    /// </summary>
    private void WatchADGetADReward()
    {
        PaySuccess("");
    }

    /// <summary>
    /// Same wait-then-show sequence as WatchADGetReward, with ADWeiZhi.HuanHuaBi. Buy starts it by
    /// name so StopCoroutine can find it, completion calls WatchADGetHuanHua(false), and the start
    /// callback logs step 0.
    /// </summary>
    private IEnumerator HuanHuaWatchAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            WatchADGetHuanHua(false);
        }, null, ADWeiZhi.HuanHuaBi, 0, HuanHuaBiOnStartPlayAd);
    }

    /// <summary>
    /// Every card ad event is logged under one fixed position label, with the given step and flag.
    /// </summary>
    private void FlurryHuanHuaBiWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "突破币", ifAdCoin);
    }

    private void HuanHuaBiOnStartPlayAd()
    {
        FlurryHuanHuaBiWatchAd(0, false);
    }

    /// <summary>
    /// Step 0 is logged here only for the ticket route, because that route never starts an ad and
    /// so never reaches HuanHuaBiOnStartPlayAd.
    /// </summary>
    private void WatchADGetHuanHua(bool isUseJuan)
    {
        if (isUseJuan)
        {
            FlurryHuanHuaBiWatchAd(0, true);
        }

        FlurryHuanHuaBiWatchAd(1, isUseJuan);

        FlurryStatisticsGame.WatchAD_GetHuanHUAFromShop(true);

        // The cooldown key is updated before BuyHuanHuaCardSuccess rebuilds the row from it, so
        // the rebuilt row reflects the new cooldown.
        gmTime.SetLastDateTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY, true);

        BuyHuanHuaCardSuccess(true);
    }

    /// <summary>
    /// Spends a free open first, then an ad-based open, and otherwise shows the finished-for-today
    /// popup; SetFreeChestButton uses the same three-way split.
    /// </summary>
    private void ClickfreeChest()///点击免费宝箱的个数
    {
        if (advertisingCollectionService.GetCanGetFreeChestTimes > 0)
        {
            FreetimeGetFreeChest();
        }
        else if (advertisingCollectionService.GetCanGetFreeChestTimes <= 0 && advertisingCollectionService.GetCanGetFreeChestByADTimes > 0)
        {
            freeChestWatchAD();
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupTodayFinish();
        }
    }

    /// <summary>
    /// Opens the chest, takes one from the free count, then refreshes the row; for example, a count
    /// of 2 becomes 1.
    /// </summary>
    private void FreetimeGetFreeChest()
    {
        GetFreeChest();
        advertisingCollectionService.SetCanGetFreeChestTimes(advertisingCollectionService.GetCanGetFreeChestTimes - 1);
        SetFreeChestButton();
    }

    /// <summary>
    /// Picks chest config using the value from GetOwnMaxLevelZuoLuoMeiLi.
    /// </summary>
    private void GetFreeChest()
    {
        int tempmaxlv = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();
        JinxFreeChestData data = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFreeChestConfig(tempmaxlv);
        bool dayOnceOnGongLue = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(10400);

        int openFreeChestTimes = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuoMeiLi();

        // While guide 10400 has not occurred and that value is at least 2, config 0 is used
        // instead, and BanGuideOccurrence marks the guide so the override applies once.
        if (!dayOnceOnGongLue && openFreeChestTimes>=2)
        {
            data = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetFreeChestConfig(0);
            JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().BanGuideOccurrence(10400, true);
        }

        string _freechestID = data.ChestID;
        // An empty ChestID ends here without showing a chest; the caller still decrements its
        // count.
        if (string.IsNullOrEmpty(_freechestID))
        {
            return;
        }
        List<string> _freechestIDarray = new List<string>();
        _freechestIDarray.Add(_freechestID);
        chestPlayingUIManager.chestPlayingUIManagerInstance.NEWJinxUITreasureChestPageShow(_freechestIDarray);
    }

    /// <summary>
    /// Logs the ad button click before opening the window. The first callback starts WatchAD by
    /// name, and the second grants directly with true.
    /// </summary>
    private void freeChestWatchAD()
    {
        advertisingCollectionService.ClickADBtnUpdateFlurryByDailyADType(DailyADType.FreeChest);
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() =>
        {
            StopCoroutine("WatchAD");
            StartCoroutine("WatchAD");
        }, () =>
        {
            WatchSuccess(true);
        });
    }
    /// <summary>
    /// Same freeze, wait and unfreeze sequence as the other ad coroutines, using ADWeiZhi.FreeGift;
    /// completion calls WatchSuccess(false).
    /// </summary>
    private IEnumerator WatchAD()
    {
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
        MyButton.isFreeze = false;
        SDKADTotalManager.sharedInstance.ShowAd(() =>
        {
            WatchSuccess(false);
        }, null, ADWeiZhi.FreeGift, 0, FreeChestOnStartPlayAd);
    }

    private void FlurryFreeChestWatchAd(int step, bool ifAdCoin)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "开启免费宝箱", ifAdCoin);
    }

    private void FreeChestOnStartPlayAd()
    {
        FlurryFreeChestWatchAd(0, false);
    }

    /// <summary>
    /// Grants the chest, then takes one from the ad-based count and refreshes the row. On the
    /// ticket route step 0 is logged here, since no ad start callback fires.
    /// </summary>
    private void WatchSuccess(bool isUseJuan)
    {
        if (isUseJuan)
        {
            FlurryFreeChestWatchAd(0, true);
        }

        FlurryFreeChestWatchAd(1, isUseJuan);
        GetFreeChest();
        advertisingCollectionService.SetCanGetFreeChestByADTimes(advertisingCollectionService.GetCanGetFreeChestByADTimes - 1);
        SetFreeChestButton();
        FlurryStatisticsGame.WatchAD_FreeChest(true);
    }

    /// <summary>
    /// Hands TomorrowTime to UpdateTimeString along with SetFreeChestEndTime and
    /// SetFreeChestTimeStrInTime as its two callbacks.
    /// </summary>
    private void UpdateTimeStr()
    {
        gmTime.UpdateTimeString(TomorrowTime, SetFreeChestEndTime, SetFreeChestTimeStrInTime);
    }

    /// <summary>
    /// Setting isRunning on every tick keeps Update calling UpdateTimeStr each half second; the
    /// row's label receives the time string.
    /// </summary>
    private void SetFreeChestTimeStrInTime(string time)
    {
        isRunning = true;
        if (marketFreeChestitem != null)
        {
            marketFreeChestitem.SetGotLab(time);
        }
    }

    /// <summary>
    /// Stops the ticks and adds one free open, so SetFreeChestButton's first branch applies again;
    /// for example, a count of 0 becomes 1.
    /// </summary>
    private void SetFreeChestEndTime()
    {
        isRunning = false;
        advertisingCollectionService.SetCanGetFreeChestTimes(advertisingCollectionService.GetCanGetFreeChestTimes + 1);
        SetFreeChestButton();
    }

    /// <summary>
    /// Does nothing until RefreshFreeChestList has created the row. Free opens left give the buy
    /// state, and only ad opens left give the watch state. With neither left, the row shows the got
    /// state and the countdown to the next day starts.
    /// </summary>
    private void SetFreeChestButton()
    {
        if (marketFreeChestitem != null)
        {
            marketFreeChestitem.SetBuyButtonCishu(0);
            marketFreeChestitem.SetOnclick2(ClickfreeChest);
            if (advertisingCollectionService.GetCanGetFreeChestTimes > 0)
            {
                marketFreeChestitem.SetBuyzhuangtai(true, false, JinxBillingService.IsPayForDouZuan);
                marketFreeChestitem.SetWatchADBuyzhuangtai(false);
                marketFreeChestitem.SetGotzhuangtai(false);
            }
            else if (advertisingCollectionService.GetCanGetFreeChestTimes <= 0 && advertisingCollectionService.GetCanGetFreeChestByADTimes > 0)
            {
                marketFreeChestitem.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);
                marketFreeChestitem.SetWatchADBuyzhuangtai(true);
                marketFreeChestitem.SetGotzhuangtai(false);
            }
            else
            {
                // TomorrowTime must be set before UpdateTimeStr, because the countdown is measured
                // against it.
                SetTomorrowTime();
                UpdateTimeStr();
                marketFreeChestitem.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);
                marketFreeChestitem.SetWatchADBuyzhuangtai(false);
                marketFreeChestitem.SetGotzhuangtai(true);
            }

            // Posted after every state change so listeners of REFRESH_SALEMARK_REN_POINT can
            // update their marker.
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_SALEMARK_REN_POINT);
        }
    }

    /// <summary>
    /// Creates the free chest row once, then always reapplies its button state from the current
    /// counters.
    /// </summary>
    private async Task RefreshFreeChestList()
    {
        if (marketFreeChestitem == null)
        {
            GameObject targetItem = await  ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/Market/MarketFreeChest");
            gridContainer.AddChildEx(targetItem);
            targetItem.gameObject.SetActive(true);
            marketFreeChestitem = targetItem.GetComponent<JinxMarketItemBar>();
        }

        SetFreeChestButton();
    }

    /// <summary>
    /// Returns the spriteName from GoodsConfigService for the given name, or an empty string when
    /// no GoodsInfo exists.
    /// </summary>
    private string GetRewadIcon(string _RewardName)
    {
        GoodsInfo RewardIconData = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_RewardName);
        string spriteName = "";
        if (RewardIconData != null)
        {
            spriteName = RewardIconData.spriteName;
        }
        return spriteName;
    }

    /// <summary>
    /// Routes to one of three logs: q000, q001, or any type starting with t or T; other reward
    /// types are not logged.
    /// </summary>
    private void UpdataSaleGethuobiFlurry(string _rewardType, int _rewardCount)
    {
        if (_rewardType == "q000")
        {
            FlurryStatisticsGame.Coin_Get_Way_BUYRMBSAL(_rewardCount);
        }
        else if (_rewardType == "q001")
        {
            FlurryStatisticsGame.Diamond_Get_Way_BUYRMBSAL(_rewardCount);
        }
        else if (_rewardType.StartsWith("t") || _rewardType.StartsWith("T"))
        {
            FlurryStatisticsGame.Tool_Get_Way_RMBSale(_rewardType, _rewardCount);
        }
    }

    public void ShowUnlockReward()
    {
        if (MarketSaleReward != null && MarketSaleReward.Count > 0)
        {
            chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(MarketSaleReward);
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage();
        }
    }

    /// <summary>
    /// Marks the row for _ItemName as owned and turns off buying; a name with no row is ignored.
    /// </summary>
    public void SetNoADFreePowerButtonGotit(string _ItemName)
    {
        JinxMarketItemBar _goodsitemsGameobject = FindgoodsitemsGameobject(_ItemName);
        if (_goodsitemsGameobject != null)
        {
            _goodsitemsGameobject.SetGotzhuangtai(true);
            _goodsitemsGameobject.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);
        }
    }

    /// <summary>
    /// Shows one checknameticks reward and opens the name popup through the ShowGiveName callback.
    /// It is called both from PaySuccess, before moneytype is cleared, and from the ad route, where
    /// moneytype still holds what Onclick stored.
    /// </summary>
    public void BuyChangNameSuccess()
    {
        JinxReward rd = new JinxReward();
        rd.rewardType = "checknameticks";
        rd.rewardCount = 1;
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, ShowGiveName, GetRewardWay.Normal);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 0, true);
    }

    /// <summary>
    /// Same flow as BuyChangNameSuccess, for one GenderCard, with ShowGradePop as the follow-up
    /// callback.
    /// </summary>
    public void BuyGenderCardSuccess()
    {
        JinxReward rd = new JinxReward();
        rd.rewardType = "GenderCard";
        rd.rewardCount = 1;
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, ShowGradePop, GetRewardWay.Normal);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 0, true);
    }

    private void ShowGiveName()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGiveName(false);
    }

    private void ShowGradePop()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowChangeGender();
    }

    /// <summary>
    /// Refreshes the card row first, then grants the config count, plus YueKaAddHuanHuaCount only
    /// on the ad route. For example, a count of "3" and a bonus of 2 gives 5 when watched and 3
    /// when paid. The config count must parse as an int.
    /// </summary>
    public void BuyHuanHuaCardSuccess(bool isWatchAd)
    {
        SetBuyHuanHuaBth();

        int huanhuaCount = int.Parse(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketFuctionDataFromRealMoneyType("HUANHHUACARD_GOODS").count);
        JinxReward rd = new JinxReward();
        rd.rewardType = "CardHuanHua";
        if (isWatchAd)
        {
            huanhuaCount += m_mgrUserInfo.YueKaAddHuanHuaCount();
        }

        rd.rewardCount = huanhuaCount;
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, null, GetRewardWay.Normal);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 0, true);

        // The way string separates ad grants from paid grants in the log.
        string _type = isWatchAd ? "shop_watch_ad" : "shop_rmb_buy";
        FlurryStatisticsGame.HuanHua_Get_Way_Sale_Buy(huanhuaCount, _type);
    }

    /// <summary>
    /// Rebuilds the card row from the cooldown. Past the cooldown the row is in watch mode with the
    /// watch handler; otherwise it is in paid mode with the buy handler.
    /// </summary>
    private void SetBuyHuanHuaBth()
    {
        JinxMarketItemBar item_hh_card = FindgoodsitemsGameobject("HUANHHUACARD_GOODS");

        JinxMarketFunctionData _huanhuaTempSaleData = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketFuctionDataFromRealMoneyType("HUANHHUACARD_GOODS");

        bool showWatchAD = gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.GET_HUANHUA_CARD_TIME_KEY);//如果能看广告

        // This local count shadows the guarded count property and holds only the config value.
        var count = _huanhuaTempSaleData.count;

        // Describe1 is shown unlocalized here, with a bonus suffix in watch mode.
        var Describe1 = ChangeHuanHuaCountLab(showWatchAD, _huanhuaTempSaleData.Describe1);


        if (item_hh_card != null)
        {
            if (!showWatchAD)
            {
                item_hh_card.SetOnclick(count, _huanhuaTempSaleData.realmoneytype, Onclick);
                item_hh_card.SetWatchADBuyzhuangtai(false);
                item_hh_card.SetBuyzhuangtai(true, JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai("HUANHHUACARD_GOODS"), JinxBillingService.IsPayForDouZuan);
            }
            else
            {
                item_hh_card.SetWatchOnclick(count, _huanhuaTempSaleData.realmoneytype, Onclick);
                item_hh_card.SetWatchADBuyzhuangtai(true);
                item_hh_card.SetBuyzhuangtai(false, false, JinxBillingService.IsPayForDouZuan);
            }

            item_hh_card.SetDescribe1(Describe1);
            item_hh_card.SetGotzhuangtai(false);
            item_hh_card.SetRecommendShow(false);
        }
    }


    /// <summary>
    /// Grants Count goldticks and passes RefreshSaleItemBuyButton as the reward callback, so the
    /// ticket row's button is re-evaluated afterwards.
    /// </summary>
    private void BuyGoldenTicksSuccess(int Count)
    {
        JinxReward rd = new JinxReward();
        rd.rewardType = "goldticks";
        rd.rewardCount = Count;

        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(rd, RefreshSaleItemBuyButton, GetRewardWay.Normal);
        FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 0, true);

    }

    /// <summary>
    /// gift
    /// </summary>
    /// 
    private void IniteFirstPayGift()
    {
        // Builds a row for each free-cost gift the role does not own. The pool callback gets the
        // index back, so each row is matched to FirstPayGiftList[index] even though it is created
        // through a callback.
        IList<JinxMarketLiBaoData> FirstPayGiftList = GetSalePageGiftListFromCostType("free");
        for (int i = 0; i < FirstPayGiftList.Count; i++)
        {
            if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(FirstPayGiftList[i].SaleID))
            {
                ObjectPool.DefaultObjectPool.GetObjectFromPoolMutplie("UI/EN_CN/EN/" + FirstPayGiftList[i].PerfeabName, (GameObject gameobject, int index) =>
                {
                    GameObject _SaleButton = gameobject;

                    gridContainer.AddChildEx(_SaleButton);
                    JinxMarketZombieSaleItem jinxZombieItem = _SaleButton.GetComponent<JinxMarketZombieSaleItem>();
                    jinxZombieItem.IniteSaleItem(FirstPayGiftList[index]);
                }, i);
            }
        }
    }

    /// <summary>
    /// Runs only while dailyDiamondSale is null.
    /// </summary>
    private async Task InitDailyDiamondSale()
    {
        if (dailyDiamondSale == null)
        {
            IList<jinxmarketDaimondDaily> DaimondDailyDataList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketDiamondDailyData();

            if (DaimondDailyDataList.Count > 0)
            {
                // When config has entries and BUY_DIAMONDDAILY_DAY_KEY has passed, the remaining
                // daily count is reset to eventGetDailyDiamondMaxTimes before any row is built.
                if (gmTime.IsAfterLastTime(JinxUserInfoServiceImpl.BUY_DIAMONDDAILY_DAY_KEY))//第二天
                {
                    m_mgrUserInfo.SetCanGetDailyDiamondTimes(JinxUserInfoServiceImpl.eventGetDailyDiamondMaxTimes);
                }
            }


            int tubiaocount = 0;//有几个图标
            if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleCoin())
            {
                tubiaocount++;
            }
            if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleGem())
            {
                tubiaocount++;
            }

            // One row is created per config entry and named DiamondDaliy-i, but only the last one
            // stays referenced in dailyDiamondSale.
            for (int i = 0; i < DaimondDailyDataList.Count; i++)
            {
                GameObject _SaleButton = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/EN_CN/EN/MarketDiamondDaliyNeiGou", null, null, true, false);
                gridContainer.AddChildEx(_SaleButton);
                dailyDiamondSale = _SaleButton.GetComponent<JinxMarketDailyDiamondItemBar>();
                // Data and the refresh callback are set before SetActive(true), so the row first
                // appears already filled in.
                dailyDiamondSale.SetDiamondDailyItem(DaimondDailyDataList[i], RefreshSaleItemBuyButton);
                _SaleButton.gameObject.SetActive(true);
                _SaleButton.name = "DiamondDaliy-" + i;
            }
        }
    }


    /// <summary>
    /// Builds the banners once, guarded by SaleitemList. It includes only q002 gifts the role does
    /// not own, wires the buy and timeout callbacks from InitItem, and refreshes each banner
    /// against the current pushed sale ID before showing it.
    /// </summary>
    private async Task IniteSaleGift(Action<JinxMarketSaleDataBase> onClickBuy, Action refreshLimitSale)
    {
        if (SaleitemList == null)
        {
            SaleitemList = new List<IMarketSaleBannerUIViewModel>();
            IList<JinxMarketLiBaoData> XinShowGiftList = GetSalePageGiftListFromCostType("q002");
            string curPushId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoSaveDataService().GetCurHomeShowXianShiID();
            for (int i = 0; i < XinShowGiftList.Count; i++)
            {
                if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(XinShowGiftList[i].SaleID))
                {
                    GameObject _saleGiftItem= await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/EN_CN/EN/" + XinShowGiftList[i].PerfeabName);

                    gridContainer.AddChildEx(_saleGiftItem);
                    // The prefab named by PerfeabName must carry a component implementing
                    // IMarketSaleBannerUIViewModel.
                    IMarketSaleBannerUIViewModel limitsaleitem= _saleGiftItem.GetComponent<IMarketSaleBannerUIViewModel>();
                    limitsaleitem.SetSaleData(XinShowGiftList[i]);
                    limitsaleitem.SetOnClickBuyButton(onClickBuy);
                    limitsaleitem.SetOnPushTimeOut(refreshLimitSale);
                    limitsaleitem.RefreshBannerInfo(curPushId);
                    limitsaleitem.ShowView(true);

                    
                    SaleitemList.Add(limitsaleitem);
                }
            }
        }
    }

    HuGanSaleUIViewModel HuGanSale;

    /// <summary>
    /// Returns early when the gift has not started, has timed out, or is already owned; otherwise
    /// it creates the row once and shows it on each call.
    /// </summary>
    async Task InitHuGanLiBao()
    {
        if (ElmeTiaDSer.HuGanGiftNotStart)//如果没开始就不能购买
        {
            return;
        }

        if (ElmeTiaDSer.HuGanGiftIsTimeOut)//如果时间到了
        {
            return;
        }

        JinxMarketLiBaoData _hgData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().GetHuGanLiBaoData();
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetMarketSaleisOwn(_hgData.SaleID))//如果已经拥有了
        {
            return;
        }

        if (HuGanSale == null)
        {

            GameObject liBaoItem = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/EN_CN/EN/" + _hgData.PerfeabName);
  
            gridContainer.AddChildEx(liBaoItem);


            HuGanSale = liBaoItem.GetComponent<HuGanSaleUIViewModel>();

        }

        HuGanSale.ShowView(true);
    }



    /// <summary>
    /// Creates the row once with the config from GetFuPinCuXiaoConfig; ShowView runs on every call,
    /// including when the row already existed.
    /// </summary>
    async Task InitHeiDongFuPinCuXiao()
    {
        if (HeiDongFuPinItem == null)
        {
            GameObject headObject = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/EN_CN/EN/Market_HeiDong");

            gridContainer.AddChildEx(headObject);
            HeiDongFuPinItem = headObject.GetComponent<HeiDongFuPinCuXiaoItemUIViewModel>();

            HeiDongFuPinItem.SetData(JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager().GetFuPinCuXiaoConfig());

        }
        

        HeiDongFuPinItem.ShowView(true);

    }

    HeiDongMarketSignManager HeiDongMarketSign;
    /// <summary>
    /// InitMarketSignManager runs only when the row is first created.
    /// </summary>
    async Task InitHeiDongFuPinQianDao()
    {
        if (HeiDongMarketSign == null)
        {
            GameObject headObject = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/EN_CN/EN/Market_HeiDongQianDao");

            gridContainer.AddChildEx(headObject);

            HeiDongMarketSign= headObject.GetComponent<HeiDongMarketSignManager>();
            HeiDongMarketSign.InitMarketSignManager();
        }
    }

    /// <summary>
    /// Uses an exact, case-sensitive costType match and keeps the service's order; returns an empty
    /// list when nothing matches.
    /// </summary>
    private IList<JinxMarketLiBaoData> GetSalePageGiftListFromCostType(string costType)
    {
        IList<JinxMarketLiBaoData> _allsalegift = JinxServiceFactory.SharedJinxServiceFactory().GetJinxLiBaoService().GetOnSalePageLiBaoDataList();
        IList<JinxMarketLiBaoData> _tempfirstpaygiftlist = new List<JinxMarketLiBaoData>();

        for (int i = 0; i < _allsalegift.Count; i++)
        {
            if (_allsalegift[i].costType == costType)
            {
                _tempfirstpaygiftlist.Add(_allsalegift[i]);
            }
        }

        return _tempfirstpaygiftlist;
    }
    /// <summary>
    /// Any unlisted cost type falls back to COIN, including billing ones; only watchad yields
    /// WATCHAD, which is the value SetMarketitem tests.
    /// </summary>
    private MarketSaleItemCostType GetItemCostType(string costType)
    {
        MarketSaleItemCostType _costtype = MarketSaleItemCostType.COIN;
        switch (costType)
        {
            case "q000":
                _costtype = MarketSaleItemCostType.COIN;
                break;
            case "q001":
                _costtype = MarketSaleItemCostType.DIAMOND;
                break;
            case "watchad":
                _costtype = MarketSaleItemCostType.WATCHAD;
                break;
            case "yurenbi":
                _costtype = MarketSaleItemCostType.YRCOIN;
                break;
        }
        return _costtype;
    }

    /// <summary>
    /// async void, so callers cannot await it. After the free chest row refreshes, the card row is
    /// rebuilt because its label depends on YueKaAddHuanHuaCount.
    /// </summary>
    private async void BuyYueKaSuccCallBack()
    {
        await RefreshFreeChestList();
        SetBuyHuanHuaBth();
    }

    /// <summary>
    /// Appends the bonus only in watch mode with a positive bonus; for example, "3" with a bonus of
    /// 2 gives "3 + 2".
    /// </summary>
    private string ChangeHuanHuaCountLab(bool IsWatchAd, String originalCount)
    {
        if (IsWatchAd && m_mgrUserInfo.YueKaAddHuanHuaCount() > 0)
        {
            return $"{originalCount} + {m_mgrUserInfo.YueKaAddHuanHuaCount()}";
        }
        else
        {
            return originalCount;
        }
    }

    private async Task CheckGuangGaoDaLiBao()
    {
        // Skips everything when the role has all three: IsNoADsFreeCoin, IsINNoADsRebirth and
        // IsGameOver3timeRewardNoAD.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().IsNoADsFreeCoin() && JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsRebirth
            && JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsGameOver3timeRewardNoAD)
        {
            return;
        }
        // The negation uses the component's bool conversion, so a destroyed row also counts as
        // missing and a new one is fetched.
        if (!NoAdGiftItem)
        {
            GameObject _SaleButton = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/Market/NoAdGift");

            gridContainer.AddChildEx(_SaleButton);
            NoAdGiftItem = _SaleButton.GetComponent<JinxMarketNoAdGiftUIViewModel>();
            NoAdGiftItem.SetIsWindow(false);
            NoAdGiftItem.SetOnBuySuccessCallBack(null);
        }
        NoAdGiftItem.ShowView(true);
    }


    /// <summary>
    /// Logs the child count and repositions the table, then pins the scroll view pivot to top left
    /// before resetting it, so the list opens at its first row.
    /// </summary>
    public void RefreshListPosDuiQi()
    {
        Debug.Log("ZiDongDuiQi.childCount==="+ZiDongDuiQi.transform.childCount );
        ZiDongDuiQi.ResetPosition();
        ZhuaYiHa.contentPivot = UIWidget.Pivot.TopLeft;
        ZhuaYiHa.ResetPosition();

    }

    /// <summary>
    /// Waits one frame before repositioning, so rows added during the current frame are included in
    /// the layout.
    /// </summary>
    IEnumerator DelayRestDuiQiJianGe()
    {
        yield return null;
        ZiDongDuiQi.ResetPosition();

    }



}
