/// <summary>
/// Declares the contract for two parallel game modes, a dark mode and a gold city mode, each with
/// the same kinds of members. For each mode an implementer reports whether the mode is unlocked,
/// holds an on/off flag and a difficulty index, and tracks per-level completion and reward flags.
/// Each mode also has a flag for coming back from its result screen, a home tip index, the index
/// recorded at unlock, an ad-unlock check, current and maximum levels, and a record of level
/// starts.
/// </summary>
public interface GameLevelModeStatisticsService
{

    bool isUnlockDarkMode();

    bool GetisDarkMode();

    int GetDarkModeIndex();
    void SetisDarkMode(bool _isDarkMode);

    void SetDarkModeIndex(int Index);


    bool GetDarkModeLevelTraveliSUnlock(int LevelNumb);

    bool GetDarkModeLevelisCompelet(int LevelNumb);

    /// <summary>
    /// Takes only a level number with no boolean, so through this contract a level can be marked
    /// complete but never cleared; the reward setter below works the same way.
    /// </summary>
    void SetDarkModeLevelisCompelet(int LevelNumb);

    bool GetDarkModeRewardisGet(int LevelNumb);

    void SetDarkModeRewardisGet(int LevelNumb);

    TiaoZhanZhuangTai GetTiaoZhanZhuangTai(int LevelNumb);


    /// <summary>
    /// 从黑暗模式结算过来
    /// </summary>
    void SetisFromDarkModeResult(bool isTrue);

    /// <summary>
    /// 从黑暗模式结算过来
    /// </summary>
    bool GetisFromDarkModeResult();
    /// <summary>
    /// 如果一个项目有很多提示词，那么将要显示的提示词下标存下来
    /// </summary>
    void SetHomeTipsDarkModeIndex(int Index);
    /// <summary>
    /// Reads the value stored by SetHomeTipsDarkModeIndex despite the different name.
    /// </summary>
    int GetCompHomeTipsDarkModeIndex();
    /// <summary>
    /// 记录解锁黑暗模式那个时候的难度下标（只能观看广告解锁时记录）
    /// </summary>
    void SetDarkModeUnlockIndex(int Index);
    int GetDarkModeUnlcokIndex();

    bool CanWatchADUnlockDarkLevel(int Index);
    /// <summary>
    /// 当前正在打的月神副本，不是最大打过的而是进入的那个副本
    /// </summary>
    int GetcurDarkModeLevel();
    int GetDarkLevelModeMaxLevel();

    /// <summary>
    /// 记录进入的月神关卡
    /// </summary>
    void SetDarkModeLevelStartTimes(int level);

    /// <summary>
    /// The gold city members mirror the dark mode ones one for one, so an implementer must supply
    /// both sets.
    /// </summary>
    bool isUnlockGoldCityMode();

    bool GetisGoldCityMode();

    int GetGoldCityModeIndex();
    void SetisGoldCityMode(bool _isGoldCityMode);

    void SetGoldCityModeIndex(int Index);


    bool GetGoldCityModeLevelTraveliSUnlock(int LevelNumb);

    bool GetGoldCityModeLevelisCompelet(int LevelNumb);

    void SetGoldCityModeLevelisCompelet(int LevelNumb);

    bool GetGoldCityModeRewardisGet(int LevelNumb);

    void SetGoldCityModeRewardisGet(int LevelNumb);

    TiaoZhanZhuangTai GetGoldCityTiaoZhanZhuangTai(int LevelNumb);

    void SetisFromGoldCityModeResult(bool isTrue);

    bool GetisFromGoldCityModeResult();

    void SetHomeTipsGoldCityIndex(int Index);
    int GetCompHomeTipsGoldCityIndex();

    void SetGoldCityModeUnlockIndex(int Index);
    int GetGoldCityModeUnlcokIndex();

    bool CanWatchADUnlockGoldCityLevel(int Index);

    int GetcurGoldCityModeLevel();
    int GetGoldCityLevelModeMaxLevel();

    void SetGoldCityModeLevelStartTimes(int level);

    /// <summary>
    /// Takes a level index and returns an int, with one method for each mode.
    /// </summary>
    int GetDarkLevelUnlockTravelFromLevel(int LvIndex);
    int GetGoldCityLevelUnlockTravelFromLevel(int LvIndex);

    /// <summary>
    /// Has no dark mode counterpart, unlike the paired members above.
    /// </summary>
    bool isCompeletGoldeCityFightBthGuide();
}
