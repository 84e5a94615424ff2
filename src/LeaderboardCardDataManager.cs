/*
 * Builds the runtime card data from LeaderboardCardConfigService and adds per-player state stored
 * through LeaderboardCardDataService: which cards are owned, which are marked new, and which card
 * is in use. InitDataManager must run before any getter, and its steps run in a fixed order. The
 * new-card flag and the in-use card are BindableProperty values, so views subscribe through the
 * Register and Unregister methods. Each setter updates memory and then the service, passing
 * isFlush along.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardCardDataManager
{
    /// <summary>
    /// Every configured card keyed by UniqueId, including cards left out of the list below.
    /// </summary>
    private Dictionary<string, LeaderboardCardData> allLeaderboardCardDatas;
    /// <summary>
    /// Only the cards that were visible when the data was built. It is filled in
    /// InitLeaderboardCardData alone and is not rebuilt when ownership changes later.
    /// </summary>
    private List<LeaderboardCardData> LeaderboardCardDatas;
    private HashSet<string> NewCardList;
    private BindableProperty<bool> haveNewCard;
    private BindableProperty<LeaderboardCardData> defaultCardData; //默认形象的卡片

    public void InitDataManager()
    {
        InitNewKaList();
        // InitDefaultCardData looks cards up in the dictionary built by this step, so it has to
        // run after it.
        InitLeaderboardCardData();
        InitDefaultCardData();
    }

    #region GameData
    public List<LeaderboardCardData> GetLeaderboardCardDatas()
    {
        if (LeaderboardCardDatas == null)
        {
            Debug.LogError("未初始化数据");
        }
        return LeaderboardCardDatas;
    }
    /// <summary>
    /// Returns null for a null or empty id and for an id that is not among the configured cards.
    /// </summary>
    public LeaderboardCardData GetLeaderboardCardData(string uniqueId)
    {
        if (string.IsNullOrEmpty(uniqueId))
        {
            return null;
        }

        if (allLeaderboardCardDatas == null)
        {
            Debug.LogError("未初始化数据");
        }
        return allLeaderboardCardDatas.GetValueOrDefault(uniqueId, null);
    }
    
    /// <summary>
    /// The saved id is accepted only when the card exists and its decoded IsOwn equals its UniqueId
    /// followed by _8888. Otherwise this returns null, so a saved but unowned card is not returned.
    /// </summary>
    public LeaderboardCardData GetDefaultLeaderboardCardData()
    {
        string cardId = LeaderboardCardDataService.GetCurUsedCardId();
        if (!string.IsNullOrEmpty(cardId))
        {
            LeaderboardCardData data = GetLeaderboardCardData(cardId);

            if (data != null && FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888"))
            {
                return data;
            }
        }
        
        return null;
    }
    /// <summary>
    /// Passing null stores an empty id and sets the bound property to null.
    /// </summary>
    public void SetDefaultLeaderboardCardData(LeaderboardCardData data, bool isFlush = true)
    {
        LeaderboardCardDataService.SetCurUsedCardId(data == null ? "" : data.UniqueId, isFlush);
        defaultCardData.Value = data;
    }
    /// <summary>
    /// Returns early when the value is unchanged, so a repeated call causes no service write.
    /// </summary>
    public void SetLeaderboardCardIsOwn(LeaderboardCardData data, string isOwn, bool isFlush = true)
    {
        if (data.IsOwn == isOwn)
        {
            return;
        }

        data.IsOwn = isOwn;
        LeaderboardCardDataService.SetIsOwnCard(data.UniqueId, isOwn, isFlush);
    }
    public bool GetIsNewCard(LeaderboardCardData data)
    {
        return NewCardList.Contains(data.UniqueId);
    }
    /// <summary>
    /// Set semantics make repeated adds or removes harmless. The whole set is saved as one
    /// ';'-joined string in set order, e.g. ids a and b become a;b.
    /// </summary>
    public void SetIsNewCard(LeaderboardCardData data, bool isNew, bool isFlush = true)
    {
        if (isNew)
        {
            NewCardList.Add(data.UniqueId);
        }
        else
        {
            NewCardList.Remove(data.UniqueId);
        }
        haveNewCard.Value = NewCardList.Count > 0;
        LeaderboardCardDataService.SetIsNewCardList(string.Join(";", NewCardList), isFlush);
    }
    public void RegisterHaveNewCard(BindablePropertyValueChangeDelegate<bool>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = false)
    {
        haveNewCard.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterHaveNewCard(BindablePropertyValueChangeDelegate<bool>.CallBack callBack)
    {
        haveNewCard.RemoveEvent(callBack);
    }
    #endregion


    #region Private

    private void InitNewKaList()
    {
        haveNewCard = new BindableProperty<bool>(true, false);
        NewCardList = new HashSet<string>();
        // Empty pieces are dropped, so a stored empty string gives an empty set and a;;b gives {a,
        // b}.
        string[] ids = LeaderboardCardDataService.GetIsNewCardList().Split(";");
        for (int i = 0; i < ids.Length; i++)
        {
            if (!string.IsNullOrEmpty(ids[i]))
            {
                NewCardList.Add(ids[i]);
            }
        }
        haveNewCard.Value = NewCardList.Count > 0;
    }
    private void InitLeaderboardCardData()
    {
        allLeaderboardCardDatas = new Dictionary<string, LeaderboardCardData>();
        LeaderboardCardDatas = new List<LeaderboardCardData>();

        List<LeaderboardCardConfig> configs = LeaderboardCardConfigService.ShareSingleTon.GetLeaderboardCardConfigs();
        for (int i = 0; i < configs.Count; i++)
        {
            var config = configs[i];
            LeaderboardCardData data;
            // A UniqueId repeated in the config reuses the first data object, and its ownership is
            // read again from the service each time.
            if (!allLeaderboardCardDatas.TryGetValue(config.UniqueId, out data))
            {
                data = new LeaderboardCardData(config);
                allLeaderboardCardDatas.Add(data.UniqueId, data);
            }
            data.IsOwn = LeaderboardCardDataService.GetIsOwnCard(data.UniqueId);

            // Cards flagged ShowByOwn enter the list only when IsOwnForSort is true; all other
            // cards always enter it.
            if (!data.ShowByOwn || data.IsOwnForSort)
            {
                LeaderboardCardDatas.Add(data);
            }
        }
    }

    private void InitDefaultCardData()
    {
        // Uses the same acceptance rule as GetDefaultLeaderboardCardData; when the rule fails, the
        // property stays null.
        defaultCardData = new BindableProperty<LeaderboardCardData>(true, null);
        string cardId = LeaderboardCardDataService.GetCurUsedCardId();
        if (!string.IsNullOrEmpty(cardId))
        {
            LeaderboardCardData data = GetLeaderboardCardData(cardId);

            if (data != null && FaLaoHuHang.JieFaLaoZi(data.IsOwn).Equals(data.UniqueId + "_8888"))
            {
                defaultCardData.Value = data;
            }
        }
    }
    public void RegisterDefaultCardData(BindablePropertyValueChangeDelegate<LeaderboardCardData>.CallBack callBack, int invokeTimes = -1, bool invokeOnAdded = false)
    {
        defaultCardData.AddEvent(callBack, invokeTimes, invokeOnAdded);
    }
    public void UnregisterDefaultCardData(BindablePropertyValueChangeDelegate<LeaderboardCardData>.CallBack callBack)
    {
        defaultCardData.RemoveEvent(callBack);
    }
    #endregion
}
