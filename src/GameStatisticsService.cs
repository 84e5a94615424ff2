/*
 * Declares the contract for a per-player statistics and progress store used around gameplay. It
 * covers scores and score history, kill, combo and perfect counts, and score multipliers captured
 * at game start. It also covers guide and tutorial flags, login-day counters, ad and payment
 * limits, timed trials and daily counters. Many members come as Set/Get, Add/Get or Refresh/Get
 * pairs, so a value written through one member is read back through its partner. Several values
 * are written as strings but read back as int (RefreshHistoryMaxScore with GetHistoryMaxScore,
 * SetMaxTravel with GetMaxTravel), so the implementation owns that conversion.
 */
using UnityEngine;

public interface GameStatisticsService
{
    // 历史最高分数（名称为historyMaxScore），玩家最近1周的最高分数(weeks_max_score)，当前分数（current_score），玩家总分数（total_score），局内眭点（kill），局内串数（combo），关卡id（level_id），难度（difficulty），卡池（card_pool）
    /// <summary>
    /// 初始化
    /// </summary>
    void InitParameter();

    // 下载游戏天数
    int GetDownLoadGameDays();

    /// <summary>
    /// Start and end calls return nothing, so an interval bracketed by this pair or by the
    /// battleground pair can only be read through other members, such as the int-returning
    /// StayInHomePageTime and StayInBattlegroundTime declared below.
    /// </summary>
    void SetStartUITiming();
    
    void SetEndUITiming();
    void SetStartBattlegroundTiming();
    
    void SetEndBattlegroundTiming();

    /// <summary>
    /// The GAMEPLAYMODE passed here is paired by name with GetLastStartGameByWay below, and
    /// GetStartGameMode also returns GAMEPLAYMODE, so callers have two readers of a start mode.
    /// </summary>
    void SetStartGameWay(GAMEPLAYMODE _StartGameWay);

    /// <summary>
    /// 返回历史最高分数
    /// </summary>
    /// <returns></returns>
    int GetHistoryMaxScore();

    /// <summary>
    /// 玩家总分数
    /// </summary>
    int GetTotalScore();

    /// <summary>
    /// 获取当前轮积分
    /// </summary>
    int GetCurrentRoundScore();

    /// <summary>
    /// 返回累计眭点数
    /// </summary>
    /// <returns></returns>
    int ReturnTotalPerfectCount();

    /// <summary>
    /// 返回累计连击数
    /// </summary>
    /// <returns></returns>
    int ReturnTotalComboCount();

    /// <summary>
    /// 满足条件变化时上报的的总分数
    /// </summary>
    int GetBeforeTotalScore();

    /// <summary>
    /// Each GetBefore* getter (score, perfect, kill, combo) has a RefreshBefore* partner further
    /// down that takes no arguments, so the refreshed value comes from state the implementation
    /// already holds, not from the caller.
    /// </summary>
    int GetBeforeTotalPerfect();

    /// <summary>
    /// 返回累计击杀数
    /// </summary>
    /// <returns></returns>
    int ReturnTotalKillCount();

    int GetBeforeTotalKill();

    /// <summary>
    /// This getter and RefreshBeforeTotallCombo both use the spelling Totall; implementers and
    /// callers must match it exactly.
    /// </summary>
    int GetBeforeTotallCombo();


    /// <summary>
    /// The weekly best score is exchanged as a string in both directions, unlike the int-returning
    /// history and total getters above.
    /// </summary>
    string GetAWeekMaxScoreInRank();

    void SetAWeekMaxScore(string _scoreJiaMi);


	/// <summary>
	/// 获取火焰瞄准镜外壳的加成
	/// </summary>
	/// <returns></returns>
	float GetEventAdditonScoreMultiplier();

	/// <summary>
	/// 刷新当前积分
	/// </summary>
	/// <param name="currentRoundScore">当前轮积分</param>
	void RefreshCurrentRoundScore(int currentRoundScore);


    /// <summary>
    /// 刷新历史最高分数
    /// </summary>
    /// <param name="currentRoundScoreJiaMi"></param>
    bool RefreshHistoryMaxScore(string currentRoundScoreJiaMi);

    #region 无需经常使用

    /// <summary>
    /// 刷新累计得分
    /// </summary>
    void RefreshTotalScore(int currentRoundScore);

    /// <summary>
    /// 保存累计眭点数
    /// </summary>
    void SaveTotalPerfectCount(int totalPerfect);
    /// <summary>
    /// 保存累计连击数
    /// </summary>
    void SaveTotalComboCount(int totalCombo);



    void RefreshBeforeTotalPerfect();

    void RefreshBeforeTotalKill();

    void RefreshBeforeTotallCombo();

    void RefreshBeforeTotalScore();


    #region  刷新分数加成参数

    /// <summary>
    /// 使用得分倍数上升（该方法必须在战场场景结束以后，战场将生效）
    /// </summary>   
    void UseScoreMultiplierUp();

    /// <summary>
    /// 使用金币倍率（该方法必须在战场场景结束以后，战场将生效）
    /// </summary>
    void UseCoinMultiplier();

    /// <summary>
    /// 使用生命加成（该方法必须在战场场景结束以后，战场将生效）
    /// </summary>
    void UseLifeAddition();

    /// <summary>
    /// 使用攻击加成（该方法必须在战场场景结束以后，战场将生效）
    /// </summary>
    void UseAttackAccurate();





    /// <summary>
    /// Each Use* call above returns void and each of these getters returns a string, so the effect
    /// of a used bonus is read as text, not as a number.
    /// </summary>
    string GetCurrentUseScoreMultiplierUp();    //获取当前使用的分数

    string GetCurrentUseCoinMultiplier();   //获取当前使用的金币倍率

    string GetCurrentUseLifeAddition(); //获取当前使用的生命值

    string GetCurrentUseAttackAccurate();   //获取当前使用的攻击力
    #endregion

    /// <summary>
    /// 在本轮复活
    /// </summary>
    void RebirthInThisRound();

    /// <summary>
    /// The rebirth count for the round is read as a string; setRebirth0InThisRound takes no
    /// argument, so the value it writes is fixed by the implementation.
    /// </summary>
    string GetRebirthTimeInThisRound();

    void setRebirth0InThisRound();
    #endregion

    /// <summary>
    /// 保存开始游戏时，玩家选择的得分倍数
    /// </summary>
    void SetScoreMultiplierWithGameStart();

    /// <summary>
    /// The start-of-game multiplier is captured by the parameterless
    /// SetScoreMultiplierWithGameStart and read here as a float; the weapon, character and
    /// equipment multipliers below follow the same parameterless Refresh-then-Get pattern.
    /// </summary>
    float GetScoreMultiplierWithGameStart();

    void RefreshWeaponBasicScoreMultiplier();

    float GetWeaponBasicScoreMultiplier();

    void RefreshCharacterBasicScoreMultiplier();

    float GetCharacterBasicScoreMultiplier();
    #region 装备分数数值相关
    void RefreshEquipmentBasicScoreMultiplier();
    float GetEquipmentBasicScoreMultiplier();

    /// <summary>
    /// Unlike the Refresh* multipliers, these last-entry values for equipment, role page and weapon
    /// are passed in by the caller as floats.
    /// </summary>
    void SaveLastEntryEquipmentMultiplier(float Multiplier);
    float GetLastEntryEquipmentMultiplier();


    void SaveLastEntryRolePageMultiplier(float Multiplier);
    float GetLastEntryRolePageMultiplier();
    #endregion

    #region 角色等级相关参数

    /// <summary>
    ///  保存开始游戏时选择的角色等级
    /// </summary>
    void SetPlayerLevelByStartGame(int level);

    /// <summary>
    ///  保存开始游戏时选择的角色等级
    /// </summary>
    void SetPlayerLevelByEndGame(int level);

    #endregion


    /// <summary>
    /// 清空本轮数据（该方法必须在战场场景结束以后，外部业务需要上报当前数据时调用，清空上报的值，必须在战场场景上传数据后上传）
    /// </summary>
    void ClearCurrentData();

    /// <summary>
    /// 获取开始游戏方式
    /// </summary>
    /// <returns></returns>
    GAMEPLAYMODE GetLastStartGameByWay();

    /// <summary>
    /// Start and end levels are stored through separate setters, so both ends of a round can be
    /// read back independently.
    /// </summary>
    int GetPlayerLevelByStartGame();
    int GetPlayerLevelByEndGame();

    /// <summary>
    /// 调用开启游戏暂停界面
    /// </summary>
    void call4OpenedPauseGamesUI();

    /// <summary>
    /// 关闭游戏暂停界面
    /// </summary>
    void call4ClosedPauseGamesUI();




    /// <summary>
    /// Takes the level as an argument, so the multiplier can be asked for any level, not only the
    /// saved start or end level.
    /// </summary>
    float getScoreMultiplierWithCharacterLv(int _level);

    /// <summary>
    /// Durations come back as int; this contract does not state their unit.
    /// </summary>
    int StayInBattlegroundTime();
    int StayInHomePageTime();

    void SaveLastEntryWeaponWeaponMultiplier(float _WeaponMultiplier);
    /// <summary>
    /// 武器信息界面的武器倍率
    /// </summary>
    float GetLastEntryWeaponWeaponMultiplier();
    /// <summary>
    /// Omitting _isflush passes true.
    /// </summary>
    void SetADisFinshWatch(bool _isfinish,bool _isflush=true);
    bool GetADisFinshWatch();


    /// <summary>
    /// GetMaxTravel and SetMaxTravel default mode to the empty string, so calls that leave mode out
    /// all pass ""; the value is written as the string mt but read as an int.
    /// </summary>
    int GetMaxTravel(string mode="");
    int GetUnlockEquipPartTravel();
    void SetMaxTravel(string mt ,string mode="");

    /// <summary>
    /// The normal-mode max level is saved and read as an int, through members separate from the
    /// string-written SetMaxTravel.
    /// </summary>
    int GetBeforeNorMalMaxLevel();
    void saveBeforeNorMalMaxLevel(int _MaxTravel);


    /// <summary>
    /// The death point is kept as two values, a level name string and an int travel, each with its
    /// own save and get.
    /// </summary>
    void saveDieLevelName(string _Name);
    string GetDieLevelName();
    void saveDieLevel(int _Travel);
    int GetDieLevel();



    /// <summary>
    /// GameDataLocal declares members with these exact signatures too; a class implementing both
    /// interfaces can satisfy both with one public pair.
    /// </summary>
    bool GetAgreeGamePrivayPolicy();
    void SetAgreeGamePrivayPolicy(bool _isAgree);

    void SaveLoadingTipsNumber(int _numb);

    int GetLoadingTipsNumber();

    void SaveFirstGreenWeapon(int _weaponid);

    int GetFirstGreenWeaponID();

    /// <summary>
    /// This deletes rather than resets; what GetFirstGreenWeaponID returns afterwards is left to
    /// the implementation.
    /// </summary>
    void DeleteFirstGreenWeapon();


    /// <summary>
    /// The score waiting for upload is held as a string and removed through
    /// DeletNeedUpScoreInLocal.
    /// </summary>
    void SetNeedUpScoreInLocal(string _score);


    string GetNeedUpScoreInLocal();

    void DeletNeedUpScoreInLocal();

    int GetEventMaxTravel();

    void SetEventMaxTravel(int _travel);


    /// <summary>
    /// Guide display is tracked by a needed-times counter (AddNeedShowGuideTimes,
    /// SetNeedShowGuideTimes) and a shown-times counter (AddHaveShowGuideTimes), with NeedShowGuide
    /// giving the yes/no answer.
    /// </summary>
    void AddNeedShowGuideTimes();

    void SetNeedShowGuideTimes(int times);

    bool NeedShowGuide();

    void AddHaveShowGuideTimes();

    /// <summary>
    /// Each of the three GuideType kinds (huge monster, fly monster with FYZB, AOE) has its own
    /// unlock check, need-show check, Add*GuideTime(s) counter, CanSkip check and skip-button
    /// Get/Set pair below.
    /// </summary>
    bool IsUnlockHugeMonsterGuide();

    bool IsUnlockFYZBMonsterGuide();

    bool IsUnlockAoeMonsterGuide();



    bool NeedShowHugeMonsterGuide();

    bool NeedShowFlyMonsterAndFYZBGuide();

    bool NeedShowAoeMonsterGuide();



    bool GetCanStartParty();

    void SetCanStartParty(bool canstart);

    /// <summary>
    /// This is a separate member from SetCanStartParty(false), so removing the entry and setting it
    /// false are two different operations in this contract.
    /// </summary>
    void DeletCanStartPartyKey();

    void AddPlayHugeGuideTimes();

    void AddPlayAoeGuideTime();


    void AddPlayFMFYZBGuideTimes();




    bool CanSkipFMFYZBGuide();

    bool CanSkipAOEGuide();

    bool CanSkipHugeGuide();


    bool CanShowHugeGuideSkipBth();

    void SetCanShowHugeGuideSkipBth(bool _CanSkip);

    bool CanShowFMFYZBGuideSkipBth();


    void SetCanShowFMFYZBGuideSkipBth(bool _CanSkip);

    bool CanShowAoeGuideSkipBth();
    void SetCanShowAoeGuideSkipBth(bool _CanSkip);

    int GetLastNotGetFreeCoinTimes();
    void SetLastNotGetFreeCoinTimes(int times);

    bool GetCanGetLastNotFreeCoin();

    void SetCanGetLastNotFreeCoin(bool _CanSkip);

    /// <summary>
    /// Reward and trial times are passed as long tick values; the isEnd* checks take no time
    /// argument, so they compare against a clock the implementation chooses.
    /// </summary>
    void SetDoubleRewardGOTTime(long _Ticks);

    long GetDoubleRewardGOTTime();
    bool isEndDoubleReward();

    void SetTryClothTime(string clothname, long _Ticks);

    long GetTryClothTime(string clothname);

    bool isEndTryClothTime(string clothname);

    /// <summary>
    /// Returns an int despite its is prefix.
    /// </summary>
    int isTryTimeAfterDays(string clothname);




    void addLanMaWeiGaiLv(int addGaiLv);

    int GetLanMaWeiGaiLv();


    /// <summary>
    /// Event trial times are keyed by event cloth name through their own methods, apart from the
    /// plain cloth trial methods above.
    /// </summary>
    void SetTryEventAddtionTime(string Eventclothname, long _Ticks);

    long GetTryEventAddtionTime(string Eventclothname);

    bool isEndTryEventAddtionTime(string Eventclothname);

    #region 新结算界面

    void addLanMaWeiGetTimes();

    void addWushiDaoMaxLianxuTimes(int _maxTimes);

    void addWatchADLeijiTimes(int times);

    int GetWatchADLeijiTimes();

    void addPlayerDieByHMTimes(int times);
    void DeletPlayerDieByHMTimes();




    #endregion

    #region 货币变化埋点
    void SetFirstGetDailyDiamondOneDayTime(long _Ticks);

    long GetFirstGetDailyDiamondOneDayTime();




    #endregion

    bool NeedShowYinMonster();

    void SetNeedShowYinMonster(bool isShow);

    bool NeedShowHellModeYinMonster();

    void SetNeedShowHellModeYinMonster(bool isShow);
    #region 排行相关

    bool iSUnlockRank();
    /// <summary>
    /// Any implementation must assign both out parameters before a normal return, so callers always
    /// receive a last date and a day distance.
    /// </summary>
    void AddLogInTotalDays(out System.DateTime lastDate,out int distanceDay);

    void AddLoginTimesPreDay();
    int GetHaoPingLoginTotalDays();

    void ClearHaoPingLoginTotalDays();

    int GetLogInTotalDays();
    /// <summary>
    /// Adds a caller-chosen number of days.
    /// </summary>
    void GMfuncAddLogInTotalDays(int Days);
    #endregion


    void SetWeapLevelHaveHomeGuide(int _level,bool _isGuide);

    bool GetWeapLevelHaveHomeGuide(int _Level);

    #region 扑咖计数
    void addPiKaMaxLianxuTimes(int _maxTimes);
    #endregion

    void SetPlayerGender(JinxGender _curSex);
    JinxGender GetPlayerGender();
    // 获取玩家是否需要改性别
    bool GetIsChangeGender();

    // 设置玩家是否需要改性别
    void SetIsChangeGender(bool isChange);

    // 关注我们弹窗是否点击会关闭
    bool GetFollowUsTipsIsClicked();

    // 设置关注我们点击没有关闭
    void SetFollowUsTipsIsClicked(bool IsChange);


    /// <summary>
    /// Maps a gender name string to JinxGender, so stored names can be turned back into the enum.
    /// </summary>
    JinxGender GetRealGenderFromString(string _JinxGenderName);
    bool GetIsChangeGenderandName();
    void SetIsChangeGenderandName(bool IsShow);

    #region 新手大礼包，要求玩家在一定关卡会有免费金币
    /// <summary>
    /// The explicit public modifier changes nothing, since interface members are public by default.
    /// </summary>
    public bool GetNeedGiveFreeMoney(int Travel);

    public bool GotFreeMoney(int Travel);

    public void RestATMaxTravlPlayTimes(int Travel);

    public void AddPlayOneTimesATMaxTravl(int Travel);


    #endregion


    #region 存储看过的广告道具次数
    /// <summary>
    /// Counts are keyed by item name, and DeletWatchADItemTimes removes one item's count.
    /// </summary>
    void SaveWatchADItemTimes(string ItemName, int times);
    void DeletWatchADItemTimes(string ItemName);
    int GetWatchADItemTimes(string ItemName);
    int GetWatchADItemTimesStartZero(string ItemName);

    #endregion

    #region 
    void SetPandaItemState(string key, bool _isWoin);
    bool GetPandaItemState(string key);
    #endregion

    int GetJoinEventTimes();
    int GetJoinEventNewTimes();

    bool GetRewardIsOwn(string RewardName);
    void AddJoinEventNewTimes();

    void AddJoinEventTimesInGMBtn(int Times);

    string GetGenderIconName(JinxGender jinxGender);

    /// <summary>
    /// Icon colour can be requested by gender or by sprite name; Color32 comes from UnityEngine.
    /// </summary>
    public Color32 GetGenderIconColor(JinxGender gender);

    public Color32 GetGenderIconColor(string spriteName);


    /// <summary>
    /// 获取当前还可以挑战暗月的次数
    /// </summary>
    /// <returns></returns>
    int GetCurrentDarkCanJoinTimes();

    /// <summary>
    /// RMB购买次数
    /// </summary>
    void GetDarkCanJoinTimesByRMB();

    /// <summary>
    /// 观看广告得到次数
    /// </summary>
    void GetDarkCanJoinTimesByWatchAD();

    /// <summary>
    /// 参加挑战使用次数
    /// </summary>
    void JoinDarkUseTimes();

    /// <summary>
    /// 回收次数
    /// </summary>
    void RecoverJoinDarkUseTime();


    void SetHistoryBestMultiplier(int _Multiplier);

    int GetHistoryBestMultiplier();

    int GetIsOpenSpecialLevelMapNomber();

    void SetIsOpenSpecialLevelMapNomber(int Nomber);

    #region 

    void SetBannerIsShownInHome(string _BannerID, bool _isShown);

    bool GetBannerIsShownInHome(string _BannerID);

    bool IsNeedShowSaleInHome();

    /// <summary>
    /// Omitting times passes 1.
    /// </summary>
    void SetPlayTimesFromShowmSale(int times = 1);

    void SetSaleShownInHomeTimes();

    void SetSaleFristBuy();
    bool GetSaleisFristBuy();

    bool IsAllSaleShownInHome();
    #endregion

    bool GetPlayerIsPayRealMoney();

    void SetPlayerIsPayRealMoney(bool IsPaid);

    public void SetAccountIsRealName(bool isRealName);

    public bool GetAccountIsRealName();

    /// <summary>
    /// The minor payment checks differ in width: NotAdultCanPay takes an int price, while
    /// CheckOnceCanPay takes a long price and a long monthly limit.
    /// </summary>
    public bool NotAdultCanPay(int price);
    bool CheckOnceCanPay(long price, long monthLimit);
    /// <summary>
    /// Omitting canFlush passes true.
    /// </summary>
    void AddNotAdultMonthPayCount(int Moneyfen, bool canFlush = true);

    public void SetAccountIsAdult(bool isAdult);

    public bool GetAccountIsAdult();

    public string GetRealNameUserPrivateID();
    public void SetRealNameUserPrivateID(string privateID);

    #region 升级武器埋点
    public bool GetUpGradeWeaponFlurryNextStep();

    public void SetUpGradeWeaponFlurryNextStep(bool isUpDate);

    public bool GetUpGradeWeaponStartGameUpDataFlurry();

    public void SetUpGradeWeaponStartGameUpDataFlurry(bool isUpDate);
    #endregion

    #region 进入衣柜
    public bool GetisEntryCloth();

    public void SetisFirstEntryCloth(bool isEntry);
    #endregion
    void SetCompelteFreeCoinStartGame(bool isStart);

    bool GetCompelteFreeCoinStartGame();

    void SetISFirstTimeStartGame(bool isStart);

    bool GetisFirstTimeStartGame();

    void SetISFirstTimeClickChooseGame(bool isStart);

    bool GetisFirstTimeClickChooseGame();

    void SetISSecondTimeStartGame(bool isStart);

    bool GetisSecondTimeStartGame();

    void SetISSecondTimeClickChooseGame(bool isStart);

    bool GetisSecondTimeClickChooseGame();

    /// <summary>
    /// These parameterless checks sit beside GetAccountIsRealName and GetAccountIsAdult as separate
    /// members, and each must be implemented.
    /// </summary>
    bool isRealName();

    bool isAdult();

    void SetISNeedClickChooseGame(bool isNeedClick);


    bool GetisNeedClickChooseGame();

    void SetISFollowUS(bool follow);

    bool GetISFollowUS();

    int GetWatchJiLiADTotalTimes();

    void AddWatchJiLiADTotalTimes(int Times);

    void SetisNewSignInMode(bool isNew);

    #region 获得连击和眭点和分值
    /// <summary>
    /// 返回历史最高分数
    /// </summary>
    /// <returns></returns>
    int ReturnMaxPerfectCount();

    /// <summary>
    /// 获取历史最大击杀怪物数量
    /// </summary>
    int ReturnMaxKillCount();

    /// <summary>
    /// 获取历史最大连击数量
    /// </summary>
    int ReturnMaxComboCount();
    #endregion

    /// <summary>
    /// SaveTopCombo and ReturnTopCombo form a pair distinct from ReturnMaxComboCount above.
    /// </summary>
    void SaveTopCombo(int sum);


    void SaveTotalKillCount(int totalKill);

    int ReturnTopCombo();

    #region 点击开始游戏时是否要立即检测引导
    bool GetisNeedShowBuyWeapon();
    void SetisNeedShowBuyWeapon(bool isNeed);
    #endregion


    #region 完成教学关的点击继续提示
    bool isNeedShowCompleteGuideTapToplay();

    void SetCompleteGuideNeedTapToPlay(bool isNeed);

    GAMEPLAYMODE GetStartGameMode();


    /// <summary>
    /// The overloads accept an ItemTag with an id, a GoodsInfo or a JinxReward, and normalItemIsOwn
    /// defaults to false in all three.
    /// </summary>
    bool isYYHaoinfo(ItemTag _ItemTag, string HaoInfoID, bool normalItemIsOwn = false);
    bool isYYHaoinfo(GoodsInfo _checkinfo, bool normalItemIsOwn = false);

    bool isYYHaoinfo(JinxReward reward, bool normalItemIsOwn = false);
    #endregion

    /// <summary>
    /// HuodeHaoinfo mirrors the first two isYYHaoinfo forms, but has no JinxReward form.
    /// </summary>
    void HuodeHaoinfo(GoodsInfo _AddGoodinfo);
    void HuodeHaoinfo(ItemTag _ItemTag, string HaoInfoID);



    int GetTodayPlayTotalTime();
    void AddTodayPlayTotalTime(int value);

    #region 这个是设置签印孙师傅账号是否完成,这样1周不会引导
    bool IsSetSignBrireRelAccount();
    void SetIsSetSignBrireRelAccount(bool isSet);
    #endregion

    int GetOwnGuangGaoBiCount();

    void AddGuangGaoBiCount(int count);



    #region 回到游戏时检测是否在12小时内
    /// <summary>
    /// The save time is read as long ticks; SetSaveDataTimes takes no argument, so the
    /// implementation picks the time it records.
    /// </summary>
    long GetSaveDataTimesTicks();

    void SetSaveDataTimes();
    #endregion

    #region 私房主题衣柜和隐密房间节日解锁
    bool GetUseSexyMode();

    void SetUseSexyMode(bool use);
    #endregion

    #region 发射器准心

    bool isNeedShowZhunXin();

    bool isNeedShowGuideShouZhi();//是否需要展示引导手指


    /// <summary>
    /// 获取准心的不透明度
    /// </summary>
    /// <returns></returns>
    int GetShiZiZhunXinAlpha();
    /// <summary>
    /// 设置准心的不透明度
    /// </summary>
    /// <param name="keDu"></param>
    void SetShiZiZhunXinAlpha(int keDu);

    #endregion
    /// <summary>
    /// 玩家是否已经通关过简单副本1难度的第1关
    /// </summary>
    /// <returns></returns>
    bool GetIsCompleteEasyTravel();


    void SetIsCompleteEasyTravel(bool isComplete);

    #region 绯感讨厌商店的时间存储
    /// <summary>
    /// Sale end times come back as DateTime; isHasHuGanEndTimeKey and isHasAlphaEndTimeKey let
    /// callers check that a time exists first.
    /// </summary>
    System.DateTime GetHuGanSaleEndTime();
    System.DateTime GetAlphaSaleEndTime();
    #endregion
    /// <summary>
    /// 玩家的装备分是否到达1万
    /// </summary>
    /// <returns></returns>
    bool isMaxEquipScore();

    bool isUnlockYinChangMonster();


    #region 重开讨厌刷新时间
    void RestartHuGanSale();
    void RestartAlphaSale();
    bool isHasHuGanEndTimeKey();

    bool isHasAlphaEndTimeKey();
    #endregion

    bool ToDayISShowHuGan();
    void SetToDayShowHuGan();

    #region 新手弹窗只显示一次
    void SetISFirstClickTravelButton(bool isStart);

    bool GetISFirstClickTravelButton();

    void SetISFirstTimeClickEasyTravelGame(bool isStart);

    bool GettISFirstTimeClickEasyTravelGame();

    #endregion
    /// <summary>
    /// 记录旅程正常挑战开始的次数
    /// </summary>
    void AddStartBattleTimes();
    int GetStartBattleTimes();

    #region 聊天推送相关
    void SetTuiType(TuiType tuiType);
    TuiType GetTuiType();
    #endregion

    #region 理发界面红点
    bool NeedShowHairRedPoint();
    void SetNeedShowHairRedPoint();
    #endregion
    /// <summary>
    /// 战斗模式
    /// </summary>
    void SetBattleModel(GameBattleMode _CurBattleMode);
    GameBattleMode GetBattleModel();


    int GetUserSkipFreeCoinDaoJiShiTimes();
    void SetUserSkipFreeCoinDaoJiShiTimes(int times);

    /// <summary>
    /// Daily coin figures cross as strings, while GetTodayStartBattleTimes returns an int for one
    /// GAMEPLAYMODE.
    /// </summary>
    string GetTodayCoinBattleGetCoinCount();
    void AddTodayCoinBattleGetCoinCount(string sum);
    int GetTodayStartBattleTimes(GAMEPLAYMODE mode);
    string GetDailyCoinBattleMaxGetCoinCount();
    string GetIsGotNewbieAdCoin();

    void SetIsGotNewbieAdCoin();
    int GetMeiMaoTypeIndex();

    void SetMeiMaoTypeIndex(int index);
    /// <summary>
    /// The current battle's savings configuration is held as an ICunQianGuanConfig reference, whose
    /// counts are themselves strings.
    /// </summary>
    ICunQianGuanConfig GetCurBattleCunQianGuanConfig();
    void SetCurBattleCunQianGuanConfig( ICunQianGuanConfig config);

    bool CurHuoDongBattleIsOnTry();
    void SetCurHuoDongBattleIsOnTry( bool isTry);
    string GetCurBattleCanGetHuoDongCoinMax();
    void SetCurBattleCanGetHuoDongCoinMax( string max);

    /// <summary>
    /// 小广告免费视频分享功能
    /// </summary>
    /// <returns></returns>
    string GetLastShareGiftDate();
    /// <summary>
    /// Share and ad dates are set with no argument and read as strings, so the implementation
    /// chooses the date written.
    /// </summary>
    void SetLastShareGiftDate();
    string GetCurLeiJiShareDays();
    void AddShareLeiJiDays();
    bool GetisShowLeiJiReward();
    void SetisShowLeiJiReward();


    string GetLastSeeShareWindowDate();
    void SetLastSeeShareWindowDate();

    string GetCanWatchADToday();
    void AddToadWatchADTimes();

    void SetToadWatchADTimes(string TimesMi);
    string GetLastRefreshEveryDayWatchADDate();



    void SetLastRefreshEveryDayWatchADDate();

    bool GetGameControlXiGuan();

    void SetGameControlXiGuan(bool isLeftControl);


    /// <summary>
    /// 高潜弹窗是否已经点击过的判断
    /// </summary>
    string GetCurPopupTapGaoQianTag();
    void SetCurPopupTapGaoQianTag(string tag);

    bool GetNeedShowTapSignBtnRedPoint();
    void SetLastOpenTapSignDate();
    /// <summary>
    /// Round rewards are added by type and count; GetCurrentRoundReward returns them all as one
    /// string, and GetCurrentRoundRewardCount returns one type's int count.
    /// </summary>
    void AddCurrentRoundReward(string rewardType, int rewardCount);
    string GetCurrentRoundReward();
    int GetCurrentRoundRewardCount(string rewardType);
    void SetCurrentEventSelfPaiMing(int paiMing);
    int GetCurrentEventSelfPaiMing();

	/// <summary>
	/// Follows the Try convention: colorType is meaningful only when true is returned, yet an
	/// implementation must assign it on every normal return.
	/// </summary>
	bool TryGetDarkOrLightMode(out UIColorType colorType);
	void SetDarkOrLightMode(UIColorType isDark);
}
