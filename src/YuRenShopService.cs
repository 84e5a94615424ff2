/*
 * Loads two shop tables from the download server and keeps them in memory, and tracks per-player
 * counters in SunnyPlayerPrefs. OnInitService parses the sale table into a list. It parses the
 * exchange table into lists grouped by DuiHuanRewardType and into a lookup keyed by exchange ID.
 * The getters re-run a parser if its collection is still null. The coin balance is stored as a
 * string made by FaLaoHuHang.JiaFaLao, and arithmetic is done on the int that JieFaLaoZheng
 * returns for it. The chest claim count is refilled to YuRenMaxGetTimes by
 * CheckCanGetYuRenChestTimes once a day has passed.
 */
using System;
using System.Collections.Generic;
using PreviewLabs;
using UnityEngine;

public class YuRenShopService : BrireRel.SingleTon<YuRenShopService> {
  // 玉人商店出售的商品
  private IList<JinxYuRenSaleData> mMarketYuRenSaleDataList;
  // 商人兑换的物品
  private IDictionary<DuiHuanRewardType, List<YuRenDuiHuanData>> mYuRenDuiHuanDatas;
  // 商人兑换数据字典
  private IDictionary<string, YuRenDuiHuanData> mYuRenDuiHuanDataDic;

  private string Key_OwnYuRenCount = GMKeys.K_N_YRC;
  private string YUREN_CHOUJIANG_COUNT_KEY => GMKeys.K_YR_CJT;
  private string YUREN_CHOUJIANG_LIANXUZENGJIA_KEY => GMKeys.K_YR_LX;
  private string GET_YUREN_FREECHEST_TIME_KEY => GMKeys.K_T_YR_C;

  private string key_Can_Get_YuRenChest_num => GMKeys.K_YR_CHEST_NUM;
  /// <summary>
  /// Set in OnInitService to the JiaFaLao form of 1. GetCanGetYuRenChestTimes returns it when no
  /// count is stored, and the daily refill writes back its JieFaLaoZheng value.
  /// </summary>
  string YuRenMaxGetTimes = "";//免费可领取最大的次数
  
  private string MARKET_DUIHUAN_OWN_KEY => GMKeys.K_DH_;
  
  private ITimeService gmTime => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
  
  public override void OnInitService() {
    YuRenMaxGetTimes = FaLaoHuHang.JiaFaLao(1);//免费可领取最大的次数
    InitYuRenShopSaleData();
    InitYuRenDuiHuanData();
  }
  private void InitYuRenShopSaleData() {
    mMarketYuRenSaleDataList = new List<JinxYuRenSaleData>();

    string[] YuRenSaleArrs = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketYuRenSale", true).Split('\n');
    // The loop starts at 1, so row 0 is treated as a header and skipped.
    for (int i = 1; i < YuRenSaleArrs.Length; i++) {
      // The first blank row ends parsing, so any rows after it are ignored.
      if (YuRenSaleArrs[i].Trim().Length == 0) {
        break;
      }

      // Columns are read by position after DeleteBlank: ID, reward list, three name/count pairs,
      // cost type, price and real-money value. A row with fewer than eleven pieces throws
      // IndexOutOfRangeException.
      string[] yuRenSaleString = YuRenSaleArrs[i].Split(new[] { '\t', ' ' });
      yuRenSaleString = DeleteStringBlank.DeleteBlank(yuRenSaleString);
      int lineIndex = 0;
      JinxYuRenSaleData jinxYuRenSaleData = new JinxYuRenSaleData();
      jinxYuRenSaleData.SaleID = yuRenSaleString[lineIndex++];
      // The reward column holds semicolon-separated "type,count" items; for example
      // "gold,100;gem,5" gives two rewards.
      jinxYuRenSaleData.YuRenSaleRewardlist = GetRewardList(yuRenSaleString[lineIndex++].Split(';'));
      jinxYuRenSaleData.Reward1Name = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.Reward1count = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.Reward2Name = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.Reward2count = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.Reward3Name = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.Reward3count = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.costType = yuRenSaleString[lineIndex++];
      jinxYuRenSaleData.price = yuRenSaleString[lineIndex++];
      // The last column is read without advancing lineIndex, and any further pieces are ignored.
      jinxYuRenSaleData.realmoneytype = FaLaoHuHang.JiaFaLao(yuRenSaleString[lineIndex]); // 核心金额价格

      mMarketYuRenSaleDataList.Add(jinxYuRenSaleData);
    }
  }
  private void InitYuRenDuiHuanData() {
    mYuRenDuiHuanDatas = new Dictionary<DuiHuanRewardType, List<YuRenDuiHuanData>>();
    mYuRenDuiHuanDataDic = new Dictionary<string, YuRenDuiHuanData>();

    string[] YuRenSaleArrs = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("YuRenDuiHuanData", true).Split('\n');
    for (int i = 1; i < YuRenSaleArrs.Length; i++) {
      if (YuRenSaleArrs[i].Trim().Length == 0) {
        break;
      }

      string[] yuRenSaleString = YuRenSaleArrs[i].Split(new[] { '\t', ' ' });
      yuRenSaleString = DeleteStringBlank.DeleteBlank(yuRenSaleString);
      int lineIndex = 0;
      YuRenDuiHuanData yuRenDuiHuanData = new YuRenDuiHuanData();
      yuRenDuiHuanData.DuiHuanID        = yuRenSaleString[lineIndex++];
      // DuiHuanRewardType.Diamond is passed to EnumGetter as the fallback value for this column.
      var duihuanType                   = BrireRel.EnumGetter<DuiHuanRewardType>.GetEnum(yuRenSaleString[lineIndex++], DuiHuanRewardType.Diamond);
      yuRenDuiHuanData.price            = FaLaoHuHang.JiaFaLao(yuRenSaleString[lineIndex++]);
      // The reward column is "type,count". Only the first two comma pieces are used, and a column
      // without a comma throws.
      string[] rewardArr                = yuRenSaleString[lineIndex].Split(',');
      yuRenDuiHuanData.Reward = new JinxReward() {
        rewardType = rewardArr[0],
        rewardCount = IntTool.Parse(rewardArr[1]),
      };

      // Creates the list for a reward type on its first occurrence, so table order is kept within
      // each type.
      if (!mYuRenDuiHuanDatas.TryGetValue(duihuanType, out var dataList)) {
        dataList = new List<YuRenDuiHuanData>();
        mYuRenDuiHuanDatas.Add(duihuanType, dataList);
      }

      dataList.Add(yuRenDuiHuanData);
      // Dictionary.Add throws on a duplicate DuiHuanID, which leaves both collections filled only
      // up to that row.
      mYuRenDuiHuanDataDic.Add(yuRenDuiHuanData.DuiHuanID, yuRenDuiHuanData);
    }
  }
  
  private List<JinxReward> GetRewardList(string[] arrs) {
    List<JinxReward> rewardlist = new List<JinxReward>();
    int arrLength               = arrs.Length;

    for (int i = 0; i < arrLength; i++) {
      var itemsplit = arrs[i].Split(',');
      // Items without a count or with a count that does not parse are dropped silently; "gold" and
      // "gold,x" yield nothing.
      if (itemsplit.Length >= 2 && IntTool.TryParse(itemsplit[1], out var num)) {
        JinxReward reward = new JinxReward();
        reward.rewardType = itemsplit[0];
        reward.rewardCount = num;
        rewardlist.Add(reward);
      }
    }

    return rewardlist;
  }

  public IList<JinxYuRenSaleData> GetAllYuRenSaleData() {
    if (mMarketYuRenSaleDataList == null) {
      InitYuRenShopSaleData();
    }

    return mMarketYuRenSaleDataList;
  }

  // 小将次数
  public int GetYuRenChouJiangCount() {
    if (!PreviewLabs.SunnyPlayerPrefs.HasKey(YUREN_CHOUJIANG_COUNT_KEY)) {
      return 0;// 玉人默认小酱免费次数
    }
    return PreviewLabs.SunnyPlayerPrefs.GetInt(YUREN_CHOUJIANG_COUNT_KEY);
  }

  public void AddYuRenChouJiangCount(bool needFlush = true) {
    var local = GetYuRenChouJiangCount();
    // At int.MaxValue the difference is 0, so nothing is incremented or written and the count
    // cannot overflow.
    if (int.MaxValue - local > 0) {
      local++;
      PreviewLabs.SunnyPlayerPrefs.SetInt(YUREN_CHOUJIANG_COUNT_KEY, local, needFlush);
    }
  }
  
  // 连续小酱
  public int GetYuRenLianXuXiaoJiang() {
    if (!PreviewLabs.SunnyPlayerPrefs.HasKey(YUREN_CHOUJIANG_LIANXUZENGJIA_KEY)) {
      return 0;
    }
    return PreviewLabs.SunnyPlayerPrefs.GetInt(YUREN_CHOUJIANG_LIANXUZENGJIA_KEY);
  }

  /// <summary>
  /// Overwrites the streak with Times instead of adding to it.
  /// </summary>
  public void SetYuRenLianXuXiaoJiangCount(int Times, bool needFlush = true) {
    PreviewLabs.SunnyPlayerPrefs.SetInt(YUREN_CHOUJIANG_LIANXUZENGJIA_KEY, Times, needFlush);
  }
  
  
  
  // 玉人币数据
  public string GetYuRenCoinCount() {
    // If the new key is missing but the old int key exists, the old value is converted with
    // JiaFaLao, written under the new key and the old key deleted, both flushed. If neither key
    // exists, JiaFaLao(0) is returned and nothing is written.
    if (!PreviewLabs.SunnyPlayerPrefs.HasKey(Key_OwnYuRenCount)) {
      // 数据迁移处理
      if (PreviewLabs.SunnyPlayerPrefs.HasKey(GMKeys.K_TOT_YR_C)) {
        var old = FaLaoHuHang.JiaFaLao(PreviewLabs.SunnyPlayerPrefs.GetInt(GMKeys.K_TOT_YR_C));
        PreviewLabs.SunnyPlayerPrefs.SetString(Key_OwnYuRenCount, old, true);
        PreviewLabs.SunnyPlayerPrefs.DeleteKey(GMKeys.K_TOT_YR_C, true);
        return old;
      } else {
        return FaLaoHuHang.JiaFaLao(0);
      }
    }
    return PreviewLabs.SunnyPlayerPrefs.GetString(Key_OwnYuRenCount);
  }
  public void AddYuRenCoinCount(string delta, string ClassName, string FunName, bool isPlayAudio = true, bool flushNow = false, bool needSaveData = true) {
    // Both strings go through JieFaLaoZheng and are summed, so a negative delta lowers the
    // balance. For example, 10 + 5 is stored as JiaFaLao(15).
    int numDelta = FaLaoHuHang.JieFaLaoZheng(delta);
    int nowNum = FaLaoHuHang.JieFaLaoZheng(GetYuRenCoinCount());
    
    PreviewLabs.SunnyPlayerPrefs.SetString(Key_OwnYuRenCount, FaLaoHuHang.JiaFaLao(numDelta + nowNum), flushNow);
    
    if (isPlayAudio) {
      JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_GetDiamond", 1, false);
    }

    // The user-data save is requested after the local write, so it runs after the new balance is
    // in prefs.
    if (needSaveData) {
      JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
    }
  }
  
  // 新出的商品
  public bool NeedShowSaleNewTips() {
    // True only when the local flag allows it and the advertising service reports a positive
    // count.
    return JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetCanShowYuRenSaleNew() && JinxServiceFactory.SharedJinxServiceFactory().GetAdvertisingCollectionService().GetCanGetYuRenCoinTimes > 0;
  }
  
  // 玉人宝箱次数
  public string GetCanGetYuRenChestTimes() {
    // The stored int is returned in its JiaFaLao form; a missing key yields the daily maximum.
    if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_Can_Get_YuRenChest_num)) {
      return FaLaoHuHang.JiaFaLao(PreviewLabs.SunnyPlayerPrefs.GetInt(key_Can_Get_YuRenChest_num));
    }
    return YuRenMaxGetTimes;
  }

  public void AddCanGetYuRenChestTimes(string jiami) {
    var local = 0;
    // A missing key counts as 0 here, not as the maximum the getter shows. With no key, adding 2
    // stores 2.
    if (PreviewLabs.SunnyPlayerPrefs.HasKey(key_Can_Get_YuRenChest_num)) {
      local = PreviewLabs.SunnyPlayerPrefs.GetInt(key_Can_Get_YuRenChest_num);
    }

    var delta = FaLaoHuHang.JieFaLaoZheng(jiami);
    PreviewLabs.SunnyPlayerPrefs.SetInt(key_Can_Get_YuRenChest_num, local + delta, true);
  }

  public bool CheckCanGetYuRenChestTimes() {
    var distanceDay = gmTime.DistanceDayLastTime(GET_YUREN_FREECHEST_TIME_KEY);
    // Only when at least one day has passed does this refill the count to the maximum and restamp
    // the time, returning true. Otherwise prefs are left as they are.
    if (distanceDay >= 1) {
      PreviewLabs.SunnyPlayerPrefs.SetInt(key_Can_Get_YuRenChest_num, FaLaoHuHang.JieFaLaoZheng(YuRenMaxGetTimes), true);
      gmTime.SetLastDateTime(GET_YUREN_FREECHEST_TIME_KEY, true);
      return true;
    }
    return false;
  }

  #region DuiHuan
  public YuRenDuiHuanData GetNeedMarketDuiHuanData(string DuiHuanID) {
    if (mYuRenDuiHuanDataDic == null) {
      InitYuRenDuiHuanData();
    }

    // Returns null for an ID not in the table.
    if (mYuRenDuiHuanDataDic.TryGetValue(DuiHuanID, out var yuRenDuiHuanData)) {
      return yuRenDuiHuanData;
    }
    return null;
  }
  
  public IList<YuRenDuiHuanData> GetNeedMarketDuiHuanDataByRewardType(DuiHuanRewardType RewardType) {
    if (mYuRenDuiHuanDatas == null) {
      InitYuRenDuiHuanData();
    }

    // An unknown type gets a new empty list that is not stored. A known type returns the stored
    // list itself, so changing it changes the table.
    if (!mYuRenDuiHuanDatas.TryGetValue(RewardType, out var dataList)) {
      dataList = new List<YuRenDuiHuanData>();
    }

    return dataList;
  }

  public bool GetOwnMarketDuiHuanInfoInPrefs(string MarketDuiHuanID) {
    var preffskey = MARKET_DUIHUAN_OWN_KEY + MarketDuiHuanID;
    // A missing key reads as not owned.
    return PreviewLabs.SunnyPlayerPrefs.HasKey(preffskey) && PreviewLabs.SunnyPlayerPrefs.GetBool(preffskey);
  }

  public void SetOwnMarketDuiHuanInfoInPrefs(string MarketDuiHuanID, bool isOwn, bool isFlush = true) {
    PreviewLabs.SunnyPlayerPrefs.SetBool(MARKET_DUIHUAN_OWN_KEY + MarketDuiHuanID, isOwn, isFlush);
  }

  #endregion
  
  
}
