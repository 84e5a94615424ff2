/*
 * Converts a HeiMaoBi balance into BaiMaoBi in whole units of 1000. Between InitHeiXiBaiWindow and
 * OnCloseEvent it listens for count changes, keeps the number of available units, and shows their
 * cost and yield. ShowHeiXiBaiWindow opens only when at least one unit is available; otherwise it
 * shows a tip. ClickChangeBaiMaoBi exchanges through the data manager, shows any gained reward,
 * then closes, which runs the stored close callback once.
 */
using System;
using BrireRel;
using UnityEngine;

public class XunBaoHeiXiBaiWindow : MonoBehaviour
{
    [SerializeField] private UILabel labCostHeiMaoBiCount = null;
    [SerializeField] private UILabel labGetBaiMaoBiCount = null;

    private XunBaoDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager(); }
    }

    private System.Action mOnCloseWindow;
    /// <summary>
    /// Whole units the current balance allows, set by OnChangeHeiMaoBi; it stays 0 until the first
    /// count change arrives.
    /// </summary>
    private long mChangeCount;

    public void InitHeiXiBaiWindow()
    {
        dataManager.RegisterHeiMaoBiCountEvent(OnChangeHeiMaoBi);
    }

    public void OnCloseEvent()
    {
        dataManager.UnregisterHeiMaoBiCountEvent(OnChangeHeiMaoBi);
    }

    public void ShowHeiXiBaiWindow(Action onCloseWindow)
    {
        if(mChangeCount>0)
        {
            mOnCloseWindow = onCloseWindow;
            gameObject.SetActive(true);
        }else 
        {
            var tipID = "BlackMaoBiBuZhuTips";
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(tipID);
        }
    }

    public void CloseHeiXiBaiWindow()
    {
        gameObject.SetActive(false);
        if(mOnCloseWindow != null)
        {
            mOnCloseWindow();
            // Cleared after the call, so a later close without a new Show does not run it again.
            mOnCloseWindow = null;
        }
    }

    #region HeiXiBai
    private void OnChangeHeiMaoBi(long count)
    {
        // Integer division drops the remainder: 2500 gives 2 units, so the cost label shows
        // GetUnitString(2000) and the gain label shows 2.
        mChangeCount = count / 1000L;
        labCostHeiMaoBiCount.SetTextEx(GetUnitString(mChangeCount * 1000));
        labGetBaiMaoBiCount.SetTextEx(mChangeCount);
    }

    private void ClickChangeBaiMaoBi()
    {
        var changeCount = dataManager.HeiMaoChangeToBaiMao("XunBaoHeiXiBaiWindow", "ClickChangeBaiMaoBi");
        // The reward popup appears only for a positive exchange, and the count is cast from long
        // to int.
        if (changeCount > 0)
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(new JinxReward() { rewardType = dataManager.GetBaiMaoBiGoodsInfo().goodListID, rewardCount = (int)changeCount }, null, GetRewardWay.Normal);

        CloseHeiXiBaiWindow();
    }
    #endregion
    /// <summary>
    /// Picks a suffix by size. Values under 1000 stay plain digits. Under a million they are
    /// divided by 1000, formatted F0 and given " k". Under a billion they are divided by a million,
    /// formatted F3 and given " m"; larger values are divided by a billion with F3 and " b". For
    /// 2500000 the scaled 2.5 is formatted with F3 and suffixed " m".
    /// </summary>
    private string GetUnitString(long temp)
    {
        string unitStr;
        double thousand = 1000f;
        if (temp < thousand) { unitStr = temp + ""; }
        else
        {
            double million = thousand * thousand;
            if (temp < million)
            {
                var scaled = (double)temp / thousand;
                unitStr = floatTool.ToStringEX(scaled, "F0") + " k";
            }
            else
            {
                double billion = million * thousand;
                if (temp < billion)
                {

                    var scaled = (double)temp / million;
                    unitStr = floatTool.ToStringEX(scaled, "F3") + " m";
                }
                else
                {
                    var scaled = (double)temp / billion;
                    unitStr = floatTool.ToStringEX(scaled, "F3") + " b";
                }
            }
        }
        return unitStr;
    }

}
