/*
 * Contract for per-user state. It covers audio ratios, user id and info, a nickname flag,
 * strength, sale push ids and times, event counters, coin and gem sale purchase flags, card state,
 * coffee, rebirth items, payment totals, and the profile name and icon.
 */
using UnityEngine;

public interface JinxUserInfoService
{
    float GetBgmRatioValue();

    /// <summary>
    /// refreshNow defaults to true, so a caller must pass false explicitly to skip the immediate
    /// refresh.
    /// </summary>
    void SetBgmRatioValue(float ratio, bool refreshNow = true);

    float GetAudioEffectRatioValue();

    void SetAudioEffectRatioValue(float ratio, bool refreshNow = true);

    string GetJinxUserId();
    void SetJinxUserId(string userId);

    string GetJinxUserInfo();
    void SetJinxUserInfo(string userInfo);
    void DeletJinxUserDataId();

    bool GetNickNameIsChange();
    void SetNickNameIsChange(bool isChange);


    int GetStrengthCount();

    void AddStrengthCount(int delta,bool type);

    bool GetFreeState();
    void SetFreeState(bool value);

    void CheckAndResetData();

    void SetSalePushID(string _value);
    string GetSalePushID();

    long GetSaleFinshTime();
    void SetSaleFinshTime(long _value);

    long GetSaleRefreshTime();
    void SetSaleRefreshTime(long _value);
    void RestSaleRfreshtime();
    void DeleteRefreshKEY();

    int GetEventGoldTicksCount();
    void SetEventGoldTicksCount(int num);

    int GetEventWatchADCount();
    void SetEventWatchADCount(int num);

    int GetEventDailyBuyCount();
    void SetEventDailyBuyCount(int num);

    void SetEventCanJoinCount(int num);
    void RefreshEventCanJoinCount();
    int GetEventCanJoinCount();

    /// <summary>
    /// 获取存储的促销组的Pushid，用来判断当前版本已经不再购买过程中如何直接再商店显示购买过的促销组
    /// </summary>
    /// <returns></returns>
    string GetSaleLastPushID();


    bool GetSaleIsShowInHome();
    void SetSaleIsShowInHome(bool _isShow);

    bool GettWushiDaoIsShowInHome();
    void SetWushiDaoIsShowInHome(bool _isShow);
    /// <summary>
    /// Both optional flags default to true; pass false to turn off the ad-coin recharge step or the
    /// flush for this call.
    /// </summary>
    void SaveUserMoney(int Money, bool NeedAddAdCoinRecharge = true, bool canFlush = true);
    /// <summary>
    /// Coin and gem sale flags are keyed by a sale id string and set with an explicit bool, so a
    /// purchase mark can also be cleared.
    /// </summary>
    bool GetJinxCoinSaleIsBuy(string _CoinSaleID);
    void SetCoinSaleIsBuy(string _CoinSaleID, bool _isBuy);

    bool GetJinxGemSaleIsBuy(string _CoinSaleID);
    void SetGemSaleIsBuy(string _CoinSaleID, bool _isBuy);

    void SetSaleCoinIsShowInHome(bool _isShow);
    bool GettSaleCoinIsShowInHome();

    bool isNeedInitSaleCoin();
    bool isNeedInitSaleGem();

    bool isSaleCoinIsEnoughBuy(int NeedCoin);

    bool GetisNotUpScroe();
    void SetisNotUpScroee(bool _isShow);


    void SetCanGetDailyDiamondTimes(int num);
    int GetCanGetDailyDiamondTimes();
    bool GetIsSeedMarketCoinPageToday();
    void SetIsSeedMarketCoinPageToday(bool IsSeed);


    /// <summary>
    /// 获取用户的充值金额
    /// </summary>
    int GetUserChongzhi();

    #region 付费卡
    
    /// <summary>
    /// 用户是否登录
    /// </summary>
    bool GetUserIsLogIn();
    /// <summary>
    /// Card state is made up of a have flag, a purchase counter, per-card bonus amounts, an end
    /// DateTime and an active switch.
    /// </summary>
    bool GetUserHaveVipCard();
    void SetUserHaveVipCard(bool Have);
    int GetUserBuyYueKaTimes();
    void AddUserBuyYueKaTimes();

    int YueKaAddTickCount();
    int YueKaAddFreeChestTimes();
    int YueKaAddHuanHuaCount();

    /// <summary>
    /// The triple-card count changes by a caller-given int, while AddUserBuyYueKaTimes takes no
    /// argument.
    /// </summary>
    int GetFreeCoinsTripleCardCount();
    void AddFreeCoinsTripleCardCount(int count);
    System.DateTime GetYueCarEndDateTime();

    void SetMonthlyCardFunctionActive(bool Active);
    bool GetYueKaTimeEnd();
    #endregion
    /// <summary>
    /// The coffee count can be read, raised by Count, or cleared as a whole with
    /// CleanUserGotCoffee.
    /// </summary>
    int GetUserHaveCoffeeCount();
    void AddUserCoffeeCount(int Count);
    void CleanUserGotCoffee();


    int GetRebirthItemCount();
    void AddRebirthItemCount(int delta);

    int GetUserCompleteDailyMissionCount();

    void AddUserCompleteDailyMissionCount();

    /// <summary>
    /// Pay times grow by a caller-given amount, while completed daily missions are raised through
    /// an Add that takes no argument.
    /// </summary>
    int GetUserPayTimes();
    void AddUserPayTimes(int times);

    int GetRechargeAmount4AdCoin();

    void AddRechargeAmount4AdCoin(int amount);

    string GetSelfIConName();

    string GetSelfNickName();

    /// <summary>
    /// //存储当前人类的登入时间暂为0
    /// </summary>
    /// <param name="JiaMiShiShiJianHaoMiao"></param>
    /// <returns></returns>
    string GetCurRenLeiLevel(string JiaMiShiShiJianHaoMiao);
}
