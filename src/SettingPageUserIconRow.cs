/*
 * Holds one row of icon slot views. InitRow gives the page callbacks to each slot once, and
 * ResetRewardRow later clears every slot and fills slots in order from the given icons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingPageUserIconRow : MonoBehaviour
{
    [SerializeField] private List<SettingPageUserIconListItemUIViewModel> itemList;

    /// <summary>
    /// Number of slot views, or 0 when no list is assigned; the list manager uses it as the number
    /// of icons per row.
    /// </summary>
    public int ItemCount => itemList?.Count ?? 0;
    public int RealRowIndex { get; private set; }

    public void InitRow(Action<UserIcon> equipIconCallBack, Action moveOutSettingPage, Action moveInSettingPage, Action buySuccCallBack)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetCallback(equipIconCallBack,moveOutSettingPage, moveInSettingPage, buySuccCallBack);
        }
    }
    public void ResetRewardRow(int realIndex, List<UserIcon> configs)
    {
        // Icons beyond the slot count only log an error and are never shown.
        if (itemList.Count < configs.Count)
        {
            Debug.LogError("传入的配置表列表数量超出了Item的数量");
        }
        // Stored so the list manager can later refill this row with the same data index.
        RealRowIndex = realIndex;
        SettingPageUserIconListItemUIViewModel item;
        var Len = configs.Count;
        for (var i = 0; i < itemList.Count; i++)
        {
            item = itemList[i];
            // Each slot is reset first, so slots past the icon count stay cleared.
            item.Reset();
            if (i >= Len)
            {
                continue;
            }
            item.SetUserIcon(configs[i]);
            item.ShowView();
        }
    }
}
