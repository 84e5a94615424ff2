/*
 * Shows the leaderboard card picker. At init it collects the item view models under WrapContent
 * and hides itself. Each ShowLeaderboardCardPage call stores the close and change callbacks and
 * refreshes every slot from the data manager. Item clicks toggle the default card in the data
 * manager and report the result.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

 public class LeaderboardCardManager : MonoBehaviour
{
 
    [SerializeField] private Transform WrapContent ;

    private List<LeaderboardCardItemUIViewModel> itemList;

    private System.Action mOnCloseWindow;
    private System.Action<LeaderboardCardData> mOnChangeCard;

     private LeaderboardCardDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager();


    #region 由外部调用这里的方法
    public void InitLeaderboardCardManager()
    {
        InitItemList();
        gameObject.SetActive(false);
    }

    public void ShowLeaderboardCardPage(System.Action onCloseWindow ,System.Action<LeaderboardCardData> onChangeCard)
    {
        mOnCloseWindow = onCloseWindow;
        mOnChangeCard = onChangeCard;
        for (int i = 0; i < itemList.Count; i++)
        {
            ResetItem(i, itemList[i]);
        }
        gameObject.SetActive(true);
    }
    #endregion


    #region 业务功能
    /// <summary>
    /// 初始化列表的元素
    /// </summary>
    private void InitItemList()
    {
        itemList = new List<LeaderboardCardItemUIViewModel>();
        var content = WrapContent.transform;
        // Every child must carry LeaderboardCardItemUIViewModel; a missing one makes GetComponent
        // return null and InitCardItem throw.
        foreach (Transform child in content)
        {
            var item = child.GetComponent<LeaderboardCardItemUIViewModel>();
            item.InitCardItem(OnClickItem);
            itemList.Add(item);
        }
    }

    /// <summary>
    /// 更新列表每一个元素的状态
    /// </summary>
    private void ResetItem(int index, LeaderboardCardItemUIViewModel item)
    {
        bool isShowItem=true;
        var datas = dataManager.GetLeaderboardCardDatas();
        // Slots beyond the data count are hidden, e.g. 10 slots and 6 cards hide slots 6 to 9.
        if (index >= datas.Count)
        {
            item.SetActiveEx(false);
            return;
        }

        item.RefreshLeaderboardCardData(dataManager.GetLeaderboardCardDatas()[index]);
        item.SetActiveEx(isShowItem);
    }
    private void OnClickItem(LeaderboardCardData data)
    {
        // Clicking the card already in use clears the default to null; any other card becomes the
        // default. The callback receives the same value that was stored.
        if (data.Equals(dataManager.GetDefaultLeaderboardCardData()))
        {//点击之前已经是使用中的图鉴 
            dataManager.SetDefaultLeaderboardCardData(null,true);
            mOnChangeCard?.Invoke(null);    
        }
        else
        {//点击之前不是使用中的图鉴
            dataManager.SetDefaultLeaderboardCardData(data,true);
            mOnChangeCard?.Invoke(data);
        }
    }
    private void CloseWindow()
    {
        // The close callback runs before the page deactivates.
        mOnCloseWindow?.Invoke();
        gameObject.SetActive(false);
    }
    #endregion
}
