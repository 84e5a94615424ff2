/*
 * Shows a scrolling list of user icons in rows of fixed width, reusing the row objects that
 * already sit as children of the wrap content. InitUserIconListManager must run first: it collects
 * the rows, gives each one the equip, page-move and purchase callbacks, and hands ResetSingleRow
 * to the wrap content so it can refill rows by index. Icon data comes from the user icon service
 * on every access, so each refill sees the current list and owned count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class SettingPageUserIconListManager : MonoBehaviour
{
    [SerializeField]
    private SettingPageUserIconListWrapContent WrapContent;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UILabel LabOwnCount;


    /// <summary>
    /// Fetched again on each use instead of cached.
    /// </summary>
    private UserIconDataList AllUserIcon => JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconList();

    private List<SettingPageUserIconRow> rows;
    public void InitUserIconListManager(Action<UserIcon> equipIconCallBack, Action moveOutSettingPage, Action moveInSettingPage)
    {
        InitList(equipIconCallBack, moveOutSettingPage, moveInSettingPage);
        WrapContent.InitWrapContent(ResetSingleRow);
    }

    public void ShowUserIconList()
    {
        RefreshWrapContent();
        WrapContent.ResetChildPositions();
        scrollView.ResetPosition();
        // Fills each row by its child position, so right after the reset row i shows the icons
        // starting at i * ItemCount.
        for (int index = 0; index < rows.Count; index++)
        {
            ResetSingleRow(index, rows[index]);
        }
        RefreshUserIconOwnCountLab();
    }


    private void InitList(Action<UserIcon> equipIconCallBack, Action moveOutSettingPage, Action moveInSettingPage)
    {
        rows = new List<SettingPageUserIconRow>();
        Transform checkRoot = WrapContent.transform;
        SettingPageUserIconRow rewardrow;
        for (int i = 0; i < checkRoot.childCount; i++)
        {
            rewardrow = checkRoot.GetChild(i).GetComponent<SettingPageUserIconRow>();
            rewardrow.InitRow(equipIconCallBack, moveOutSettingPage,  moveInSettingPage, OnBuySuccessCallback);
            rows.Add(rewardrow);
        }
    }
    private void RefreshRewardList()
    {
        RefreshWrapContent();
        // Uses the index each row last showed instead of its child position, so row contents
        // update without the positions being reset.
        for (int index = 0; index < rows.Count; index++) ResetSingleRow(rows[index].RealRowIndex, rows[index]);
    }
    private void RefreshWrapContent()
    {
        // Needs at least one row with a nonzero ItemCount. The range covers one index per row of
        // icons: 10 icons at 4 per row give minIndex -(9 / 4) = -2, which makes three indices, and
        // an empty list gives -(-1 / 4) = 0.
        var rowItem = rows[0];
        int itemCount = rowItem.ItemCount;
        var _MinIndex = -((AllUserIcon.Count - 1) / itemCount);
        WrapContent.minIndex = _MinIndex;
        WrapContent.maxIndex = 0;
    }
    private void ResetSingleRow(int index, SettingPageUserIconRow rowItem)
    {
        var itemCount = rowItem.ItemCount;
        // Takes up to itemCount icons starting at index * itemCount and stops at the end of the
        // list. For example, index 2 with 4 per row and 10 icons yields icons 8 and 9.
        var realIndex = index * itemCount;
        var targetIndex = realIndex + itemCount;
        List<UserIcon> CurPageList = new List<UserIcon>();
        for (int Icounter = realIndex, len = AllUserIcon.Count; Icounter < len; Icounter++)
        {
            if (Icounter >= targetIndex) break;
            CurPageList.Add(AllUserIcon[Icounter]);
        }
        rowItem.ResetRewardRow(index, CurPageList);
    }
    public void ResetPosition()
    {
        WrapContent.ResetChildPositions();
        scrollView.ResetPosition();
    }
    private void RefreshUserIconOwnCountLab()
    {
        int TotalCount = AllUserIcon.Count;
        int OwnCount = AllUserIcon.OwnCount;
        string _Content = OwnCount.ToString() + " / " + TotalCount.ToString();
        // Shows owned then total, and swaps the order when GameLanguageIP.isAR is set.
        if (GameLanguageIP.isAR) 
            _Content = TotalCount.ToString() + " / " + OwnCount.ToString();
        LabOwnCount.SetTextEx(_Content);
    }



    /// <summary>
    /// Passed to every item through InitRow, so any purchase refreshes all row contents and the
    /// owned count.
    /// </summary>
    private void OnBuySuccessCallback()
    {
        RefreshRewardList();
        RefreshUserIconOwnCountLab();
    }
}
