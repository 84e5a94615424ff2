/*
 * Sets up the lucky number event page: the number display, the chain of reward items, the roll
 * buttons, the one-click buy window, the back button and two countdowns. The item views are linked
 * into a list through NextItem, and curItemVM points at the first reward the player does not own
 * yet. A successful award moves curItemVM one step along, and a one-click purchase walks it to the
 * end. The back-button handler is swapped between closing the page, closing the roll-failed tip
 * and closing the one-click window. SetAndBackBtn restores the page handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class LuckyNumberManager : MonoBehaviour
{
    private LuckyNumberHDDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetLuckyNumberHDDataManager(); } }
    [SerializeField]
    private Transform trafsItemParent;
    [SerializeField]
    private LuckyNumberUIViewModel numberVM;
    [SerializeField]
    private LuckyNumberYiJianWindow yiJianWindow;
    [SerializeField]
    private LuckyNumberButtonContorlModel btnControl;
    [SerializeField]
    private GameObject gobjRollFailedTips;
    [SerializeField]
    private DaoJishiTool chouJiangDaoJiShi;
    [SerializeField]
    private TongYongYuLanButton weaponYuLanBtn;
    [SerializeField]
    private ScreenshotAndShareBtn shareBtn;
    [SerializeField]
    [FormerlySerializedAs("eventFinishDaoJiShiTool")]
    private DaoJishiTool eventCloseDaoJiShiTool;

    private Action mOnCloseWindow;
    private LuckyNumberItemUIViewModel curItemVM;

    #region 初步页面设置
    public void ShowLuckyNumberHuoDong(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        InitNumberVM();
        InitItemList();
        InitBtnControl();
        InitYiJianWindow();
        SetAndBackBtn();
        SetNextDateDaoJiShi();
        SetEventCloseDaoJiShi();
    }

    private void SetAndBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseLuckyNumberHuoDong);
    }


    private void CloseLuckyNumberHuoDong()
    {
        // Closing is refused while a roll is running. Otherwise the callback runs and the whole
        // page object is destroyed.
        if (btnControl.IsOnRoll.Value == true)
        {
            return;
        }
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
    }


    private void InitNumberVM()
    {
        numberVM.InitNumberVM(OnStartCheckFaJiang);
        numberVM.ShowView();
    }
    
    private void InitItemList()
    {
        LuckyNumberItemUIViewModel curNextItemVM = null;
        List<LuckyNumberItemConfig> itemConfigList = dataManager.GetItemConfigs();
        // Links each child to the one before it through NextItem, unless that link is already set,
        // in which case the child starts a new run. Children beyond the config count are hidden,
        // but they still take part in the linking.
        for (int i = 0; i < trafsItemParent.childCount; i++)
        {
            if (curNextItemVM != null && curNextItemVM.NextItem == null)
            {
                curNextItemVM.NextItem = trafsItemParent.GetChild(i).GetComponent<LuckyNumberItemUIViewModel>();
                curNextItemVM = curNextItemVM.NextItem;
            }
            else
            {
                curNextItemVM = trafsItemParent.GetChild(i).GetComponent<LuckyNumberItemUIViewModel>();
            }
            if (i < itemConfigList.Count)
            {
                JinxReward reward = new JinxReward()
                {
                    rewardType = (FaLaoHuHang.JieFaLaoZi(itemConfigList[i].JiangLiType)),
                    rewardCount = 1 };
                bool havingItem = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(reward, false);
                curNextItemVM.SetIsOwn(havingItem);
                bool isNow = false;
                // Only the first unowned reward becomes current. With configs owned, owned,
                // unowned, unowned, the third one gets isNow and the fourth does not.
                if (havingItem == false && curItemVM == null)
                {
                    curItemVM = curNextItemVM;
                    isNow = true;
                }
                curNextItemVM.SetIsNow(isNow);
                curNextItemVM.ShowView();
            }
            else
            {
                curNextItemVM.HideView();
            }
        }
    }

    private void InitBtnControl()
    {
        btnControl.InitLuckyNumberButton(OnStartRollNumber, OnStopRollNumber);
    }

    private void InitYiJianWindow()
    {
        yiJianWindow.InitWindow(YiJianBuySuccess);
    }
    #endregion

    private void OnStartRollNumber(float time, int number)
    {
        // While the number rolls, weapon preview, the share button and automatic screenshot share
        // popups are turned off. OnStopRollNumber turns them back on.
        numberVM.StartRollNumber(time, number);
        weaponYuLanBtn.SetCanYuLan(false);
        shareBtn.SetCanUseBtn(false);
        ScreenshotTool.SetCanAutoPopupShareWindow(false);
    }

    private void OnStopRollNumber()
    {
        numberVM.ForceStopRollNumber();
        weaponYuLanBtn.SetCanYuLan(true);
        shareBtn.SetCanUseBtn(true);
        ScreenshotTool.SetCanAutoPopupShareWindow(true);
    }

    /// <summary>
    /// Given to numberVM as its callback. The award check result comes back through
    /// OnFinishFaJiang.
    /// </summary>
    private void OnStartCheckFaJiang()
    {
        chestPlayingUIManager.chestPlayingUIManagerInstance.CheckNeedFaJiang(OnFinishFaJiang);
    }

    private void OnFinishFaJiang(bool success)
    {
        if (success)
        {
            // A successful award marks the current item owned, moves the current marker to
            // NextItem and refreshes today's lucky number.
            RefreshToNextItem();
            numberVM.RefreshJinRiXingYunShuZi();
        }
        else
        {
            ShowRollFailedTip();
        }
    }

    private void RefreshToNextItem()
    {
        curItemVM.SetIsOwn(true);
        curItemVM.SetIsNow(false);
        curItemVM = curItemVM.NextItem;
        if (curItemVM != null)
        {
            curItemVM.SetIsNow(true);
        }
    }

    #region 抽奖结束点开e事相关
    private void ShowRollFailedTip()
    {
        gobjRollFailedTips.SetActive(true);
        // The back button closes this tip while it is visible. CloseRollFailedTip then gives the
        // back button back to the page.
        AlneNorADManager.SetonClickAndBackBth(CloseRollFailedTip);
    }


    private void CloseRollFailedTip()
    {
        gobjRollFailedTips.SetActive(false);
        SetAndBackBtn();
    }


    private void OnClickYiJian()
    {
        if (btnControl.IsOnRoll.Value)
        {
            return;
        }
        // Ignored while rolling. SetAndBackBtn is passed as the close callback so the page gets
        // its back-button handler back afterwards.
        yiJianWindow.ShowWindow(SetAndBackBtn);
    }
    #endregion


    #region 一键全购相关
    private void YiJianBuySuccess()
    {
        //当前以购买尚未拥有
        do
        {
            curItemVM.SetIsOwn(true);
            curItemVM.SetIsNow(false);
            curItemVM = curItemVM.NextItem;
        } while (curItemVM != null);
    }
    #endregion


    private void SetNextDateDaoJiShi()
    {
        if (chouJiangDaoJiShi != null)
        {
            chouJiangDaoJiShi.gameObject.SetActive(false);
            // Counts down to the next server date. The object is hidden while the countdown is
            // armed and shown again afterwards.
            chouJiangDaoJiShi.StartRefreshDaoJiShi(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(), OnFinishDaoJiShi);
            chouJiangDaoJiShi.gameObject.SetActive(true);
        }
    }

    private void OnFinishDaoJiShi()
    {
        btnControl.OnFinishNextDateDaoJiShi();
        numberVM.RefreshJinRiXingYunShuZi();
        // Re-arms the countdown when it ends, so the daily refresh repeats for as long as the page
        // stays open.
        SetNextDateDaoJiShi();
    }

    #region 换品活动的时间判断
    private void SetEventCloseDaoJiShi()
    {
        if (eventCloseDaoJiShiTool != null)
        {
            eventCloseDaoJiShiTool.gameObject.SetActive(false);
            // The event end time goes through FaLaoHuHang.JieFaLaoChang, and the DateTime(long)
            // constructor reads the result as ticks. This countdown has no finish callback.
            DateTime endTime = new DateTime(FaLaoHuHang.JieFaLaoChang(dataManager.GetLuckNumberEndTime()));
            eventCloseDaoJiShiTool.StartRefreshDaoJiShi(endTime, null);
            eventCloseDaoJiShiTool.gameObject.SetActive(true);
        }
    }
    #endregion
}
