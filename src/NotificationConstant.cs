/*
 * Holds the string names of UI, payment, input and in-game events as public static string fields
 * on one class, so every place that needs one of these names can read it from a single field
 * instead of repeating the text. Nothing here sends, receives or checks anything: each field is
 * only a piece of text. The fields are grouped by screen or game system, with blank lines and
 * Chinese section notes between groups. Because every field is static, it is read through the
 * type, as NotificationConstant.NAME, and needs no instance. None is const or readonly, so any
 * code may reassign one at runtime, and every later reader then sees the new text.
 */
using UnityEngine;

/// <summary>
/// Deriving from MonoBehaviour lets Unity attach the class to a GameObject, but it declares only
/// static string fields and no instance members or Unity callbacks. Static field initializers run
/// before the type's statics are first read, whether or not any component exists in the scene.
/// </summary>
public class NotificationConstant : MonoBehaviour
{
    /// <summary>
    /// The field prefix (UI_, IO_, MI_, INGAME_ and others) only groups the declarations. A
    /// comparison sees the quoted value: for example, UI_SHOW_CLICK_EFFECT holds "ShowClickEffect",
    /// with the prefix dropped and the words in PascalCase.
    /// </summary>
    public static string UI_SHOW_CLICK_EFFECT = "ShowClickEffect";    //显示屏幕点击效果
    public static string UI_SHOW_TOUCH_EFFECT = "ShowTouchEffect";    //显示滑动效果
    /// <summary>
    /// The stored text ends in "Controler", and the four Market...ActiveControler values below end
    /// the same way. A hand-typed "ToolActiveController" would therefore be a different string from
    /// this field's value.
    /// </summary>
    public static string UI_TOOL_ACTIVE_CONTROLER = "ToolActiveControler";    //刷新道具
    public static string UI_HOME_ACTIVE_CONTROLER = "HomeActiveControler";    //home控制器
    public static string UI_TAIL_ACTIVE_CONTROLER = "TailActiveControler";    //刷新尾巴
    public static string UI_MARKET_GUIDE_ACTIVE_CONTROLER = "MarketGuideActiveControler";    //市场导航控制器
    /// <summary>
    /// The Market*ActiveControler names are separate from the Market*Show and Market*Hide pairs
    /// that follow. Each show and hide pair holds two different strings, so one cannot stand in for
    /// the other.
    /// </summary>
    public static string UI_MARKET_COIN_ACTIVE_CONTROLER = "MarketCoinActiveControler";//市场Coin控制器
    public static string UI_MARKET_DIAMOND_ACTIVE_CONTROLER = "MarketDiamondActiveControler";//市场Diamond控制器
    public static string UI_MARKET_STAMINA_ACTIVE_CONTROLER = "MarketStaminaActiveControler";//市场体力控制器
    public static string UI_MARKET_COIN_SHOW = "MarketCoinShow";    //市场Coin显示
    public static string UI_MARKET_COIN_HIDE = "MarketCoinHide";    //市场Coin隐藏
    public static string UI_MARKET_DIAMOND_SHOW = "MarketDiamondShow";    //市场Diamond显示
    public static string UI_MARKET_DIAMOND_HIDE = "MarketDiamondHide";    //市场钻石隐藏
    public static string UI_MARKET_WATER_SHOW = "MarketWaterShow";    //市场水显示
    public static string UI_MARKET_WATER_HIDE = "MarketWaterHide";//市场水隐藏
    public static string UI_MARKET_CARD_SHOW = "MarketCardShow";    //市场卡片显示
    public static string UI_MARKET_CARD_HIDE = "MarketCardHide";    //市场卡片隐藏
    public static string UI_MARKET_PET_SHOW = "MarketPetShow";    //市场宠物显示
    public static string UI_MARKET_PET_HIDE = "MarketPetHide";    //市场宠物隐藏
    public static string UI_MARKET_GUIDE_SHOW = "MarketGuideShow";    //市场引导显示
    public static string UI_MARKET_GUIDE_HIDE = "MarketGuideHide";    //市场引导隐藏
    public static string UI_MARKET_PET_REFRESH = "MarketPetRefresh";    //市场宠物刷新
    /// <summary>
    /// The prices in the notes on this line and the next are comments only. Neither
    /// "CardCostDiamondSolo" nor "CardCostDiamondFive" encodes an amount or a card count beyond the
    /// words Solo and Five.
    /// </summary>
    public static string UI_MARKET_CARD_COST_DIAMOND_SOLO = "CardCostDiamondSolo";  //市场19.9钻石买一张
    public static string UI_MARKET_CARD_COST_DIAMOND_FIVE = "CardCostDiamondFive";  //市场79.9钻石买五张
    /// <summary>
    /// The value "CardCostFail" is shorter than the field name: it contains neither "Market" nor
    /// "Diamond". Searching the strings for "Diamond" will not find this failure name.
    /// </summary>
    public static string UI_MARKET_CARD_COST_DIAMOND_FAIL = "CardCostFail"; //市场金钻购买失败
    /// <summary>
    /// The value is spelled "WelFare" with an upper-case F. Ordinal string equality in C# is
    /// case-sensitive, so "CheckCardDailyWelfare" would not equal this value.
    /// </summary>
    public static string UI_MARKET_CARD_DAILY_WELFARE = "CheckCardDailyWelFare";    //市场每日免费卡片
    public static string UI_MARKET_STAMINA_SUCCESS = "MarketStaminaSuccess";    //市场体力购买成功
    public static string UI_MARKET_STAMINA_FAIL = "MarketStaminaFail";    //市场体力购买失败
    public static string UI_MARKET_COIN_PAY_SUCCESS = "MarketCoinPaySuccess";    //市场金币购买成功
    public static string UI_MARKET_COIN_PAY_FAIL = "MarketCoinPayFail";    //市场金币购买失败
    public static string UI_TEAM_LIST_SHOW = "TeamListShow";      //组队列表显示
    public static string UI_TEAM_LIST_HIDE = "TeamListHide";      //组队列表隐藏
    /// <summary>
    /// "TeamListHidePushMap" is a separate string from "TeamListHide" two lines up. An equality
    /// test on one never matches the other, although a StartsWith("TeamListHide") test would match
    /// both.
    /// </summary>
    public static string UI_TEAM_LIST_HIDE_PUSH_MAP = "TeamListHidePushMap";      //组队列表在彩色地图界面隐藏
    public static string UI_SCORE_MULTIPLE_DETAIL_SHOW = "ScoreMultipleDetailShow";      //组队倍率详情显示
    public static string UI_PET_BUTTON_REFRESH = "RefreshPetButton";      //宠物按钮刷新
    public static string UI_SIDE_BUTTON_REFRESH = "RefreshSideButton";      //侧面按钮列表刷新
    public static string UI_BADGE_BUTTON_REFRESH = "RefreshBadgeButton";      //徽章按钮刷新
    public static string UI_GET_CARD_BUTTON_REFRESH = "RefreshGetCardButton";      //获得卡片按钮刷新
    public static string UI_EQUIPED_TAIL_AND_PET_REFRESH = "RefreshEquipedTailAndPet";      //刷新尾巴和宠物装备状态

    /// <summary>
    /// The field name says SYSTEM_MAIL_SHOW, but the stored text is "CheckIsPushMail". The two
    /// share only the word Mail, so searching the values by the field's wording finds nothing.
    /// </summary>
    public static string UI_HOME_SYSTEM_MAIL_SHOW = "CheckIsPushMail";      //显示系统弹框

    public static string UI_START_SHOW = "StartShow";         //冲刺显示
    public static string UI_START_HIDE = "StartHide";         //冲刺引导隐藏

    public static string UI_RANK_SHOW = "RankShow";           //锦标赛显示

    public static string UI_RANK_HIDE = "RankHide";           //锦标赛隐藏

    public static string UI_TOOL_SHOW = "ToolShow";         //道具

    public static string UI_TOOL_HIDE = "ToolHide";         //道具

    public static string UI_TOOL_UPGRADE_SHOW = "ToolUpgradeShow";         //道具进阶显示

    public static string UI_TOOL_UPGRADE_HIDE = "ToolUpgradeHide";         //道具进阶隐藏

    public static string UI_TOOL_SELF_RENEWAL = "ToolSelfRenewal";         //请求刷新自己
    public static string IO_TOOL_DIAMOND_BUY_SUCCESS = "ToolDiamondBuySuccess";     //钻石购买道具成功
    public static string IO_TOOL_DIAMOND_BUY_FAIL = "ToolDiamondBuyFail";     //钻石购买道具失败
    /// <summary>
    /// The value writes "UpGrade" with an upper-case G, while most other upgrade names here, such
    /// as "ToolUpgradeShow", use a lower-case g. Case-sensitive comparison treats the two spellings
    /// as different words.
    /// </summary>
    public static string MI_TOOL_UPGRADE_SUCCESS = "MiDaShiToolUpGradeSuccess";     //道具升级米大师支付成功
    public static string MI_TOOL_UPGRADE_FAILED = "MiDaShiToolUpGradeFailed";     //道具升级米大师支付失败
    /// <summary>
    /// Unlike its neighbours, this value repeats the field name letter for letter, in upper case
    /// with underscores. The only other such field is IS_MOVE_OUT_3_SECONDE.
    /// </summary>
    public static string TOOL_ID = "TOOL_ID";//传递道具ID



    public static string START_GAME_PUSH_MAP = "StartGamePushMap";



    public static string UI_RETURN_LAST_PAGE = "ReturnLastPage";   //返回上一界面

    public static string UI_SHOW_PLAYER_PANEL = "ShowPlayerPanel";   //角色界面

    public static string UI_HIDE_PLAYER_PANEL = "HidePlayerPanel";   //隐藏角色界面

    public static string UI_HIDE_ALL_PLAYER_PANEL = "HideAllPlayerPanel";   //隐藏所有角色界面

    public static string UI_REFRESH_UPGRADE_PRICE = "RefreshUpgradePrice";   //刷新随机经验价格MiLog金币进阶

    /// <summary>
    /// The stored text is "UpgradeCanel". A hand-typed "UpgradeCancel" would be a different string,
    /// so reading the field is the only way to get the matching value.
    /// </summary>
    public static string UI_UPGRADE_CANCEL = "UpgradeCanel";   //升级页面的取消按钮


    //进化列表相关
    public static string UI_EVOLUTION_LIST_SHOW = "EvolutionListShow";   //进化选卡介绍页面
    public static string UI_REFRESH_EVOLUTION_BIG_CARD = "RefreshEvolutionBigCard";   //进化选定目标后刷新高亮卡片状态
    /// <summary>
    /// Here the verb comes last ("EvolutionListRefresh"), while the line above puts it first
    /// ("RefreshEvolutionBigCard"). A value cannot be rebuilt from the field name by a fixed word
    /// order.
    /// </summary>
    public static string UI_REFRESH_EVOLUTION_LIST = "EvolutionListRefresh";   //进化列表是否刷新滚动视图



    public static string UI_PLAYER_BOOK_ACTIVE_SHOW = "PlayerBookActiveShow";   //角色图鉴显示刷新

    /// <summary>
    /// This value starts with a lower-case p, while its show partner two lines up starts with
    /// "Player". Under ordinal comparison P and p are different characters.
    /// </summary>
    public static string UI_PLAYER_BOOK_ACTIVE_HIDE = "playerBookActiveHide";   //角色图鉴隐藏刷新

    public static string UI_TAIL_ACTIVE_SHOW = "TailActiveShow";   //尾巴


    public static string UI_TAIL_ACTIVE_HIDE = "TailActiveHide";   //尾巴


    /// <summary>
    /// The four tail diamond fields spell DIAMONDE in their names, but each value uses
    /// "TailDiamond...". The field names and their texts do not share that word exactly.
    /// </summary>
    public static string UI_TAIL_DIAMONDE_BUY_SUCCESS = "TailDiamondBuySuccess";   //钻石购买成功

    public static string UI_TAIL_DIAMONDE_BUY_FAIL = "TailDiamondBuyFail";   //钻石购买失败

    public static string UI_TAIL_DIAMONDE_UPGRADE_SUCCESS = "TailDiamondUpgradeSuccess";   //钻石升级成功

    public static string UI_TAIL_DIAMONDE_UPGRADE_FAIL = "TailDiamondUpgradeFail";   //钻石升级失败


    public static string UI_PET_ACTIVE_SHOW = "PetActiveShow";   //宠物

    public static string UI_PET_ACTIVE_HIDE = "PetActiveHide";   //宠物

    public static string UI_PET_REFRESH_INFO = "RefreshPetInformation";

    public static string UI_PET_REFRESH_BAG = "RefreshPetBag";

    public static string UI_PET_BOOK_ACTIVE_SHOW = "PetBookActiveShow";   //宠物


    /// <summary>
    /// Three success and fail pairs follow with near-identical notes. Their texts are all distinct:
    /// "PetUpgradeDiamondPay...", "ChallageBallDiamondPay..." and "PetDiamondSolo...", so each pair
    /// is a separate name.
    /// </summary>
    public static string UI_PET_UPGRADE_DIAMINDE_PAY_SUCCESS = "PetUpgradeDiamondPaySuccess";   //米大师购买钻石成功

    public static string UI_PET_UPGRADE_DIAMINDE_PAY_FAIL = "PetUpgradeDiamondPayFail";   //米大师购买钻石失败

    /// <summary>
    /// The text here has "ChallageBall", while UI_SHOW_CHALLANGE_BALL further down holds
    /// "ShowChallangeBall". A search for one spelling misses the other.
    /// </summary>
    public static string UI_CHALLANGE_BALL_DIAMINDE_PAY_SUCCESS = "ChallageBallDiamondPaySuccess";   //米大师购买钻石成功

    public static string UI_CHALLANGE_BALL_DIAMINDE_PAY_FAIL = "ChallageBallDiamondPayFail";   //米大师购买钻石失败

    public static string UI_PET_DIAMOND_SUCCESS = "PetDiamondSoloSuccess";   //米大师购买钻石成功

    public static string UI_PET_DIAMOND_FAIL = "PetDiamondSoloFail";   //米大师购买钻石失败


    public static string UI_EVENT_ACTIVE_SHOW = "EventActiveShow";   //里程碑

    public static string UI_EVENT_ACTIVE_HIDE = "EventActiveHide";   //里程碑


    public static string UI_GO_TO_EVENT_DETAIL = "GoToEventDetail";   //里程碑

    public static string UI_EVENT_DETAIL_SHOW = "EventDetailShow";   //显示详情

    public static string UI_EVENT_DETAIL_HIDE = "EventDetailHide";   //隐藏详情


    public static string UI_EVENT_DETAIL_REFRESH_TEAMBOX = "RefreshTeamBox";   //刷新队伍列表

    /// <summary>
    /// "RefreshTeamBoxPushMap" extends "RefreshTeamBox" from UI_EVENT_DETAIL_REFRESH_TEAMBOX. An
    /// exact match keeps them apart, but a prefix match on "RefreshTeamBox" would catch both.
    /// </summary>
    public static string UI_PUSH_MAP_REFRESH_TEAMBOX = "RefreshTeamBoxPushMap";   //刷新彩色地图队伍列表


    public static string UI_EVENT_DETAIL_REFRESH_MILESTONE_MARK = "RefreshMilestoneMark";   //刷新详情内部里程碑标记

    /// <summary>
    /// The value "PreGoShow" carries none of the EventDetail words from the field name, so
    /// searching the values for "EventDetail" does not reach it.
    /// </summary>
    public static string UI_EVENT_DETAIL_OPEN_PREGO = "PreGoShow";   //打开预发布界面

    public static string UI_EVENT_RANK_PANEL_SHOW = "EventRankPanelShow";   //活动排名界面打开

    public static string UI_EVENT_RANK_PANEL_HIDE = "EventRankPanelHide";   //活动排名界面关闭


    public static string UI_SYSTEM_ANNOUNCEMENT_SHOW = "SystemAnnouncementShow";   //公告栏显示


    public static string UI_MAIL_ACTIVE_SHOW = "MailPanelShow";   //玩家邮件页面

    public static string UI_MAIL_ACTIVE_HIDE = "MailPanelHide";   //玩家邮件页面


    public static string UI_REFRESH_FRIEND_MAIL_LIST = "RefreshFriendMails";   //邮件好友列表刷新

    public static string UI_REFRESH_SYSTEM_MAIL_LIST = "RefreshSystemMails";   //邮件系统列表刷新



    public static string UI_BADGE_PANEL_SHOW = "BadgePanelShow";   //徽章列表打开

    public static string UI_BADGE_PANEL_HIDE = "BadgePanelHide";   //徽章列表关闭

    /// <summary>
    /// The text has "Badage" and puts "Hide" before the place, while the panel pair above uses
    /// "BadgePanelShow" and "BadgePanelHide". A search for "BadgePanelHide" does not find this
    /// value.
    /// </summary>
    public static string UI_BADGE_PANEL_HIDE_PUSH_MAP = "BadageHideInPushMap";   //彩色地图

    public static string UI_UPDATE_BADGE_PAGE_SHOW = "UpdateBadgeLevelPageShow";   //徽章升级界面打开

    public static string UI_UPDATE_BADGE_PAGE_HIDE = "UpdateBadgeLevelPageHide";   //徽章升级界面关闭


    public static string UI_START_CHALLANGE = "StartChallange";   //启动挑战

    public static string UI_SHOW_CHALLANGE_BALL = "ShowChallangeBall";   //心动播放


    public static string UI_GET_REWARD_PANEL_SHOW = "GetRewardPanelShow";   //奖励中心界面显示

    /// <summary>
    /// This value and the single-gift value two lines down both begin with "GetRewardPanelShow",
    /// the full text of UI_GET_REWARD_PANEL_SHOW. A StartsWith("GetRewardPanelShow") test matches
    /// all three, while an equality test matches one.
    /// </summary>
    public static string UI_GET_REWARD_PANEL_SHOW_FORCE_GIFT_DOUBLE = "GetRewardPanelShowForceGiftDouble";   //奖励中心界面强制显示双倍奖励

    public static string UI_GET_REWARD_PANEL_SHOW_FORCE_GIFT_SINGLE = "GetRewardPanelShowForceGiftSingle";   //奖励中心界面强制显示单倍奖励


    public static string UI_TASK_BIG_ICON_SHOW = "TaskBigIconShow";        //任务图鉴剩余时间显示
    public static string UI_TASK_ICON_HIDE = "TaskIconHide";        //任务图鉴剩余时间隐藏
    public static string UI_TASK_BOOK_TIP_REFRESH = "TaskBookTipRefresh";        //任务图鉴任务图标提示刷新
    /// <summary>
    /// "TaskBookTipSequenceStop" pairs with "TaskBookTipSequencePlay" in
    /// TASK_BOOK_TIP_SEQUENCE_PLAY near the end of the class. Both start with "TaskBookTip", as
    /// does "TaskBookTipRefresh" on the line above.
    /// </summary>
    public static string UI_TASK_BOOK_SEQUENCE_STOP = "TaskBookTipSequenceStop";        //任务图鉴任务Sequence停止

    /// <summary>
    /// "hideSidePanel" differs from UI_SIDE_BUTTON_HIDE's "HideSidePanel" only in the case of its
    /// first letter. The two are distinct under ordinal equality but equal under
    /// StringComparison.OrdinalIgnoreCase.
    /// </summary>
    public static string UI_SIDE_PANEL_HIDE = "hideSidePanel";        //主界面上活动一列面板的收回

    public static string UI_SIGN_IN_PAGE_SHOW = "SignInPageShow";        //签到界面显示

    public static string UI_SIGN_IN_PAGE_HIDE = "SignInPageHide";        //签到界面隐藏

    public static string UI_SIGN_IN_PRIZE_SHOW = "SignInPrizeShow";        //签到领奖界面显示



    /// <summary>
    /// Both loading values read "LoadingPnael...", with the letters as written, and the field names
    /// use JUHUA, which the texts do not contain.
    /// </summary>
    public static string UI_LOADING_JUHUA_PANEL_SHOW = "LoadingPnaelShow";   //等待按钮显示

    public static string UI_LOADING_JUHUA_PANEL_HIDE = "LoadingPnaelHide";   //等待按钮隐藏



    //通用类
    public static string UI_SETTING_PANEL_SHOW = "SettingPanelShow";   //设置界面显示

    public static string UI_SETTING_PANEL_HIDE = "SettingPanelHide";   //设置界面隐藏

    /// <summary>
    /// The music and sound names put the verb first ("OpenMusic", "CloseAudio"), unlike the ...Show
    /// and ...Hide panel names around them.
    /// </summary>
    public static string UI_MUSIC_OPEN = "OpenMusic";   //打开音乐

    public static string UI_MUSIC_CLOSE = "CloseMusic";   //关闭音乐

    public static string UI_AUDIO_OPEN = "OpenAudio";   //打开音效

    public static string UI_AUDIO_CLOSE = "CloseAudio";   //关闭音效



    public static string UI_SHOW_PAY_SUCCESS_PANEL = "ShowPaySuccessPanel";   //支付成功界面显示

    public static string UI_SHOW_DAILY_WELFARE_PANEL = "ShowDailyWelfarePanel";                 //每日喵币显示


    /// <summary>
    /// The three shortage names (coin, diamond, stamina) are separate strings that end in the same
    /// "Shortage" word.
    /// </summary>
    public static string UI_COIN_SHORTAGE = "CoinShortage";   //金币不足提示

    public static string UI_DIAMOND_SHORTAGE = "DiamondShortage";      //钻石不足提示

    public static string UI_STAMINA_SHORTAGE = "StaminaShortage";      //体力不足提示

    public static string UI_GENERAL_POP = "GeneralPop";   //通用提示弹框

    public static string UI_GENERAL_POP_SIMPLE = "GeneralPopSimple";   //通用提示弹框简单版

    public static string UI_CONTROL_POP_CONTROLLER = "ControlPopController";   //控制器弹出面板界面




    public static string UI_BUY_CARD_PANEL_SHOW = "BuyCardPanelShow";   //购买卡片界面显示

    public static string UI_BUY_CARD_PANEL_HIDE = "BuyCardPanelHide";   //购买卡片界面隐藏


    public static string UI_SIMPLE_PANEL_SHOW = "SimplePanelShow";   //简单面板列表


        //钻石复活
    public static string UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_SHOW = "DiamondRebirthCheckPageShow";   //钻石不足校验面板
    /// <summary>
    /// This hide text carries an extra trailing word that the show text just above lacks. Swapping
    /// "Show" for "Hide" in that value gives "DiamondRebirthCheckPageHide", which is not this
    /// value.
    /// </summary>
    public static string UI_DIAMOND_REBIRTH_DIAMOND_SHORTAGE_CHECK_PAGE_HIDE = "DiamondRebirthCheckPageHideMidashi";   //钻石不足校验面板
    public static string UI_DIAMOND_REBIRTH_PAUSE_GO_ON = "DiamondRebirthPauseGoOn";   //钻石复活时间停止



    public static string UI_LOG_OUT_PAGE_SHOW = "LogOutPageShow";                               //退出界面


    public static string UI_GENERAL_NOTICE_SHOW = "GeneralNoticeShow";                   //走马灯系统提示

    public static string UI_SHOW_GUIDE_FINGER_PAGE = "ShowGuideFingerPage";    //引导区域覆盖手指椭圆裁剪

    public static string UI_HIDE_GUIDE_FINGER_PAGE = "HideGuideFingerPage";    //关闭引导区域覆盖手指椭圆裁剪

    public static string UI_START_MOVE_FINGER = "StartMoveFinger";    //让引导的手开始移动

    public static string UI_INGAME_GUIDE_END = "InGameGuideEnd";    //游戏内引导结束


    //主界面飘字弹窗
    public static string UI_REFRESH_COIN_COUNT = "RefreshCoinCount";   //刷新金币数量

    public static string UI_REFRESH_DIAMOND_COUNT = "RefreshDiamondCount";   //刷新钻石数量

    public static string UI_REFRESH_TOOL_COUNT = "RefreshToolCount";   //刷新道具数量


    //登录相关
    public static string UI_LOGIN_CALL_BACK = "LoginCallBack";   //登录回调

    public static string UI_GET_USER_RET_CALL_BACK = "GetUserRetCallBack";   //获取到用户信息

    /// <summary>
    /// The field and its value both read "Reresh". A text built as "Refresh" + "PlayerIcon" would
    /// not equal "RereshPlayerIcon".
    /// </summary>
    public static string UI_RERESH_PLAYER_ICON = "RereshPlayerIcon";   //刷新角色头像

    //SDK充值相关
    public static string UI_SDK_PAY_SUCCESS = "SDKPaySuccess";   //SDK支付成功

    public static string UI_SDK_PAY_FAIL = "SDKPayFail";   //SDK支付失败

    /// <summary>
    /// The field name ends in CANCLE, but the stored text is "SDKPayCancel". Only the quoted value
    /// takes part in a comparison.
    /// </summary>
    public static string UI_SDK_PAY_CANCLE = "SDKPayCancel";   //SDK支付取消

    /// <summary>
    /// The value "SDKDifferentCountShow" does not contain "Account" or the field's "DIF", so
    /// searching the values by the field wording misses it.
    /// </summary>
    public static string UI_SDK_DIF_ACCOUNT = "SDKDifferentCountShow";   //不同账号提示


    //充值相关
    public static string MI_SERVICE_PAY_SUCCESS = "MiServicePaySuccess";   //米大师支付成功

    public static string MI_SERVICE_PAY_FAIL = "MiServicePayFail";   //米大师支付失败

    //钻石复活
    public static string MI_REBIRTH_SUCCESS = "RebirthPaySuccess";   //米大师钻石复活成功

    /// <summary>
    /// The success value "RebirthPaySuccess" has no suffix, while this failure value adds a
    /// trailing word after "Failed". The pair is not a plain Success/Failed swap.
    /// </summary>
    public static string MI_REBIRTH_FAILED = "RebirthPayFailedMiDa";   //米大师钻石复活失败



    public static string UI_PLAYERPAGE_AND_HOME = "PlayerpageAndHome";

    //彩色地图
    public static string UI_PUSHMAP_NORMAL_DETAIL_SHOW = "EnterNormalDetailPanel";   //进入普通节点详情界面
    /// <summary>
    /// The field says NORMAL_DETAIL_HIDE, but the stored text is "RetrunForward", which shares no
    /// word with the field name or with its show partner "EnterNormalDetailPanel".
    /// </summary>
    public static string UI_PUSHMAP_NORMAL_DETAIL_HIDE = "RetrunForward";   //退出普通节点详情界面
    public static string UI_PUSHMAP_UI_DETAIL_SHOW = "EnterUIDetailPanel";   //进入UI节点详情
    public static string UI_PUSHMAP_SHOW_GOTONEXT_ANIMATION = "ShowGotoNextAnimation";   //显示Goto下一个节点的动画

    public static string UI_REFRESH_TIME = "RefreshTime"; //刷新时间

    //编队界面
    public static string UI_CLICK_ACTIVE_FIRST_CARD = "ClickActiveFirstCard";

    //特效
    public static string UI_EFFECT_REFRESH_UPGRADE_FIRST = "EffectsRefreshUpgradeFirst";   //特效升级卡片入场1
    public static string UI_EFFECT_REFRESH_UPGRADE_FIRST_HIDE = "EffectsRefreshUpgradeFirstHide";   //特效升级卡片入场1隐藏

    /// <summary>
    /// Each upgrade effect name has a partner that is the same text plus "Hide", e.g.
    /// "EffectsRefreshUpgradeThen" and "EffectsRefreshUpgradeThenHide". A StartsWith test on the
    /// first matches both.
    /// </summary>
    public static string UI_EFFECT_REFRESH_UPGRADE_THEN = "EffectsRefreshUpgradeThen";   //特效升级卡片入场2
    public static string UI_EFFECT_REFRESH_UPGRADE_THEN_HIDE = "EffectsRefreshUpgradeThenHide";   //特效升级卡片入场2隐藏

    public static string UI_EFFECT_REFRESH_UPGRADE_FINALLY = "EffectsRefreshUpgradeFinally";  //特效升级卡片入场3
    public static string UI_EFFECT_REFRESH_UPGRADE_FINALLY_HIDE = "EffectsRefreshUpgradeFinallyHide";   //特效升级卡片入场3隐藏

    /// <summary>
    /// These two values start with "EffectRefresh" (singular), while the effect values above and
    /// below start with "EffectsRefresh". The two groups do not share a common prefix beyond
    /// "Effect".
    /// </summary>
    public static string UI_EFFECT_REFRESH_UPGRADE_ANIMATION = "EffectRefreshUpgradeAnimation";  //特效升级成功动画
    public static string UI_EFFECT_REFRESH_UPGRADE_ANIMATION_HIDE = "EffectRefreshUpgradeAnimationHide";   //特效升级成功动画隐藏


    public static string UI_EFFECT_REFRESH_SCORE = "EffectsRefreshScore";  //特效刷新积分
    public static string UI_EFFECT_REFRESH_SCORE_HIDE = "EffectsRefreshScoreHide";  //特效刷新积分隐藏

    public static string UI_EFFECT_REFRESH_EXP = "EffectsRefreshExp";   //特效提示经验


    //主界面阴影变化
    public static string UI_SHADOW_CONTROLLER = "PlayerShadowController";  //主界面阴影控制器

    public static string UI_SHADOW_CONVERT_RUN = "ChangeToRun";   //主界面阴影控制器（变为跑步）

    public static string UI_SHADOW_CONVERT_Idle = "ChangeToIdle";  //主界面阴影控制器（变为Idle）


    public static string UI_SHADOW_CONVERT_TURN_L = "ChangeToTurnLeft";  //主界面阴影控制器（变为左转）


    public static string UI_SHADOW_CONVERT_TURN_R = "ChangeToTurnRight";  //主界面阴影控制器（变为右转）


    public static string UI_SHADOW_CONVERT_DOWN = "ChangeToDown";  //主界面阴影控制器（变为下潜）

    /// <summary>
    /// The value has a lower-case t in "Changeto", unlike "ChangeToRun" and the other shadow names.
    /// A case-sensitive check against "ChangeToQUASAVIK" would fail.
    /// </summary>
    public static string UI_SHADOW_ChangetoQUASAVIK = "ChangetoQUASAVIK";   //主界面阴影控制器（变为射鱼雷）

    public static string UI_SHADOW_GoOutQUASAVIK = "GoOutQUASAVIK";   //主界面阴影控制器（结束射鱼雷）



    /// <summary>
    /// The field name says SCORE_MULTIPLIER_CONTROLLER, but the text is
    /// "UIInGameScoreMultiplierRefresh", which ends in Refresh and not Controller.
    /// </summary>
    public static string UI_SCORE_MULTIPLIER_CONTROLLER = "UIInGameScoreMultiplierRefresh";  //游戏内几倍积分通知



    public static string REFRESH_IN_GAME_CHALLENGE_COUNT = "RefreshInGameUIChallengeCount";  //局内轻量级挑战倒计时刷新

    public static string REFRESH_IN_GAME_MAIN_TASK_TIP_NORMAL_MODE_COUNT = "RefreshInGameUIMainTaskTipNormalModeCount";  //局内主线任务目标刷新

    public static string REFRESH_IN_GAME_EVENT_TARGET_PAGE_SHOW = "RefreshGameEventTargetShow";  //局内活动目标面板显示刷新


    public static string INGAME_GUIDE_PUSHMAP_COVER_SHOW = "GuidePushMapCoverShow";  //局内引导彩色路线图

    public static string INGAME_GUIDE_PUSHMAP_COVER_HIDE = "GuidePushMapCoverHide";  //局内引导彩色路线图


    //冲刺引导
    public static string UI_NAVIGATION_PAGE_SHOW = "NavigationPageShow";   //冲刺引导显示

    public static string UI_NAVIGATION_PAGE_HIDE = "NavigationPageHide";   //冲刺引导隐藏



    public static string UI_ON_UPGRADE_PROCESS_START = "OnUpgradeProcessStart";   //升级动作开始


    public static string UI_ON_REFRESH_UPGRADE_PREVIEW = "OnRefreshUpgradePreview";   //升级过程预览刷新



    public static string UI_ON_HIDE_UPGRADE_PREVIEW = "OnHideUpgradePreview";   //升级过程预览隐藏


    public static string UI_CARD_MASK_SHOW = "CardMaskShow";   //卡片遮罩

    public static string UI_CARD_MASK_HIDE = "CardMaskHide";   //卡片遮罩

    public static string UI_CARD_HOOK_SHOW_CONFIRM = "CardHookShowConfirm";   //卡片鱼钩

    public static string UI_CARD_HOOK_SHOW_CANCEL = "CardHookShowCancel";   //卡片鱼钩

    public static string UI_CARD_HOOK_HIDE = "CardHookHide";   //卡片鱼钩

    public static string UI_CARD_FRAME_NORMAL_SHOW = "CardFrameNormalShow";   //卡片边框

    public static string UI_CARD_FRAME_UPDATE_SHOW = "CardFrameUpdateShow";   //卡片边框

    public static string UI_CARD_FRAME_HIDE = "CardFrameHide";   //卡片边框


    public static string UI_CARD_HIDE_SELECT = "CardHideSelect";   //心动卡片隐藏选择状态


    /// <summary>
    /// The mask control text is "CardMaskContrl", while the hook control on the next line is
    /// "CardHookControl". The two do not share the same final word.
    /// </summary>
    public static string UI_CARD_MASK_CONTROL = "CardMaskContrl";   //卡片遮罩控制

    public static string UI_CARD_HOOK_CONTROL = "CardHookControl";   //卡片鱼钩控制


    public static string UI_REFRESH_UPDATE_INFORMATION = "RefreshUpdateInformation";     //刷新升级和进阶信息

    public static string UI_REFRESH_UPDATEPAGE_UPDATE = "RefreshUpdatepageUpdate";     //刷新升级页面卡片信息

    public static string UI_REFRESH_UPDATEPAGE_BAG = "RefreshUpdatepageBag";     //刷新升级页面背包信息


    public static string UI_REFRESH_EVOLUTION_GAG = "RefreshEvolutionBag";     //刷新升级页面背包信息

    /// <summary>
    /// The stored text "RefreshUpdatepageBagInUpgrad" shares little with the field's INDEAFUALTCARD
    /// ending.
    /// </summary>
    public static string UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD = "RefreshUpdatepageBagInUpgrad";     //刷新升级页面背包信息判断是否为本卡


    /// <summary>
    /// Although the field starts with UI_REFRESH_, the value starts with "Set"
    /// ("SetIsUpgradOrTupo"), so a search for "Refresh" among the values skips it.
    /// </summary>
    public static string UI_REFRESH_UPDATEPAGE_BAG_ISTUPO = "SetIsUpgradOrTupo";     //刷新升级页面背包信息判断是升级还是进阶

    public static string UI_CHANGE_PLAYER_LIST_MASK_UP = "ChangePlayerListMaskUp";     //改变玩家列表的显示遮罩上

    public static string UI_CHANGE_PLAYER_LIST_MASK_DOWN = "ChangePlayerListMaskDown";     //改变玩家列表的显示遮罩下




    public static string UI_HOME_TEAM_SCORE_REFRESH = "HomeTeamScoreRefresh";     //刷新编队积分通知

    /// <summary>
    /// "HomeTeamScoreRefreshImmediately" begins with the full text of UI_HOME_TEAM_SCORE_REFRESH.
    /// An exact match tells them apart, but a prefix match on "HomeTeamScoreRefresh" does not.
    /// </summary>
    public static string UI_HOME_TEAM_SCORE_REFRESH_IMMEDIATELY = "HomeTeamScoreRefreshImmediately";     //立刻刷新编队积分通知



    public static string UI_REFRESH_TEAMPANEL = "RefreshTeamPanel";     //刷新编队面板卡片显示

    public static string UI_REFRESH_PLAYER_LIST = "RefreshPlayerList";     //刷新玩家列表的显示


    public static string UI_ADJUST_SCREEN = "AdjustScreen";   //调整界面显示


    public static string UI_NOTIFI_FLY_GUIDE_TO_NEXT = "NotifiFlyModeToNext";  //起飞引导结束进入下一个环节





    //状态机
    public static string STATUS_FLIGHT_STATRTER = "FlightStarter";   //起飞模块





    //触摸操作
    public static string TOUCH_CLICK_LEFT = "ClickLeft";   //点击左侧

    /// <summary>
    /// The touch pair only names a left click and a right click. Nothing in this class defines
    /// where the screen is split between the two.
    /// </summary>
    public static string TOUCH_CLICK_RIGHT = "ClickRight";   //点击右侧






    ////////////////////局内Notification



    //boss的回收通知
    public static string INGAME_BOSS_RECYCLE_ATTACKER = "RecycleBossAttacker";  //boss的回收通知

    //boss被攻击的通知
    public static string INGAME_BOSS_ATTACKED = "BossAttacked";  //boss被攻击的通知
    public static string INGAME_PLAYER_ATTACK_READY = "PlayerAttackReady";  //用于通知boss缓冲状态玩家取得了攻击资格

    public static string INGAME_BOSS_CHANGE_GROUND_LEVEL = "ChangeBossGroundLevel";  //boss修改地面标签的通知


    public static string INGAME_BOSS_WARNING_SHOW = "BossWarningShow";  //boss警告显示

    /// <summary>
    /// The stored text reads "PlayerAttackHigetAdjusting" and does not contain "Boss", though the
    /// field name does.
    /// </summary>
    public static string INGAME_BOSS_ATTACK_ADJUSTING_HIGHT = "PlayerAttackHigetAdjusting";  //玩家调整赞赏高度

    public static string INGAME_GOTO_RESULT = "GotoResult";  //玩家进入结算

    public static string INGAME_CREAT_NEW_TOOL_COUNTDOWN = "CreatNewToolCountDown";    //创建新的道具倒计时

    public static string INGAME_TOOL_COUNTDOWN_OVER = "ToolCountdownOver";    //道具倒计时结束

    public static string INGAME_TOOL_TIMER_DELETE = "ToolTimerDelete";    //道具定时任务删除

    public static string INGAME_TOOL_TIMER_KILL = "ToolTimerKill";    //道具定时任务杀死

    public static string INGAME_TOOL_TIMER_PAUSE = "ToolTimerPause";    //道具定时任务暂停

    public static string INGAME_DOUBLE_COIN_EFFECT_ON = "DoubleCoinEffectOn";    //双倍金币特效显示

    public static string INGAME_DOUBLE_COIN_EFFECT_OFF = "DoubleCoinEffectOff";    //双倍金币特效隐藏


    public static string INGAME_KILL_ALL_TOOLS = "KillAllTools";    //杀死全部的道具

    /// <summary>
    /// The field name starts with TOOL_, but the value starts with "Set", so a prefix search for
    /// "Tool" among the values misses it.
    /// </summary>
    public static string TOOL_IS_PLAYERGET_INGAME = "SetToolIsPlayerselfGet";    //设置自己是否拿到神器道具

    public static string INGAME_GAME_INIT_COMPLETE = "GameInitComplete";    //局内基础游戏对象初始化完成


    //暂停相关
    public static string INGAME_PAUSE_GAME = "PauseGame";    //暂停游戏

    public static string INGAME_PAUSE_PAGE_SHOW = "PausePageShow";    //挑战暂停界面显示
    public static string INGAME_PAUSE_PAGE_HIDE = "PausePageHide";    //挑战暂停界面隐藏

    public static string INGAME_PAUSE_ICON_SHOW = "PauseIconShow";    //暂停按钮显示
    public static string INGAME_PAUSE_ICON_HIDE = "PauseIconHide";    //暂停按钮隐藏

    public static string INGAME_CHALLENGE_PAGE_SHOW = "InGameTaskSucceedPageShow";    //挑战完成显示
    public static string INGAME_CHALLENGE_PAGE_HIDE = "InGameTaskSucceedPageHide";    //挑战完成隐藏

    public static string INGAME_SCORE_PANEL_SHOW = "InGameScorePanelShow";    //挑战积分界面显示
    public static string INGAME_SCORE_PANEL_HIDE = "InGameScorePanelHide";    //挑战积分界面隐藏
    public static string INGAME_CHALLENGE_DEFEAT_PAGE_SHOW = "InGameChallengeDefeatPageShow";    //挑战失败界面显示
    public static string INGAME_CHALLENGE_DEFEAT_PAGE_HIDE = "InGameChallengeDefeatPageHide";    //挑战失败界面隐藏
    public static string INGAME_MAIN_TASK_SUCCED_PAGE_SHOW = "InGameMainTaskSucceedPageShow";    //主线任务完成界面显示
    public static string INGAME_MAIN_TASK_SUCCED_PAGE_HIDE = "InGameMainTaskSucceedPageHide";    //主线任务完成界面隐藏


    /// <summary>
    /// The boss names "onBeattacked", "onShow", "onEntry" and "onEscape" do not contain "Boss";
    /// only "onBossDie" does. They share the lower-case "on" form with player names such as
    /// "onDie", which is a different string from "onBossDie".
    /// </summary>
    public static string BOSS_INGAME_ON_BEATTACKED = "onBeattacked"; 

    public static string BOSS_INGAME_ON_SHOW = "onShow";

    public static string BOSS_INGAME_ON_DIE = "onBossDie";

    public static string BOSS_INGAME_ON_ENTRY = "onEntry";

    public static string BOSS_INGAME_ON_ESCAPE = "onEscape";



    public static string INGAME_RETURN_GAME = "ReturnGame";    //继续游戏

    public static string INGAME_EXIT_SEA = "ExitSea";    //退出深海模式

    public static string INGAME_ENTER_SEA = "EnterSea";    //进入深海模式



    //Route
    public static string INGAME_SKIP_TO_CHENCHUAN_PATTERN = "SkipToChenChuanPattern";    //跳转到沉船模式的节点

    public static string INGAME_WILL_ENTER_TUNNEL_PATTERN = "WillEnterTunnelPattern";    //要进入隧道模式的通知

    public static string INGAME_START_TUNNEL_PATTERN = "StartTunnelPattern";    //启动隧道模式

    /// <summary>
    /// The turning-path pair starts in lower case ("startOnTurningPath", "finishOnTurningPath"), so
    /// "StartOnTurningPath" would not match.
    /// </summary>
    public static string INGAME_START_ON_TURNING_PATH = "startOnTurningPath";    //在转弯模式下跑在另一条路上


    public static string INGAME_FINISH_ON_TURNING_PATH = "finishOnTurningPath";    //在转弯模式下回到主路上


    public static string INGAME_ENTER_TURNING_STRAIGHT_START = "enterTurningStraightStart";    //开始进入转弯的直线模式 

    public static string INGAME_ENTER_TURNING_STRAIGHT_END = "enterTurningStraightEnd";    //结束进入转弯的直线模式

    public static string INGAME_ON_SWITCH_LEFT = "onSwitchLeft";    //向左变道通知


    public static string INGAME_ON_SWITCH_RIGHT = "onSwitchRight";    //向右变道通知


    /// <summary>
    /// "onSwitchLeft" is a prefix of "onSwitchLeftAttack", and "onSwitchRight" is a prefix of
    /// "onSwitchRightAttack". Only exact equality keeps each lane change apart from its attack.
    /// </summary>
    public static string INGAME_ON_SWITCH_LEFT_ATTACK = "onSwitchLeftAttack";    //向左攻击通知

    public static string INGAME_ON_SWITCH_RIGHT_ATTACK = "onSwitchRightAttack";    //向右攻击通知


    public static string INGAME_ON_SWITCH_READY_ATTACK_LEFT = "onSwitchReadyAttackLeft";    //预备攻击向左方向

    public static string INGAME_ON_SWITCH_READY_ATTACK_RIGHT = "onSwitchReadyAttackRight";    //预备攻击向右方向

    public static string INGAME_ON_SWITCH_BEATTACK = "onSwitchBeattack";    //被攻击通知


    /// <summary>
    /// This value starts with an upper-case "On", while the switch and swim names around it start
    /// with a lower-case "on".
    /// </summary>
    public static string INGAME_ON_BEATTACK_BY_WALL = "OnAttackedByWall";    //被障碍物墙攻击通知



    public static string INGAME_ON_SWIMUP_DECLINE = "onSwimupDecline";    //玩家上浮降落的Notification


    /// <summary>
    /// "onSwimupDeclineForce" extends "onSwimupDecline" from INGAME_ON_SWIMUP_DECLINE, the same
    /// prefix overlap as the switch names above.
    /// </summary>
    public static string INGAME_ON_SWIMUP_DECLINE_FORCE = "onSwimupDeclineForce";    //玩家上浮强制降落的Notification

    public static string INGAME_ON_DECLINE_AFTER_ATTACK = "onDeclineAfterAttack";     //攻击结束后的下降Notification

    public static string INGAME_ON_STOP_DELAY_DECLINE = "StopDelayDecline";   //取消延时下降


    public static string INGAME_ON_SPECIAL_ATTACK = "OnSpecialAttack";   //特殊攻击


    public static string INGAME_ON_SWIMUP_RISE = "onSwimupRise";    //玩家上浮上升的Notification

    public static string INGAME_ON_SWIMUP_LAND = "onSwimupLand";    //玩家上浮降落到水面的Notification

    public static string INGAME_ON_JUMP_DOWN_ATTACK = "onJumpDownAttack";    //玩家上浮降落进入攻击状态的Notification


    public static string INGAME_ON_JUMP_UP_ATTACK = "onJumpUpAttack";    //玩家上浮上升进入攻击状态的Notification


    /// <summary>
    /// Although the fields are named ON_RESULT_IN and ON_TREAD, both values begin with "onSwitch".
    /// A test for StartsWith("onSwitch") therefore catches them along with every lane-change and
    /// attack name above.
    /// </summary>
    public static string INGAME_ON_RESULT_IN = "onSwitchResultIn";//玩家被障碍物攻击被弹出去的Notification

    public static string INGAME_ON_TREAD = "onSwitchTread";//玩家进入水面状态的Notification

    public static string INGAME_ON_SUPER_JUMP = "onSuperJump";    //玩家进入jusper状态的Notification

    /// <summary>
    /// The leave text starts with "out" ("outSuperJump"), not "off" or "on". Replacing "on" with
    /// "off" in "onSuperJump" does not produce it.
    /// </summary>
    public static string INGAME_OFF_SUPER_JUMP = "outSuperJump";    //玩家离开jump状态的Notification

    public static string INGAME_ON_SWIMDOWN_START = "onSwimDownStart";   //玩家开始潜水状态


    public static string INGAME_ON_DIE = "onDie";    //玩家进入死亡状态的Notification

    public static string INGAME_ON_REBIRTH = "onRebirth";    //玩家进入复活状态的Notification

    public static string INGAME_ON_HAPPY = "onHappy";    //玩家超级跳开始通知


    public static string INGAME_ON_IDLE = "onIdle";        //玩家进入Idle状态的Notification

    public static string INGAME_ON_GO = "onGo";        //玩家进入Go状态的Notification


    public static string INGAME_ON_VICTORY = "onVictory";        //玩家进入获胜状态的Notification


    public static string INGAME_FERVER_ENTER = "ferverEnter";        //玩家进入超级冲刺模式的Notification


    /// <summary>
    /// "ferverEnterLiuchengAnimation" begins with the whole of "ferverEnter". Both, and the two
    /// "ferver...Down" names, start in lower case.
    /// </summary>
    public static string INGAME_FERVER_LIUCHENG_ANIMATION = "ferverEnterLiuchengAnimation";        //玩家开始冲刺播放流程动画的Notification


    public static string INGAME_FERVER_DESTINATION_DOWN = "ferverDestinationDown";        //玩家在冲刺模式下潜终点的Notification

    public static string INGAME_FERVER_HALFWAY_DOWN = "ferverHalfWayDown";        //玩家在冲刺模式下潜半路的Notification

    public static string INGAME_CHANGE_ANIMATORCONTROLLER_FEVER = "ChangeControllerTofever";           //进入冲刺模式，切换Animator控制器

    public static string INGAME_CHANGE_ANIMATORCONTROLLER = "ChangeControllerToRoad";           //离开冲刺模式，切换3Animator控制器



    public static string INGAME_REBIRTH_UP = "RebirthUp";      //复读Notification

    /// <summary>
    /// "Rebirth" is a prefix of "RebirthUp", "RebirthDown", "RebirthPageShow", "RebirthPageHide"
    /// and "RebirthPaySuccess". A StartsWith("Rebirth") test matches all six, while equality
    /// matches only this one.
    /// </summary>
    public static string INGAME_REBIRTH = "Rebirth";      //复读Notification

    public static string INGAME_REBIRTH_DOWN = "RebirthDown";      //复读Notification


    public static string INGAME_WALL_BUMPER_LEFT = "WallBumperLeft";      //撞击左侧


    /// <summary>
    /// The right-side value is "WallBumperRigth". Replacing "Left" with "Right" in "WallBumperLeft"
    /// gives a string that does not equal it.
    /// </summary>
    public static string INGAME_WALL_BUMPER_RIGHT = "WallBumperRigth";      //撞击右侧


    public static string INGAME_ON_CLIMB_LEFT = "OnClimbLeft";      //玩家扶墙左侧


    public static string INGAME_ON_CLIMB_LEFT_END = "OnClimbLeftEnd";      //玩家扶墙左侧结束


    public static string INGAME_ON_CLIMB_RIGHT = "OnClimbRight";      //玩家扶墙右侧


    public static string INGAME_ON_CLIMB_RIGHT_END = "OnClimbRightEnd";      //玩家扶墙右侧结束


    /// <summary>
    /// The two INGMAE_ fields keep that prefix in their names, and their values ("OnDive",
    /// "AttackRecoverRun") carry no INGAME marker at all.
    /// </summary>
    public static string INGMAE_ON_DIVE = "OnDive";       //用于玩家使用新的performanceprojector  track      


    public static string INGMAE_ON_ATTACK_RECOVER_RUN = "AttackRecoverRun";     //用于游戏中游戏录制使用 ，基础动作对应   


    /// <summary>
    /// "onSwimDownEnd" closes the "onSwimDownStart" name declared with the swim states above. Both
    /// share the prefix "onSwimDown".
    /// </summary>
    public static string INGAME_ON_SWIMDOWN_END = "onSwimDownEnd";   //玩家结束潜水状态


    //Seagmetn
    public static string INGAME_ON_PATTERN_CHANGE = "OnPatternChange";    //通知pattern转换通知

    public static string INGAME_ON_PATTERN_WILL_CHANGE = "OnPatternWillChange";    //通知pattern转换通知2

    public static string INGAME_ON_SWITCH_TO_NEXT_ROAD = "OnSwitchToNextRoad";    //通知游戏结束切换后续


    public static string INGAME_ON_PAUSE_OBSTACLE_MANAGER = "OnPauseObstacleManager";    //通知暂停障碍管理器

    public static string INGAME_ON_RESUME_OBSTACLE_MANAGER = "OnResumeObstacleManager";    //通知继续障碍管理器


    public static string INGAME_ON_RESET_OBSTACLE_MANAGER = "OnResetObstacleManager";    //通知重设障碍管理器


    /// <summary>
    /// "OnRemoveRoad" is a prefix of "OnRemoveRoadSplitLeft" and "OnRemoveRoadSplitRight", so only
    /// exact comparison separates removing the road from removing one side.
    /// </summary>
    public static string INGAME_ON_REMOVE_ROAD = "OnRemoveRoad";    //移除路段

    public static string INGAME_ON_REMOVE_ROAD_SPLIT_LEFT = "OnRemoveRoadSplitLeft";    //移除左侧防线


    public static string INGAME_ON_REMOVE_ROAD_SPLIT_RIGHT = "OnRemoveRoadSplitRight";    //移除右侧防线


    public static string INGAME_ON_REMOVE_AUTOGENERATED_COIN = "OnRemoveAutoGeneratedCoin";    //移除自动创建的金币


    //Expression Controll
    public static string UI_ON_EXPRESSION_BLINK = "UIOnExpressionBlink";        //表情发生BLINK变化

    /// <summary>
    /// "OnExpressionBlink" is the tail of "UIOnExpressionBlink" on the line above.
    /// EndsWith("OnExpressionBlink") matches both, while equality matches only this one.
    /// </summary>
    public static string INGAME_ON_EXPRESSION_BLINK = "OnExpressionBlink";        //表情发生BLINK变化

    public static string INGAME_ON_EXPRESSION_DIE = "OnExpressionDie";        //表情发生DIE变化


    public static string INGAME_ON_EXPRESSION_HAPPY = "OnExpressionHappy";        //表情发生HAPPY变化

    public static string INGAME_ON_EXPRESSION_NORMAL = "OnExpressionNormal";        //表情发生NORMAL变化



    public static string INGAME_ON_SHOW_NORMAL_SKYBOX = "ShowNormalSkybox";        //显示正常天空

    public static string INGAME_ON_SHOW_TUNNEL_SKYBOX = "ShowTunnelSkybox";        //显示隧道天空


    public static string INGAME_ON_SHOW_FISH_FAR = "ShowFishFar";        //显示鱼群中远景



    public static string INGAME_ON_HIDE_FISH_FAR = "HideFishFar";        //隐藏鱼群中远景


    public static string INGAME_ON_START_BLINK = "StartBlink";        //表情启动眨眼


    public static string INGAME_ON_END_BLINK = "EndBlink";        //表情结束眨眼






    //复活相关

    public static string INGAME_REBIRTH_PAGE_SHOW = "RebirthPageShow";        //复活界面显示

    public static string INGAME_REBIRTH_PAGE_HIDE = "RebirthPageHide";        //复活界面隐藏







    //引导

    public static string INGAME_INTRO_LEFT = "ShowIntroLeft";    //显示向左引导

    public static string INGAME_INTRO_RIGHT = "ShowIntroRight";    //显示向右引导

    public static string INGAME_INTRO_UP = "ShowIntroUp";    //显示向上引导

    public static string INGAME_INTRO_DOWN = "ShowIntroDown";    //显示向下引导





    public static string INGAME_RESET_SEA_PATTERN = "ResetSeaPattern";    //重置深海模式




    /// <summary>
    /// The stored text is "InGameChangllengeFinish", so a search of the values for "Challenge" does
    /// not find it.
    /// </summary>
    public static string INGAME_CHANGLLENGE_FINISH = "InGameChangllengeFinish";    //挑战模式进度达成





    //游戏结束界面相关



    public static string INGAME_NEW_DISTANCE_REACHED = "NewDistanceReached";        //游戏获得新的距离





    public static string INGAME_CLOUD_EFFECT_SHOW = "CloudEffectShow";        //云效果显示





    /// <summary>
    /// The star effect values say "Star" while the field names say START. "AddStarEffect" also
    /// drops the REFRESH word of its field.
    /// </summary>
    public static string INGAME_REFRESH_START_EFFECT = "RefreshStarEffect";        //刷新星星特效





    public static string INGAME_DESTROY_START_EFFECT = "DestroyStarEffect";        //摧毁星星特效




    public static string INGAME_REFRESH_ADD_START_EFFECT = "AddStarEffect";        //增加增加特效摧毁





    //Transfrom

    public static string INGAME_TRANSFORM = "ResetTransform";                    //梭哈非增强人形态Transform





    //结算界面

    public static string INGAME_NEW_RECORD_SHOW = "ShowNewRecord";                    //显示新纪录





    //危险游戏组件



    public static string INGAME_NARROWLY_DODGE_SHOW = "NarrowlyDodgeShow";     //显示危险游戏 

    /// <summary>
    /// The end name puts the verb first ("EndNarrowlyDodge"), while the show name above it puts it
    /// last. The tween name on the next line reads "Reresh".
    /// </summary>
    public static string INGAME_NARROWLY_DODGE_END = "EndNarrowlyDodge";     //结束危险游戏 


    public static string INGAME_NARROWLY_DODGE_TWEEN_REFRESH = "NarrowlyDodgeTweenReresh";     //提前危险游戏动效终止时间 



    //UI动效


    public static string INGAME_UI_OUTOF_SCREEN = "InGameUiOutOfScreen";     //UI离开屏幕




    public static string INGAME_UI_INTO_SCREEN = "InGameUiIntoScreen";    //UI进入屏幕




    /// <summary>
    /// The enter text spells "Topletf", while the matching leave text below spells "Topleft". The
    /// two differ by more than Into and OutOf.
    /// </summary>
    public static string INGAME_UI_INTO_TOPLEFT_SCREEN = "InGameUiIntoTopletfScreen";    //UI进入屏幕左上




    public static string INGAME_UI_OUTOF_TOPLEFT_SCREEN = "InGameUiOutOfTopleftScreen";    //UI离开屏幕左上



    //局内积分企划小游戏


    public static string SKILL_FIRE_EFFECT = "PlaySkillFireEffct";    //播放火焰特效



    public static string SKILL_EXP_UP_EFFECT = "PlaySkillExpUpEffect";    //播放经验增加特效

    /// <summary>
    /// The money check and the money update are two separate names. Nothing in this class links
    /// them or sets an order between them.
    /// </summary>
    public static string CHECKUSERMONEY = "CheckUserMoney"; //检查是否有足够的钱

    public static string UPDATEUSERMONEY = "UpdateUserMoney";     //扣钱操作



    public static string TASKFINISHPANELSHOW = "TaskFinishPanelShow";//显示挑战完成界面



    /// <summary>
    /// The hide text adds "Page" ("TaskPageFinishPanelHide"), so it is not the show text
    /// "TaskFinishPanelShow" with Show swapped for Hide.
    /// </summary>
    public static string TASKFINISHPANEL_Hide = "TaskPageFinishPanelHide";//隐藏挑战完成界面





    /// <summary>
    /// The three-second figure lives only in the name and the note. The string holds no duration
    /// that could be read back.
    /// </summary>
    public static string IS_MOVE_OUT_3_SECONDE = "IS_MOVE_OUT_3_SECONDE"; //加速道具与自身距离三秒之内



    public static string TASK_BOOK_TIP_SEQUENCE_PLAY = "TaskBookTipSequencePlay";//播放图鉴赏花Sequence




    public static string INGAME_MAIN_TASK_TIP_NORMAL_SHOW = "MainTaskTipNormalModeShow";//显示局内主线任务帮助界面

    public static string INGAME_MAIN_TASK_TIP_NORMAL_HIDE = "MainTaskTipNormalModeHide";//隐藏局内主线任务帮助界面





    public static string INGAME_EVENT_MILESTONE_FINISH_PAGE_SHOW = "EventMileStoneFinishPageShow";//局内活动里程碑达成界面显示





    /// <summary>
    /// "EventTargetShowPageShow" is distinct from "RefreshGameEventTargetShow" held by
    /// REFRESH_IN_GAME_EVENT_TARGET_PAGE_SHOW, though both concern the event target panel.
    /// </summary>
    public static string INGAME_EVENT_TARGET_SHOW_PAGE_SHOW = "EventTargetShowPageShow";    //局内活动目标面板显示



    public static string NEWVERSION_PANL_SHOW = "NewVersionPanlShow";//必更新面板




    /// <summary>
    /// The pause and play texts say "Particle" while the field names say PARTICEL.
    /// </summary>
    public static string PAUSE_PARTICEL = "PauseParticle";     //暂停粒子




    public static string PLAY_PARTICEL = "PlayParticle";       //继续粒子



    public static string SHOW_PUSH_MAP_TOOL_CONTROLL = "ShowPushMapToolControll";       //展示道具面板的掌管控制器



    public static string HIDE_PUSH_MAP_TOOL_CONTROLL = "HidePushMapToolControll";       //隐藏道具面板的掌管控制器



    public static string UI_SIDE_BUTTON_SHOW = "ShowSidePanel";                  //显示侧边进入按钮




    /// <summary>
    /// "HideSidePanel" pairs with "ShowSidePanel" above and differs only in case from
    /// UI_SIDE_PANEL_HIDE's "hideSidePanel".
    /// </summary>
    public static string UI_SIDE_BUTTON_HIDE = "HideSidePanel";                  //隐藏侧边进入按钮




    public static string ADD_MAIL_BY_TIME = "AddMailByTime";    //定时发送好友邮件相关




    public static string CHOOSE_MODEL_PANLE_HIDE = "ChooseModelPanleHide";    //隐藏挑选角色界面





    public static string PLAY_MONSTER_HAPPY_ANIMATOR = "PlayMonsterHappyAnimator";    //播放怪兽开心动作



    public static string UI_PRELOAD_GET_EVENT_LIST_COMPLETE = "UiPreloadGetEventListComplete";    //资源加载此时加载活动列表完成









    //路面的切换
    public static string Notify_Change_RoadTexture = "NotifyChangeRoadTexture";   //订阅改变道路贴图

    /// <summary>
    /// Both road values begin with "NotifyChangeRoad", so one prefix test covers the texture name
    /// and the colour name together.
    /// </summary>
    public static string Notify_Change_RoadShaderColor = "NotifyChangeRoadShaderColor";  //订阅改变道路较色 








}
