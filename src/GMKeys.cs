/*
 * Supplies named identifier strings as static members of one class derived from GMKeysOld. The
 * first block is get-only properties whose text depends on the shared flag IsNewKey: true gives a
 * short code spelled like the property's name, and false gives a longer descriptive string. The
 * flag is read afresh on every access. Everything from K_CK_M onward is a constant or a plain
 * static string field with a single spelling that the flag never touches. No member does more than
 * hand back a string, so the only ordering rule is that a change to IsNewKey affects only reads
 * made after it.
 */
using UnityEngine;

/// <summary>
/// Deriving from GMKeysOld lets static members declared there also be reached through the GMKeys
/// name, though nothing here calls into the base. The class itself is not static, but every member
/// it declares is, so no instance is ever needed to read a value.
/// </summary>
public class GMKeys : GMKeysOld
{
    /// <summary>
    /// This is the one switch for the whole conditional-property block below. It starts at true and
    /// any code can assign it. Each property reads it on every get, so setting it to false makes
    /// all of them return their long strings from the next read on. A string a caller fetched and
    /// kept before the change is not updated. Text captured under one setting therefore never
    /// equals a fresh read of the same property under the other.
    /// </summary>
    public static bool IsNewKey = true;

    /// <summary>
    /// Each property from here to K_EVT_MAXT is the same ternary over two string literals. For
    /// example, with IsNewKey true, K_FDGAME yields "K_FDGAME"; after IsNewKey = false, the same
    /// get yields "DOWNLOAD_GAME_DATE_KEY". Both results are literals, so a get allocates nothing
    /// and nothing is cached. Repeated reads are cheap and always match the flag's current value.
    /// </summary>
    public static string K_FDGAME { get { return IsNewKey ? "K_FDGAME" : "DOWNLOAD_GAME_DATE_KEY"; } }
    public static string K_HIS_MAX_S { get { return IsNewKey ? "K_HIS_MAX_S" : "HISTORY_MAX_SCORE_KEY"; } }
    /// <summary>
    /// The fixed field K_MAX_WS_N further down is a separate member, not the other branch of this
    /// property. The two never produce the same text under either setting of IsNewKey.
    /// </summary>
    public static string K_MAX_WS { get { return IsNewKey ? "K_MAX_WS" : "AWEEK_MAX_SCORE_KEY"; } }
    /// <summary>
    /// The K_TOT_ and K_BE_TOT_ properties come in pairs for C, P and S. Under either setting the
    /// two members of a pair give different text: "K_TOT_C" against "K_BE_TOT_C", or
    /// "TOTAL_COMBO_KEY" against "BEFORE_TOTAL_COMBO_KEY". The matching K_TOT_K and K_BE_TOT_K pair
    /// lower down is fixed and has no long form.
    /// </summary>
    public static string K_TOT_C { get { return IsNewKey ? "K_TOT_C" : "TOTAL_COMBO_KEY"; } }
    public static string K_BE_TOT_C { get { return IsNewKey ? "K_BE_TOT_C" : "BEFORE_TOTAL_COMBO_KEY"; } }
    public static string K_TOT_P { get { return IsNewKey ? "K_TOT_P" : "TOTAL_PERFECT_KEY"; } }
    public static string K_BE_TOT_P { get { return IsNewKey ? "K_BE_TOT_P" : "BEFORE_TOTAL_PERFECT_KEY"; } }
    public static string K_TOT_S { get { return IsNewKey ? "K_TOT_S" : "TOTAL_SCORE_KEY"; } }
    public static string K_BE_TOT_S { get { return IsNewKey ? "K_BE_TOT_S" : "BEFORE_TOTAL_SCORE_KEY"; } }
    /// <summary>
    /// The long forms of K_MUL_E and K_MUL_W both end in _NEW. K_MUL_R, the third name in this
    /// style, sits among the fixed fields and has only its short spelling.
    /// </summary>
    public static string K_MUL_E { get { return IsNewKey ? "K_MUL_E" : "LAST_ENTRY_EQUIPMENTUI_ALLEQUIPMULTIPLIER_NEW"; } }
    public static string K_MUL_W { get { return IsNewKey ? "K_MUL_W" : "LAST_ENTRY_WEAPONUI_ALLWEAPONMULTIPLIER_NEW"; } }
    public static string K_AD_NF { get { return IsNewKey ? "K_AD_NF" : "AD_NOT_FINISHWATCH_KEY"; } }
    /// <summary>
    /// K_BF_N_MAXT here, and K_N_MAXT and K_EVT_MAXT at the end of this block, switch with
    /// IsNewKey. K_EN_MAXT, K_HN_MAXT and K_NN_MAXT further down are fixed fields. Flipping the
    /// flag therefore changes the text of the first three and leaves the other three as they are.
    /// </summary>
    public static string K_BF_N_MAXT { get { return IsNewKey ? "K_BF_N_MAXT" : "Key_Before_Level_Max_Normal"; } }
    public static string K_G_DIE_LEVEL { get { return IsNewKey ? "K_G_DIE_LEVEL" : "Key_Die_Level_Normal"; } }
    public static string K_D_LN { get { return IsNewKey ? "K_D_LN" : "Key_Player_Die_Level_Name"; } }
    public static string K_AGPP { get { return IsNewKey ? "K_AGPP" : "AGREE_GAME_PRIVACY_POLICY_KEY"; } }
    public static string K_TIPS_NUM { get { return IsNewKey ? "K_TIPS_NUM" : "LOGDING_TIPS_NUMBER_KEY"; } }
    public static string K_W_FIRST_GW { get { return IsNewKey ? "K_W_FIRST_GW" : "KEY_FIRST_GREENWEAPON"; } }
    public static string K_WJ_NEED_UP { get { return IsNewKey ? "K_WJ_NEED_UP" : "Key_WUJIN_NEED_UPSCORE"; } }
    /// <summary>
    /// The short form ends in an underscore, but the long form MARKET_DUIHUAN_OWN_KEY does not.
    /// KG_I_, KET_T_, KET_IDT_, KI_, KH_, KC_, KF_O_ and others differ the same way. In pairs such
    /// as KW_L_ and KW_, both forms end in one. If a caller appends text to a returned value, that
    /// text joins directly in one mode and after an underscore in the other.
    /// </summary>
    public static string K_DH_ { get { return IsNewKey ? "K_DH_" : "MARKET_DUIHUAN_OWN_KEY"; } }
    public static string K_YR_CJT { get { return IsNewKey ? "K_YR_CJT" : "YUREN_CHOUJIANG_COUNT_KEY"; } }
    public static string K_YR_LX { get { return IsNewKey ? "K_YR_LX" : "YUREN_CHOUJIANG_LIANXUZENGJIA_KEY"; } }
    public static string K_G_STIME { get { return IsNewKey ? "K_G_STIME" : "NEED_SHOW_GUIDE_TIMES_KEY"; } }
    public static string K_G_C_FMFYZB_T { get { return IsNewKey ? "K_G_C_FMFYZB_T" : "COMPLETE_FLYMONSTERANDFYZB_PLAY_TIMES"; } }
    public static string K_G_FMFYZB_T { get { return IsNewKey ? "K_G_FMFYZB_T" : "PLAY_FMFYZB_TIMES"; } }
    /// <summary>
    /// K_G_HM_T/K_G_HM_SK and K_G_FMFYZB_T/K_G_FMFYZB_SK repeat one _T/_SK ending pattern,
    /// alongside the base names K_G_HM and K_G_FMFYZB further down. The fixed K_G_AM_T/K_G_AM_SK
    /// pair follows the same pattern, but only the switchable pairs change text when IsNewKey
    /// flips.
    /// </summary>
    public static string K_G_HM_T { get { return IsNewKey ? "K_G_HM_T" : "PLAY_HUGEGUIDE_TIMES"; } }
    public static string K_G_HM_SK { get { return IsNewKey ? "K_G_HM_SK" : "SHOW_HUGEGUIDE_SKIP"; } }
    public static string K_G_FMFYZB_SK { get { return IsNewKey ? "K_G_FMFYZB_SK" : "SHOW_FMFYZB_SKIP"; } }
    public static string KG_I_ { get { return IsNewKey ? "KG_I_" : "IS_OCCUR_GUIDE_KEY"; } }
    public static string K_G_C_W { get { return IsNewKey ? "K_G_C_W" : "IS_OCCUR_GUIDEWEAPON_KEY"; } }
    public static string K_RC_LIST { get { return IsNewKey ? "K_RC_LIST" : "RECYCLE_LIST_KEY"; } }
    public static string KG_INDEX { get { return IsNewKey ? "KG_INDEX" : "GUIDE_INDEX_KEY"; } }
    public static string KG_STEP { get { return IsNewKey ? "KG_STEP" : "GUIDE_STEP_KEY"; } }
    public static string K_EVT_RESULT { get { return IsNewKey ? "K_EVT_RESULT" : "JINX_EVENT_RESULT_HISTORY_KEY"; } }
    public static string KET_T_ { get { return IsNewKey ? "KET_T_" : "JINX_EVENT_SELF_RANK_KEY"; } }
    public static string KET_IDT_ { get { return IsNewKey ? "KET_IDT_" : "JINX_DOWNLOAD_EVENT_RANK_STATUS_AFTER_FINISHED_KEY"; } }
    public static string K_EVT_IN { get { return IsNewKey ? "K_EVT_IN" : "IS_NEW_EVENT_KEY"; } }
    public static string K_EVT_TASKP { get { return IsNewKey ? "K_EVT_TASKP" : "JINX_EVENT_PROCESS_TASK_KEY"; } }
    public static string K_EVT_ADEP_IJ { get { return IsNewKey ? "K_EVT_ADEP_IJ" : "JINX_EVENT_ADDTION_EQUIP_JIHUO_KEY"; } }
    public static string K_F_RUN { get { return IsNewKey ? "K_F_RUN" : "FIRST_RUN_KEY"; } }
    public static string K_TOT_COIN { get { return IsNewKey ? "K_TOT_COIN" : "TOTAL_COIN_KEY"; } }
    public static string K_TOT_YR_C { get { return IsNewKey ? "K_TOT_YR_C" : "TOTAL_YURENCOIN_KEY"; } }
    public static string K_TOT_DIA { get { return IsNewKey ? "K_TOT_DIA" : "TOTAL_DIAMOND_KEY"; } }
    public static string K_TOT_HH { get { return IsNewKey ? "K_TOT_HH" : "TOTAL_HUANHUACARD_KEY"; } }
    public static string K_TOT_STR { get { return IsNewKey ? "K_TOT_STR" : "TOTAL_STRENGTH_KEY"; } }
    public static string K_FS_TIMES { get { return IsNewKey ? "K_FS_TIMES" : "FREE_STRENGTH_KEY"; } }
    public static string K_T_GET_LC { get { return IsNewKey ? "K_T_GET_LC" : "GET_LASTFREECHEST_TIME_KEY"; } }
    public static string K_CD_ST { get { return IsNewKey ? "K_CD_ST" : "CD_STRENGTH_KEY"; } }
    public static string K_T_YR_C { get { return IsNewKey ? "K_T_YR_C" : "GET_YUREN_FREECHEST_TIME_KEY"; } }
    public static string K_FC_AD_TIMES { get { return IsNewKey ? "K_FC_AD_TIMES" : "GET_FREECHEST_BYAD_TIME_KEY"; } }
    public static string K_EVT_AD_DATE { get { return IsNewKey ? "K_EVT_AD_DATE" : "JINX_EVENT_WATCHAD_TIME_POINT_KEY"; } }
    /// <summary>
    /// K_B_IO and K_BGM are distinct properties whose long forms differ only by the trailing _NEW,
    /// which belongs to K_B_IO. In short mode they are the unrelated codes "K_B_IO" and "K_BGM".
    /// They never resolve to the same text under either setting.
    /// </summary>
    public static string K_B_IO { get { return IsNewKey ? "K_B_IO" : "JINX_BGM_STATUS_KEY_NEW"; } }
    public static string K_A_IO { get { return IsNewKey ? "K_A_IO" : "JINX_AUDIO_EFFECT_STATUS_KEY_NEW"; } }
    /// <summary>
    /// K_A_IO and K_A_IO_OLD follow the same split as K_B_IO and K_BGM. The property carrying _OLD
    /// in its name gets the long string without _NEW, and K_A_IO gets the one with it, so the two
    /// always stay apart.
    /// </summary>
    public static string K_A_IO_OLD { get { return IsNewKey ? "K_A_IO_OLD" : "JINX_AUDIO_EFFECT_STATUS_KEY"; } }
    public static string K_BGM { get { return IsNewKey ? "K_BGM" : "JINX_BGM_STATUS_KEY"; } }
    public static string K_UID { get { return IsNewKey ? "K_UID" : "JINX_USER_ID_KEY"; } }
    public static string K_USER_DATA { get { return IsNewKey ? "K_USER_DATA" : "JINX_USER_DATA_ID_KEY"; } }
    public static string K_UINFO { get { return IsNewKey ? "K_UINFO" : "JINX_USER_INFO_KEY"; } }
    public static string K_N_IC { get { return IsNewKey ? "K_N_IC" : "JINX_NICK_NAME_CHANGE_KEY_NEW"; } }
    public static string KI_ { get { return IsNewKey ? "KI_" : "USER_ICON_KEY"; } }
    public static string KI_IN_ { get { return IsNewKey ? "KI_IN_" : "USER_ICON_ISNEW_KEY"; } }
    public static string K_UICON_IC { get { return IsNewKey ? "K_UICON_IC" : "USER_ICON_ISENTRYCHANGERUSERICON_KEY"; } }
    public static string K_FREE_EVT { get { return IsNewKey ? "K_FREE_EVT" : "JINX_EVENT_CAN_JOIN_COUNT_KEY"; } }
    public static string K_EVT_GT { get { return IsNewKey ? "K_EVT_GT" : "JINX_EVENT_GOLD_JOINTICK_KEY"; } }
    public static string K_NW_EVT { get { return IsNewKey ? "K_NW_EVT" : "JINX_EVENT_WATCHAD_TIMES_KEY"; } }
    public static string K_T_SALE_R { get { return IsNewKey ? "K_T_SALE_R" : "SALE_REFRESH_TIME_POINT_KEY"; } }
    public static string K_END_SALE { get { return IsNewKey ? "K_END_SALE" : "SALE_FINISH_TIME_POINT_KEY"; } }
    /// <summary>
    /// K_SALE_ID/K_SALE_ID_O and K_SALE_LID/K_SALE_LID_O are two more such pairs. In each pair, the
    /// _O member returns the long string lacking _NEW and the plain member returns the one ending
    /// in _NEW. In short mode the _O suffix appears on the code itself.
    /// </summary>
    public static string K_SALE_ID { get { return IsNewKey ? "K_SALE_ID" : "SALE_PUSH_MARKETSALE_ID_KEY_NEW"; } }
    public static string K_SALE_ID_O { get { return IsNewKey ? "K_SALE_ID_O" : "SALE_PUSH_MARKETSALE_ID_KEY"; } }
    public static string K_SALE_LID { get { return IsNewKey ? "K_SALE_LID" : "SALE_LAST_PUSH_MARKETSALE_ID_KEY_NEW"; } }
    public static string K_SALE_LID_O { get { return IsNewKey ? "K_SALE_LID_O" : "SALE_LAST_PUSH_MARKETSALE_ID_KEY"; } }
    public static string K_D_VSALE { get { return IsNewKey ? "K_D_VSALE" : "SALE_SHOW_INHOME_TODAY"; } }
    public static string K_VS_WSD { get { return IsNewKey ? "K_VS_WSD" : "WUSHIDAO_SALE_ISSHOW_TODAY"; } }
    public static string K_C_SALE { get { return IsNewKey ? "K_C_SALE" : "SALE_COIN_IS_SEED"; } }
    public static string K_VS_C { get { return IsNewKey ? "K_VS_C" : "SALE_COIN_SHOW_INHOME"; } }
    public static string K_T_BDD { get { return IsNewKey ? "K_T_BDD" : "BUY_DIAMONDDAILY_DAY_KEY"; } }
    public static string K_TOT_RMB { get { return IsNewKey ? "K_TOT_RMB" : "JINX_TOTAL_USE_MONEY_KEY"; } }
    public static string K_COIN_SALE { get { return IsNewKey ? "K_COIN_SALE" : "JINX_COIN_SALE_GIFT_BUY_NEW"; } }
    public static string K_NUP { get { return IsNewKey ? "K_NUP" : "NOT_UPDATEWUJIN_SCROE_KEY"; } }
    /// <summary>
    /// These long forms begin in lower case, as do the ads_freecoin strings further down. Ordinary
    /// C# string equality is case-sensitive, so "key_Can_Get_freeChest_num" does not equal an
    /// upper-cased spelling of the same words. The exact casing of each branch has to be kept as
    /// written.
    /// </summary>
    public static string K_FC_NUM { get { return IsNewKey ? "K_FC_NUM" : "key_Can_Get_freeChest_num"; } }
    public static string K_YR_CHEST_NUM { get { return IsNewKey ? "K_YR_CHEST_NUM" : "key_Can_Get_YuRenChest_num"; } }
    public static string KC_FREE { get { return IsNewKey ? "KC_FREE" : "key_Can_Get_freeChest_byAD_num"; } }
    /// <summary>
    /// KW_L_, KW_ and KW_IH_ keep a trailing underscore in both forms. KW_IN_ right after them does
    /// not: its long form IS_NEW_WEAPON_KEY has none.
    /// </summary>
    public static string KW_L_ { get { return IsNewKey ? "KW_L_" : "WEAPON_LEVEL_KEY_"; } }
    public static string KW_ { get { return IsNewKey ? "KW_" : "WEAPON_OWN_KEY_"; } }
    public static string KW_IH_ { get { return IsNewKey ? "KW_IH_" : "WEAPON_HUANHUA_KEY_"; } }
    public static string K_W_DEF_ID { get { return IsNewKey ? "K_W_DEF_ID" : "WEAPON_DEFAULR_ID_KEY"; } }
    public static string KW_IN_ { get { return IsNewKey ? "KW_IN_" : "IS_NEW_WEAPON_KEY"; } }
    public static string KE_ { get { return IsNewKey ? "KE_" : "OWN_KEY_"; } }
    public static string KEP_ { get { return IsNewKey ? "KEP_" : "PART_"; } }
    public static string KE_IN_ { get { return IsNewKey ? "KE_IN_" : "IS_NEW_EQUIPMENT_PART_KEY"; } }
    public static string K_SUIT_IC_ { get { return IsNewKey ? "K_SUIT_IC_" : "HAVE_NEW_CPMPLETE_SUIT_KEY"; } }
    public static string KH_D_ { get { return IsNewKey ? "KH_D_" : "CHARACTER_DEFAULT_HAIR"; } }
    public static string KH_ { get { return IsNewKey ? "KH_" : "HAIR_KEY"; } }
    public static string KH_IN_ { get { return IsNewKey ? "KH_IN_" : "HAIR_NEW"; } }
    public static string K_GG_SVI { get { return IsNewKey ? "K_GG_SVI" : "GAME_GATE_SV_INFO"; } }
    public static string K_C_D_ID { get { return IsNewKey ? "K_C_D_ID" : "CHARACTER_DEFAULT_ID"; } }
    public static string K_C_DATA { get { return IsNewKey ? "K_C_DATA" : "CHARACTER_DATA_KEY"; } }
    public static string K_C_NEXP { get { return IsNewKey ? "K_C_NEXP" : "CHARACTER_DATA_NEED_ADD_EXP"; } }
    public static string K_C_N_GRADE { get { return IsNewKey ? "K_C_N_GRADE" : "CHARACTER_DATA_NEED_ADD_GRADE"; } }
    public static string K_MSALE_ID { get { return IsNewKey ? "K_MSALE_ID" : "MARKET_SALE_ID"; } }
    public static string K_WAD_ITEM { get { return IsNewKey ? "K_WAD_ITEM" : "WATCH_AD_ITEM"; } }
    public static string K_GET_PFREE { get { return IsNewKey ? "K_GET_PFREE" : "GET_PANDA_FREE_GIFT"; } }
    public static string K_BUY_PFP { get { return IsNewKey ? "K_BUY_PFP" : "BUY_PANDA_FREEPOWER"; } }
    public static string K_BUY_PFCNAD { get { return IsNewKey ? "K_BUY_PFCNAD" : "BUY_PANDA_FREECOINNOAD"; } }
    public static string K_BUY_PRNAD { get { return IsNewKey ? "K_BUY_PRNAD" : "BUY_PANDA_REBIRTHNOAD"; } }
    public static string K_RE_D { get { return IsNewKey ? "K_RE_D" : "REFRESH_DIAMOND_GIFT_SALE"; } }
    public static string K_C_NOCHEST { get { return IsNewKey ? "K_C_NOCHEST" : "CHARACTER_DATA_NOT_OPENED_CHEST"; } }
    /// <summary>
    /// The long forms of the K_S_ and K_SIGN_ properties in this run all start with SIGN_IN_, while
    /// their short codes use two different leading parts. Grouping these members by short code
    /// alone therefore splits them. The fixed K_S_TOT_D_N and K_S_L_TOT_D further down have no long
    /// form at all.
    /// </summary>
    public static string K_S_IC { get { return IsNewKey ? "K_S_IC" : "SIGN_IN_IS_COMPLETE_KEY"; } }
    public static string K_S_TOT_D { get { return IsNewKey ? "K_S_TOT_D" : "SIGN_IN_TOTAL_DAY_KEY"; } }
    public static string K_SIGN_M { get { return IsNewKey ? "K_SIGN_M" : "SIGN_IN_MONTH_KEY"; } }
    public static string K_S_MTH_R { get { return IsNewKey ? "K_S_MTH_R" : "SIGN_IN_MONTH_RECORD_KEY"; } }
    public static string K_SIGN_D7 { get { return IsNewKey ? "K_SIGN_D7" : "SIGN_IN_SEVEN_DAYS_MODE_COMPLETE_TOTAL_DAYS_KEY"; } }
    public static string K_S_CU_D7 { get { return IsNewKey ? "K_S_CU_D7" : "SIGN_IN_SEVEN_DAYS_MODE_CURRENT_DAY_IS_COMPLETE_KEY"; } }
    public static string K_S_PRIZE { get { return IsNewKey ? "K_S_PRIZE" : "SIGN_IN_SEVEN_DAYS_MODE_PRIZE_GROUP_KEY"; } }
    public static string K_NADS { get { return IsNewKey ? "K_NADS" : "ads_freecoin_num"; } }
    public static string K_TADS { get { return IsNewKey ? "K_TADS" : "ads_freecoin_time_point"; } }
    public static string K_DATE_ADS { get { return IsNewKey ? "K_DATE_ADS" : "key_ads_freecoin_day_jugde"; } }
    public static string K_MAIL_IR { get { return IsNewKey ? "K_MAIL_IR" : "SYSTEM_MAIL_IS_READ_KEY"; } }
    public static string K_NOTICE_IR { get { return IsNewKey ? "K_NOTICE_IR" : "NOTIFICATION_MAIL_IS_READ_KEY"; } }
    public static string K_MAIL_IG { get { return IsNewKey ? "K_MAIL_IG" : "MAIL_IS_GET_KEY"; } }
    public static string K_M_SAVE { get { return IsNewKey ? "K_M_SAVE" : "JINX_MESSAGE_SAVE_KEY"; } }
    public static string KM_IR_ { get { return IsNewKey ? "KM_IR_" : "JINX_MESSAGE_IS_READ"; } }
    public static string KM_IG_ { get { return IsNewKey ? "KM_IG_" : "JINX_REWARD_MESSAGE_IS_GET_ALL"; } }
    public static string K_M_IP { get { return IsNewKey ? "K_M_IP" : "JINX_REWARD_MESSAGE_IS_POSTPROMPT"; } }
    public static string K_M_ID { get { return IsNewKey ? "K_M_ID" : "JINX_MESSAGE_IS_DOWNLOAD"; } }
    public static string K_HASD { get { return IsNewKey ? "K_HASD" : "HASEDOWNLOAD"; } }
    public static string K_E_B_C { get { return IsNewKey ? "K_E_B_C" : "E_B_C_KeyS"; } }
    public static string K_C_OL { get { return IsNewKey ? "K_C_OL" : "OPEN_CHEST_LIST"; } }
    public static string K_G_RL { get { return IsNewKey ? "K_G_RL" : "GIVE_REWARD_LIST"; } }
    public static string K_T_WR_R { get { return IsNewKey ? "K_T_WR_R" : "KEY_WUJIN_RANK_REFRESH_TIME"; } }
    public static string KC_ { get { return IsNewKey ? "KC_" : "CHEST_GROUP_INDEX_KEY"; } }
    public static string KF_O_ { get { return IsNewKey ? "KF_O_" : "FUNCTION_OPEN_ID"; } }
    public static string K_BF_LM_L { get { return IsNewKey ? "K_BF_LM_L" : "BEFORE_LEVEL_MAP_LEVEL"; } }
    public static string K_G_HM { get { return IsNewKey ? "K_G_HM" : "HUGEMONSTER"; } }
    public static string K_G_FMFYZB { get { return IsNewKey ? "K_G_FMFYZB" : "FYZBFLYMONSTER"; } }
    public static string K_P_NSE { get { return IsNewKey ? "K_P_NSE" : "NOTI_SE_KEY"; } }
    public static string K_P_NAC { get { return IsNewKey ? "K_P_NAC" : "NOTI_AC_KEY"; } }
    public static string K_GRADE_IS { get { return IsNewKey ? "K_GRADE_IS" : "GRADE_IS_KEY"; } }
    public static string K_T_LEAVE { get { return IsNewKey ? "K_T_LEAVE" : "LEAVE_TIME_KEY"; } }
    public static string K_D_BY { get { return IsNewKey ? "K_D_BY" : "DAY_BY"; } }
    public static string K_D_Y { get { return IsNewKey ? "K_D_Y" : "DAY_Y"; } }
    public static string K_D_T { get { return IsNewKey ? "K_D_T" : "DAY_T"; } }
    public static string K_DATE { get { return IsNewKey ? "K_DATE" : "DAY_DATE"; } }
    public static string K_EVT_T_DOWN { get { return IsNewKey ? "K_EVT_T_DOWN" : "KEY_EVENTLIST_DOWNTIME_JUGDE"; } }
    public static string K_EVT_T_J { get { return IsNewKey ? "K_EVT_T_J" : "KEY_EVENT_JOIN_COUNT_JUGDE"; } }
    public static string K_T_SHAR { get { return IsNewKey ? "K_T_SHAR" : "JINX_SHARE_GET_GIFT_DATETIME_KEY"; } }
    public static string K_T_CD_C { get { return IsNewKey ? "K_T_CD_C" : "CD_CHEST_0_KEY"; } }
    public static string K_T_DLAST_ { get { return IsNewKey ? "K_T_DLAST_" : "LASTTIME_"; } }
    public static string K_T_CLAST_ { get { return IsNewKey ? "K_T_CLAST_" : "COUNTLASTTIME_"; } }
    public static string K_T_DOSLAST_ { get { return IsNewKey ? "K_T_DOSLAST_" : "DAILYOFFSETLASTTIME_"; } }
    public static string K_CD_ { get { return IsNewKey ? "K_CD_" : "COUNTDOWNKEY_"; } }
    public static string K_DM_ { get { return IsNewKey ? "K_DM_" : "DAILYAMOUNTKEY_"; } }
    public static string K_DTC_ { get { return IsNewKey ? "K_DTC_" : "DAILYTOTALCOUNT_"; } }
    public static string K_TM_ { get { return IsNewKey ? "K_TM_" : "TOTALAMOUNTKEY_"; } }
    public static string K_DMS_ { get { return IsNewKey ? "K_DMS_" : "DAILYAMOUNTOFFSETKEY_"; } }
    public static string K_DTS_ { get { return IsNewKey ? "K_DTS_" : "DAILYTOTALOFFSETCOUNT_"; } }
    /// <summary>
    /// From K_T_DLAST_ through K_DTS_, both forms end in an underscore. K_DOS_ is the member of
    /// this run whose long form, DAILYOFFSETTIME, has none, so anything appended to it joins
    /// differently from its neighbours in long mode.
    /// </summary>
    public static string K_DOS_ { get { return IsNewKey ? "K_DOS_" : "DAILYOFFSETTIME"; } }
    public static string K_T_NRANK_R { get { return IsNewKey ? "K_T_NRANK_R" : "KEY_RANKREFRESHTIME"; } }
    public static string K_ACHIEVE_KEY { get { return IsNewKey ? "K_ACHIEVE_KEY" : "ACHIEVE_KEY"; } }
    public static string KT_IC_ { get { return IsNewKey ? "KT_IC_" : "TASK_ISCOMPLETE_KEY"; } }
    public static string KT_IG_ { get { return IsNewKey ? "KT_IG_ " : "TASK_IS_GET_REWARD_KEY"; } }
    public static string KT_P_ { get { return IsNewKey ? "KT_P_" : "TASK_PROGRESS_KEY"; } }
    public static string KT_SV { get { return IsNewKey ? "KT_SV" : "TASK_SERVICE_KEY"; } }
    /// <summary>
    /// The long form of K_DT_STEP begins with MAIN_TASK rather than DAILY_TASK like the properties
    /// around it. K_DT_RWD's long form starts with TASK_GET. The long strings therefore do not
    /// group these properties the way their short codes do.
    /// </summary>
    public static string K_DT_R_N { get { return IsNewKey ? "K_DT_R_N" : "DAILY_TASK_REFRESH_COUNT_KEY"; } }
    public static string K_DT_P { get { return IsNewKey ? "K_DT_P" : "DAILY_TASK_PROGRESS_KEY"; } }
    public static string K_DT_LIST { get { return IsNewKey ? "K_DT_LIST" : "DAILY_TASK_LIST_KEY"; } }
    public static string K_DT_STEP { get { return IsNewKey ? "K_DT_STEP" : "MAIN_TASK_STEP_KEY"; } }
    public static string K_DT_DATE { get { return IsNewKey ? "K_DT_DATE" : "DAILY_TASK_DATE_KEY"; } }
    public static string K_DT_RWD { get { return IsNewKey ? "K_DT_RWD" : "TASK_GET_REWARD_BADGELEVEL_KEY"; } }
    public static string KT_RWD { get { return IsNewKey ? "KT_RWD" : "GET_REWARD_TASK_KEY"; } }
    public static string K_ERMO_NAME { get { return IsNewKey ? "K_ERMO_NAME" : "ERROR_MODEL_NAME_KEY"; } }
    public static string K_TOT_M_CURRENCY { get { return IsNewKey ? "K_TOT_M_CURRENCY" : "TOTAL_MISTERY_SHOP_CURRENCY_KEY"; } }
    public static string K_STAYHOME { get { return IsNewKey ? "K_STAYHOME" : "StayInHomePageTime"; } }
    public static string K_F_SHOP { get { return IsNewKey ? "K_F_SHOP" : "FistClickShop"; } }
    public static string KI_CURR { get { return IsNewKey ? "KI_CURR" : "UseHeadIcon"; } }
    public static string KB_ { get { return IsNewKey ? "KB_" : "Body_"; } }
    public static string K_RE_EVT { get { return IsNewKey ? "K_RE_EVT" : "RESET_KEYEVENT"; } }
    /// <summary>
    /// K_TOT_MUL, K_TOT_T_L and K_TTOT_ATK all have long forms starting with TOTAL_TOOL_KEY, yet
    /// their short codes do not share one leading part. Searching by either spelling alone misses
    /// some of them.
    /// </summary>
    public static string K_TOT_MUL { get { return IsNewKey ? "K_TOT_MUL" : "TOTAL_TOOL_KEYSCORE_MULTIPLIER_UP"; } }
    public static string KN_CBTNSIGN { get { return IsNewKey ? "KN_CBTNSIGN" : "ClickSignInBtTimes"; } }
    public static string K_TOT_T_L { get { return IsNewKey ? "K_TOT_T_L" : "TOTAL_TOOL_KEYLIFE_ADDITION"; } }
    public static string K_T_SU { get { return IsNewKey ? "K_T_SU" : "SignUp_Time"; } }
    public static string K_G_IR { get { return IsNewKey ? "K_G_IR" : "IS_RESTART_GAME"; } }
    public static string K_TTOT_ATK { get { return IsNewKey ? "K_TTOT_ATK" : "TOTAL_TOOL_KEYATTACK_ACCURATE"; } }
    /// <summary>
    /// K_N_IC_O pairs with K_N_IC in the way K_A_IO_OLD pairs with K_A_IO. The _O member gets the
    /// long string without _NEW, so the two never coincide.
    /// </summary>
    public static string K_N_IC_O { get { return IsNewKey ? "K_N_IC_O" : "JINX_NICK_NAME_CHANGE_KEY"; } }
    public static string K_TOT_HM { get { return IsNewKey ? "K_TOT_HM" : "TOTAL_KILL_HUGEMONSTER_KEY"; } }
    public static string K_P_3TITLE { get { return IsNewKey ? "K_P_3TITLE" : "Title_THREE_DAY_PUSH"; } }
    public static string K_F_T_SB { get { return IsNewKey ? "K_F_T_SB" : "StayInBattlegroundTime"; } }
    public static string K_F_CFPEBTH { get { return IsNewKey ? "K_F_CFPEBTH" : "ClickFootPageEquipBth"; } }
    public static string K_FS_NT { get { return IsNewKey ? "K_FS_NT" : "FistShowNoTiliTimes"; } }
    public static string K_F_CRBTH { get { return IsNewKey ? "K_F_CRBTH" : "ClickRankBtTimes"; } }
    public static string K_F_C_SETBTH { get { return IsNewKey ? "K_F_C_SETBTH" : "ClickSettingBtTimes"; } }
    public static string K_F_CFRBTH { get { return IsNewKey ? "K_F_CFRBTH" : "ClickFootPageRoleBth"; } }
    public static string K_F_CFPWBTH { get { return IsNewKey ? "K_F_CFPWBTH" : "ClickFootPageWeaponBth"; } }
    public static string K_F_TPLAY { get { return IsNewKey ? "K_F_TPLAY" : "TapToPlayTimes"; } }
    public static string K_F_EVT_DETAILS { get { return IsNewKey ? "K_F_EVT_DETAILS" : "ClickEventdeatilStart"; } }
    public static string K_F_C_SHOPBTH { get { return IsNewKey ? "K_F_C_SHOPBTH" : "ClickShopBtTimes"; } }
    public static string K_F_CMBTH { get { return IsNewKey ? "K_F_CMBTH" : "ClickMailBtTimes"; } }
    public static string K_F_CTPLAYN { get { return IsNewKey ? "K_F_CTPLAYN" : "ClickButton_TapToPlay_Normal"; } }
    public static string K_F_COST { get { return IsNewKey ? "K_F_COST" : "FistUseMoney"; } }
    public static string K_F_AR { get { return IsNewKey ? "K_F_AR" : "FistshowAR"; } }
    public static string K_N_MAXT { get { return IsNewKey ? "K_N_MAXT" : "Key_Level_Max_Normal"; } }
    public static string K_EVT_MAXT { get { return IsNewKey ? "K_EVT_MAXT" : "Key_Level_Max_EVENT"; } }

    /// <summary>
    /// From here to the end, nothing reads IsNewKey and each member has one spelling. Every
    /// constant in this block holds its own name as its value. Because they are const, the compiler
    /// copies their text into each place that uses them. They can appear where a compile-time
    /// constant is required, such as switch case labels or attribute arguments. A changed value
    /// reaches other assemblies only after those are rebuilt, and none can be reassigned at run
    /// time.
    /// </summary>
    public const string K_CK_M = "K_CK_M";
    public const string K_FD_W_ = "K_FD_W_";
    public const string K_OM_M = "K_OM_M";
    public const string K_FD_RP = "K_FD_RP";
    public const string K_GF_CC = "K_GF_CC";
    /// <summary>
    /// K_HB_CET, K_HB_RSS and K_HB_HD_TC are constants, while the many other K_HB_ names further
    /// down are static fields. The two kinds differ in whether they can be reassigned and whether
    /// they can serve as switch labels.
    /// </summary>
    public const string K_HB_CET = "K_HB_CET";
    public const string K_HB_RSS = "K_HB_RSS";
    /// <summary>
    /// K_HD_TC and K_HD_TC_L are constants, while K_HD_ADT, K_HD_T and their _L twins, like the
    /// long K_HD_ run further down, are static fields. The _L naming is the same in both places,
    /// but the storage kind is not.
    /// </summary>
    public const string K_HD_TC = "K_HD_TC";
    public const string K_HD_TC_L = "K_HD_TC_L";
    public const string K_TP_CUT = "K_TP_CUT";
    public const string K_LOTSD = "K_LOTSD";
    public const string K_DOLM = "K_DOLM";
    public const string K_DOLM_N = "K_DOLM_N";
    public const string K_WOSBY = "K_WOSBY";
    public const string K_MUS_SIG = "K_MUS_SIG";
    public const string K_MUS_SST = "K_MUS_SST";
    public const string K_MUS_SCS = "K_MUS_SCS";
    public const string K_YTIA = "K_YTIA";
    public const string K_YTIO = "K_YTIO";
    public const string K_G_HD_TC = "K_G_HD_TC";
    public const string K_G_AWLT = "K_G_AWLT";
    public const string K_G_DCDT = "K_G_DCDT";
    /// <summary>
    /// The K_HW_ names are split between these constants and the static fields near K_HW_BI further
    /// down. Moving a name from one block to the other changes whether callers may reassign it and
    /// whether it can be a switch label. Changing a constant here also requires rebuilding other
    /// assemblies that use it.
    /// </summary>
    public const string K_HW_JXB = "K_HW_JXB";
    public const string K_HW_I_5 = "K_HW_I_5";
    public const string K_HW_CC_5 = "K_HW_CC_5";
    public const string K_HW_GSR_5 = "K_HW_GSR_5";
    public const string K_HW_CF_5 = "K_HW_CF_5";
    public const string K_HW_DHT_3_ = "K_HW_DHT_3_";
    public const string K_HW_BTZ = "K_HW_BTZ";
    public const string K_HW_TZE = "K_HW_TZE";
    public const string K_HW_CQT = "K_HW_CQT";
    public const string K_HW_CQC = "K_HW_CQC";
    public const string K_HW_BLG = "K_HW_BLG";
    public const string K_HW_IL = "K_HW_IL";
    public const string K_HW_ADW = "K_HW_ADW";
    public const string K_HB_HD_TC = "K_HB_HD_TC";

    /// <summary>
    /// Unlike the constants above, these are ordinary mutable static fields. Each gets its initial
    /// string when the class is initialised. Any code may later assign a new string, and every
    /// subsequent reader sees that string for the rest of the run. Because they are not
    /// compile-time constants, they cannot be switch case labels. IsNewKey has no effect on any of
    /// them.
    /// </summary>
    public static string K_TOT_K = "K_TOT_K";
    public static string K_BE_TOT_K = "K_BE_TOT_K";
    public static string K_MUL_R = "K_MUL_R";
    /// <summary>
    /// K_G_AM_T and K_G_AM_SK follow the _T/_SK pattern of K_G_HM_T and K_G_HM_SK but are fixed, so
    /// they keep this spelling whatever IsNewKey holds.
    /// </summary>
    public static string K_G_AM_T = "K_G_AM_T";
    public static string K_G_AM_SK = "K_G_AM_SK";
    public static string K_SZ_DHMY = "K_SZ_DHMY";
    public static string K_SZ_FC = "K_SZ_FC";
    public static string K_SZ_FCMY = "K_SZ_FCMY";
    public static string K_FC_YDH = "K_FC_YDH";
    public static string K_FC_JZ = "K_FC_JZ";
    public static string K_VJF = "K_VJF";
    public static string K_B_RV = "K_B_RV";
    public static string K_A_RV = "K_A_RV";
    public static string K_SZ_SPC = "K_SZ_SPC";
    public static string K_SZ_P = "K_SZ_P";
    public static string K_SZ_UP = "K_SZ_UP";
    public static string K_CU_GW = "K_CU_GW";
    public static string K_G_AOE = "K_G_AOE";
    public static string K_LF_N_TS = "K_LF_N_TS";
    public static string K_T_GETDR = "K_T_GETDR";
    /// <summary>
    /// K_S_TOT_D_N is a fixed name built on the switchable K_S_TOT_D. In short mode "K_S_TOT_D" is
    /// the leading part of "K_S_TOT_D_N", but in long mode K_S_TOT_D becomes SIGN_IN_TOTAL_DAY_KEY
    /// and the overlap disappears.
    /// </summary>
    public static string K_S_TOT_D_N = "K_S_TOT_D_N";
    public static string K_T_SI_DATA = "K_T_SI_DATA";
    public static string K_LF_CAN = "K_LF_CAN";
    public static string K_T_TRY_C_ = "K_T_TRY_C_";
    public static string K_S_L_TOT_D = "K_S_L_TOT_D";
    public static string K_LMW_GL = "K_LMW_GL";
    public static string K_LMW_GT = "K_LMW_GT";
    public static string K_WSD_MGT = "K_WSD_MGT";
    public static string K_PIKA_MGT = "K_PIKA_MGT";
    public static string K_T_LOVE_C = "K_T_LOVE_C";
    public static string K_T_EVT_A_ = "K_T_EVT_A_";
    public static string K_TOT_W_AD = "K_TOT_W_AD";
    public static string K_T_DIE_HM = "K_T_DIE_HM";
    public static string K_T_GET_DD = "K_T_GET_DD";
    public static string K_S_YM = "K_S_YM";
    public static string K_P_ST = "K_P_ST";
    public static string K_LI_TOT_D = "K_LI_TOT_D";
    public static string K_LI_TOT_PD = "K_LI_TOT_PD";
    public static string K_LI_TOT_HPD = "K_LI_TOT_HPD";
    public static string K_HH_AD_T = "K_HH_AD_T";
    public static string K_TC_P_ = "K_TC_P_";
    public static string K_TEDC_ = "K_TEDC_";
    public static string K_T_YR_ADC = "K_T_YR_ADC";
    public static string K_W_HT_G_ = "K_W_HT_G_";
    public static string K_TING_ID = "K_TING_ID";
    public static string K_DD_NUM = "K_DD_NUM";
    public static string K_GPT_PT = "K_GPT_PT";
    public static string K_P_TED_ALL = "K_P_TED_ALL";
    public static string K_GC_LMD = "K_GC_LMD";
    public static string K_GC_VA = "K_GC_VA";
    public static string K_TD_W_AD_ = "K_TD_W_AD_";
    public static string K_P_NSV = "K_P_NSV";
    public static string K_P_DL = "K_P_DL";
    public static string K_CM_CLN = "K_CM_CLN";
    public static string K_LM_GR = "K_LM_GR";
    public static string K_LM_HT = "K_LM_HT";
    public static string K_LM_UL = "K_LM_UL";
    public static string K_LM_IC = "K_LM_IC";
    public static string K_LM_ST = "K_LM_ST";
    public static string K_P_SEX = "K_P_SEX";
    public static string K_C_WB = "K_C_WB";
    public static string K_G_IC = "K_G_IC";
    public static string K_S_C_GANDN = "K_S_C_GANDN";
    public static string K_F_CTPLAYD = "K_F_CTPLAYD";
    public static string K_PT_TRAVEL_ = "K_PT_TRAVEL_";
    public static string K_F_SeeH = "K_F_SeeH";
    /// <summary>
    /// KE_IST_, KW_IST_ and KH_IST_ are fixed names built on the switchable KE_, KW_ and KH_. In
    /// short mode "KE_" is the leading part of "KE_IST_", and likewise for the other two. In long
    /// mode KE_ becomes OWN_KEY_, KW_ becomes WEAPON_OWN_KEY_ and KH_ becomes HAIR_KEY, none of
    /// which starts the IST_ strings.
    /// </summary>
    public static string KE_IST_ = "KE_IST_";
    public static string KW_IST_ = "KW_IST_";
    public static string KH_IST_ = "KH_IST_";
    public static string K_SZ_YS_ = "K_SZ_YS_";
    public static string K_SZ_YSC = "K_SZ_YSC";
    public static string K_SZ_SBS = "K_SZ_SBS";
    public static string K_SZ_SWS = "K_SZ_SWS";
    public static string K_WAD_TT = "K_WAD_TT";
    public static string K_NC_C = "K_NC_C";
    public static string K_NC_TC = "K_NC_TC";
    public static string K_NLY_C = "K_NLY_C";
    public static string K_NHY_C = "K_NHY_C";
    public static string K_NJY_C = "K_NJY_C";
    public static string K_NLHY_C = "K_NLHY_C";
    public static string K_NC_FD = "K_NC_FD";
    public static string K_NGY_WAD = "K_NGY_WAD";
    public static string K_F_E_NS = "K_F_E_NS";
    public static string K_F_S_NS = "K_F_S_NS";
    public static string K_T_G_NJC = "K_T_G_NJC";
    public static string K_J_NE_D = "K_J_NE_D";
    public static string K_HS_OC_NG = "K_HS_OC_NG";
    public static string K_J_EVT_T = "K_J_EVT_T";
    public static string K_D_JT = "K_D_JT";
    public static string K_GEM_SALE = "K_GEM_SALE";
    public static string K_MCP_DT = "K_MCP_DT";
    public static string K_MCP_S = "K_MCP_S";
    public static string K_GM_L_AOE = "K_GM_L_AOE";
    public static string K_GM_L_MM = "K_GM_L_MM";
    public static string K_L_LG_TOT_D = "K_L_LG_TOT_D";
    public static string K_H_L_LG_BD = "K_H_L_LG_BD";
    public static string K_H_B_MU = "K_H_B_MU";
    public static string K_ENT_SAW = "K_ENT_SAW";
    public static string K_ENND_S = "K_ENND_S";
    public static string K_ULTX_S = "K_ULTX_S";
    public static string K_NC_SC = "K_NC_SC";
    /// <summary>
    /// KM_IR_N_, KM_IG_N_ and KM_IG_NN_ are fixed names built on the switchable KM_IR_ and KM_IG_.
    /// Only in short mode is "KM_IR_" the leading part of "KM_IR_N_", or "KM_IG_" the leading part
    /// of "KM_IG_N_" and "KM_IG_NN_". In long mode KM_IR_ and KM_IG_ become strings that start with
    /// JINX_.
    /// </summary>
    public static string KM_IR_N_ = "KM_IR_N_";
    public static string KM_IG_N_ = "KM_IG_N_";
    public static string KM_IG_NN_ = "KM_IG_NN_";
    public static string K_S_LM = "K_S_LM";
    public static string K_IS_SL_ = "K_IS_SL_";
    public static string K_GPT_PS = "K_GPT_PS";
    public static string K_S_ST = "K_S_ST";
    public static string K_S_HM = "K_S_HM";
    public static string K_S_FB = "K_S_FB";
    public static string K_P_IP = "K_P_IP";
    public static string K_AC_IRN = "K_AC_IRN";
    public static string K_P_CM = "K_P_CM";
    public static string K_ET_YRS = "K_ET_YRS";
    public static string K_AC_IA = "K_AC_IA";
    public static string K_UH_YK = "K_UH_YK";
    public static string K_UB_YKT = "K_UB_YKT";
    public static string K_FCTC_C = "K_FCTC_C";
    public static string K_BMC_D = "K_BMC_D";
    public static string K_UH_CC = "K_UH_CC";
    public static string K_DM_JD = "K_DM_JD";
    public static string K_DM_CG = "K_DM_CG";
    public static string K_FLU_UPWS = "K_FLU_UPWS";
    public static string K_FLU_UPWSG = "K_FLU_UPWSG";
    public static string K_TOT_RI = "K_TOT_RI";
    public static string K_ISF_EC = "K_ISF_EC";
    public static string K_ISB_SW = "K_ISB_SW";
    public static string K_ISB_SE = "K_ISB_SE";
    public static string K_BS_ET_ = "K_BS_ET_";
    public static string K_HLB_APT_ = "K_HLB_APT_";
    public static string K_IS_LTS_ = "K_IS_LTS_";
    public static string K_IS_LTSH_ = "K_IS_LTSH_";
    public static string K_GC_GR_ = "K_GC_GR_";
    public static string K_GC_HT = "K_GC_HT";
    public static string K_GC_UL = "K_GC_UL";
    public static string K_GC_IC_ = "K_GC_IC_";
    public static string K_GC_ST_ = "K_GC_ST_";
    public static string K_CLT_LV = "K_CLT_LV";
    public static string K_CQW_LV = "K_CQW_LV";
    public static string K_CLT_JD = "K_CLT_JD";
    public static string K_CQW_JD = "K_CQW_JD";
    public static string K_IG_T_LTR = "K_IG_T_LTR";
    public static string K_IG_T_QWR = "K_IG_T_LQWR";
    public static string K_U_DM_CC = "K_U_DM_CC";
    public static string K_C_FG_SG = "K_C_FG_SG";
    public static string K_F_CTPLAYG = "K_F_CTPLAYG";
    public static string K_G_DQWT_D = "K_G_DQWT_D";
    public static string K_G_DPGT_D = "K_G_DPGT_D";
    public static string K_F_SG = "K_F_SG";
    public static string K_F_C_CG = "K_F_C_CG";
    public static string K_S_SG = "K_S_SG";
    public static string K_S_C_CG = "K_S_C_CG";
    public static string K_F_E_GC = "K_F_E_GC";
    public static string K_F_S_GCL = "K_F_S_GCL";
    public static string K_F_U_GC = "K_F_U_GC";
    public static string K_F_E_DT = "K_F_E_DT";
    public static string K_F_C_DT = "K_F_C_DT";
    public static string K_F_U_DT = "K_F_U_DT";
    /// <summary>
    /// Each _N field in this run sits directly after the same name without _N, and the two always
    /// hold different text. The same pairing recurs for K_IS_F_U, K_U_BB_EDHL, K_OB_NS, K_SDT and
    /// K_BG_WHHZ. K_S_ETN pairs with K_S_ET without the underscore.
    /// </summary>
    public static string K_U_GC_HC = "K_U_GC_HC";
    public static string K_U_GC_HC_N = "K_U_GC_HC_N";
    public static string K_U_BB_HC = "K_U_BB_HC";
    public static string K_U_BB_HC_N = "K_U_BB_HC_N";
    public static string K_U_BB_IC = "K_U_BB_IC";
    public static string K_U_BB_IC_N = "K_U_BB_IC_N";
    public static string K_WAD_BB_DT = "K_WAD_BB_DT";
    public static string K_WAD_GC_DT = "K_WAD_GC_DT";
    public static string K_BBS_DHL = "K_BBS_DHL";
    public static string K_U_BB_BST = "K_U_BB_BST";
    public static string K_U_BB_IBS = "K_U_BB_IBS";
    public static string K_U_BB_WSD = "K_U_BB_WSD";
    public static string K_N_C_CG = "K_N_C_CG";
    public static string K_N_C_W = "K_N_C_W";
    public static string K_IS_F_U = "K_IS_F_U";
    public static string K_IS_F_U_N = "K_IS_F_U_N";
    public static string K_U_BB_RDHL = "K_U_BB_RDHL";
    public static string K_U_BB_EDHL = "K_U_BB_EDHL";
    public static string K_U_BB_EDHL_N = "K_U_BB_EDHL_N";
    public static string K_U_IO_SUB = "K_U_IO_SUB";
    public static string K_E_BP_T = "K_E_BP_T";
    public static string K_R_N_SB = "K_R_N_SB";
    public static string K_U_T_P = "K_U_T_P";
    public static string K_U_T_OB = "K_U_T_OB";
    public static string K_BX_ET = "K_BX_ET";
    public static string K_OB_NS = "K_OB_NS";
    public static string K_OB_NS_N = "K_OB_NS_N";
    public static string K_OB_NW_ = "K_OB_NW_";
    public static string K_LJAD_T = "K_LJAD_T";
    /// <summary>
    /// K_S_IC_ is a fixed field distinct from the switchable K_S_IC. In short mode "K_S_IC" is the
    /// leading part of "K_S_IC_", but in long mode K_S_IC becomes SIGN_IN_IS_COMPLETE_KEY and no
    /// longer resembles it.
    /// </summary>
    public static string K_S_IC_ = "K_S_IC_";
    public static string K_S_OC = "K_S_LC";
    public static string K_S_GC = "K_S_GC";
    public static string K_S_CC = "K_S_CC";
    public static string K_S_FT = "K_S_FT";
    public static string K_S_FC = "K_S_FC";
    public static string K_S_HC = "K_S_HC";
    public static string K_IS_NS = "K_IS_NS";
    public static string K_S_ET = "K_S_ET";
    public static string K_S_ETN = "K_S_ETN";
    public static string K_S_IS = "K_S_IS";
    public static string K_S_TLSID = "K_S_TLSID";
    public static string K_FS_S = "K_FS_S";
    public static string K_FU_S = "K_FU_S";
    public static string K_FE_S = "K_FE_S";
    public static string K_RDHL_UD_C = "K_RDHL_UD_C";
    /// <summary>
    /// Each _MY field here pairs with the name just before it and holds different text. The same
    /// _MY pairing recurs in the K_PS_, K_BS_, K_RM_, K_DHB and K_YK_ runs further down.
    /// </summary>
    public static string K_SB_IGGR = "K_SB_IGGR";
    public static string K_SB_IGGR_MY = "K_SB_IGGR_MY";
    public static string K_SB_ZSBT = "K_SB_ZSBT";
    public static string K_SB_ZSBT_MY = "K_SB_ZSBT_MY";
    public static string K_USTC_OD = "K_USTC_OD";
    public static string K_MP = "K_MP";
    public static string K_MK = "K_MK";
    public static string K_MC = "K_MC";
    public static string K_TC = "K_TC";
    public static string K_U_T_GC = "K_U_T_GC";
    public static string K_U_T_CC = "K_U_T_CC";
    public static string K_U_T_GG = "K_U_T_GG";
    public static string K_U_T_CG = "K_U_T_CG";
    public static string K_U_PT = "K_U_PT";
    public static string K_S_FE = "K_S_FE";
    public static string K_FS_HS_ = "K_FS_HS_";
    public static string K_FU_HS_ = "K_FU_HS_";
    public static string K_CK_E_ = "K_CK_E_";
    public static string K_OE_M = "K_OE_M";
    public static string K_GF_HC = "K_GF_HC";
    public static string K_BP_PE = "K_BP_PE";
    public static string K_BP_PL = "K_BP_PL";
    public static string K_BP_MJ = "K_BP_MJ";
    public static string K_BP_C = "K_BP_C";
    public static string K_BP_MD = "K_BP_MD";
    public static string K_BP_MW = "K_BP_MW";
    public static string K_BP_GR = "K_BP_GR";
    public static string K_BP_S = "K_BP_S";
    public static string K_BP_SP = "K_BP_SP";
    public static string K_BP_GPR = "K_BP_GPR";
    public static string K_BP_FE = "K_BP_FE";
    public static string K_CR_GS = "K_CR_GS";
    public static string K_B_DD = "K_B_DD";
    public static string K_BP_RJD = "K_BP_RJD";
    public static string K_ATT_S = "K_ATT_S";
    public static string K_U_PI = "K_U_PI";
    public static string K_TTPT = "K_TTPT";
    public static string K_ISSA = "K_ISSA";
    public static string K_GGB = "K_GGB";
    public static string K_SDT = "K_SDT";
    public static string K_SDT_N = "K_SDT_N";
    public static string K_TRA_AC = "K_TRA_AC";
    public static string K_SGP_BD = "K_SGP_BD";
    public static string K_UBB = "K_UBB";
    public static string K_MMI = "K_MMI";
    public static string K_UZB_N = "K_UZB_N";
    public static string K_HS_JF = "K_HS_JF";
    public static string K_HS_DI = "K_HS_DI";
    public static string K_HS_NI = "K_HS_NI";
    public static string K_HS_BI = "K_HS_BI";
    public static string K_HS_ST = "K_HS_ST";
    public static string K_HS_OC = "K_HS_OC";
    public static string K_EN_MAXT = "K_EN_MAXT";
    public static string K_HN_MAXT = "K_HN_MAXT";
    public static string K_NN_MAXT = "K_NN_MAXT";
    public static string K_C_ET = "K_C_ET";
    public static string K_LS_HGS = "K_LS_HGS";
    public static string K_LS_HGLS = "K_LS_HGLS";
    public static string K_LS_ALS = "K_LS_ALS";
    public static string K_T_MCOIN = "K_T_MCOIN";
    public static string K_T_MDIA = "K_T_MDIA";
    public static string K_CSS_ID = "K_CSS_ID";
    public static string K_ZB_HRP = "K_ZB_HRP";
    public static string K_CS_RET = "K_CS_RET";
    /// <summary>
    /// Each _5 field in this run is followed by a _5_L twin that differs from it only by the
    /// trailing _L. There are six such pairs, from K_R_SST_5 to K_SR_IG_5.
    /// </summary>
    public static string K_R_SST_5 = "K_R_SST_5";
    public static string K_R_SST_5_L = "K_R_SST_5_L";
    public static string K_R_TA_5 = "K_R_TA_5";
    public static string K_R_TA_5_L = "K_R_TA_5_L";
    public static string K_RE_G_5 = "K_RE_G_5";
    public static string K_RE_G_5_L = "K_RE_G_5_L";
    public static string K_FR_G_5 = "K_FR_G_5";
    public static string K_FR_G_5_L = "K_FR_G_5_L";
    public static string K_SR_TA_5 = "K_SR_TA_5";
    public static string K_SR_TA_5_L = "K_SR_TA_5_L";
    public static string K_SR_IG_5 = "K_SR_IG_5";
    public static string K_SR_IG_5_L = "K_SR_IG_5_L";
    public static string K_TIS_HG = "K_TIS_HG";
    public static string K_HB_A3B = "K_HB_A3B";
    public static string K_HB_B7C = "K_HB_B7C";
    public static string K_HB_A99 = "K_HB_A99";
    public static string K_HB_TADS = "K_HB_TADS";
    public static string K_HB_WPY = "K_HB_WPY";
    public static string K_HB_WPL = "K_HB_WPL";
    public static string K_HS_IBS_ = "K_HS_IBS_";
    public static string K_HS_SST_ = "K_HS_SST_";
    public static string K_HS_IGLC_ = "K_HS_IGLC_";
    public static string K_HS_LCJD_ = "K_HS_LCJD_";
    public static string K_HS_SOSST = "K_HS_SOSST";
    public static string K_HS_BSST = "K_HS_BSST";
    public static string K_FQD_AD = "K_FQD_AD";
    public static string K_FQD_IG = "K_FQD_IG";
    public static string K_FQD_ET = "K_FQD_ET";
    public static string K_FQD_CPT = "K_FQD_CPT";
    public static string K_FQD_CAW = "K_FQD_CAW";
    public static string K_F_C_NG = "K_F_C_NG";
    public static string K_F_C_ETG = "K_F_C_ETG";
    public static string K_F_C_SBT = "K_F_C_SBT";
    public static string K_NT_IC = "K_NT_IC_";
    public static string K_NT_S = "K_NT_S";
    public static string K_NT_LIO = "K_NT_LIO";
    public static string K_NT_DD = "K_NT_DD";
    public static string K_NT_ST = "K_NT_ST";
    public static string K_TT_UT = "K_TT_UT";
    public static string K_T_TRT = "K_T_TRT";
    public static string K_TRUT_ = "K_TRUT_";
    public static string K_ICTBTH = "K_ICTBTH";
    public static string K_CTRYID = "K_CTRYID";
    public static string K_ISTRYING_ = "K_ISTRYING_";
    public static string K_TTYPE = "K_TTYPE";
    /// <summary>
    /// The _SDI ending recurs with different leading groups: K_TDS_, K_ESD_, K_ADS_, K_HGS_, K_CTS_
    /// and K_URE_. Only the group part keeps those strings apart, so a new name with this ending
    /// needs a leading group not already taken.
    /// </summary>
    public static string K_TDS_SDI = "K_TDS_SDI";
    public static string K_TDS_TIS = "K_TDS_TIS";
    public static string K_TDS_TIR = "K_TDS_TIR";
    public static string K_ESD_SDI = "K_ESD_SDI";
    public static string K_ESD_TIS = "K_ESD_TIS";
    public static string K_ESD_DRM = "K_ESD_DRM";
    public static string K_ESD_AT = "K_ESD_AT";
    public static string K_HD_ADT = "K_HD_ADT";
    public static string K_HD_T = "K_HD_T";
    public static string K_HD_ADT_L = "K_HD_ADT_L";
    public static string K_HD_T_L = "K_HD_T_L";
    public static string K_E_SXCL = "K_E_SXCL";
    public static string K_E_SXBI = "K_E_SXBI";
    public static string K_GL_ = "K_GL_";
    public static string K_T_ST_ = "K_T_ST_";
    public static string K_T_ED_ = "K_T_ED_";
    public static string K_ZL_DEF = "K_ZL_DEF";
    public static string K_SREY = "K_SREY";
    public static string K_ZL_IWDG_ = "K_ZL_IWDG_";
    public static string K_ZL_DDG_ = "K_ZL_DDG_";
    public static string K_ZL_DGIN_ = "K_ZL_DGIN_";
    public static string K_ZL_ODGC = "K_ZL_ODGC";
    public static string K_CB_TG = "K_CB_TG";
    public static string K_CB_SGT = "K_CB_SGT";
    public static string K_G_NAC = "K_G_NAC";
    public static string K_CP_GBS = "K_CP_GBS";
    public static string K_N_YRC = "K_N_YRC";
    /// <summary>
    /// K_MAX_WS_N and K_WJ_NEED_UPN are fixed names built on the switchable K_MAX_WS and
    /// K_WJ_NEED_UP. In short mode the switchable text is the leading part of the fixed one. In
    /// long mode the switchable properties become AWEEK_MAX_SCORE_KEY and Key_WUJIN_NEED_UPSCORE,
    /// and the overlap is gone.
    /// </summary>
    public static string K_MAX_WS_N = "K_MAX_WS_N";
    public static string K_WJ_NEED_UPN = "K_WJ_NEED_UPN";
    public static string K_ADS_SDI = "K_ADS_SDI";
    public static string K_SG_LD = "K_SG_LD";
    public static string K_S_LJD = "K_S_LJD";
    public static string K_S_ISLJR = "K_S_ISLJR";
    public static string K_S_ISS = "K_S_ISS";
    public static string K_SEYZ = "K_SEYZ";
    public static string K_SHYZ = "K_SHYZ";
    /// <summary>
    /// "K_SZOP_" is the leading part of "K_SZOP_IN_", but not of "K_SZOPSPC_", because the
    /// underscore comes at a different position. Other K_SZ_ names are spread over earlier runs in
    /// this block, so a new one needs checking against all of them.
    /// </summary>
    public static string K_SZOP_ = "K_SZOP_";
    public static string K_SZOPSPC_ = "K_SZOPSPC_";
    public static string K_SZCP_ = "K_SZCP_";
    public static string K_SZOP_IN_ = "K_SZOP_IN_";
    public static string K_SZICP = "K_SZICP";
    public static string K_AD_EW = "K_AD_EW";
    public static string K_AD_REWT = "K_AD_REWT";
    public static string K_NG_NLC = "K_NG_NLC";
    public static string K_SCX = "K_SCX";
    public static string K_HGS_SDI = "K_HGS_SDI";
    public static string K_CTS_SDI = "K_CTS_SDI";
    public static string K_CTS_IO = "K_CTS_IO";
    public static string K_CQLC_JD = "K_CQLC_JD";
    public static string K_CQLC_IG_ = "K_CQLC_IG_";
    public static string K_CQLC_CRL = "K_CQLC_CRL";
    /// <summary>
    /// Every field from K_CJLJP through K_CJLJHDCC starts with the same K_CJLJ text and holds its
    /// own name. These 25 strings differ only in what follows that shared start, and some endings
    /// differ by a single letter, such as K_CJLJKAM against K_CJLJKNM.
    /// </summary>
    public static string K_CJLJP = "K_CJLJP";
    public static string K_CJLJC = "K_CJLJC";
    public static string K_CJLJS = "K_CJLJS";
    public static string K_CJLJKAM = "K_CJLJKAM";
    public static string K_CJLJKNM = "K_CJLJKNM";
    public static string K_CJLJKSM = "K_CJLJKSM";
    public static string K_CJLJKFM = "K_CJLJKFM";
    public static string K_CJLJKTM = "K_CJLJKTM";
    public static string K_CJLJKMM = "K_CJLJKMM";
    public static string K_CJLJKHM = "K_CJLJKHM";
    public static string K_CJLJJE = "K_CJLJJE";
    public static string K_CJLJFZ = "K_CJLJFZ";
    public static string K_CJLJSU = "K_CJLJSU";
    public static string K_CJLJRT = "K_CJLJRT";
    public static string K_CJLJGST = "K_CJLJGST";
    public static string K_CJLJUST = "K_CJLJUST";
    public static string K_CJLJFBPL = "K_CJLJFBPL";
    public static string K_CJLJEF = "K_CJLJEF";
    public static string K_CJLJPET = "K_CJLJPET";
    public static string K_CJLJPNT = "K_CJLJPNT";
    public static string K_CJLJPHT = "K_CJLJPHT";
    public static string K_CJLJPEVT = "K_CJLJPEVT";
    public static string K_CJLJJD = "K_CJLJJD";
    public static string K_CJLJLOG = "K_CJLJLOG";
    public static string K_CJLJHDCC = "K_CJLJHDCC";
    public static string K_DYFL_IGSR = "K_DYFL_IGSR";
    public static string K_DYFL_IST = "K_DYFL_IST";
    public static string K_DYFL_IGLR = "K_DYFL_IGLR";
    public static string K_DYFL_IAD = "K_DYFL_IAD";
    public static string K_DYFL_IGDR = "K_DYFL_IGDR";
    public static string K_DHE_ET = "K_DHE_ET";
    public static string K_DHE_ST = "K_DHE_ST";
    public static string K_DHE_DHBC = "K_DHE_DHBC";
    public static string K_DHE_BCC = "K_DHE_BCC";
    public static string K_DHE_RCC = "K_DHE_RCC";
    public static string K_DHE_ONG = "K_DHE_ONG";
    public static string K_DHE_KDH = "K_DHE_KDH";
    public static string K_DHE_BST = "K_DHE_BST";
    public static string K_ES_OI = "K_ES_OI";
    public static string K_ES_ST = "K_ES_ST";
    public static string K_ES_IIL = "K_ES_IIL";
    public static string K_ES_OIL = "K_ES_OIL";
    public static string K_ES_COT = "K_ES_COT";
    public static string K_ES_IBJZ = "K_ES_IBJZ";
    public static string K_ES_CGFLDT = "K_ES_CGFLDT";
    public static string K_ES_LPJZD = "K_ES_LPJZD";
    /// <summary>
    /// Within K_GCHD_JZ_, each name appears plain and again with a trailing C: P/PC, B/BC, D/DC and
    /// SC/SCC. Each plain text is the leading part of its C twin.
    /// </summary>
    public static string K_GCHD_ST = "K_GCHD_ST";
    public static string K_GCHD_JZ_P = "K_GCHD_JZ_P";
    public static string K_GCHD_JZ_PC = "K_GCHD_JZ_PC";
    public static string K_GCHD_JZ_B = "K_GCHD_JZ_B";
    public static string K_GCHD_JZ_BC = "K_GCHD_JZ_BC";
    public static string K_GCHD_JZ_D = "K_GCHD_JZ_D";
    public static string K_GCHD_JZ_DC = "K_GCHD_JZ_DC";
    public static string K_GCHD_JZ_SC = "K_GCHD_JZ_SC";
    public static string K_GCHD_JZ_SCC = "K_GCHD_JZ_SCC";
    public static string K_GCHD_T_SC = "K_GCHD_T_SC";
    public static string K_GCHD_T_FP = "K_GCHD_T_FP";
    public static string K_GCHD_HB_B = "K_GCHD_HB_B";
    public static string K_GCHD_HB_D = "K_GCHD_HB_D";
    public static string K_GCHD_HB_LDN = "K_GCHD_HB_LDN";
    public static string K_GCHD_HB_WD = "K_GCHD_HB_WD";
    public static string K_GCHD_HB_T = "K_GCHD_HB_T";
    public static string K_GCHD_HB_P = "K_GCHD_HB_P";
    public static string K_GCHD_HB_P_INT = "K_GCHD_HB_P_INT";
    public static string K_GCHD_SXT = "K_GCHD_SXT";
    public static string K_GCHD_SXTT = "K_GCHD_SXTT";
    public static string K_GCHD_SXOT = "K_GCHD_SXOT";
    public static string K_GC_SBT_ = "K_GC_SBT_";
    public static string K_GC_CTZ = "K_GC_CTZ";
    public static string K_GC_TZT = "K_GC_TZT";
    public static string K_GC_XSD = "K_GC_XSD";
    public static string K_GC_LSST_ = "K_GC_LSST_";
    public static string K_GC_LSOT_ = "K_GC_LSOT_";
    public static string K_GC_YDH_ = "K_GC_YDH_";
    public static string K_GC_ADT = "K_GC_ADT";
    public static string K_GC_CQG = "K_GC_CQG";
    public static string K_GC_CQC = "K_GC_CQC";
    /// <summary>
    /// K_GCHD_HB_BD, K_GCHD_HB_BDE and K_GCHD_HB_BDEG nest: each string is the leading part of the
    /// next one.
    /// </summary>
    public static string K_GCHD_HB_BD = "K_GCHD_HB_BD";
    public static string K_GCHD_HB_BDE = "K_GCHD_HB_BDE";
    public static string K_GCHD_HB_BDEG = "K_GCHD_HB_BDEG";
    public static string K_G_TIGFY = "K_G_TIGFY";
    public static string K_G_YCDHT_N = "K_G_YCDHT_N";
    public static string K_G_LBGC = "K_G_LBGC";
    public static string K_G_LBIGR = "K_G_LBIGR";
    /// <summary>
    /// The K_G_ names here are short and close together, as in K_G_SB, K_G_SBD and K_G_SB_C, K_G_BP
    /// and K_G_BPM, or K_G_EM and K_G_EMD. They also share their leading text with switchable
    /// properties such as K_G_HM and K_G_IR. Two members holding the same text could not be told
    /// apart by value, so a new entry must be checked against all of them.
    /// </summary>
    public static string K_G_DC = "K_G_DC";
    public static string K_G_SB = "K_G_SB";
    public static string K_G_EG = "K_G_EG";
    public static string K_G_YM = "K_G_YM";
    public static string K_G_EM = "K_G_EM";
    public static string K_G_BP = "K_G_BP";
    public static string K_G_FC = "K_G_FC";
    public static string K_G_EB = "K_G_EB";
    public static string K_G_LG = "K_G_LG";
    public static string K_G_SBD = "K_G_SBD";
    public static string K_G_BPM = "K_G_BPM";
    public static string K_G_EMD = "K_G_EMD";
    public static string K_G_SB_C = "K_G_SB_C";
    public static string K_G_SP = "K_G_SP";
    public static string K_G_CDE = "K_G_CDE";
    public static string K_G_BW = "K_G_BW";
    public static string K_G_CGT = "K_G_CGT";
    public static string K_G_WP = "K_G_WP";
    public static string K_G_EP = "K_G_EP";
    public static string K_G_RP = "K_G_RP";
    public static string K_G_DP = "K_G_DP";
    public static string K_G_CF = "K_G_CF";
    public static string K_G_LP = "K_G_LP";
    public static string K_G_TM = "K_G_TM";
    public static string K_G_LR = "K_G_LR";
    public static string K_G_NB = "K_G_NB";
    public static string K_NL_GB = "K_NL_GB";
    public static string K_NL_GB_L = "K_NL_GB_L";
    public static string K_NL_QA = "K_NL_QA";
    public static string K_G_HB = "K_G_HB";
    public static string K_G_HBRP = "K_G_HBRP";
    public static string K_G_GC = "K_G_GC";
    public static string K_G_GCDH = "K_G_GCDH";
    public static string K_G_CB = "K_G_CB";
    public static string K_JXDG_G = "K_JXDG_G";
    public static string K_G_HZ = "K_G_HZ";
    public static string K_BG_XBE = "K_BG_XBE";
    public static string K_G_HD = "K_G_HD";
    public static string K_G_HDDH = "K_G_HDDH";
    public static string K_G_HDCJ = "K_G_HDCJ";
    public static string K_G_HDE = "K_G_HDE";
    public static string K_BG_WSPE = "K_BG_WSPE";
    public static string K_BG_RKLB = "K_BG_RKLB";
    public static string K_G_YT = "K_G_YT";
    public static string K_BG_GX = "K_BG_GX";
    public static string K_BG_DB = "K_BG_DB";
    public static string K_BG_GBX = "K_BG_GBX";
    public static string K_BG_WHHZ = "K_BG_WHHZ";
    public static string K_BG_WHHZ_N = "K_BG_WHHZ_N";
    public static string K_HD_SKJA = "K_HD_SKJA";
    public static string K_HD_OGLU = "K_HD_OGLU";
    public static string K_HD_CJTT_ = "K_HD_CJTT_";
    public static string K_HD_CJUI = "K_HD_CJUI";
    public static string K_HD_CC = "K_HD_CC";
    public static string K_HD_BD = "K_HD_BD";
    public static string K_HD_DGT = "K_HD_DGT";
    public static string K_HD_DGTT = "K_HD_DGTT";
    public static string K_HD_BUT = "K_HD_BUT";
    public static string K_HD_SNUR = "K_HD_SNUR";
    public static string K_HD_ECC = "K_HD_ECC";
    public static string K_HD_ECL = "K_HD_ECL";
    public static string K_HD_ECLST = "K_HD_ECLST";
    public static string K_HD_IEL = "K_HD_IEL";
    public static string K_HD_ELRT = "K_HD_ELRT";
    public static string K_HD_CXBT_ = "K_HD_CXBT_";
    public static string K_HD_NCXBT_ = "K_HD_NCXBT_";
    public static string K_HD_CXTBT_ = "K_HD_CXTBT_";
    public static string K_HD_LGMCXRQ_ = "K_HD_LGMCXRQ_";
    public static string K_HD_SCXL_ = "K_HD_SCXL_";
    /// <summary>
    /// K_HD_LFCST_ and K_HD_LFCSTT_ differ by one letter before the final underscore. Neither is
    /// the leading part of the other, and the same is true of K_HD_CXBT_ and K_HD_CXTBT_ above.
    /// </summary>
    public static string K_HD_LFCST_ = "K_HD_LFCST_";
    public static string K_HD_LFCSTT_ = "K_HD_LFCSTT_";
    public static string K_HD_GHDB = "K_HD_GHDB";
    public static string K_HD_HDSDI = "K_HD_HDSDI";
    public static string K_HD_HDSLT = "K_HD_HDSLT";
    public static string K_HD_CAPLSW = "K_HD_CAPLSW";
    public static string K_HD_SCJCJCS = "K_HD_SCJCJCS";
    public static string K_HD_SSSTLIST = "K_HD_SSSTLIST";
    public static string K_HD_LGSSNRT = "K_HD_LGSSNRT";
    public static string K_HD_LGSSCS = "K_HD_LGSSCS";
    public static string K_HD_LGSSNT = "K_HD_LGSSNT";
    public static string K_HD_CSHG = "K_HD_CSHG";
    public static string K_HD_CSEG = "K_HD_CSEG";
    public static string K_HW_BI = "K_HW_BI";
    /// <summary>
    /// These K_HW_ _5 names are static fields, while K_HW_I_5, K_HW_CC_5, K_HW_GSR_5 and K_HW_CF_5
    /// near the top are constants. Only these fields can be reassigned at run time, and only those
    /// constants can be switch labels.
    /// </summary>
    public static string K_HW_LSST_5 = "K_HW_LSST_5";
    public static string K_HW_SIB_5 = "K_HW_SIB_5";
    public static string K_HW_ST_5 = "K_HW_ST_5";
    public static string K_HW_CT_5 = "K_HW_CT_5";
    public static string K_HW_UF = "K_HW_UF";
    public static string K_HB_LSST = "K_HB_RLSST";
    public static string K_HB_LSPT = "K_HB_LSPT";
    public static string K_HB_ST = "K_HB_ST";
    public static string K_HB_AH = "K_HB_AH";
    public static string K_HB_KC = "K_HB_KC";
    public static string K_HB_TC = "K_HB_TC";
    public static string K_HB_CC = "K_HB_CC";
    public static string K_HB_BCC = "K_HB_BCC";
    public static string K_HB_BP = "K_HB_BP";
    public static string K_HB_BSC = "K_HB_BSC";
    public static string K_HB_BLS = "K_HB_BLS";
    public static string K_HB_GJD = "K_HB_GJD";
    public static string K_HB_FT = "K_HB_FT";
    public static string K_HB_BCQ = "K_HB_BCQ";
    public static string K_HB_CQC = "K_HB_CQC";
    public static string K_HB_YTZ = "K_B_YTZ";
    public static string K_HB_TZE = "K_HB_TZE";
    public static string K_HB_SBI = "K_HB_SBI";
    public static string K_HB_LCC = "K_HB_LCC";
    public static string K_HB_ODC = "K_HB_ODC";
    public static string K_HB_ADT = "K_HB_ADT";
    /// <summary>
    /// The K_JXDG_, K_WSP_ and K_XB_ runs reuse many of the same endings: AWLT, TZ, ICQG, CQGC,
    /// SBT_, LSET, LBAC, LBSRIG, BGC, BGE, ISDH_ and GJSY-based ones. The leading group part is all
    /// that keeps, for example, K_JXDG_ICQG, K_WSP_ICQG and K_XB_ICQG apart. K_JXDG_ uses TZST
    /// where the other two runs use TZST2.
    /// </summary>
    public static string K_JXDG_ST = "K_JXDG_ST";
    public static string K_JXDG_IT = "K_JXDG_IT";
    public static string K_JXDG_AWLT = "K_JXDG_AWLT";
    public static string K_JXDG_TZ = "K_JXDG_TZ";
    public static string K_JXDG_TZST = "K_JXDG_TZST";
    public static string K_JXDG_ICQG = "K_JXDG_ICQG";
    public static string K_JXDG_CQGC = "K_JXDG_CQGC";
    public static string K_JXDG_SBT_ = "K_JXDG_SBT_";
    public static string K_JXDG_WAD = "K_JXDG_WAD";
    public static string K_JXDG_LSET = "K_JXDG_LSET";
    public static string K_JXDG_ISDH_ = "K_JXDG_ISDH_";
    public static string K_JXDG_ISDHYC_ = "K_JXDG_ISDHYC_";
    public static string K_JXDG_DHB = "K_JXDG_DHB";
    public static string K_JXDG_SJHB = "K_JXDG_SJHB";
    public static string K_JXDG_GJSY = "K_JXDG_GJSY";
    public static string K_JXDG_BGC = "K_JXDG_BGC";
    public static string K_JXDG_BGCE = "K_JXDG_BGCE";
    public static string K_JXDG_BGE = "K_JXDG_BGE";
    public static string K_JXDG_LBAC = "K_JXDG_LBAC";
    public static string K_JXDG_LBSRIG = "K_JXDG_LBSRIG";
    public static string K_JXDG_JSGJSY = "K_JXDG_JSGJSY";
    public static string K_JXDG_GGJSY = "K_JXDG_GGJSY";
    public static string K_JXDG_ATKL = "K_JXDG_ATKL";
    public static string K_JXDG_PJL = "K_JXDG_PJL";
    public static string K_JXDG_MZL = "K_JXDG_MZL";
    public static string K_JXDG_LA = "K_JXDG_LA";
    public static string K_JXDG_BL = "K_JXDG_BL";
    public static string K_JXDG_GJGHP = "K_JXDG_GJGHP";
    public static string K_JXDG_BLX = "K_JXDG_BLX";
    public static string K_JXDG_BZ = "K_JXDG_BZ";
    public static string K_JXDG_BZST = "K_JXDG_BZST";
    public static string K_JXDG_RLWAT = "K_JXDG_RLWAT";
    public static string K_LBC_IO_ = "K_LBC_IO_";
    public static string K_LBC_OU = "K_LBC_OU";
    public static string K_LBC_IN_ = "K_LBC_IN_";
    public static string K_LL_CE = "K_LL_CE";
    public static string K_LL_ID = "K_LL_ID";
    public static string K_LL_WR = "K_LL_WR";
    public static string K_LL_CL = "K_LL_CL";
    public static string K_LL_RL = "K_LL_RL";
    public static string K_LL_MJD = "K_LL_MJD";
    public static string K_CHL_GRX = "K_CHL_GRX";
    public static string K_LN_LT = "K_LN_LT";
    public static string K_LN_JRN = "K_LN_JRN";
    public static string K_LN_IA = "K_LN_IA";
    /// <summary>
    /// K_PS_ and K_BS_ fields come in matching endings: LSLT, JF, JFMY and ZS. K_PS_ZFIMY, K_PS_LSB
    /// and K_PS_ET have no K_BS_ twin. K_BS_ET_ earlier in the block ends in an underscore and is a
    /// different string from K_PS_ET.
    /// </summary>
    public static string K_PS_ZFIMY = "K_PS_ZFIMY";
    public static string K_PS_LSLT = "K_PS_LSLT";
    public static string K_BS_LSLT = "K_BS_LSLT";
    public static string K_PS_JF = "K_PS_JF";
    public static string K_BS_JF = "K_BS_JF";
    public static string K_PS_JFMY = "K_PS_JFMY";
    public static string K_BS_JFMY = "K_BS_JFMY";
    public static string K_PS_ZS = "K_PS_ZS";
    public static string K_BS_ZS = "K_BS_ZS";
    public static string K_PS_LSB = "K_PS_LSB";
    public static string K_PS_ET = "K_PS_ET";
    /// <summary>
    /// "K_RM_DHB" is the leading part of every K_RM_DHB name that follows. Within that run,
    /// K_RM_DHBJF starts K_RM_DHBJFF, K_RM_DHBJFMY, K_RM_DHBJFIG and K_RM_DHBJFJLIG, and the
    /// XSDHBJF names repeat the IG/F endings with their own MY twins.
    /// </summary>
    public static string K_RM_DHB = "K_RM_DHB";
    public static string K_DHB_MY = "K_DHB_MY";
    public static string K_DHBC_MY = "K_DHBC_MY";
    public static string K_DHBC_CX = "K_DHBC_CX";
    public static string K_DHBC_LC = "K_DHBC_LC";
    public static string K_RM_DHBJF = "K_RM_DHBJF";
    public static string K_RM_DHBJFF = "K_RM_DHBJFF";
    public static string K_RM_DHBJFMY = "K_RM_DHBJFMY";
    public static string K_RM_DHBJFFMY = "K_RM_DHBJFFMY";
    public static string K_RM_DHBJFIG = "K_RM_DHBJFIG";
    public static string K_RM_DHBJFIGMY = "K_RM_DHBJFIGMY";
    public static string K_RM_DHBJFJLIG = "K_RM_DHBJFJLIG";
    public static string K_RM_DHBJFJLIGMY = "K_RM_DHBJFJLIGMY";
    public static string K_RM_XSDHBJFIG = "K_RM_XSDHBJFIG";
    public static string K_RM_XSDHBJFIGMY = "K_RM_XSDHBJFIGMY";
    public static string K_RM_XSDHBJFF = "K_RM_XSDHBJFF";
    public static string K_RM_XSDHBJFFMY = "K_RM_XSDHBJFFMY";
    public static string K_RM_CXSLCN = "K_RM_CXSLCN";
    public static string K_URE_SAT = "K_URE_SAT";
    public static string K_URE_SST = "K_URE_SST";
    public static string K_URE_SDI = "K_URE_SDI";
    public static string K_URE_7DRI = "K_URE_7DRI";
    public static string K_WSP_ST = "K_WSP_ST";
    public static string K_WSP_IN = "K_WSP_IN";
    public static string K_WSP_BC = "K_WSP_BC";
    public static string K_WSP_BGC = "K_WSP_BGC";
    public static string K_WSP_BGE = "K_WSP_BGE";
    public static string K_WSP_BGS = "K_WSP_BGS";
    public static string K_WSP_GJB = "K_WSP_GJB";
    public static string K_WSP_LGJB = "K_WSP_LGJB";
    public static string K_WSP_XNB = "K_WSP_XNB";
    public static string K_WSP_LBAC = "K_WSP_LBAC";
    public static string K_WSP_LBSRIG = "K_WSP_LBSRIG";
    public static string K_WSP_BMC = "K_WSP_BMC";
    public static string K_WSP_BSC = "K_WSP_BSC";
    public static string K_WSP_JNL_ = "K_WSP_JNL_";
    public static string K_WSP_GJSYT = "K_WSP_GJSYT";
    public static string K_WSP_FST = "K_WSP_FST";
    public static string K_WSP_LFOT = "K_WSP_LFOT";
    public static string K_WSP_FM = "K_WSP_FM";
    public static string K_WSP_TST = "K_WSP_TST";
    public static string K_WSP_FTST = "K_WSP_FTST";
    public static string K_WSP_LFTOT = "K_WSP_LFTOT";
    public static string K_WSP_LTOT = "K_WSP_LTOT";
    public static string K_WSP_BXNT = "K_WSP_BXNT";
    public static string K_WSP_AWLT = "K_WSP_AWLT";
    public static string K_WSP_XN = "K_WSP_XN";
    public static string K_WSP_ISDH_ = "K_WSP_ISDH_";
    public static string K_WSP_FDH = "K_WSP_FDH";
    public static string K_WSP_ISFG = "K_WSP_ISFG";
    public static string K_WSP_TZ = "K_WSP_TZ";
    public static string K_WSP_TZST2 = "K_WSP_TZST2";
    public static string K_WSP_ICQG = "K_WSP_ICQG";
    public static string K_WSP_CQGC = "K_WSP_CQGC";
    public static string K_WSP_SBT_ = "K_WSP_SBT_";
    public static string K_WSP_BST_ = "K_WSP_BST_";
    public static string K_WSP_LSET = "K_WSP_LSET";
    public static string K_WSP_LSLT = "K_WSP_LSLT";
    /// <summary>
    /// The LSST_/LSOT_ pairing with trailing underscores also appears in the K_GC_ and K_XB_ runs.
    /// In each case the group part before LSST_ or LSOT_ is what separates the strings.
    /// </summary>
    public static string K_WSP_LSST_ = "K_WSP_LSST_";
    public static string K_WSP_LSOT_ = "K_WSP_LSOT_";
    /// <summary>
    /// The K_XB_ run mirrors much of the K_WSP_ run ending for ending: ST, IN, BC, BGC, BGE, BGS,
    /// LBAC, LBSRIG, BMC, BSC, JNL_, GJSYT, FST, FTST, LFOT, LFTOT, AWLT, ISDH_, FDH, TZ, TZST2,
    /// ICQG, CQGC, SBT_, BST_, LSET, LSLT, LSST_ and LSOT_. Each run also has endings the other
    /// lacks, such as XNB and XN in K_WSP_, or DHC, IREF and BFT in K_XB_.
    /// </summary>
    public static string K_XB_ST = "K_XB_ST";
    public static string K_XB_IN = "K_XB_IN";
    public static string K_XB_BC = "K_XB_BC";
    public static string K_XB_BGC = "K_XB_BGC";
    public static string K_XB_BGE = "K_XB_BGE";
    public static string K_XB_BGS = "K_XB_BGS";
    public static string K_XB_LBSRIG = "K_XB_LBSRIG";
    public static string K_XB_LBAC = "K_XB_LBAC";
    public static string K_XB_DHC = "K_XB_DHC";
    public static string K_XB_LDHC = "K_XB_LDHC";
    public static string K_XB_BMC = "K_XB_BMC";
    public static string K_XB_BSC = "K_XB_BSC";
    public static string K_XB_JNL_ = "K_XB_JNL_";
    public static string K_XB_GJSYT = "K_XB_GJSYT";
    public static string K_XB_FST = "K_XB_FST";
    public static string K_XB_FTST = "K_XB_FTST";
    public static string K_XB_LFOT = "K_XB_LFOT";
    public static string K_XB_LFTOT = "K_XB_LFTOT";
    public static string K_XB_AWLT = "K_XB_AWLT";
    public static string K_XB_BFT = "K_XB_BFT";
    public static string K_XB_GJSYNG = "K_XB_GJSYNG";
    public static string K_XB_GJSYTL = "K_XB_GJSYTL";
    public static string K_XB_ISDH_ = "K_XB_ISDH_";
    public static string K_XB_FDH = "K_XB_FDH";
    public static string K_XB_IREF = "K_XB_IREF";
    public static string K_XB_TZ = "K_XB_TZ";
    public static string K_XB_TZST2 = "K_XB_TZST2";
    public static string K_XB_ICQG = "K_XB_ICQG";
    public static string K_XB_CQGC = "K_XB_CQGC";
    public static string K_XB_SBT_ = "K_XB_SBT_";
    public static string K_XB_BST_ = "K_XB_BST_";
    public static string K_XB_LSET = "K_XB_LSET";
    public static string K_XB_LSLT = "K_XB_LSLT";
    public static string K_XB_LSST_ = "K_XB_LSST_";
    public static string K_XB_LSOT_ = "K_XB_LSOT_";
    /// <summary>
    /// Each K_YK_ name except K_YK_GMC and K_YK_NBRP_ is followed by an MY twin holding different
    /// text. K_YK_NBRP_ ends in an underscore, unlike the rest of the run.
    /// </summary>
    public static string K_YK_LD = "K_YK_LD";
    public static string K_YK_LDMY = "K_YK_LDMY";
    public static string K_YK_ID = "K_YK_ID";
    public static string K_YK_IDMY = "K_YK_IDMY";
    public static string K_YK_YLQ = "K_YK_YLQ";
    public static string K_YK_YLQMY = "K_YK_YLQMY";
    public static string K_YK_GMC = "K_YK_GMC";
    public static string K_YK_NBRP_ = "K_YK_NBRP_";
}
