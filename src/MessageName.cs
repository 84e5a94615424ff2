/*
 * Declares shared enums, small structs and interfaces for rewards, currencies, guides, events,
 * home pop-ups, event configs and file access. Enums without explicit values number their members
 * from 0 in order, so a default-initialised field holds the first member. IFile gives each async
 * read or write a void callback form and a Task form, and adds synchronous forms.
 */
using System;

using System.Threading.Tasks;

/// <summary>
/// With implicit numbering, default(GetRewardWay) is YRShop (0), not Normal, which is 13.
/// </summary>
public enum GetRewardWay//获取奖励的方式
{
    YRShop,
    NurseShop,
    SuperBox,//1级和未拥有情况下3级的超魔匣
    TaskTree,
    HolidayMarket,
    HuoWen,
    HolidaySign,
    FeverChest,
    BattlePass,
    New30Sign,
    New7EquipSign,
    HolidayBoss,
    ChunJieDuiHuan,
    Normal,
}
/// <summary>
/// GetZuanShiType and GetJinBiType list the same seven members in the same order, so equal names
/// have equal values (Mail 0 through FreeChest 6); they are still distinct types and need a cast to
/// convert.
/// </summary>
public enum GetZuanShiType
{
    Mail,//邮件奖励
    GM,//GM方式
    RMB,//真钱
    Battle,//战斗获取
    FeverBox,//暴击狂热宝箱
    LevelBox,//青铜宝箱
    FreeChest,//免费超魔匣


}



public enum GetJinBiType
{
    Mail,//邮件奖励
    GM,//GM方式
    RMB,//真钱
    Battle,//战斗获取
    FeverBox,//暴击狂热宝箱
    LevelBox,//青铜宝箱
    FreeChest,//免费超魔匣

}

public enum GuideType       //教学关触发类型
{
    HUGEMONSTER,
    FLYMONSTERANDFYZB,
    AOEMONSTER,
}
/// <summary>
/// As a struct, a default instance has every string field null.
/// </summary>
public struct GuideChooseRoleInfo 
{
    public string weaponID;
      public string equipmentId;
     public string hairid;
     public string SkinID;
    public string mouthGoodListID;

    public string eyeballGoodListID;
    public string EyeShadowGoodListID;

}

public struct GuideChooseStepInfo
{
    public int step;
    public GuideChooseType StepType;
}

public enum HuoBiType
{
    JinBi,
    ZuanShi,
    DianQuan,

}

public enum HeiDongGaiLvUpState
{
    Open,
    Close,
    Done
}

/// <summary>
/// Explicit values run 0 to 9 in order, so steps compare numerically; for example, GaiLvUpGuide (6)
/// follows BaoDiGuide (5).
/// </summary>
public enum HeiDongGuideStep
{
    None=0,
    StartGuide=1,
    GetGuideHeiDongBi=2,
    HeiDongBiGuide=3,
    ChouJiangRetrunGuide=4,
    BaoDiGuide=5,
    GaiLvUpGuide=6,
    YuLanGuide=7,
    YuLanNextBtnGuide=8,
    EndGuide=9,
}

/// <summary>
/// These values are indexes, not counts: (int)Ten is 1, not 10.
/// </summary>
public enum HeiDongOpenType {
    One=0,
    Ten=1
}


/// <summary>
/// Null is an ordinary member with value 4, not a null reference.
/// </summary>
public enum HeiDongSSSongType
{
	A,
	B,
	C,
	D,
	Null
}


public enum HolidaySaleOpenType
{
	Home,
	Equip,
	OldSale
}



public enum HuoDongZhangAiType
{
	Good,
	Bad
}


public enum HuoDongXiongType
{
	Wynne,
	Nash,
	Brown,
	ABao
}

public enum HuoDongBattleLimitMode
{
	LimitTime,
	LimitCoin
}

public enum HuoDongState
{
	SelfEnd,
	AllEnd,
    Doing,
    WaitSelfStart,
    AllWaitStart
}

/// <summary>
/// None is the last member (15), so a default value is HuGanSale (0), not None.
/// </summary>
public enum HomePopupWindowType
{
    HuGanSale,
    AlphaSale,
    HolidayLimitSale,
    LimitSale,
    NinjaSign,
    AdCoinSign,
    FreeCoinByDesigner,
    TTGaoQian,
    FreeCoin,
    HaoPing,
    YouJian,
    NewYearSale2025,
    PlayerBackSign,
    GongGao,
    CodeTQianDao,
    None


}

public enum GuaJiState
{
    XunBao,
    TiLiEmpty,
    Finish
}

/// <summary>
/// None is 6, and the default is AllBattle (0).
/// </summary>
public enum HZTaskBattleShowType
{
    AllBattle,
    EasyTravel,
    NoramlTravel,
    Dark,
    EventTravel,
    HardTravel,
    None
}

public interface HolidaySaleBannerUIViewModel
{
    /// <summary>
    /// Only closeWindowCallBack receives an argument, a bool; the other two callbacks take none.
    /// </summary>
    void ShowSaleBanner(JinxMarketHolidaySaleData data, Action onShowSaleWindow,Action closeChestUICallBack,Action<bool> closeWindowCallBack);
    void SetHolidaySaleOpenType(HolidaySaleOpenType openType);

    void CloseWindow();
}

public interface HolidayLeiChongBannerUIViewModel {

    void SetDatas(HolidayLeiChongData data,System.Action closeChestUICallBack,System.Action closeWindowCallBack);
    /// <summary>
    /// Omitting isRefreshData passes true.
    /// </summary>
    void ShowView( bool isRefreshData = true);
}

public enum HeiDongRewardLevel
{
    SS,
    S,
    A,
    B,
    C
}

public enum HeiDongEventPageType
{
    YuLan,
    HeiDong,
    Sale,
    DuiHuan
}

/// <summary>
/// Adds a read-write PinJie on top of IRewardConfig.
/// </summary>
public interface HeiDongRewardConfigBase : IRewardConfig
{
    public ItemPinJie PinJie { get; set; }
}

public interface IDaBaInGameConfig : IHuoDongInGameConfig
{
    GoodsInfo GetHuoBi2GoodsInfo();
    string TodayCanGetBattleCoinByZC();
    public void AddHuoDongCoin2(string JMC, string WoDeMingZi, string NiDeMingzi);
}


public interface IBuLangInGameConfig : IHuoDongInGameConfig
{
    int GetCheckPointAddTimes(int currecTravelcount);

    int GetHuoWenCanAddShijianCishu();

    int GetHuoWenBattleAddShijianWhenRebirth();

    int GetHuoWenBattlePreToolAddTimes();

    /// <summary>
    /// Returns a long, unlike the int getters above.
    /// </summary>
    long GetHuoWenZhanBSJForMil();
}
public interface IBlindBoxPushBtnUIViewModel
{
    void RefreshBtn();
    OpenBoxType OpenBoxType { get; }
}
public interface IBindDataBase
{

    /// <summary>
    /// RemoveEvent is scoped to one target object, while RemoveALLEvent takes no target.
    /// </summary>
    public void RemoveEvent(object target);
    public void RemoveALLEvent();
}
/// <summary>
/// Counts and the return multiple are strings; CunQianReturnMultiple, EndTime and HuoBiGoodsId are
/// get-only.
/// </summary>
public interface ICunQianGuanConfig
{
    string CunQianGuanMaoTaiID { get; set; }
    string CunQianReturnMultiple { get; }
    string CunQianCount { get; set; }

    string IsBuyCunQianGuan { get; set; }

    DateTime EndTime { get; }
    GoodsInfo HuoBiGoodsId { get; }

    string BeforeCunQianCount { get; set; }

    void AddCunQianCount(string count);
}

public enum HomePopupShowType
{
    Start, Exit, GetReward
}

/// <summary>
/// 文件操作交互接口
/// </summary>
public interface IFile
{
    /// <summary>
    /// 判断文件是否存在
    /// </summary>
    /// <param name="path">目标路径</param>
    /// <returns></returns>
    bool Exists(string path);

    /// <summary>
    /// 判断目录里的某文件夹存在否
    /// </summary>
    /// <param name="dirPath">文件夹路径</param>
    /// <returns></returns>
    bool ExistsDirectory(string dirPath);

    /// <summary>
    /// 创建文本
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="content">文本内容</param>
    void CreateText(string path, string content);

    /// <summary>
    /// Overloads differ by the Action argument: passing onComplete selects this void form, and
    /// leaving it out selects the Task form.
    /// </summary>
    void CreateTextAsync(string path, string content, Action onComplete);

    /// <summary>
    /// 创建文本
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="content">文本内容</param>
    Task CreateTextAsync(string path, string content);

    /// <summary>
    /// 创建bytes文件
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="data">byte数据</param>
    void CreateBytes(string path, byte[] data);

    /// <summary>
    /// 创建bytes文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="data"></param>
    void CreateBytesAsync(string path, byte[] data, Action onComplete);

    /// <summary>
    /// 创建bytes文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="data"></param>
    Task CreateBytesAsync(string path, byte[] data);

    /// <summary>
    /// 创建文件夹
    /// </summary>
    /// <param name="dirPath">文件夹完整路径</param>
    void CreateDirectory(string dirPath);

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="path">文件完整路径</param>
    void Delete(string path);

    /// <summary>
    /// 删除目录
    /// </summary>
    /// <param name="dirPath">目录完整路径</param>
    void DeleteDirectory(string dirPath);

    void WriteAllBytesAsync(string path, byte[] data, Action onComplete);

    Task WriteAllBytesAsync(string path, byte[] data);

    void WriteAllTextAsync(string path, string text, Action onComplete);

    Task WriteAllTextAsync(string path, string text);

    /// <summary>
    /// Read results arrive either through the Action argument or as the Task result.
    /// </summary>
    void ReadAllBytesAsync(string path, Action<byte[]> onComplete);

    Task<byte[]> ReadAllBytesAsync(string path);

    void ReadAllTextAsync(string path, Action<string> onComplete);

    Task<string> ReadAllTextAsync(string path);

    void WriteAllBytes(string path, byte[] data);

    void WriteAllText(string path, string text);

    byte[] ReadAllBytes(string path);

    string ReadAllText(string path);
}
