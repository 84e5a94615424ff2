/*
 * Builds a shop list of coin and gem purchase rows inside a grid and carries out purchases made
 * from them. InitItem clears any pending purchase, then asks for optional sale banners, daily
 * diamond rows and one item bar per coin or gem market entry, all parented under gridContainer.
 * Clicking a bar stores the product id and amount in moneytype and count, and Buy hands the id to
 * the billing service. On a matching success callback KengQianCG grants the reward from those
 * stored values and clears moneytype; on failure PayFail clears it and shows a popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Core.Kernel;
using System;
using Core.Kernel.Cipher;
using BrireRel;

public class JinxMarketCoin : MonoBehaviour {
	[SerializeField]
	private  Transform gridContainer;
	[SerializeField]
	private UIScrollView ZhuaYiHa;
	[SerializeField]
	private ZiDongDuiqiUITable ZiDongDuiQi;
	 List<JinxMarketItemBar> goodsitemsList;
	JinxMarketCoinSale CoinSale;
	JinxMarketGemSale GemSale;
	List<JinxMarketItemBar> jinxmarketDaimondDailyList = new List<JinxMarketItemBar>();
	JinxMarketItemBar DiamondDailyItemBar;
	private string _moneytype;
	/// <summary>
	/// The setter stores the value together with its MD5Ex hash, and the getter rehashes and throws
	/// if the two differ. The backing field must therefore only be written through this property,
	/// or every later read throws.
	/// </summary>
	private string moneytype
	{
		set {
			_moneytype = value;
			_md5_moneytype = MD5Ex.encrypt(_moneytype);
		}
		get {
			if (!_md5_moneytype.Equals(MD5Ex.encrypt(_moneytype))) {
				throw new Exception ("== memory is changed,内存被修改了 ==");
			}
			return _moneytype;
		}
	}
	string _md5_moneytype = "";
	private string _count;
	/// <summary>
	/// Holds the purchase amount as text, and KengQianCG reads it with int.Parse, so an amount
	/// string that is not a number throws there.
	/// </summary>
	private string count
	{
		set {			
			_count = value;
			_md5_count = MD5Ex.encrypt(_count);
		}
		get
		{
			if(!_md5_count.Equals(MD5Ex.encrypt(_count)))
			{
				throw new Exception("== memory is changed,内存被修改了 ==");
			}
			return _count;
		}
	}
	string _md5_count = "";
	private string _DiamondDailyPrice;
	private string DiamondDailyPrice
	{
		set {
			_DiamondDailyPrice = value;
			_md5_DiamondDailyPrice = MD5Ex.encrypt (_DiamondDailyPrice);
		}
		get {
			if (!_md5_DiamondDailyPrice.Equals (MD5Ex.encrypt (_DiamondDailyPrice))) {
				throw new Exception ("== memory is changed,内存被修改了 ==");
			}
			return _DiamondDailyPrice;
		}
	}
	string _md5_DiamondDailyPrice = "";
	private string _DiamondDailyYuanjia;
	private string DiamondDailyYuanjia
	{
		set {
			_DiamondDailyYuanjia = value;
			_md5_DiamondDailyYuanjia = MD5Ex.encrypt (_DiamondDailyYuanjia);
		}
		get {
			if (!_md5_DiamondDailyYuanjia.Equals (MD5Ex.encrypt (_DiamondDailyYuanjia))) {
				throw new Exception ("== memory is changed,内存被修改了 ==");
			}
			return _DiamondDailyYuanjia;
		}
	}
	string _md5_DiamondDailyYuanjia = "";
	private int _DiamondDailyRewardcount;
	/// <summary>
	/// Uses the same hash check as the string properties, through the int overload of
	/// MD5Ex.encrypt.
	/// </summary>
	private int DiamondDailyRewardcount
	{
		set {
			_DiamondDailyRewardcount = value;
			_md5_DiamondDailyRewardcount = MD5Ex.encrypt (_DiamondDailyRewardcount);				
		}
		get {
			if (!_md5_DiamondDailyRewardcount.Equals (MD5Ex.encrypt (_DiamondDailyRewardcount))) {
				throw new Exception ("== memory is changed,内存被修改了 ==");
			}
			return _DiamondDailyRewardcount;
		}
	}
	string _md5_DiamondDailyRewardcount = "";
	JinxUserInfoServiceImpl m_mgrUserInfo{ get { return JinxServiceFactory.SharedJinxServiceFactory ().GetJinxUserInfoService() as JinxUserInfoServiceImpl; } }
	TimeService gmTime { get { return JinxServiceFactory.SharedJinxServiceFactory ().GetTimeService() as TimeService; } }
	/// <summary>
	/// Turns the default character's buff from a percentage into a fraction, so a stored 25 becomes
	/// 0.25f.
	/// </summary>
	private float AddFreeCoinBuff { get { return (float)JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddFreeCoinBuff / 100f; } }
	AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService() ; } }
	// Use this for initialization
	void Start () {
		// Assigning through the properties sets each value and its hash together, so later reads
		// pass the check.
		moneytype = "";		
		count = "";
	}
	/// <summary>
	/// Resets the pending purchase, then requests children in this order: the coin banner, the gem
	/// banner, the daily diamond rows and the market bars. Each add reports back through a
	/// callback.
	/// </summary>
	public void  InitItem()
	{		
		moneytype = "";
		count =  "";
		InitCoinSale ();
		InitGemSale ();
		InitDiamondDailyItem ();
		InitMarketCoin ();

	}

	/// <summary>
	/// Concatenates the coin entries followed by the gem entries and drops nulls. For example,
	/// three coin entries with one null plus two gem entries give four rows, coins first.
	/// </summary>
	IList<JinxMarketCoinData> InitMarketDataList()
	{
		IList<JinxMarketCoinData> coinDateList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarketCoinData();
		IList<JinxMarketCoinData> GemDateList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetAllMarkeSaletDiamondData();
		IList<JinxMarketCoinData> retDataList = new List<JinxMarketCoinData>();
		for (int i = 0; i < coinDateList.Count; i++) {
			JinxMarketCoinData md = new JinxMarketCoinData();
			md = coinDateList [i];
			if (md != null) {
				retDataList.Add(md);
			}
		}
		for (int i = 0; i < GemDateList.Count; i++) {
			JinxMarketCoinData md = new JinxMarketCoinData();
			md = GemDateList [i];
			if (md != null) {
				retDataList.Add(md);
			}
		}
		return retDataList;
	}
	public void InitCoinSale()
	{
        // The banner is added only when the user info service asks for it. Creation is skipped
        // once the callback has assigned CoinSale.
        if(!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleCoin())
            return;
		if (CoinSale == null)
		{
			ViewBaseEx.AddChildEx<JinxMarketCoinSale>(gridContainer, "UI/EN_CN/EN/MarketSlaceCoin", (JinxMarketCoinSale coinObj) =>
				{
					CoinSale =  coinObj;
					CoinSale.name = "CoinSale";
					CoinSale.SetBannerPatical(true);
				}, false);

		}
	}
	public void InitGemSale()
	{        
        if(!JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleGem())
            return;
		if (GemSale == null)
		{			
			ViewBaseEx.AddChildEx<JinxMarketGemSale>(gridContainer, "UI/EN_CN/EN/MarketSlaceGem", (JinxMarketGemSale coinObj) =>
				{
					bool isshow= JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleCoin();
					GemSale =  coinObj;					
					GemSale.name = "GemSale";
					GemSale.SetBannerPatical(true);
				}, false);
		}
	}
	public void  InitMarketCoin()
	{
		
		goodsitemsList = new List<JinxMarketItemBar>();
		IList<JinxMarketCoinData> coinData = InitMarketDataList ();
		int addsalenum = 0;
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleCoin())
			addsalenum++;
		if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleGem())
			addsalenum++;
		// Creates one bar per entry. The callback names the bars "1", "2" and so on, and fills bar
		// i from entry i, so bars and data line up by position. goodsitemsList is rebuilt on every
		// call.
		ViewBaseEx.AddChildEx<JinxMarketItemBar> (gridContainer, "UI/Market/MarketItemBar", coinData.Count, (List<JinxMarketItemBar> objs) => {			
			for (int i = 0; i < objs.Count; i++) {
				objs[i].name=(i+1).ToString();
				SetMarketitem(coinData[i], objs[i]);					
			}			
		});
	}
	/// <summary>
	/// Fills one bar. The money icon comes from GoodsConfigService by costType, and the billing
	/// service supplies three price strings, the first built with price "0". The click handler
	/// receives the entry's count and realmoneytype. The ad, got, info and recommend parts are
	/// hidden.
	/// </summary>
	private void SetMarketitem(JinxMarketCoinData _coinData, JinxMarketItemBar marketitem) {
		
		string rewadIcon = GetRewadIcon (_coinData.costType);
		string icon = _coinData.icon;
		string describe2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_coinData.Describe2);
		string describe1 = _coinData.Describe1;
		marketitem.SetDianQuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(_coinData.realmoneytype, "0"));
		marketitem.SetZhiGouPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedRMBPriceString(_coinData.realmoneytype, _coinData.price));
		marketitem.SetLabDouZuanPrice(JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanPriceString(_coinData.realmoneytype, _coinData.price));
		marketitem.SetOnclick(_coinData.count,_coinData.realmoneytype, Onclick);		
		marketitem.SetDescribe2(describe2);
		marketitem.SetDescribe1(describe1);		
		marketitem.SetMoneyIcon(rewadIcon);		
		marketitem.SetGoodsIcon(icon);
		marketitem.SetBuyzhuangtai(true, JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(_coinData.realmoneytype), JinxBillingService.IsPayForDouZuan);
		marketitem.SetWatchADBuyzhuangtai(false);
		marketitem.SetGotzhuangtai(false);
		marketitem.SetShowItemInfoWindowBtn(false);
		marketitem.SetRecommendShow(false);
		goodsitemsList.Add(marketitem);
		
	}
	/// Buy the specified count.
	public void Onclick(string Getcount,string realmoneytype)	
	{			
		// The id and amount are stored before Buy because the success path reads them later. A
		// second click before the callback arrives overwrites them.
		moneytype=realmoneytype;
		count=Getcount;
		FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 1, false);
		Buy(realmoneytype);
	}
    public void Buy(string realmoneytype)
	{
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(realmoneytype,(msg)=> {
            // A reward is granted only when the id returned by billing equals the requested one.
            // Otherwise both ids go to ShowYouCHEATme and nothing is granted.
            if (msg != realmoneytype)
            {
                GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + realmoneytype + "===" + msg);
            }
            else
            {
                FlurryStatisticsGame.DianQuan_DianQuanZhiFu(realmoneytype, "JinxMarketCoin", "Buy");
                KengQianCG();
            }
        },PayFail);
    }
    /// <summary>
    /// 直购金币
    /// </summary>
	public void KengQianCG()	{
	
		mAudioService.PlaytAudio ("SFX_Buy_Succeed", 1f, false);

		JinxReward reward = new JinxReward ();
		// The reward type comes from the id's prefix. For example, "COINS_MARKET_GOODS_1" with
		// count "500" grants 500 of q000. Any other prefix leaves rewardType unset while
		// rewardCount is still filled.
		if (moneytype.StartsWith ("GEMS_MARKET_GOODS_")) {
			reward.rewardType = "q001";
			FlurryStatisticsGame.Diamond_Get_Way_RMB (int.Parse (count), true);
		} else if (moneytype.StartsWith ("COINS_MARKET_GOODS_")) {
			reward.rewardType = "q000";
			FlurryStatisticsGame.Coin_Get_Way_RMB (true, int.Parse(count));
		}
		reward.rewardCount = int.Parse(count);
		chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW (reward, null, GetRewardWay.Normal);
		NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_ASSET_REFRESH);//金币钻石图标特技
		FlurryStatisticsGame.ShopClickItmeBuyInfo(moneytype, 0,true);
        // Clearing the id ends the purchase, so a new click must set it again before the next
        // grant.
        moneytype = "";
    }
    public void PayFail(string payType = "")
    {
        // Clears the product id but leaves count as it was.
        moneytype = "";
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
    }

    private string GetRewadIcon(string _RewardName)
	{
		GoodsInfo goodInfo = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(_RewardName);
		// Returns an empty sprite name when the goods config has no entry for this cost type.
		return (goodInfo != null)?goodInfo.spriteName:"";

	}
	void InitDiamondDailyItem()
	{
		IList<jinxmarketDaimondDaily> DaimondDailyDataList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetMarketDiamondDailyData();
		// Refills the allowed daily diamond purchases to the maximum, but only when daily data
		// exists and IsAfterLastTime returns true for the daily key.
		if (DaimondDailyDataList.Count > 0 && gmTime.IsAfterLastTime (JinxUserInfoServiceImpl.BUY_DIAMONDDAILY_DAY_KEY)) {
			m_mgrUserInfo.SetCanGetDailyDiamondTimes (JinxUserInfoServiceImpl.eventGetDailyDiamondMaxTimes);
		}
        int addsalenum = 0;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleCoin())
            addsalenum++;
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().isNeedInitSaleGem())
            addsalenum++;

        // Creates one row per daily entry, fills it from the entry at the same index, activates it
        // and names it "DiamondDaliy-0", "DiamondDaliy-1" and so on.
        ViewBaseEx.AddChildEx<JinxMarketDailyDiamondItemBar> (gridContainer, "UI/EN_CN/EN/MarketDiamondDaliyNeiGou", DaimondDailyDataList.Count, (List<JinxMarketDailyDiamondItemBar> objs) => {
			for (int i = 0; i < objs.Count; i++) {
				objs [i].SetDiamondDailyItem (DaimondDailyDataList [i],null);
				objs[i].gameObject.SetActive(true);
				objs [i].name = "DiamondDaliy-" + i.ToString ();
			}
		});
	}	
	public void RefreshListPosDuiQi()
	{		
		// The table is repositioned first, then the scroll view is reset with a top-left content
		// pivot, so the reset works from the children's new positions.
		ZiDongDuiQi.ResetPosition();	
		ZhuaYiHa.contentPivot = UIWidget.Pivot.TopLeft;
		ZhuaYiHa.ResetPosition();
		
	}
	
}
