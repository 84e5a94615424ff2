/// <summary>
/// Runs the panel that lists an event's addition bonuses: one pooled child item under additemList
/// per EventAdditionInfo, plus a label with the sum of the bonuses the player benefits from now.
/// RfreshAddition builds the list, and SetAddtionicon sets up each item from the first letter of
/// its bonus_id (h, w or e). An item that is neither owned nor in an active trial gets
/// EventDressBuy as its click handler. EventDressBuy stores the id in addItemID and branches on
/// bonus_getway into a coin purchase, an ad, a real-money payment, an unlock-tip popup or a timed
/// trial. The later asynchronous outcomes read addItemID back and look the entry up again through
/// GetEventAddInfo. Successful paths add the bonus to totalAdditionSUM, update that item, refresh
/// the label and report Success to FlurryStatisticsGame.
/// </summary>
public class JinxEventDetailAddition : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Parent object holding a UIGrid whose children are the item controllers; items are reused and
    /// matched to entries by position when the list is built and by GameObject name afterwards.
    /// </summary>
    [UnityEngine.SerializeField] private UnityEngine.GameObject additemList;
    /// <summary>
    /// Running total of bonus_value for items that are owned, in an active trial, or just bought or
    /// unlocked; reset to 0 by RfreshAddition and shown by RefreshAddtionInfo.
    /// </summary>
    [UnityEngine.HideInInspector] public int totalAdditionSUM;
    /// <summary>
    /// Trial length in seconds added to the current server time by TryClothWatchSuccess; with 3600
    /// a trial started at 12:00 server time ends at 13:00.
    /// </summary>
    public static int limitTimeSecond = 3600;
    /// <summary>
    /// Resolved through the factory on every access, so nothing is cached here.
    /// </summary>
    private JinxEventService _jinxEventService {
      get {
        return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
      }
    }
    /// <summary>
    /// Id of the event last passed to RfreshAddition; GetEventAddInfo and RefreshAddtionInfo
    /// re-fetch the event from the service with it.
    /// </summary>
    private int currecteventid;
    /// <summary>
    /// Bonus id of the item last clicked in EventDressBuy, which the ad, payment and reward
    /// callbacks rely on; set to "-1" by each RfreshAddition, so a callback arriving before any
    /// click would look up a nonexistent entry.
    /// </summary>
    private string addItemID;
    /// <summary>
    /// 1 after a successful acquisition and 0 otherwise; only read when it is passed to the
    /// analytics call.
    /// </summary>
    private int Success;
    [UnityEngine.SerializeField] private UILabel LabAddtionCount;
    [UnityEngine.SerializeField] private UILabel LabAddtionDes;
    [UnityEngine.SerializeField] private UISprite LabAddtionBaifenHao;
    [UnityEngine.SerializeField] private UISprite SprAddtionTypeIcon;
    private System.Action CloseShowBuyCoinAndroidHomeCallBack;
    private HuoBiDataService HuoBiDataService {
      get {
        return JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
      }
    }
    private bool CanPay {
      get {
        return GameGate.sharedInstance.CanPay();
      }
    }
    private AudioService mAudioService {
      get {
        return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
      }
    }
    private System.Collections.Generic.List<UISprite> bonusEquips;
    private bool[] iSEquipAddtionEquip;
    private string[] AddtionEquipName;
    /// <summary>
    /// Stored copy of the flag given to RfreshAddition, forwarded to every SetAdditionItemBg call
    /// so later state changes keep the same background mode.
    /// </summary>
    private bool IsYestoday;
    /// <summary>
    /// Lets each child item release whatever it holds by calling CleanObj, for all children whether
    /// active or not.
    /// </summary>
    public void CleanObjectFromPool() {
      for (int i = 0; i < additemList.transform.childCount; i++) {
        additemList.transform.GetChild(i).GetComponent<JinxEventAddtionItemController>().CleanObj();
      }
    }
    /// <summary>
    /// Resets the per-refresh state first, so the totals that SetAddtionicon adds up start from
    /// zero. The child list is filled only in the InitAddItem callback, after enough children
    /// exist: all are hidden, then the first Count are set up and shown in list order. onComplete
    /// fires only after the label is refreshed.
    /// </summary>
    public void RfreshAddition(JinxEventInfo _jinxEventInfo, bool IsYestoday, System.Action onComplete) {
      // Must come before the SetAddtionicon calls, which add each counted bonus_value to it.
      totalAdditionSUM = 0;
      addItemID = "-1";
      Success = 0;
      currecteventid = _jinxEventInfo.id;
      this.IsYestoday = IsYestoday;
      SetAddtionTitle(_jinxEventInfo);
      InitAddItem(_jinxEventInfo, () => {
        for (int i = 0; i < additemList.transform.childCount; i++) {
          // Hides surplus children left over from an event with more additions; only the ones set
          // up below get re-activated.
          additemList.transform.GetChild(i).gameObject.SetActive(false);
        }
        int count = _jinxEventInfo.eventAdditonInfoList.Count;
        for (int i = 0; i < count; i++) {
          // Child i is paired with entry i; InitAddItem has made sure at least Count children
          // exist.
          JinxEventAddtionItemController _jinaddItem = additemList.transform.GetChild(i).GetComponent<JinxEventAddtionItemController>();
          SetAddtionicon(_jinxEventInfo.eventAdditonInfoList[i], _jinaddItem);
        }
        // Runs after all items are set up, so the label shows the complete sum.
        RefreshAddtionInfo();
        onComplete?.Invoke();
      });
    }
    private void InitAddItem(JinxEventInfo _jinxEventInfo, System.Action onComplete) {
      // Asks for only the missing number of children: with 5 entries and 3 existing children it
      // requests 2 more from the "UI/Event/EventAddItem" resource.
      additemList.transform.AddChildEx("UI/Event/EventAddItem", (_jinxEventInfo.eventAdditonInfoList.Count - additemList.transform.childCount), (System.Collections.Generic.List<UnityEngine.GameObject> _) => {
        // Flags the grid to re-lay out its children once the new items are in place.
        additemList.transform.GetComponent<UIGrid>().repositionNow = true;
        onComplete?.Invoke();
      });
    }
    private void SetAddtionTitle(JinxEventInfo _jinxEventInfo) {
      // rank_type "0" shows the fixed score icon together with the LabAddtionBaifenHao sprite; any
      // other rank type uses the task icon for that type and hides the sprite.
      if (_jinxEventInfo.rank_type == "0") {
        SprAddtionTypeIcon.spriteName = "Player_Icon_scoreup_Big";
        LabAddtionBaifenHao.gameObject.SetActive(true);
      } else {
        SprAddtionTypeIcon.spriteName = TaskService.SharedTaskService.GetTaskIconByType(_jinxEventInfo.rank_type);
        LabAddtionBaifenHao.gameObject.SetActive(false);
      }
    }
    /// <summary>
    /// Sets up one item from its entry. The first letter of bonus_id picks the data source: h/H and
    /// e/E read part data from the ShanZhi service, w/W reads ZuoLuoData. From it the method works
    /// out whether the item is already owned (isFalaoQi), a HuiZhang unlock cost (iconcoin, -1 if
    /// none) and the icon layout. That state decides whether the bonus counts toward the total or
    /// the item becomes clickable.
    /// </summary>
    private void SetAddtionicon(EventAdditionInfo _jinxEventaddItemInfo, JinxEventAddtionItemController _AddtionItem) {
      bool isfalaoZi = _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "h"|| _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "H";
      bool isFalaoQi = false;
      bool is09 = false;
      // is1 and iconName pick the icon mode for SetSprModelICON: h items pass an empty icon name
      // and the part's UniqueId, all others pass bonus_id as the icon name.
      bool is1 = !isfalaoZi;
      string Uniqueid = "";
      string iconName = isfalaoZi ? "" : _jinxEventaddItemInfo.bonus_id;
      UnityEngine.Vector3 iconPostion = isfalaoZi ? new UnityEngine.Vector3(-2.4f, -20.6f, 0f) : new UnityEngine.Vector3(-5f, 0f, 0f);
      ZuoLuoData _ZuoLuoData = null;
      int iconcoin = -1;
      if (_jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "h" || _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "H") {
        IPartData idata = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_jinxEventaddItemInfo.bonus_id);
        // Ownership holds only when the decoded IsOwn value equals the part's UniqueId plus
        // "_8888"; the same test is used for w and e items.
        isFalaoQi = FaLaoHuHang.JieFaLaoZi(idata.IsOwn).Equals(idata.UniqueId + "_8888");
        Uniqueid = idata.UniqueId;
        if (idata.UnlockConfig.UnlockType == ItemUnlockType.HuiZhang) {
          iconcoin = IntTool.Parse(idata.UnlockConfig.UIUnlockCost);
        }
      } else if (_jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "W" || _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "w") {
        // The numeric id is bonus_id with its w letters removed after lower-casing, so "W12"
        // becomes 12.
        int zuoluoID = IntTool.Parse(_jinxEventaddItemInfo.bonus_id.ToLower().Replace("w", ""));
        _ZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(zuoluoID);
        if (_ZuoLuoData == null) {
          // Falls back to the default ZuoLuo when the id has no data, so the ownership and cost
          // checks below always have an object to read.
          _ZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetMoRenZuoLuo();
        }
        isFalaoQi = FaLaoHuHang.JieFaLaoZi(_ZuoLuoData.IsOwn).Equals(_ZuoLuoData.UniqueId + "_8888");
        // Only w items set this, which makes SetATKinfo show the ZuoLuoData attack info.
        is09 = true;
        if (_ZuoLuoData.UnlockConfig.UnlockType == ItemUnlockType.HuiZhang) {
          iconcoin = IntTool.Parse(_ZuoLuoData.UnlockConfig.UIUnlockCost);
        }
      } else if (_jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "e" || _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "E") {
        IPartData idata = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_jinxEventaddItemInfo.bonus_id);
        isFalaoQi = FaLaoHuHang.JieFaLaoZi(idata.IsOwn).Equals(idata.UniqueId + "_8888");
        if (idata.UnlockConfig.UnlockType == ItemUnlockType.HuiZhang) {
          iconcoin = IntTool.Parse(idata.UnlockConfig.UIUnlockCost);
        }
      }
      // Key formed from event id plus bonus id, such as event 7 with "e3" giving "7e3";
      // TryClothWatchSuccess stores trial expiry under the same key.
      string additionID = _jinxEventaddItemInfo.event_id.ToString() + _jinxEventaddItemInfo.bonus_id;
      // True while a trial started for this key has not yet ended.
      bool iskanshixia = !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isEndTryEventAddtionTime(additionID);
      // An item neither owned nor on trial gets the purchase click handler; otherwise its bonus
      // counts at once. bonus_value is parsed with int.Parse, so it must be an integer string.
      if (!isFalaoQi && !iskanshixia) {
        _AddtionItem.SetClickUnlockFun(_jinxEventaddItemInfo.bonus_id, EventDressBuy);
      } else {
        totalAdditionSUM += int.Parse(_jinxEventaddItemInfo.bonus_value);
      }
      int Goumaicishu = _jinxEventaddItemInfo.bonus_getway;
      _AddtionItem.name = _jinxEventaddItemInfo.bonus_id;
      _AddtionItem.SetSprModelICON(is1, iconPostion, Uniqueid, iconName);
      _AddtionItem.SetButtonZhuangtai(isFalaoQi, Goumaicishu, _jinxEventaddItemInfo.bonus_getwayprice.ToString(), additionID);
      // A HuiZhang cost replaces the normal button only for unowned items whose bonus_getway is 0
      // and whose cost is positive.
      if (!isFalaoQi && iconcoin > 0 && Goumaicishu == 0) {
        _AddtionItem.SetBtnToHuiZhang(iconcoin);
      }
      _AddtionItem.SetATKinfo(is09, _ZuoLuoData);
      _AddtionItem.SetAddtionInfo(_jinxEventaddItemInfo.bonus_value.ToString(), _jinxEventaddItemInfo.bonus_modol);
      _AddtionItem.SetAdditionItemBg(isFalaoQi, iskanshixia, IsYestoday);
      _AddtionItem.SetOffMessege(GetAddItemOffMessage(_jinxEventaddItemInfo.bonus_id), Goumaicishu, isFalaoQi);
      _AddtionItem.SetYuanjia(GetYuanJiaMessage(_jinxEventaddItemInfo.bonus_id), Goumaicishu, isFalaoQi);
      _AddtionItem.gameObject.SetActive(true);
    }
    /// <summary>
    /// Picks the localized discount message by bonus_id prefix; w and any unrecognized prefix share
    /// the same key.
    /// </summary>
    private string GetAddItemOffMessage(string ItemID) {
      if (ItemID.Substring(0, 1) == "w" || ItemID.Substring(0, 1) == "W") {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_additionItems_Equieped_30%OFFMessege");
      } else if (ItemID.Substring(0, 1) == "e" || ItemID.Substring(0, 1) == "E") {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_additionItems_Equieped_60%OFFMessege");
      } else if (ItemID.Substring(0, 1) == "h" || ItemID.Substring(0, 1) == "H") {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_additionItems_Equieped_50%OFFMessege");
      } else {
        return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_additionItems_Equieped_30%OFFMessege");
      }
    }
    /// <summary>
    /// Builds the original-price text shown next to the offer. _sp and _ra are computed from
    /// bonus_getwayprice for every item, even though the w branch does not use them.
    /// </summary>
    private string GetYuanJiaMessage(string ItemID) {
      string _sp = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByPrice(GetEventAddInfo(ItemID).bonus_getwayprice);
      string _ra = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByRealmoneytype(_sp);
      if (ItemID.Substring(0, 1) == "w" || ItemID.Substring(0, 1) == "W") {
        // For w items the number after the first character selects the ZuoLuo unlock config, whose
        // UIUnlockCost string is returned directly.
        int count = int.Parse(ItemID.Substring(1, ItemID.Length - 1));
        return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoUnlockConfig(count).UIUnlockCost;
      } else {
        // For e and h items the price text depends on whether CanUseDianQuanGouMai accepts the
        // purchase string, then on IsPayForDouZuan, else the RMB variant; e passes 0.4, 0.5 and
        // 0.4, and h passes 0.5 in all three.
        if (ItemID.ToLower().StartsWith("e")) {
          if (JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(_ra)) {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(_ra, GetEventAddInfo(ItemID).bonus_getwayprice.ToString(), 0.4f);
          } else if (JinxBillingService.IsPayForDouZuan) {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanYuanJiaPriceString(_ra, GetEventAddInfo(ItemID).bonus_getwayprice.ToString(), 0.5f);
          } else {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaRMBPriceString(_ra, GetEventAddInfo(ItemID).bonus_getwayprice.ToString(), 0.4f);
          }
        } else if (ItemID.ToLower().StartsWith("h")) {
          if (JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(_ra)) {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaPriceString(_ra, GetEventAddInfo(ItemID).bonus_getwayprice.ToString(), 0.5f);
          } else if (JinxBillingService.IsPayForDouZuan) {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedDouZuanYuanJiaPriceString(_ra, GetEventAddInfo(ItemID).bonus_getwayprice.ToString(), 0.5f);
          } else {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedYuanjiaRMBPriceString(_ra, GetEventAddInfo(ItemID).bonus_getwayprice.ToString(), 0.5f);
          }
        } else {
          // Any other prefix divides the price by 0.7 and truncates, so a price of 140 shows 200
          // and a price of 100 shows 142.
          return (int)(GetEventAddInfo(ItemID).bonus_getwayprice / 0.7) + "";
        }
      }
    }
    /// <summary>
    /// Returns the unlock hint text for e and h items and an empty string for others. For e it
    /// formats the unlock cost and then chooses colored NGUI markup by UnlockType; for h it is the
    /// UNLOCKATLV text followed by the raw UIUnlockCost.
    /// </summary>
    private string ShowunlockEquipmentTips(EventAdditionInfo _jinxEventaddItemInfo) {
      string text = "";
      if (_jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "e" || _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "E") {
        IPartData _partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_jinxEventaddItemInfo.bonus_id);
        string descriptString = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_partData.UnlockConfig.Desc);
        string UnlockString = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCK");
        string convertCount;
        int cost;
        if (IntTool.TryParse(_partData.UnlockConfig.UIUnlockCost, out cost)) {
          // Cost formatting uses integer division: 2,500,000 gives "2M", 45,678 gives "45K", 4,500
          // uses the "#,#" pattern with the server-time culture, and 999 stays "999".
          if (cost >= 10000) {
            if (cost >= 1000000) {
              convertCount = cost / 1000000 + "M";
            } else {
              convertCount = cost / 1000 + "K";
            }
          } else {
            if (cost >= 1000) {
              convertCount = cost.ToString("#,#", JinxServerTimeServiceImpl.cultureInfo);
            } else {
              convertCount = cost.ToString();
            }
          }
        } else {
          // A cost that is not numeric is shown as it is.
          convertCount = _partData.UnlockConfig.UIUnlockCost;
        }
        switch (_partData.UnlockConfig.UnlockType) {
          case ItemUnlockType.Score:
            // GameLanguageIP.isAR reverses the piece order, putting the UNLOCK word first and the
            // description last; the color tag on the description is what differs between unlock
            // types.
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [FFE300FF]" + descriptString : "[FFE300FF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.JueSeLevel:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [00F4FFFF]" + descriptString : "[00F4FFFF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.EasyTraveled:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [FF7900FF]" + descriptString : "[FF7900FF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.NorMalTraveled:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [FF7900FF]" + descriptString : "[FF7900FF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.HellTraveled:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [FF7900FF]" + descriptString : "[FF7900FF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.Multiple:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [00F4FFFF]" + descriptString : "[00F4FFFF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.Perfect:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [7DFF00FF]" + descriptString : "[7DFF00FF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.Combo:
            text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]-  [FFffffFF]" + convertCount + "  [7E7E7EFF]|  [00F4FFFF]" + descriptString : "[00F4FFFF]" + descriptString + " [7E7E7EFF] |  [FFffffFF]" + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            break;
          case ItemUnlockType.Event:
            text = "[00F4FFFF]" + descriptString;
            break;
          case ItemUnlockType.CheckIn:
            text = "[FBFF00FF]" + descriptString;
            break;
          case ItemUnlockType.Sale:
            text = "[FBFF00FF]" + descriptString;
            break;
          case ItemUnlockType.HomeLiBao:
          case ItemUnlockType.NormalSale:
            text = "[FBFF00FF]" + descriptString;
            break;
          case ItemUnlockType.Dark:
            // For Dark and Light unlocks convertCount is parsed back into an int as the level to
            // check; a completed level shows a get-reward message in place of the requirement.
            if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetDarkModeLevelisCompelet(int.Parse(convertCount))) {
              text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GO_DarkPage_GetTheReward");
            } else {
              text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]- [FFFFFFFF] " + convertCount + " [7E7E7EFF] |   [FF0000FF]" + descriptString : "[FF0000FF]" + descriptString + " [7E7E7EFF] |  [FFFFFFFF] " + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            }
            break;
          case ItemUnlockType.Light:
            if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService().GetGoldCityModeLevelisCompelet(int.Parse(convertCount))) {
              text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("GET_REWARD_IN_LIGHT");
            } else {
              text = GameLanguageIP.isAR ? UnlockString + "  [7E7E7EFF]- [FFFFFFFF] " + convertCount + " [7E7E7EFF] |   [FF0000FF]" + descriptString : "[FF0000FF]" + descriptString + " [7E7E7EFF] |  [FFFFFFFF] " + convertCount + " [7E7E7EFF] -[FFFFFFFF]  " + UnlockString;
            }
            break;
          case ItemUnlockType.HuiZhang:
            text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("ShanZhiUnlock_HuiZhang");
            break;
          case ItemUnlockType.HeiDong:
            text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Equipement_UnlockTypeTips_HeiDong");
            break;
          default:
            text = descriptString;
            break;
        }
      } else if (_jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "h" || _jinxEventaddItemInfo.bonus_id.Substring(0, 1) == "H") {
        text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UNLOCKATLV") + JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_jinxEventaddItemInfo.bonus_id).UnlockConfig.UIUnlockCost;
      }
      return text;
    }
    private void ShowUnlcokReasonPop(string _info) {
      JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(_info);
    }
    /// <summary>
    /// Reads the event from the service again on each call and returns the first entry whose
    /// bonus_id matches exactly (case-sensitive), or null; callers here dereference the result
    /// directly.
    /// </summary>
    private EventAdditionInfo GetEventAddInfo(string bonus_id) {
      JinxEventInfo jinxeventinfo = _jinxEventService.GetJinxEventInfoById(currecteventid);
      foreach (EventAdditionInfo _eventAdditionInfo in jinxeventinfo.eventAdditonInfoList) {
        if (bonus_id.Equals(_eventAdditionInfo.bonus_id)) {
          return _eventAdditionInfo;
        }
      }
      return null;
    }
    /// <summary>
    /// Relies on SetAddtionicon naming each item after its bonus_id; returns null when no child has
    /// that name.
    /// </summary>
    private JinxEventAddtionItemController GetAddItemJinxEventAddtionItemController(string _itemID) {
      for (int i = 0; i < additemList.transform.childCount; i++) {
        if (additemList.transform.GetChild(i).gameObject.name == _itemID) {
          return additemList.transform.GetChild(i).gameObject.GetComponent<JinxEventAddtionItemController>();
        }
      }
      return null;
    }
    public void RefreshAddtionInfo() {
      JinxEventInfo _jinxEventInfo = _jinxEventService.GetJinxEventInfoById(currecteventid);
      RefreshAddtionInfo(_jinxEventInfo);
    }
    /// <summary>
    /// The sign comes from the first entry only: bonus_modol "0" gives "+" and anything else "x",
    /// so a total of 30 shows "+30" or "x30". The list must have at least one entry.
    /// </summary>
    private void RefreshAddtionInfo(JinxEventInfo eventInstance) {
      if (eventInstance.eventAdditonInfoList[0].bonus_modol == "0") {
        LabAddtionCount.text = "+" + totalAdditionSUM.ToString();
      } else {
        LabAddtionCount.text = "x" + totalAdditionSUM.ToString();
      }
    }
    /// <summary>
    /// Handles a click on an unowned item. Stores the id in addItemID for later callbacks and
    /// resets Success, then branches on bonus_getway.
    /// </summary>
    private void EventDressBuy(string ItemID) {
      Success = 0;
      addItemID = ItemID;
      int bonus_getway = GetEventAddInfo(ItemID).bonus_getway;
      if (bonus_getway == (int)ItemBuyType.Coin) {
        // The coin path completes at once: it deducts the price by passing its negation through
        // FaLaoHuHang.JiaFaLao to JiaJinB, shows the reward, and posts a notification so the
        // footer assets refresh.
        if (HuoBiDataService.GetCoinCount() >= GetEventAddInfo(ItemID).bonus_getwayprice) {
          HuoBiDataService.JiaJinB(FaLaoHuHang.JiaFaLao(-System.Convert.ToInt32(GetEventAddInfo(ItemID).bonus_getwayprice)), "JinxEventDetailAddition", "EventDressBuy");
          Success = 1;
          JinxReward _rewardData = new JinxReward();
          // The reward type swaps the first letter for "w", so "W5" or "w5" becomes "w5".
          _rewardData.rewardType = "w" + ItemID.Substring(1, ItemID.Length - 1);
          _rewardData.rewardCount = 1;
          // The coroutine is started by name, which lets StopCoroutine cancel a still-pending
          // reward display before a new one starts.
          StopCoroutine("DelayshowReward");
          StartCoroutine("DelayshowReward", _rewardData);
          NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);
          mAudioService.PlayYinXiao("SFX_IngameTool_Disappear");
          mAudioService.PlayYinXiao("SFX_Appearance_Get");
          int gouMaiZuoLuoId = int.Parse(ItemID.Substring(1, ItemID.Length - 1));
          int ownMaxAtkPower = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetOwnMaxLevelZuoLuo().MeiLi);
          int gouMaiAtkPower = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(gouMaiZuoLuoId).MeiLi);
          // The bought ZuoLuo becomes the default only if its decoded MeiLi is higher than that of
          // the strongest one already owned.
          if ((ownMaxAtkPower < gouMaiAtkPower)) {
            JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().SetDefaultWeaponAndIsNotNew(gouMaiZuoLuoId);
          }
          FlurryStatisticsGame.Coin_Use_Way_BuyEventBonus(GetEventAddInfo(ItemID).bonus_getwayprice);
          FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(ItemID).event_id, ItemID, bonus_getway, Success);
        } else {
          if (CanPay) {
            // When the player can pay, a coin sale window opens; its success callback closes the
            // window and calls EventDressBuy again with the same id, which re-runs the balance
            // check.
            JinxCommonPopup.jinxCommonPopupInstance.ShowJinBiSaleWindow(() => {
              JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
              EventDressBuy(ItemID);
            }, CloseShowBuyCoinAndroidHomeFun);
          } else {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupNeedMoreGold();
          }
        }
      } else if (bonus_getway == (int)ItemBuyType.AD) {
        // The first callback plays a real ad through WatchADGetEquip; the second grants the item
        // at once with WatchSuccess(true).
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() => {
          StopCoroutine("WatchADGetEquip");
          StartCoroutine("WatchADGetEquip");
        }, () => {
          WatchSuccess(true);
        }, null, false, null);
      } else if (bonus_getway == (int)ItemBuyType.RMB) {
        string Realtype = JinxBillingService.SharedJinxBillingService.GetPurchaseStringByPrice(GetEventAddInfo(ItemID).bonus_getwayprice);
        JinxBillingService.SharedJinxBillingService.YouDianDonxi(Realtype, (backcommitItemid) => {
          // The payment is accepted only if the callback returns the same purchase string that was
          // requested; a mismatch goes to ShowYouCHEATme and grants nothing.
          if (backcommitItemid != Realtype) {
            GameGate.sharedInstance.ShowYouCHEATme("DianQuanChengGongHuiDiao===" + Realtype + "===" + backcommitItemid);
          } else {
            FlurryStatisticsGame.DianQuan_DianQuanZhiFu(Realtype, "JinxEventDetailAddition", "EventDressBuy");
            ZuoYiGeShaBi();
          }
        }, (dianQuanMsg) => {
          // The fallback RMB payment is accepted only when the local fee record for the purchase
          // string exists and its goodsCode equals the returned id; otherwise PayFail runs.
          JinxBillingService.SharedJinxBillingService.YouDianDonXiRMB(Realtype, (ChengGongItemId) => {
            LocDBFeeCharging feeChargingCheckData = LocDBFeeChargingOpt.instance.getFee(Realtype);
            if ((feeChargingCheckData == null || !feeChargingCheckData.goodsCode.Equals(ChengGongItemId))) {
              GameGate.sharedInstance.ShowYouCHEATme("ChengGongHuiDiao===" + Realtype + "===" + ChengGongItemId);
              PayFail();
            } else {
              FlurryStatisticsGame.GaoChengGGetReward(ChengGongItemId, "JinxEventDetailAddition", "EventDressBuy");
              ZuoYiGeShaBi();
            }
          }, PayFail);
          FlurryStatisticsGame.PurchaseInfo(Realtype, "JinxEventDetailAddition", "EventDressBuy");
        });
      } else if (bonus_getway == (int)ItemBuyType.UnLockByXinWen) {
        // Items unlocked by XinWen can't be bought here; the click only shows the unlock hint from
        // ShowunlockEquipmentTips.
        ShowUnlcokReasonPop(ShowunlockEquipmentTips(GetEventAddInfo(ItemID)));
      } else if (bonus_getway == (int)ItemBuyType.TryEqiup) {
        JinxCommonPopup.jinxCommonPopupInstance.ShowGuangGaoJuanWindows(() => {
          StopCoroutine("WatchADGetTryClothAddtion");
          StartCoroutine("WatchADGetTryClothAddtion");
        }, TryClothWatchSuccess, null);
      }
      // Runs right away, before any asynchronous outcome; the paths that grant an item refresh the
      // label again themselves.
      RefreshAddtionInfo();
      // Success is 1 here only when the coin purchase finished synchronously; every other path
      // still has the 0 set at the start of this method.
      FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(ItemID).event_id, ItemID, bonus_getway, Success);
    }
    /// <summary>
    /// Freezes buttons and shows the loading indicator for SDKADTotalManager.ADwaitTime before the
    /// ad, then unfreezes and plays it; success starts the trial.
    /// </summary>
    private System.Collections.IEnumerator WatchADGetTryClothAddtion() {
      MyButton.isFreeze = true;
      JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
      yield return new UnityEngine.WaitForSeconds(SDKADTotalManager.ADwaitTime);
      JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
      MyButton.isFreeze = false;
      SDKADTotalManager.sharedInstance.ShowAd(TryClothWatchSuccess, WatchFails, ADWeiZhi.EventAddtion);
    }
    /// <summary>
    /// Same wait as the trial coroutine, but success grants the item through WatchSuccess(false),
    /// and ad start is logged through OnStartPlayAd.
    /// </summary>
    private System.Collections.IEnumerator WatchADGetEquip() {
      MyButton.isFreeze = true;
      JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
      yield return new UnityEngine.WaitForSeconds(SDKADTotalManager.ADwaitTime);
      JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
      MyButton.isFreeze = false;
      FlurryStatisticsGame.WatchAD_EventAdditionEquip(false);
      SDKADTotalManager.sharedInstance.ShowAd(() => {
        WatchSuccess(false);
      }, WatchFails, ADWeiZhi.EventAddtion, 0, () => {
        OnStartPlayAd();
      });
    }
    /// <summary>
    /// When the item was granted without playing an ad, step 0 is logged here, since OnStartPlayAd
    /// only runs when an ad actually starts.
    /// </summary>
    private void WatchSuccess(bool isUseJuan) {
      if (isUseJuan) {
        FlurryWatchAd(0, true);
      }
      FlurryWatchAd(1, isUseJuan);
      FlurryStatisticsGame.WatchAD_EventAdditionEquip(true);
      Success = 1;
      int bonus_getway = GetEventAddInfo(addItemID).bonus_getway;
      JinxReward _rewardData = new JinxReward();
      _rewardData.rewardType = addItemID;
      _rewardData.rewardCount = 1;
      StopCoroutine("DelayshowReward");
      StartCoroutine("DelayshowReward", _rewardData);
      FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(addItemID).event_id, addItemID, bonus_getway, Success);
    }
    /// <summary>
    /// Starts a timed trial: the expiry is the decoded server time plus limitTimeSecond, stored in
    /// ticks under the same event-plus-bonus key that SetAddtionicon checks. The item is then
    /// updated to the not-owned, in-trial state, and its bonus is added to the total.
    /// </summary>
    private void TryClothWatchSuccess() {
      Success = 1;
      int bonus_getway = GetEventAddInfo(addItemID).bonus_getway;
      int limitTimerSceond = limitTimeSecond;
      // The server time is decoded with FaLaoHuHang.JieFaLaoChang and treated as DateTime ticks
      // before the seconds are added.
      System.DateTime _TempTime = new System.DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime())).AddSeconds(limitTimerSceond);
      string _EventID = GetEventAddInfo(addItemID).event_id.ToString() + GetEventAddInfo(addItemID).bonus_id;
      JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetTryEventAddtionTime(_EventID, _TempTime.Ticks);
      GetAddItemJinxEventAddtionItemController(addItemID).SetButtonZhuangtai(false, bonus_getway, GetEventAddInfo(addItemID).bonus_value, _EventID);
      GetAddItemJinxEventAddtionItemController(addItemID).SetAddtionInfo(GetEventAddInfo(addItemID).bonus_value.ToString(), GetEventAddInfo(addItemID).bonus_modol);
      GetAddItemJinxEventAddtionItemController(addItemID).SetAdditionItemBg(true, true, IsYestoday);
      GetAddItemJinxEventAddtionItemController(addItemID).SetOffMessege(GetAddItemOffMessage(GetEventAddInfo(addItemID).bonus_id), bonus_getway, true);
      GetAddItemJinxEventAddtionItemController(addItemID).SetYuanjia(GetYuanJiaMessage(GetEventAddInfo(addItemID).bonus_id), bonus_getway, true);
      totalAdditionSUM += int.Parse(GetEventAddInfo(addItemID).bonus_value);
      RefreshAddtionInfo();
      FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(addItemID).event_id, addItemID, bonus_getway, Success);
    }
    private void FlurryWatchAd(int step, bool ifAdCoin) {
      FlurryStatisticsGame.FlurryWatchAd(step, "广告获取赛事加成装备", ifAdCoin);
    }
    private void OnStartPlayAd() {
      FlurryWatchAd(0, false);
    }
    /// <summary>
    /// Called when an ad fails; it only logs the attempt with Success 0 and leaves the item
    /// unchanged.
    /// </summary>
    private void WatchFails(string msg = "") {
      int Goumaicishu = GetEventAddInfo(addItemID).bonus_getway;
      Success = 0;
      FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(addItemID).event_id, addItemID, Goumaicishu, Success);
    }
    /// <summary>
    /// Completes a verified real-money purchase by scheduling the reward display for the stored
    /// addItemID.
    /// </summary>
    public void ZuoYiGeShaBi() {
      Success = 1;
      JinxReward _rewardData = new JinxReward();
      _rewardData.rewardType = addItemID;
      _rewardData.rewardCount = 1;
      StopCoroutine("DelayshowReward");
      StartCoroutine("DelayshowReward", _rewardData);
      FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(addItemID).event_id, addItemID, GetEventAddInfo(addItemID).bonus_getway, Success);
    }
    /// <summary>
    /// Shows the payment-failed popup and logs the attempt with Success 0; the item stays
    /// unchanged.
    /// </summary>
    public void PayFail(string payType = "") {
      JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupPayFailed();
      Success = 0;
      FlurryStatisticsGame.Eventdeatil_Click_Buy_AddtionEquip(GetEventAddInfo(addItemID).event_id, addItemID, GetEventAddInfo(addItemID).bonus_getway, Success);
    }
    /// <summary>
    /// Updates the item to the owned state, adds its bonus to the total and refreshes the label
    /// right away. It then blocks buttons for 0.2 seconds before showing the reward.
    /// </summary>
    private System.Collections.IEnumerator DelayshowReward(JinxReward _TempReward) {
      string _EventID = GetEventAddInfo(addItemID).event_id.ToString() + GetEventAddInfo(addItemID).bonus_id;
      int Goumaicishu = GetEventAddInfo(addItemID).bonus_getway;
      GetAddItemJinxEventAddtionItemController(addItemID).SetButtonZhuangtai(true, Goumaicishu, GetEventAddInfo(addItemID).bonus_value, _EventID);
      GetAddItemJinxEventAddtionItemController(addItemID).SetAddtionInfo(GetEventAddInfo(addItemID).bonus_value.ToString(), GetEventAddInfo(addItemID).bonus_modol);
      GetAddItemJinxEventAddtionItemController(addItemID).SetAdditionItemBg(true, false, IsYestoday);
      GetAddItemJinxEventAddtionItemController(addItemID).SetOffMessege(GetAddItemOffMessage(GetEventAddInfo(addItemID).bonus_id), Goumaicishu, true);
      GetAddItemJinxEventAddtionItemController(addItemID).SetYuanjia(GetYuanJiaMessage(GetEventAddInfo(addItemID).bonus_id), Goumaicishu, true);
      totalAdditionSUM += int.Parse(GetEventAddInfo(addItemID).bonus_value);
      RefreshAddtionInfo();
      MyButton.isFreeze = true;
      yield return new UnityEngine.WaitForSeconds(0.2f);
      MyButton.isFreeze = false;
      chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(_TempReward, null, GetRewardWay.Normal);
    }
    /// <summary>
    /// Marks the addition as active under the event-plus-bonus key, then rebuilds that item's view
    /// with SetAddtionicon and refreshes the label.
    /// </summary>
    private void EquipmentTargetPart(string typeId) {
      string targetJieFaLaoChangId = GetEventAddInfo(typeId).event_id.ToString() + typeId;
      JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().SetAddtionEquipJihuo(true, targetJieFaLaoChangId);
      SetAddtionicon(GetEventAddInfo(typeId), GetAddItemJinxEventAddtionItemController(typeId));
      RefreshAddtionInfo();
    }
    public void SetCloseShowBuyCoinAndroidHomeCallBack(System.Action CallBack) {
      CloseShowBuyCoinAndroidHomeCallBack = CallBack;
    }
    /// <summary>
    /// Passed to the coin sale window as its close handler; hands the callback stored by
    /// SetCloseShowBuyCoinAndroidHomeCallBack to QiXunADManager.
    /// </summary>
    private void CloseShowBuyCoinAndroidHomeFun() {
      QiXunADManager.SetonClickAndBackBth(CloseShowBuyCoinAndroidHomeCallBack);
    }
}
