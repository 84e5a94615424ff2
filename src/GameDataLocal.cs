using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
#if UNITY_EDITOR
#endif

public enum GuideChooseType//教学关选择类型 
{
    weapon,
    equipment,
    skin,
    mouth,
    yanying,
    eyesball,
    daoguang,
}

public enum HomePopupType
{
    LoadToHome,//从加载页进入主界面
    GameToHome,//从游戏进入主界面
    HomeToHome,//从主界面进入主界面
    HuiZhangGuideToHome,//从游戏进入会掌引导关再进入的主界面
}


[Flags]
public enum GongGaoChannel
{
    Android=1,
    iOS=2,
    Android_Global=4,
    iOS_Global=8,
}
public enum GuideContralTips//教学关不听话操作的提示，不知道叫什么所以起名这个
{
    Left,
    Right,
    Up,
    Down,
}

public enum TuJianState
{
    None,
    Hold,//持有
    Visible,//可见
    Done,//完成

}

public interface GameDataLocal
{


    bool GetNeedShowLvJing();

    void SetNeedShowLvJing(bool isShowLvJing);

    bool HaveSetLocLvJingData();

    void SetPlayerLanguage(string NameOrKey);

    SystemLanguage GetPlayerLanguage();

    string GetServerNameFromPlayerSelfSet();
    void SetServerName(string ServerName);

    bool GetIsOpenBloom();

    void SetIsOpenBloom(bool Open);

    bool IsSetBloom();

    PeiYinType GetPeiYinType();
    void SetPeiYinType(PeiYinType CurType);
    //*注意：该类只允许写getter跟setter，不要添加其他方法。这是为了查看方便

    void SetisSeeNianShouModelView(bool isShow);

    bool GetisSeeNianShouModelView();

    bool LaoWanJiaYiJingBuFaTaoZhuang();

    void SetLaoWanJiaYiJingBuFaTaoZhuang();

    bool GetIsClickQuickAttackNianShouButton();

    void SetIsClickQuickAttackNianShouButton(bool isShow);

    void SetAttState(bool isShowAtt);

    bool GetAttState();

    void SetEasyTravelGiftRedPointShown(bool isShown);

    bool GetEasyTravelGiftRedPointShown();

    bool GetIsOpenedHuoWen();

    void SetIsOpenedHuoWen();

    void DeleteIsOpenedHuoWen();

    int GetIsLoadISRenZhe();

    void SetLoadPicNumb(int Number);

    int GetShouGanLevel();

    void SetShouGanLevel(int level);

    bool GetIsClickHolidayBossBrownButton();

    void SetIsClickHolidayBossBrownButton();

    void SetYuYinRatioValue(float ratio);

    float GetYuYinRatioValue();

    bool NeedShowMangHeRedPoint();

    void SetTodayIsShowMangHeRedPoint();

    bool GetBlackAHaveRedPoint();
    void SetBlackAHaveRedPoint(bool have);

    bool GetNeedShowRebirthHuiZhangRedPoint();
    void SetNeedShowRebirthHuiZhangRedPoint(bool needShow);


    bool GetNeedShowLeiLiHuiZhangRedPoint();
    void SetNeedShowLeiLiHuiZhangRedPoint(bool needShow);


    bool GetNeedShowLeiLiShuoMingBtnRedPoint();
    void SetNeedShowLeiLiShuoMingBtnRedPoint(bool needShow);


    bool GetAgreeGamePrivayPolicy();
    void SetAgreeGamePrivayPolicy(bool _isAgree);

    void ClearAllData();

    bool GetIsCheckExternalStorageReadPermission();
    void SetIsCheckExternalStorageReadPermission();

    bool GetScreenshotCanAskPermission();
    void SetScreenshotCanAskPermission(bool canAsk);

    bool GetCanShowHeiDongSSPoint();
    void SetCanShowHeiDongSSPoint();

    bool GetCanShowNurseSaleNew();

    void SetCanShowNurseSaleNew();

    bool GetCanShowYuRenSaleNew();
    void SetCanShowYuRenSaleNew();


    bool GetCanShowHuoDongSaleNew(string huoDongName);
    void SetCanShowHuoDongSaleNew(string huoDongName);


    bool GetCanShowBagSaleNew();
    void SetCanShowBagSaleNew();


    bool GetCanShowBunnyBagSaleNew();
    void SetCanShowBunnyBagSaleNew();

    string GetXgPayOrderCache();
    void SaveXgPayOrderCache(string value);


    bool IsOpenGameController();

    void SwitchIsOpenGameController();


    bool NeedShowPermissionWindow();

    void SetNeedShowPermissionWindow(bool needShow);

    bool GetPermissionRequested(string permission);
    void SetPermissionRequested(string permission);


    bool NeedShowChunJieSaleRedPoint();
    void SetNeedShowChunJieSaleRedPoint(bool needShow);


    bool NeedShowChunJieWeaponSaleRedPoint();

    void SetNeedShowChunJieWeaponSaleRedPoint(bool needShow);


    bool NeedShowChunJieSaleGuide();
    void SetNeedShowChunJieSaleGuide(bool needShow);

    bool NeedShowMakeUpShopBtnRed();
    void SetShowMakeUpShopBtnRed(bool needShow);

    bool IsNewGongGao(string id);
    void SetGongGaoNew(string id,bool isNew);
}
