/*
 * Runs the one-click purchase of every lucky number reward the player does not own yet. InitWindow
 * must run first: it stores the success callback, caches the item views and hides the window.
 * ShowWindow then lists the unowned items with their costs and total. OnClickBuy works the total
 * out again from the configs, checks the balance, deducts the cost and shows the rewards. It then
 * closes the window, which calls the close callback, and runs the success callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class LuckyNumberYiJianWindow : MonoBehaviour
{
    private LuckyNumberHDDataManager dataManager
    { 
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager(); } 
    }

    [SerializeField]
    private Transform trafsItemParent;
    [SerializeField]
    private UILabel labTotalCost;

    private List<LuckyNumberYiJianItemUIView> mItemList;
    private Action mOnCloseWindow;
    private Action mOnYiJianBuySuccess;

#region 窗口窗口显隐
    public void InitWindow(Action onYiJianBuySuccess)
    {
        // Builds the cached view list once, one entry per child of trafsItemParent in child order.
        mOnYiJianBuySuccess = onYiJianBuySuccess;
        mItemList = new List<LuckyNumberYiJianItemUIView>();
        for (int i = 0; i < trafsItemParent.childCount; i++)
        {
            mItemList.Add(trafsItemParent.GetChild(i).GetComponent<LuckyNumberYiJianItemUIView>());
        }
        gameObject.SetActive(false);
    }

    public void ShowWindow(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        gameObject.SetActive(true);
        RefreshItemList();
        SetAndBackBtn();
    }

    private void SetAndBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void CloseWindow()
    {
        mOnCloseWindow?.Invoke();
        gameObject.SetActive(false);
    }
#endregion

    private void RefreshItemList()
    {
        List<LuckyNumberItemConfig> itemConfigList = dataManager.GetItemConfigs();
        int totalCost = 0;
        for (int i = 0; i < mItemList.Count; i++)
        {
            LuckyNumberYiJianItemUIView curItemView = mItemList[i];
            // Views beyond the config count and already-owned items are hidden. Only unowned items
            // add to the total, so costs of 10, 20 and 30 with the second item owned show 40.
            if (i < itemConfigList.Count)
            {
                int cost = FaLaoHuHang.JieFaLaoZheng(itemConfigList[i].YiJianCost);
                curItemView.SetDianQuanCost(cost);
                JinxReward reward = new JinxReward()
                {
                    rewardType = (FaLaoHuHang.JieFaLaoZi(itemConfigList[i].JiangLiType)),
                    rewardCount = 1
                };
                bool havingItem = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(reward, false);
                if (havingItem)
                {
                    curItemView.SetActiveEx(false);
                }
                else
                {
                    curItemView.SetActiveEx(true);
                    totalCost += cost;
                }
            }
            else
            {
                curItemView.SetActiveEx(false);
            }
        }
        labTotalCost.SetTextEx(totalCost);
        // Asks the NGUI grid to lay out again so hidden entries leave no gaps.
        trafsItemParent.GetComponent<UIGrid>().repositionNow = true;
    }

#region 购买的时候扣钱

    private void OnClickBuy() 
    {
        // The cost and item list are rebuilt from the configs instead of reusing the displayed
        // total, so ownership changes since the window opened are counted.
        int totalCost = 0;
        List<LuckyNumberItemConfig> itemConfigList = dataManager.GetItemConfigs();
        List<JinxReward> buyItemList = new List<JinxReward>();
        for (int i = 0; i < itemConfigList.Count; i++)
        {
            
            int cost = FaLaoHuHang.JieFaLaoZheng(itemConfigList[i].YiJianCost);
            JinxReward reward = new JinxReward()
            {
                rewardType = (FaLaoHuHang.JieFaLaoZi(itemConfigList[i].JiangLiType)),
                rewardCount = 1
            };
            bool havingItem = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(reward, false);
            if (havingItem == false)
            {
                totalCost += cost;
                buyItemList.Add(reward);
            }
        }
        // Does nothing when every reward is already owned.
        if (totalCost > 0 && buyItemList.Count > 0)
        {
            string tempUserDianQuanStr = string.Empty;
            int userDianQuan = 0;
            // The balance is read through GetQiaoYeBiC and QiaoGeNiuBi.LianHuaQingWenstr. The
            // current miYAO text is removed before the rest is parsed as an int.
            tempUserDianQuanStr = QiaoGeNiuBi.LianHuaQingWenstr(JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetQiaoYeBiC());

            string miYAO = string.Empty;
            miYAO = JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().GetCurMiYAO();
            userDianQuan = IntTool.Parse(tempUserDianQuanStr.Replace(miYAO,""));

            if (totalCost <= userDianQuan)
            {
                string finalUserIdStr = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                // An empty or "-1" user id logs and returns before anything is deducted.
                if (String.IsNullOrEmpty(finalUserIdStr) || "-1".Equals(finalUserIdStr))
                {
                    Debug.Log("数据错误，UID为空");
                    return;
                }
                // The deduction is the user id followed by the negative total, for example id 123
                // and total 40 give "123-40". That string goes through QiaoGeNiuBi.BoJiBan and is
                // passed to AddQiaoYeBiC.
                string finalToken = QiaoGeNiuBi.BoJiBan(String.Format("{0}{1}", finalUserIdStr, -totalCost));
                JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddQiaoYeBiC(finalToken, "LuckyNumberYiJianWindow", "OnClickBuy");
                
                // The window closes and the manager marks the items owned only after the reward
                // page's callback runs.
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(buyItemList, delegate {
                    CloseWindow();
                    mOnYiJianBuySuccess?.Invoke();
                });
            }
            else 
            {
                // When the balance is too low, the sale window opens and this window stays open.
                // SetAndBackBtn is passed so the back button can close this window again
                // afterwards.
                JinxCommonPopup.jinxCommonPopupInstance.ShowDianQuanSaleWindow(null, SetAndBackBtn);
            }
        }
    } 

    
#endregion

}
