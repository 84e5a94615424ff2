/*
 * Keeps the player's coin, diamond, HuanHua card and VIP point balances in SunnyPlayerPrefs, and
 * pushes the coin, diamond and card totals to static bindable properties that UI code subscribes
 * to. Coins and diamonds are each split between a normal key and a mail key. A separate check
 * value, stored through QiaoGe_SHuoD1T, is moved by the same deltas; GetCoinCount and
 * GetDiamondCount compare the sum against it and remove any excess, mail first. Spending also
 * drains the mail balance before the normal one. Change methods write the prefs, then the check
 * value, then optionally save remotely, then refresh the binding and report to analytics and the
 * RenWuJianTingManager.
 */
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;


public class HuoBiDataService
{
	/// <summary>
	/// Running totals of coins and diamonds gained and spent; each getter seeds its key on first
	/// read.
	/// </summary>
	private string USER_TOTAL_GETCOIN = GMKeys.K_U_T_GC;
	private string USER_TOTAL_COSTCOIN = GMKeys.K_U_T_CC;
	private string USER_TOTAL_GEM_COST = GMKeys.K_U_T_GG;
	private string USER_TOTAL_GEM_GET = GMKeys.K_U_T_CG;
	/// <summary>
	/// Key for the normal coin balance; the mail balance lives under JinxMailCoin, and the visible
	/// total is the sum of both.
	/// </summary>
	private string TOTAL_COIN_KEY { get { return GMKeys.K_TOT_COIN; } }
	private string JinxMailCoin { get { return GMKeys.K_T_MCOIN; } }
	private string JinxMailDiamond { get { return GMKeys.K_T_MDIA; } }
	private string TOTAL_DIAMOND_KEY { get { return GMKeys.K_TOT_DIA; } }
	private string TOTAL_HUANHUACARD_KEY { get { return GMKeys.K_TOT_HH; } }
	private string Key_VIPJiFen = GMKeys.K_VJF;

	/// <summary>
	/// Pushes each stored value into its binding; the coin and diamond reads also seed the check
	/// keys if they are missing.
	/// </summary>
	public void InitHuoBiDataService()
	{
		//初始化方法
		InitDiamondCountData ();
		//初始化方法
		InitCoinCountData ();
		//初始化方法
		InitHuanHuaCardCountData ();
	}

	/// <summary>
	/// Applies a signed coin delta given as a string, which FaLaoHuHang.JieFaLaoZheng turns into an
	/// int: negative spends, zero or positive gains. flush is passed to the pref writes, and
	/// needSaveData decides whether the remote save runs.
	/// </summary>
	public void JiaJinB(string haoDuo, string ClassName, string FunName, bool flush = true, bool needSaveData = true)
	{
		int count = FaLaoHuHang.JieFaLaoZheng(haoDuo);

		if (count < 0)
		{
			// count is negative here, so adding -count grows the spent total.
			SunnyPlayerPrefs.SetInt(USER_TOTAL_COSTCOIN, GetUserTotalCostCoin() + -count, flush);

			// Spends the mail balance first; if it falls short, mail is zeroed and the rest is
			// taken from the normal key. Example: count -50 with mail 30 gives -20, so mail
			// becomes 0 and normal drops by 20; with mail 80, mail just becomes 30.
			if (count + GetMailCoinCount() < 0)
			{
				int mailDecreaseCount = count + GetMailCoinCount();
				AddMailCoinCountPrefs(-GetMailCoinCount(), false);
				SunnyPlayerPrefs.SetInt(TOTAL_COIN_KEY, GetNomarlCoin() + mailDecreaseCount, flush);
			} else {
				AddMailCoinCountPrefs(count, false);
			}

			mRenWuJianTingManager.AddCostCoinCount(FaLaoHuHang.JiaFaLao(-count));
		}
		else
		{
			SunnyPlayerPrefs.SetInt(USER_TOTAL_GETCOIN, GetUserTotalGetCoin() + count, flush);
			SunnyPlayerPrefs.SetInt(TOTAL_COIN_KEY, (GetNomarlCoin() + count), flush);
			mRenWuJianTingManager.AddGetCoinCount(haoDuo);
		}
		// The check value must move by the same delta before GetCoinCount runs below; otherwise a
		// gain would appear as a sum above the check value and be stripped.
		AddCoinYanZheng(count, false);
		//保存数据调用
		if (needSaveData) {
			JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);
		}
		//属性改变时触发
		mCoinCountUiBindData.Value = GetCoinCount();

		if (count < 0)
		{
			// Analytics receive the signed delta and the total read after the change.
			FlurryStatisticsGame.Coin_Total_Use(count, mCoinCountUiBindData.Value, ClassName, FunName);
		} else {
			FlurryStatisticsGame.Coin_Total_Get(count, mCoinCountUiBindData.Value, ClassName, FunName);
		}
	}

	/// <summary>
	/// Changes only the mail coin balance, raising the check value first for the same reason as in
	/// JiaJinB. There is no remote save, running-total update or analytics call here.
	/// </summary>
	public void AddMailCoinCount(int delta, string ClassName, string FunName, bool flushNow = true)
	{
		AddCoinYanZheng(delta, false);

		AddMailCoinCountPrefs(delta, flushNow);

		//属性改变时触发
		mCoinCountUiBindData.Value = GetCoinCount();
		if (delta < 0)
		{
			mRenWuJianTingManager.AddCostCoinCount(FaLaoHuHang.JiaFaLao(-delta));
		} else {
			mRenWuJianTingManager.AddGetCoinCount(FaLaoHuHang.JiaFaLao(delta));
		}
	}


	/// <summary>
	/// Returns normal plus mail coins. If that sum exceeds the check value, the values are logged,
	/// the difference is removed mail first, then normal, and ShowYouCHEATme is called. Example:
	/// normal 100, mail 30 and check 110 give a difference of -20; mail 30 covers it and becomes
	/// 10.
	/// </summary>
	public int GetCoinCount()
	{
        int normalCount = GetNomarlCoin() + GetMailCoinCount();

		//检测是否被爆破
		int YanXieZhengCount = GetCoinYanZheng();

		if (normalCount > YanXieZhengCount)
		{
			//被破解
			FlurryStatisticsGame.RewriteCoin(GetMailCoinCount(), GetNomarlCoin(), normalCount, YanXieZhengCount);

			int YanZhengOfDValue = YanXieZhengCount - normalCount;

			if (YanZhengOfDValue + GetMailCoinCount() < 0)
			{
				int mailDecreaseCount = YanZhengOfDValue + GetMailCoinCount();
				//扣除整型邮件的钱
				AddMailCoinCountPrefs(-GetMailCoinCount());
				//扣除正常字段的钱
				SunnyPlayerPrefs.SetInt(TOTAL_COIN_KEY, GetNomarlCoin() + mailDecreaseCount);
			} else {
				AddMailCoinCountPrefs(YanZhengOfDValue);
			}

			GameGate.sharedInstance.ShowYouCHEATme("XiuCoin");
		}

        return normalCount;
	}

	/// <summary>
	/// On first read, the gained total is seeded with the current balance, so coins held before
	/// tracking began count as gained.
	/// </summary>
	public int GetUserTotalGetCoin()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_TOTAL_GETCOIN))
		{
			SunnyPlayerPrefs.SetInt(USER_TOTAL_GETCOIN, GetCoinCount());
		}

		return SunnyPlayerPrefs.GetInt(USER_TOTAL_GETCOIN);
	}

	public int GetUserTotalCostCoin()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_TOTAL_COSTCOIN))
		{
			SunnyPlayerPrefs.SetInt(USER_TOTAL_COSTCOIN, 0);
		}
		
		return SunnyPlayerPrefs.GetInt(USER_TOTAL_COSTCOIN);
	}

	/// <summary>
	/// Resets only the normal key; the mail balance and the check value are left as they are.
	/// </summary>
	public void ClearCoin()
	{
		SunnyPlayerPrefs.SetInt(TOTAL_COIN_KEY, 0);
	}

	private void SetCoinYanZheng(int Count, bool flush = true)
	{
		SunnyPlayerPrefs.QiaoGe_SHuoD1T(GMKeys.K_HB_A3B,Count,flush);
	}

	private int GetMailCoinCount()
	{
		if (!SunnyPlayerPrefs.HasKey(JinxMailCoin))
		{
			return 0;
		}

		return SunnyPlayerPrefs.GetInt(JinxMailCoin);
	}

	private int GetCoinYanZheng()
	{
		// A missing check key is seeded with the current sum, so the first comparison in
		// GetCoinCount finds no excess.
		if (!SunnyPlayerPrefs.HasKey(GMKeys.K_HB_A3B))
		{
			SetCoinYanZheng(GetNomarlCoin() + GetMailCoinCount());
		}

		return SunnyPlayerPrefs.QiaoGe_HuoD1T (GMKeys.K_HB_A3B);
	}



	private int GetNomarlCoin()
	{
		if (!SunnyPlayerPrefs.HasKey(TOTAL_COIN_KEY))
		{
			SunnyPlayerPrefs.SetInt(TOTAL_COIN_KEY, 0);

			return 0;
		}
		else
		{
			return SunnyPlayerPrefs.GetInt(TOTAL_COIN_KEY);
		}
	}



	/// <summary>
	/// Reads the check value and writes it back shifted by Count; unlike the diamond version, there
	/// is no clamp at zero.
	/// </summary>
	private void AddCoinYanZheng(int Count, bool flush = true)
	{
		SetCoinYanZheng(GetCoinYanZheng() + Count,flush);
	}

	private void AddMailCoinCountPrefs(int delta, bool flush = true)
	{
		SunnyPlayerPrefs.SetInt(JinxMailCoin, GetMailCoinCount() + delta,flush);
	}


	/// <summary>
	/// Diamond counterpart of JiaJinB with the same order of steps. It adds a task KPI update on
	/// spends and an optional sound on gains.
	/// </summary>
	public void JiaZuanB1Zheng(string haoDuo, string ClassName, string FunName, bool isPlayAudio = true, bool flush = true, bool needSaveData = true)
	{
		int jiami = FaLaoHuHang.JieFaLaoZheng(haoDuo);

		if (jiami < 0)
		{
			SunnyPlayerPrefs.SetInt(USER_TOTAL_GEM_COST, GetUserTotalCostDiamond() + -jiami, flush);

			int MailDiamond = GetMailDiamondCount ();
			// Same mail-first split as for coins: jiami -10 with mail 4 zeroes mail and takes 6
			// from the normal key.
			if (jiami + MailDiamond < 0) {
				int mailDecreaseCount = jiami + MailDiamond;
				AddMailDiaPrefs(-MailDiamond, flush);
				SunnyPlayerPrefs.SetInt(TOTAL_DIAMOND_KEY, GetNormalDiamondCount() + mailDecreaseCount, flush);
			} else {
				AddMailDiaPrefs(jiami, flush);
			}
			// 任务
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_USE_DIAMOND,-jiami);
			mRenWuJianTingManager.AddCostDiamondCount(FaLaoHuHang.JiaFaLao(-jiami));
		}
		else
		{
			SunnyPlayerPrefs.SetInt(USER_TOTAL_GEM_GET, GetUserTotalGetDiamond() + jiami, flush);
			SunnyPlayerPrefs.SetInt(TOTAL_DIAMOND_KEY, SunnyPlayerPrefs.GetInt(TOTAL_DIAMOND_KEY) + jiami, flush);

			if (isPlayAudio)
			{
				JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_GetDiamond", 1.0f, false);
			}
			mRenWuJianTingManager.AddGetDiamondCount(FaLaoHuHang.JiaFaLao(jiami));
		}
		// Moved before GetDiamondCount below, so a gain is not seen as an excess.
		AddDiamondYanZheng(jiami, flush);
		//保存数据调用
		if (needSaveData) {
			JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);
		}
		//属性改变时触发
		mDiamondCountUiBindData.Value = GetDiamondCount();

		if (jiami < 0)
		{
			FlurryStatisticsGame.Diamond_Total_USE(jiami, mDiamondCountUiBindData.Value, ClassName, FunName);
		} else {
			FlurryStatisticsGame.Diamond_Total_Get(jiami, mDiamondCountUiBindData.Value, ClassName, FunName);
		}
	}

	/// <summary>
	/// Same excess check as GetCoinCount, using the diamond keys and the "XiuDiamond" tag.
	/// </summary>
	public int GetDiamondCount()
	{
		int normalCount = GetNormalDiamondCount() + GetMailDiamondCount();
		
		//检测是否被爆破
		int YanXieZhengCount = GetDiamondYanZheng();
		
		if (normalCount > YanXieZhengCount)
		{
			//被破解
			FlurryStatisticsGame.RewriteDiamond(GetMailDiamondCount(), GetNormalDiamondCount(), normalCount, YanXieZhengCount);
			
			int YanZhengOfDValue = YanXieZhengCount - normalCount;

			if (YanZhengOfDValue + GetMailDiamondCount() < 0)
			{
				int mailDecreaseCount = YanZhengOfDValue + GetMailDiamondCount();
				//扣除整型邮件的钱
				AddMailDiaPrefs(-GetMailDiamondCount());
				//扣除正常字段的钱
				SunnyPlayerPrefs.SetInt(TOTAL_DIAMOND_KEY, GetNormalDiamondCount() + mailDecreaseCount);
			} else {
				AddMailDiaPrefs(YanZhengOfDValue);
			}

			GameGate.sharedInstance.ShowYouCHEATme("XiuDiamond");
		}
		
		return normalCount;
	}


	public int GetUserTotalCostDiamond()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_TOTAL_GEM_COST))
		{
			SunnyPlayerPrefs.SetInt(USER_TOTAL_GEM_COST, 0);
		}

		return SunnyPlayerPrefs.GetInt(USER_TOTAL_GEM_COST);
	}

	public int GetUserTotalGetDiamond()
	{
		if (!SunnyPlayerPrefs.HasKey(USER_TOTAL_GEM_GET))
		{
			// Seeded with the current diamond balance on first read.
			SunnyPlayerPrefs.SetInt(USER_TOTAL_GEM_GET, GetDiamondCount());
		}

		return SunnyPlayerPrefs.GetInt(USER_TOTAL_GEM_GET);
	}

	/// <summary>
	/// Mail-only diamond change. Unlike the coin version, it also reports the delta through
	/// Diamond_Mail_Get.
	/// </summary>
	public void AddMailDiamondCount(int delta, string Class, string FunName, bool flushNow = true)
	{
    AddDiamondYanZheng (delta, false);

    AddMailDiaPrefs (delta, flushNow);

		//属性改变时触发
		mDiamondCountUiBindData.Value = GetDiamondCount();
		FlurryStatisticsGame.Diamond_Mail_Get(delta, Class, FunName);

		if (delta < 0)
			{
			mRenWuJianTingManager.AddCostDiamondCount(FaLaoHuHang.JiaFaLao(-delta));
			} else {
			mRenWuJianTingManager.AddGetDiamondCount(FaLaoHuHang.JiaFaLao(delta));
		}
	}

	public void ClearDiamond()
	{
		SunnyPlayerPrefs.SetInt(TOTAL_DIAMOND_KEY, 0);
	}


	private void AddMailDiaPrefs(int delta, bool flush = true)
	{
		SunnyPlayerPrefs.SetInt(JinxMailDiamond, GetMailDiamondCount() + delta, flush);
	}

	private int GetMailDiamondCount()
	{
		if (!SunnyPlayerPrefs.HasKey(JinxMailDiamond))
		{
			return 0;
		}
		
		return SunnyPlayerPrefs.GetInt(JinxMailDiamond);
	}

	private void SetDiamondYanZheng(int Count, bool flush = true)
	{
		// A negative check value is stored as 0, so a delta that would push it below zero leaves
		// it at 0.
		if (Count < 0) {
			Count = 0;
		}

		SunnyPlayerPrefs.QiaoGe_SHuoD1T(GMKeys.K_HB_B7C,Count, flush);
	}
	
	private int GetDiamondYanZheng()
	{
		if (!SunnyPlayerPrefs.HasKey(GMKeys.K_HB_B7C))
		{
			SetDiamondYanZheng(GetNormalDiamondCount() + GetMailDiamondCount());
		}
		
		return SunnyPlayerPrefs.QiaoGe_HuoD1T (GMKeys.K_HB_B7C);
	}

	private void AddDiamondYanZheng(int Count, bool flush = true)
	{
		SetDiamondYanZheng(GetDiamondYanZheng() + Count,flush);
	}


	private int GetNormalDiamondCount()
	{
		if (!SunnyPlayerPrefs.HasKey(TOTAL_DIAMOND_KEY))
		{
			SunnyPlayerPrefs.SetInt(TOTAL_DIAMOND_KEY, 0);
		}

		return SunnyPlayerPrefs.GetInt(TOTAL_DIAMOND_KEY);
	}

	public int GetHuanHuaCardCount()
	{
		if (!SunnyPlayerPrefs.HasKey(TOTAL_HUANHUACARD_KEY))
		{
			SunnyPlayerPrefs.SetInt(TOTAL_HUANHUACARD_KEY, 0);
		}
		
		return SunnyPlayerPrefs.GetInt(TOTAL_HUANHUACARD_KEY);
	}

	public void AddHuanHuaCardCount(int delta)
	{
		// Cards have no mail split and no check value: the new count is written, saved remotely
		// and pushed to the binding directly.
		int curCount = GetHuanHuaCardCount() + delta;
		SunnyPlayerPrefs.SetInt(TOTAL_HUANHUACARD_KEY, curCount);

		//保存数据调用
		JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);

		//属性改变时触发
		mHuanHuaCardCountUiBindData.Value = curCount;
	}

	public string GetVipJiFen()
	{
		// VIP points are stored as the string FaLaoHuHang.JiaFaLao produces; a missing key reads
		// as JiaFaLao(0).
		if (!SunnyPlayerPrefs.HasKey(Key_VIPJiFen))
		{
			return FaLaoHuHang.JiaFaLao(0);
		}
		
		return SunnyPlayerPrefs.GetString(Key_VIPJiFen);
	}

	public void AddVipJiFen(string addCount, string ClassName, string FunName)
	{
		// Converts both strings to ints with JieFaLaoZheng, sums them and stores the result
		// through JiaFaLao. No remote save or binding update follows.
		int nowCount = FaLaoHuHang.JieFaLaoZheng(GetVipJiFen());
		int addCountInt = FaLaoHuHang.JieFaLaoZheng(addCount);
		
		int TargetP = nowCount + addCountInt;
		
		SunnyPlayerPrefs.SetString(Key_VIPJiFen, FaLaoHuHang.JiaFaLao(TargetP));
	}

	/// <summary>
	/// The bindings are static, so every instance of this service writes to and notifies the same
	/// subscribers.
	/// </summary>
	private static BindableProperty<int> mDiamondCountUiBindData = new BindableProperty<int>();

	//数据变化监听
	void InitDiamondCountData()
	{
        mDiamondCountUiBindData.Value = GetDiamondCount();
	}

	public static void RegisterUI2DiamondCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack, bool invokeOnAdded)
	{
		// Callers pair this with UnregisterUI2DiamondCount, using the same callback, to stop
		// receiving totals.
		mDiamondCountUiBindData.AddEvent(callBack, -1, invokeOnAdded);
	}

	public static void UnregisterUI2DiamondCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
	{
		mDiamondCountUiBindData.RemoveEvent(callBack);
	}


	private static BindableProperty<int> mCoinCountUiBindData = new BindableProperty<int>();

	//数据变化监听
	void InitCoinCountData()
	{
        mCoinCountUiBindData.Value = GetCoinCount();
	}

	public static void RegisterUI2CoinCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack, bool invokeOnAdded)
	{
		mCoinCountUiBindData.AddEvent(callBack, -1, invokeOnAdded);
	}

	public static void UnregisterUI2CoinCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
	{
		mCoinCountUiBindData.RemoveEvent(callBack);
	}


	private static BindableProperty<int> mHuanHuaCardCountUiBindData = new BindableProperty<int>();
	
	//数据变化监听
	void InitHuanHuaCardCountData()
	{
		mHuanHuaCardCountUiBindData.Value = GetHuanHuaCardCount();
	}
	
	public static void RegisterUI2HuanHuaCardCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack, bool invokeOnAdded)
	{
		mHuanHuaCardCountUiBindData.AddEvent(callBack, -1, invokeOnAdded);
	}
	
	public static void UnregisterUI2HuanHuaCardCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
	{
		mHuanHuaCardCountUiBindData.RemoveEvent(callBack);
	}


	//任务
	RenWuJianTingManager mRenWuJianTingManager {
		// Fetched from the factory on every access, so each update goes to whichever manager is
		// current at that moment.
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); }
	}

}
