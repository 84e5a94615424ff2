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
            mOnCloseWindow = null;
        }
    }

    #region HeiXiBai
    private void OnChangeHeiMaoBi(long count)
    {
        mChangeCount = count / 1000L;
        labCostHeiMaoBiCount.SetTextEx(GetUnitString(mChangeCount * 1000));
        labGetBaiMaoBiCount.SetTextEx(mChangeCount);
    }

    private void ClickChangeBaiMaoBi()
    {
        var changeCount = dataManager.HeiMaoChangeToBaiMao("XunBaoHeiXiBaiWindow", "ClickChangeBaiMaoBi");
        if (changeCount > 0)
            chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(new JinxReward() { rewardType = dataManager.GetBaiMaoBiGoodsInfo().goodListID, rewardCount = (int)changeCount }, null, GetRewardWay.Normal);

        CloseHeiXiBaiWindow();
    }
    #endregion
    private string GetUnitString(long temp)
    {
        string unitStr;
        double unit = 1000f;
        if (temp < unit) { unitStr = temp + ""; }
        else
        {
            double unit2 = unit * unit;
            if (temp < unit2)
            {
                var ddd = (double)temp / unit;
                unitStr = floatTool.ToStringEX(ddd, "F0") + " k";
            }
            else
            {
                double unit3 = unit2 * unit;
                if (temp < unit3)
                {

                    var ddd = (double)temp / unit2;
                    unitStr = floatTool.ToStringEX(ddd, "F3") + " m";
                }
                else
                {
                    var ddd = (double)temp / unit3;
                    unitStr = floatTool.ToStringEX(ddd, "F3") + " b";
                }
            }
        }
        return unitStr;
    }

}
