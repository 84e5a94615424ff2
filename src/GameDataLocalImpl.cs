/*
 * Stores per-device player settings and UI flags in Unity PlayerPrefs, reached through a singleton
 * component that is created on first use and survives scene loads. Each setting has a key constant
 * and usually a getter and setter pair. Getters return a default when the key is absent, and some
 * repair or migrate stored data as they read. Booleans are kept three ways: as "True"/"False"
 * strings, as 1/0 ints, and, for several red-point and guide flags, as inverted 0/1 ints.
 * Once-per-day flags store the tick count of a day's midnight and compare it with today's.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// 本地游戏数据服务的实现
public class GameDataLocalImpl : MonoBehaviour, GameDataLocal
{
    //实例
    private static GameDataLocal _sharedInstance;

    //承载服务的对象
    static GameObject GameDataLocalObject;

    // 默认系统语言
    public const SystemLanguage DefSystemLanguage = SystemLanguage.English;

    const int TRUE = 0, FALSE = 1;

    /// <summary>
    /// Each string is the PlayerPrefs key itself, so changing a value strands whatever devices have
    /// already saved under the old key.
    /// </summary>
    const string K_SHOW_LJ = "K_SHOW_LJ";//是否显示老年警示
    const string K_U_SV = "K_U_SV";//玩家选择的服务器
    const string K_IO_B = "K_IO_B";//是否打开泛光
    const string K_GC_VA = "K_GC_VA";//游戏质量等级(其它地方使用)
    const string K_SG_L = "K_SG_L";//手感设置等级
    const string K_AT = "K_AT";//玩家选择的配音
    const string K_ISNSM = "K_ISNSM";
    const string K_LWJ = "K_LWJ";//老玩家引导
    const string K_ISNSQ = "K_ISNSQ";
    const string K_ATT_S = "K_ATT_S";//是否显示攻击
    const string K_IS_EGB = "K_IS_EGB";
    const string K_HW_FO = "K_HW_FO";//火文是否开启了
    const string K_LD_PGT = "K_LD_PGT";//是否加载过图片文件
    const string K_HB_BRP = "K_HB_BRP";//是否点击万圣节直线按钮
    const string K_YY_S = "K_YY_S";//语音设置
    const string K_YY_RV = "K_YY_RV";//语音设置
    /// <summary>
    /// Keys from here on are public so other classes can read them; those ending in an underscore
    /// are prefixes that get a name or id appended.
    /// </summary>
    public const string K_SP_GDO = "K_SP_GDO";//最后一次访问的礼包组Index
    public const string K_SP_KDO = "K_SP_KDO";//上次打开折扣购买界面停留的礼包Key
    public const string K_SP_SDO = "K_SP_SDO";//上次打开折扣购买界面停留的礼包组Index
    public const string K_SB_RP = "K_SB_RP";//邪神令梦幻商店红点
    public const string K_BA_RP = "K_BA_RP";//黑市红点
    public const string K_SS_HUI_ = "K_SS_HUI_";//自动售货机
    public const string K_LL_RBR = "K_LL_RBR";//累礼会长按钮红点
    public const string K_LL_SMB = "K_LL_SMB";//累礼说明按钮红点
    public const string K_AGPP = "K_AGPP";//同意游戏隐私政策
    const string K_CESRP = "K_CESRP";//是否检查过外部存储读取权限
    public const string K_SSCAP = "K_SSCAP";
    public const string K_LLTHPT = "K_LLTHPT";
    public const string K_CSHDSSP = "K_CSHDSSP";//是否显示黑洞售卖红点
    public const string K_HD_SPN_ = "K_HD_SPN_";//是否显示活动售卖红点
    public const string K_BS_RP = "K_BS_RP";//是否显示背包售卖红点
    public const string K_BS_BSRP = "K_BS_BSRP";//是否显示背包售卖红点
    public const string K_XP_OC = "K_XP_OC";//支付订单缓存
    public const string K_GC_IO = "K_GC_IO";//是否打开游戏手柄
    public const string K_NSPW = "K_NSPW";//是否需要显示选择角色权限
    public const string K_L_PS_ = "K_L_PS_";//Android六大权限是否询问过
    /// <summary>
    /// For these three the constant name and the stored string differ; the string value is what is
    /// written to PlayerPrefs.
    /// </summary>
    public const string K_WSS_RP = "K_SDS_RP";//宝具售卖红点
    public const string K_WSS_CG = "K_SDS_CG";//宝具售卖引导
    public const string K_WSWS_RP = "K_SDWS_RP";//傀儡售卖红点
    public const string K_MUSR_RP = "K_MUSR_RP";//卸妆商城按钮红点
    public const string K_GG_IN_ = "K_GG_IN_";//公告是否点击过

    //得到游戏数据服务
    public static GameDataLocal SharedGameDataLocal()
    {
        // The instance is created on the first call, and every later call returns that same one.
        if (_sharedInstance == null)
        {
            GameDataLocalObject = new GameObject("Default GameDataLocal");
            // Keeping the host object across scene loads keeps the component alive, so the static
            // reference never points at a destroyed object.
            DontDestroyOnLoad(GameDataLocalObject);
            // A MonoBehaviour cannot be created with new, so the instance comes from AddComponent
            // on the host object.
            _sharedInstance = GameDataLocalObject.AddComponent<GameDataLocalImpl>();
        }
        return _sharedInstance;
    }

    //清楚所有的缓存
    public void ClearAllData()
    {
    }

    public bool HaveSetLocLvJingData()
    {
        // This becomes true as soon as any value is written, including the false that
        // GetNeedShowLvJing writes when it recovers.
        return PlayerPrefs.HasKey(K_SHOW_LJ);
    }
    public bool GetNeedShowLvJing()
    {
        bool isShowLvJing = false;
        // With no key, GetString returns an empty string, bool.Parse throws, and the catch saves
        // "False" and returns false, so the first read also creates the key.
        try
        {
            isShowLvJing=bool.Parse(PlayerPrefs.GetString(K_SHOW_LJ));
        }
        catch (Exception e)
        {
           SetNeedShowLvJing(false);
        }
        return isShowLvJing;
    }
     /// <summary>
     /// 选择角色 老年警示
     /// </summary>
     /// <param name="isShowLvJing"></param>
     public void SetNeedShowLvJing(bool isShowLvJing)
     {
         // ToString gives "True" or "False", which bool.Parse reads back; Save writes to disk at
         // once.
         PlayerPrefs.SetString(K_SHOW_LJ, isShowLvJing.ToString());
         PlayerPrefs.Save();
     }
    /// <summary>
    /// 选择角色 玩家使用的语言类型，给服务器的
    /// </summary>
    /// <param name="NameOrKey"></param>
    public void SetPlayerLanguage(string NameOrKey)
    {
        // Nothing is stored by this class; the value is handed to GameLanguageIP.
        GameLanguageIP.SetPlayerLanguage(NameOrKey);
    }

    /// <summary>
    /// 检查指定的语言 是否在 游戏数据服务提供的语言 列表之中
    /// </summary>
    /// <param name="languageStr"></param>
    /// <returns></returns>
    static bool LanguageInDataList(string languageStr)
    {
        // The list comes from the data service on every call and is not cached.
        List<LanguageData> languageDataList = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguageDataList();
        // A missing list counts as no match, which makes GetPlayerLanguage fall back to English.
        if (languageDataList == null)
            return false;
        for (int index = 0; index < languageDataList.Count; index++)
        {
            LanguageData languageData = languageDataList[index];
            // The match is an exact, case-sensitive comparison with the enum name, such as
            // "English".
            if (languageData.LanguageName == languageStr)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取玩家游戏中使用的语言。TGener_CommData.GenerUserCommData.language
    /// </summary>
    /// <returns></returns>
    public SystemLanguage GetPlayerLanguage()
    {
        SystemLanguage language = GameLanguageIP.systemLanguage;
        // For example, if the device language is Japanese and the list has no "Japanese" entry,
        // the result is English and "English" is passed to SetPlayerLanguage.
        if (!LanguageInDataList(language.ToString()))
        {
            language = DefSystemLanguage;
            SetPlayerLanguage(language.ToString());
        }
        return language;
    }

    /// <summary>
    /// 获取玩家 自己选择的 登录服务器ID
    /// </summary>
    /// <returns></returns>
    public string GetServerNameFromPlayerSelfSet()
    {
        // Returning null lets callers tell a server that was never chosen apart from a stored
        // empty string.
        if (!PlayerPrefs.HasKey(K_U_SV))
            return null;

        return PlayerPrefs.GetString(K_U_SV);
    }

    /// <summary>
    /// 设置玩家自己选择的登录服务器Key
    /// </summary>
    /// <param name="ServerName"></param>
    public void SetServerName(string ServerName)
    {
        PlayerPrefs.SetString(K_U_SV, ServerName);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 是否打开了泛光
    /// </summary>
    /// <returns></returns>
    public bool GetIsOpenBloom()
    {
        bool IsOpen = false;
        // An absent key gives false without writing anything; IsSetBloom tells that case apart
        // from a stored false.
        if (PlayerPrefs.HasKey(K_IO_B))
        {
            try
            {
                IsOpen = Boolean.Parse(PlayerPrefs.GetString(K_IO_B));
            }
            catch(Exception e)
            {
                // A value that cannot be parsed is overwritten with "False", but without a Save
                // call.
                SetIsOpenBloom(false);
                IsOpen = false;
            }
        }
       
        return IsOpen;
    }
    /// <summary>
    ///设置是否打开了泛光
    /// </summary>
    /// <returns></returns>
    public void SetIsOpenBloom(bool Open)
    {
        // There is no Save call here, so the value reaches disk only when PlayerPrefs next saves.
        PlayerPrefs.SetString(K_IO_B, Open.ToString());
    }

    // 检查泛光设置是否已经保存过
    public bool IsSetBloom()
    {
        return PlayerPrefs.HasKey(K_IO_B);
    }

    /// <summary>
    /// 设置玩家选择的配音类型
    /// </summary>
    /// <returns></returns>
    public void SetPeiYinType(PeiYinType CurType)
    {
        PlayerPrefs.SetString(K_AT, CurType.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 得到玩家选择的角色配音类型
    /// </summary>
    /// <returns></returns>
    public PeiYinType GetPeiYinType()
    {
        // The default is EN when nothing was chosen. The stored text is the enum name from
        // ToString, and EnumGetter parses it with 0 as its second argument.
        if (!PlayerPrefs.HasKey(K_AT))
            return PeiYinType.EN;
        return BrireRel.EnumGetter<PeiYinType>.GetEnum(PlayerPrefs.GetString(K_AT), 0);
    }

    /// <summary>
    /// 设置是否查看了年兽模型界面
    /// </summary>
    /// <returns></returns>
    public void SetisSeeNianShouModelView(bool isShow)
    {
        // The flag is stored as 1 or 0; the getter treats only 1 as true.
        PlayerPrefs.SetInt(K_ISNSM,isShow?1:0);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 检查是否查看了年兽模型界面
    /// </summary>
    /// <returns></returns>
    public bool GetisSeeNianShouModelView()
    {
        // A missing key and any stored value other than 1 both read as false.
        if (PlayerPrefs.HasKey(K_ISNSM) && PlayerPrefs.GetInt(K_ISNSM) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查老玩家是否提示过一次
    /// </summary>
    /// <returns></returns>
    public bool LaoWanJiaYiJingBuFaTaoZhuang()
    {
        if (PlayerPrefs.HasKey(K_LWJ) && PlayerPrefs.GetInt(K_LWJ) == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置 老玩家已经不发快速攻打 引导了
    /// </summary>
    public void SetLaoWanJiaYiJingBuFaTaoZhuang()
    {
        // This only ever writes 1, and no method here clears the flag.
        PlayerPrefs.SetInt(K_LWJ, 1);
    }


    /// <summary>
    /// 检查玩家是否点击了年兽快速攻击按钮
    /// </summary>
    /// <returns></returns>
    public bool GetIsClickQuickAttackNianShouButton()
    {
        if (PlayerPrefs.HasKey(K_ISNSQ) && PlayerPrefs.GetInt(K_ISNSQ) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置玩家是否点击了年兽快速攻击按钮
    /// </summary>
    /// <returns></returns>
    public void SetIsClickQuickAttackNianShouButton(bool isShow)
    {
        PlayerPrefs.SetInt(K_ISNSQ, isShow ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 设置是否显示攻击
    /// </summary>
    public void SetAttState(bool isShowAtt)
    {
        PlayerPrefs.SetInt(K_ATT_S, isShowAtt ? 1 : 0);
        PlayerPrefs.Save();
    }
    public bool GetAttState()
    {
        if (PlayerPrefs.HasKey(K_ATT_S) && PlayerPrefs.GetInt(K_ATT_S) == 1)
        {
            return true;
        }
        return false;
    }
    public void SetEasyTravelGiftRedPointShown(bool isShown)
    {
        PlayerPrefs.SetInt(K_IS_EGB, isShown ? 1 : 0);
        PlayerPrefs.Save();
    }
    public bool GetEasyTravelGiftRedPointShown()
    {
        if (PlayerPrefs.HasKey(K_IS_EGB) && PlayerPrefs.GetInt(K_IS_EGB) == 1)
        {
            return true;
        }
        return false;
    }

   
    /// <summary>
    /// 获取火文是否开启过
    /// </summary>
    /// <returns></returns>
    public bool GetIsOpenedHuoWen()
    {
        // Only the key's presence is checked, not the 1 stored in it, so DeleteIsOpenedHuoWen is
        // the one way back to false.
        return PlayerPrefs.HasKey(K_HW_FO);
    }
   
     /// <summary>
     /// 设置火文已经开启了
     /// </summary>
    public void SetIsOpenedHuoWen()
    {
        PlayerPrefs.SetInt(K_HW_FO, 1);
    }
 
    /// <summary>
    /// 删除火文开启的标记 
    /// </summary>
    public void DeleteIsOpenedHuoWen()
    {
        PlayerPrefs.DeleteKey(K_HW_FO);
    }

    /// <summary>
    /// 获取是否曾经加载过图片文件
    /// </summary>
    /// <returns></returns>
    public int GetIsLoadISRenZhe()
    {
        // Returns the number last passed to SetLoadPicNumb, or 0 if it was never set.
        if (PlayerPrefs.HasKey(K_LD_PGT))
        {
            return PlayerPrefs.GetInt(K_LD_PGT);
        }
        else
        {
            return 0; 
        }
       
    }
    /// <summary>
    /// 设置加载的图片数据
    /// </summary>
    /// <param name="Number"></param>
    public void SetLoadPicNumb (int Number)
    {
        PlayerPrefs.SetInt(K_LD_PGT, Number);
    }
    /// <summary>
    /// 获取万圣节直线按钮是否被点击过
    /// </summary>
    public bool GetIsClickHolidayBossBrownButton()
    {
        // Only presence is checked; the 1 written by the setter is not read.
        return PlayerPrefs.HasKey(K_HB_BRP);
    }
    /// <summary>
    /// 设置万圣节直线按钮点击过了
    /// </summary>
    public void SetIsClickHolidayBossBrownButton()
    {
        PlayerPrefs.SetInt(K_HB_BRP, 1);
    }

    /// <summary>
    /// 设置语音 滚动条比例
    /// </summary>
    public void SetYuYinRatioValue(float ratio)
    {
        // The value is stored first, then sent to the settings binding and the audio mixer so the
        // UI and the voice volume follow it.
        PlayerPrefs.SetFloat(K_YY_RV,ratio);
        SettingDataBinder.ChangeYuYinRatio(ratio);
        AudioMixerManager.ShareSingleTon.SetPeiYinVolume(ratio);
    }

    /// <summary>
    /// 获取语音 滚动条比例
    /// </summary>
    public float GetYuYinRatioValue()
    {
        // With no stored value the default is full volume, 1.
        float ratio = 1;

        //之前没有设置过，根据旧的语音开关设置
        if(!PlayerPrefs.HasKey(K_YY_RV))
        {
            // This moves the older on/off voice switch over to the ratio. A stored 1 or no switch
            // gives ratio 1, and a stored 0 gives ratio 0. The old key is deleted so the migration
            // runs once.
            bool isYuYinOpen = true;
            if (PlayerPrefs.HasKey(K_YY_S))
            {
                isYuYinOpen = (PlayerPrefs.GetInt(K_YY_S) == 1);
                PlayerPrefs.DeleteKey(K_YY_S);
            }
            if (!isYuYinOpen)
            {
                ratio = 0f;
            }
            PlayerPrefs.SetFloat(K_YY_RV, ratio);
            // Later calls find K_YY_RV and return the stored float.
            return ratio;
        }

        return PlayerPrefs.GetFloat(K_YY_RV);
    }

    public int GetShouGanLevel()
    {
        // -1 means no level has been saved.
        if (PlayerPrefs.HasKey(K_SG_L))
        {
            return PlayerPrefs.GetInt(K_SG_L);
        }
        else
        {
            if (PlayerPrefs.HasKey(K_GC_VA))
            {
                // When no level is saved, the K_GC_VA key is removed if it exists.
                PlayerPrefs.DeleteKey(K_GC_VA);
            }
            return -1;
        }
    }

    public void SetShouGanLevel(int level)
    {
        PlayerPrefs.SetInt(K_SG_L, level);
    }


    /// <summary>
    /// 获取二月红梦幻商店红点判断条件
    /// </summary>
    /// <returns></returns>
    public bool NeedShowMangHeRedPoint()
    {
        // Only the key's presence is checked. The date that SetTodayIsShowMangHeRedPoint writes is
        // never compared, so once it is set this stays false.
        if (PlayerPrefs.HasKey(K_SB_RP))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 设置二月红梦幻商店红点本日不显示
    /// </summary>
    public void SetTodayIsShowMangHeRedPoint()
    {
        // The value saved is the tick count of today's midnight, as a string.
        PlayerPrefs.SetString(K_SB_RP, (DateTime.Now.Date).Ticks.ToStringEX());
    }

    public bool GetBlackAHaveRedPoint()
    {
        // A missing key counts as showing the red point; after that, 1 means show and 0 means
        // hide.
        return !PlayerPrefs.HasKey(K_BA_RP) || PlayerPrefs.GetInt(K_BA_RP) == 1;
    }

    public void SetBlackAHaveRedPoint(bool have)
    {
        PlayerPrefs.SetInt(K_BA_RP, have ? 1 : 0);
    }

    public bool GetNeedShowRebirthHuiZhangRedPoint()
    {
        // This uses the same K_LL_RBR key as the LeiLi HuiZhang pair, so setting either one
        // changes both.
        return !PlayerPrefs.HasKey(K_LL_RBR) || PlayerPrefs.GetInt(K_LL_RBR) == 1;
    }

    public void SetNeedShowRebirthHuiZhangRedPoint(bool needShow)
    {
        PlayerPrefs.SetInt(K_LL_RBR, needShow ? 1 : 0);
    }

    public bool GetNeedShowLeiLiHuiZhangRedPoint()
    {
        // This reads K_LL_RBR, the key shared with the Rebirth HuiZhang pair.
        return !PlayerPrefs.HasKey(K_LL_RBR) || PlayerPrefs.GetInt(K_LL_RBR) == 1;
    }

    public void SetNeedShowLeiLiHuiZhangRedPoint(bool needShow)
    {
        PlayerPrefs.SetInt(K_LL_RBR, needShow ? 1 : 0);
    }

    public bool GetNeedShowLeiLiShuoMingBtnRedPoint()
    {
        return !PlayerPrefs.HasKey(K_LL_SMB) || PlayerPrefs.GetInt(K_LL_SMB) == 1;
    }

    public void SetNeedShowLeiLiShuoMingBtnRedPoint(bool needShow)
    {
        PlayerPrefs.SetInt(K_LL_SMB, needShow ? 1 : 0);
    }

    public bool GetAgreeGamePrivayPolicy()
    {
        // Unlike the red points, a missing key here means the policy is not agreed.
        return PlayerPrefs.HasKey(K_AGPP) && PlayerPrefs.GetInt(K_AGPP) == 1;
    }

    public void SetAgreeGamePrivayPolicy(bool _isAgree)
    {
        PlayerPrefs.SetInt(K_AGPP, _isAgree ? 1 : 0);
    }

    public bool GetIsCheckExternalStorageReadPermission()
    {
        return PlayerPrefs.HasKey(K_CESRP) && PlayerPrefs.GetInt(K_CESRP) == 1;
    }
    public void SetIsCheckExternalStorageReadPermission()
    {
        PlayerPrefs.SetInt(K_CESRP, 1);
    }

    public bool GetScreenshotCanAskPermission()
    {
        // Asking is allowed until false has been stored.
        return !PlayerPrefs.HasKey(K_SSCAP) || PlayerPrefs.GetInt(K_SSCAP) == 1;
    }

    public void SetScreenshotCanAskPermission(bool canAsk)
    {
        PlayerPrefs.SetInt(K_SSCAP, canAsk ? 1 : 0);
    }

    public bool GetCanShowHeiDongSSPoint()
    {
        // lastTicks stays 0 when nothing is stored, so the check below passes at once.
        long lastTicks = 0;
        if (PlayerPrefs.HasKey(K_CSHDSSP))
        {
            // The ticks are saved as a string because PlayerPrefs has no long setter.
            lastTicks = PlayerPrefs.GetString(K_CSHDSSP).ParseToLong();
        }
        // 864000000000 ticks is one day. If the flag was set on day D, it stores D's midnight.
        // Later on day D the gap is 0, so the result is false; from the next day the gap is at
        // least one day, so the result is true.
        return (DateTime.Now.Date).Ticks - lastTicks >= 864000000000L;
    }

    public void SetCanShowHeiDongSSPoint()
    {
        PlayerPrefs.SetString(K_CSHDSSP, (DateTime.Now.Date).Ticks.ToStringEX());
    }

    public bool GetCanShowNurseSaleNew()
    {
        // These are thin wrappers that pick the event name used in the per-event key.
        return GetCanShowHuoDongSaleNew("Nurse");
    }

    public void SetCanShowNurseSaleNew()
    {
        SetCanShowHuoDongSaleNew("Nurse");
    }

    public bool GetCanShowYuRenSaleNew()
    {
        return GetCanShowHuoDongSaleNew("YuRen");
    }

    public void SetCanShowYuRenSaleNew()
    {
        SetCanShowHuoDongSaleNew("YuRen");
    }

    public bool GetCanShowHuoDongSaleNew(string huoDongName)
    {
        // Each event gets its own key, for example "K_HD_SPN_Nurse", and the same once-per-day
        // midnight comparison applies.
        string key = K_HD_SPN_ + huoDongName;
        long lastTicks = 0;
        if (PlayerPrefs.HasKey(key))
        {
            lastTicks = PlayerPrefs.GetString(key).ParseToLong();
        }
        return (DateTime.Now.Date).Ticks - lastTicks >= 864000000000L;
    }

    public void SetCanShowHuoDongSaleNew(string huoDongName)
    {
        string key = K_HD_SPN_ + huoDongName;
        PlayerPrefs.SetString(key, (DateTime.Now.Date).Ticks.ToStringEX());
    }

    public bool GetCanShowBagSaleNew()
    {
        // This works the same way as GetCanShowHeiDongSSPoint, using the K_BS_RP key.
        long lastTicks = 0;
        if (PlayerPrefs.HasKey(K_BS_RP))
        {
            lastTicks = PlayerPrefs.GetString(K_BS_RP).ParseToLong();
        }
        return (DateTime.Now.Date).Ticks - lastTicks >= 864000000000L;
    }

    public void SetCanShowBagSaleNew()
    {
        PlayerPrefs.SetString(K_BS_RP, (DateTime.Now.Date).Ticks.ToStringEX());
    }

    public bool GetCanShowBunnyBagSaleNew()
    {
        // This works the same way again, using the separate K_BS_BSRP key.
        long lastTicks = 0;
        if (PlayerPrefs.HasKey(K_BS_BSRP))
        {
            lastTicks = PlayerPrefs.GetString(K_BS_BSRP).ParseToLong();
        }
        return (DateTime.Now.Date).Ticks - lastTicks >= 864000000000L;
    }

    public void SetCanShowBunnyBagSaleNew()
    {
        PlayerPrefs.SetString(K_BS_BSRP, (DateTime.Now.Date).Ticks.ToStringEX());
    }

    public string GetXgPayOrderCache()
    {
        // When nothing is cached, GetString returns an empty string.
        return PlayerPrefs.GetString(K_XP_OC);
    }

    public void SaveXgPayOrderCache(string value)
    {
        PlayerPrefs.SetString(K_XP_OC, value);
    }

    public bool IsOpenGameController()
    {
        // This returns true as a constant; the K_GC_IO value written by the switch is not read
        // here.
        return true;
    }

    public void SwitchIsOpenGameController()
    {
        // Because IsOpenGameController is constant, value is always false here, so 1 is written
        // and the binder is told false.
        bool value = !IsOpenGameController();
        PlayerPrefs.SetInt(K_GC_IO, value ? 0 : 1);
        SettingDataBinder.ChangeJoystickOpenState(value);
    }

    public bool NeedShowPermissionWindow()
    {
        // This returns false without reading PlayerPrefs, and the matching setter does nothing.
        return false;
    }
    public void SetNeedShowPermissionWindow(bool needShow)
    {

    }

    public bool GetPermissionRequested(string permission)
    {
        return false;
    }

    public void SetPermissionRequested(string permission)
    {

    }

    public bool NeedShowChunJieSaleRedPoint()
    {
        // The encoding is inverted here: a missing key or 0 means show, and 1 means already seen.
        return !PlayerPrefs.HasKey(K_WSS_RP) || PlayerPrefs.GetInt(K_WSS_RP) == 0;
    }

    public void SetNeedShowChunJieSaleRedPoint(bool needShow)
    {
        // needShow true writes 0 and false writes 1, matching the inverted read above.
        PlayerPrefs.SetInt(K_WSS_RP, needShow ? 0 : 1);
    }

    public bool NeedShowChunJieWeaponSaleRedPoint()
    {
        return !PlayerPrefs.HasKey(K_WSWS_RP) || PlayerPrefs.GetInt(K_WSWS_RP) == 0;
    }

    public void SetNeedShowChunJieWeaponSaleRedPoint(bool needShow)
    {
        PlayerPrefs.SetInt(K_WSWS_RP, needShow ? 0 : 1);
    }

    public bool NeedShowChunJieSaleGuide()
    {
        return !PlayerPrefs.HasKey(K_WSS_CG) || PlayerPrefs.GetInt(K_WSS_CG) == 0;
    }

    public void SetNeedShowChunJieSaleGuide(bool needShow)
    {
        PlayerPrefs.SetInt(K_WSS_CG, needShow ? 0 : 1);
    }

    public bool NeedShowMakeUpShopBtnRed()
    {
        return !PlayerPrefs.HasKey(K_MUSR_RP) || PlayerPrefs.GetInt(K_MUSR_RP) == 0;
    }

    public void SetShowMakeUpShopBtnRed(bool needShow)
    {
        PlayerPrefs.SetInt(K_MUSR_RP, needShow ? 0 : 1);
    }

    public bool IsNewGongGao(string id)
    {
        // Each announcement id gets its own key; an announcement stays new until 1 is stored for
        // it.
        string key = K_GG_IN_ + id;
        return !PlayerPrefs.HasKey(key) || PlayerPrefs.GetInt(key) == 0;
    }

    public void SetGongGaoNew(string id, bool isNew)
    {
        // isNew true writes 0, which IsNewGongGao reads as new; false writes 1.
        PlayerPrefs.SetInt(K_GG_IN_ + id, isNew ? 0 : 1);       
    }
}
