/*
 * Drives a daily sign-in page. On init it builds one item view model per sign-in config and
 * records the configs not yet signed. A bindable today index forwards each change to every item,
 * and a countdown re-reads that index at the next server midnight. Signing today is free, while
 * past days cost diamonds. Both the close button and ClickPiPiGuai follow a sequence chosen by the
 * stored close-page count, and the shared mCanCloseWindow flag (reset on every show) decides
 * whether a click closes the page. An ad window appears once every config is signed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using BrireRel;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class FreeQianDaoUIViewModel : ViewModeBase<FreeQianDaoUIView>
{
  /// <summary>
  /// Countdown tool that RefreshNextDateDaoJiShi restarts for each day.
  /// </summary>
  [SerializeField]
  private DaoJishiToolNoLabel DaoJiShiTool;
  
  
  private List<FreeQianDaoItemUIViewModel> mItemModels;
  /// <summary>
  /// Configs not yet signed; once it is empty, CheckAdWindowShow may show the ad window.
  /// </summary>
  private List<FreeQianDaoConfig> mNotSignConfig;
  /// <summary>
  /// Starts at -1 until AutoRefreshData reads the real index; every change is forwarded to all
  /// items through OnChangeTodayIndex.
  /// </summary>
  private BindableProperty<int> mTodayIndex = new BindableProperty<int>(true, -1);
  private Action mOnCloseWindow;
  
  /// <summary>
  /// Set by the first qualifying click of a close sequence; the next qualifying click then closes
  /// the page. Reset to false in OnReadyShowView.
  /// </summary>
  private bool mCanCloseWindow = false;
  private bool mIsOpeningYingLiu=false;
  private bool mDanMuIsOn = true;
  /// <summary>
  /// These three constants are compared against ClosePageTimes, the stored number of earlier
  /// closes, to pick which click order closes the page; counts of 3 or more use the default
  /// branches.
  /// </summary>
  private const int QUIT_BY_PIPI_BUTTON = 0;
  private const int QUIT_BY_CLOSE_BUTTON = 1;
  private const int QUIT_BY_BOTH = 2;
  /// <summary>
  /// ShowPiPi5 appears only when the close count is exactly 7.
  /// </summary>
  private const int CAN_SHOW_MISS_ME = 7;
  /// <summary>
  /// Click thresholds for the default branch of ClickPiPiGuai. The reward ids are passed to
  /// GetDayIsYiQianDao/SetDayIsYiQianDao so each click reward is granted once.
  /// </summary>
  private const int FIRST_CLICK_REWARD_TIMES = 100;
  private const int SECOND_CLICK_REWARD_TIMES = 200;
  private const int MAX_CLICK_TIMES = 300;
  private const int CLICK_100_REWARD_ID = 998;
  private const int CLICK_200_REWARD_ID = 999;
  
  /// <summary>
  /// Both properties query the services on every access, so ClosePageTimes reflects the increment
  /// made by CloseWindow.
  /// </summary>
  private List<FreeQianDaoConfig> QianDaoConfigs => FreeQianDaoEventConfigService.ShareSingleTon.GetQianDaoConfigs();
  private int ClosePageTimes => JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetClosePageTimes();
  public override void AutoRefreshData()
  {
    mTodayIndex.Value = JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetTodayIndex();
    mUIView.ShowGobjClickCount(false);
    // The click counter is shown only from the third close onward, the same range where
    // ClickPiPiGuai counts clicks.
    if (ClosePageTimes > 2)
    {
      mUIView.ShowGobjClickCount(true);
      mUIView.SetLabClickCount(JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetClickPiPiTimes().ToString());
    }
    if (ClosePageTimes == CAN_SHOW_MISS_ME)
    {
      mUIView.ShowPiPi5();
    }
    CheckAdWindowShow();
    RefreshNextDateDaoJiShi();
    
  }
  
  protected override void OnInite()
  {
    mTodayIndex.AddEvent(OnChangeTodayIndex);
    mUIView.ShowGobjDanMu(mDanMuIsOn);
    
    mItemModels = new List<FreeQianDaoItemUIViewModel>();
    mNotSignConfig = new List<FreeQianDaoConfig>();
    var item_parent = mUIView.GetItemListParent();
    // The first child of the list parent serves as the clone template, so the parent needs at
    // least one child.
    var template = item_parent.GetChild(0).GetComponent<FreeQianDaoItemUIViewModel>();
    // Existing children are reused in order and the template is cloned for the rest. With 3
    // children and 7 configs, children 0-2 are reused and 4 clones are added; children beyond the
    // config count are left as they are.
    for (int i = 0, length = QianDaoConfigs.Count; i < length; i++)
    {
      FreeQianDaoItemUIViewModel item;
      if (i < item_parent.childCount)
      {
        item = item_parent.GetChild(i).GetComponent<FreeQianDaoItemUIViewModel>();
      }
      else
      {
        item = UnityEngine.Object.Instantiate(template, item_parent);
      }
      var config = QianDaoConfigs[i];
      item.SetConfig(config);
      item.SetOnSignCallBack(OnSignCallBack);
      mItemModels.Add(item);
      // Signed state is looked up by ConfigId, the same store the click rewards use with their own
      // ids.
      if (!JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService()
            .GetDayIsYiQianDao(config.ConfigId))
      {
        mNotSignConfig.Add(config);
      }
    }
    // Views are shown only after every item has its config and callback.
    for (int i = 0, length = mItemModels.Count; i < length; i++)
    {
      mItemModels[i].ShowView();
    }

    // Asks the grid to lay out again so the cloned items are positioned.
    item_parent.GetComponent<UIGrid>().repositionNow = true;

    mUIView.ShowCloseButton(true);
    mUIView.HideAllPiPi();
    mUIView.YingLiuShow(false);
  }
  
  /// <summary>
  /// Today signs for free; Past is a make-up sign paid with BuQianCost diamonds. Other statuses do
  /// nothing.
  /// </summary>
  private void OnSignCallBack(FreeQianDaoItemUIViewModel itemModel)
  {
    var config = itemModel.GetConfig();
    switch (itemModel.CurDayStatus.Value)
    {
      case FreeQianDaoItemUIViewModel.DayStatus.Today:
        {
          // The page hides while RealQianDao runs and is shown again in its completion callback,
          // after OnSignSuccess updates the unsigned list.
          mUIView.DoHide();
          itemModel.RealQianDao(() =>
          {
            OnSignSuccess(config);
            mUIView.DoShow();
          });
        }
        break;
      case FreeQianDaoItemUIViewModel.DayStatus.Past:
        //补签
        {
          var buQianCost = config.BuQianCost;
          // Uses >=, so a balance exactly equal to the cost is enough.
          if (JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount()>=buQianCost)
          {
            JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-buQianCost), "FreeQianDaoUIViewModel", "OnSignCallBack");
            mUIView.DoHide();
            itemModel.RealQianDao(() =>
            {
              OnSignSuccess(config);
              mUIView.DoShow();
            });
          }
          else
          {
            // When diamonds are short and payment is possible, the sale window's callback closes
            // it and calls OnSignCallBack again, which re-checks the balance.
            if (GameGate.sharedInstance.CanPay())
            {
              JinxCommonPopup.jinxCommonPopupInstance.ShowZuanShiSaleWindow(() =>
              {
                JinxCommonPopup.jinxCommonPopupInstance.CloseHuoBiSaleWindow();
                OnSignCallBack(itemModel);
              });
            }
            else
            {
              JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
            }
          }
        }
        break;
    }
  }
  
    

  protected override void OnRest()
  {
  }

  protected override void OnReadyShowView()
  {
    // Each show starts the close sequence from its first step.
    mCanCloseWindow = false;
    
    JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_Window_Inform");
    JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().QieHuanBGM("BGM_Awei");
  }
  
  private void RefreshNextDateDaoJiShi()
  {
    // Targets midnight after the current server time: at 15:20 on day D the countdown ends at
    // 00:00 on D+1. The callback re-reads the index and starts the next day's countdown.
    var nowDate = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
    DaoJiShiTool.StartRefreshDaoJiShi(nowDate.AddDays(1).Date, ()=>
    {
      mTodayIndex.Value = JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetTodayIndex();
      RefreshNextDateDaoJiShi();
    });
  }
  
  public void SetCloseWindowCallBack(Action callBack)
  {
    mOnCloseWindow = callBack;
  }
  
  private void ClickDanMuButton()
  {
    // The animation name and the visibility both follow the new flag value.
    mDanMuIsOn = !mDanMuIsOn;
    mUIView.PlayDanMuButtonAnimation(mDanMuIsOn? "DanMuOn":"DanMuOff");
    mUIView.ShowGobjDanMu(mDanMuIsOn);
  }
  
  private void OnChangeTodayIndex(int todayIndex)
  {
    for (int i = 0, length = mItemModels.Count; i < length; i++)
    {
      mItemModels[i].OnChangeTodayIndex(todayIndex);
    }
  }
  
  private void OnSignSuccess(FreeQianDaoConfig config)
  {
    // Remove does nothing if the config was already gone.
    mNotSignConfig.Remove(config);
    CheckAdWindowShow();
  }
  

  private void ClickCloseButton()
  {
    // Close count 0: the close button shows ShowPiPi2 and arms closing, then the PiPi click
    // closes. Count 1: the close button closes only after the PiPi click has armed it. Count 2:
    // either button arms closing and either button closes. Count 3 or more: the close button
    // closes at once.
    switch (ClosePageTimes)
    {
      case QUIT_BY_PIPI_BUTTON:
        if (!mCanCloseWindow)
        {
          mUIView.ShowPiPi2();
          mCanCloseWindow = true;
        }
        break;
      case QUIT_BY_CLOSE_BUTTON:
        if (mCanCloseWindow)
        {
          CloseWindow();
        }
        else
        {
          mUIView.ShowPiPi7();
        }
        break;
      case QUIT_BY_BOTH:
        if (mCanCloseWindow)
        {
          CloseWindow();
        }
        else
        {
          mUIView.ShowPiPi4();
          mCanCloseWindow = true;
        }
        break;
      default :
        CloseWindow();
        break;
    }
  }

  private void ClickPiPiGuai()
  {
    // Mirrors ClickCloseButton with the roles swapped. In the default branch it counts clicks
    // instead of closing.
    switch (ClosePageTimes)
    {
      case QUIT_BY_PIPI_BUTTON:
        if (mCanCloseWindow)
        {
          CloseWindow();
        }
        else
        {
          mUIView.ShowPiPi1();
        }
        break;
      case QUIT_BY_CLOSE_BUTTON:
        if (!mCanCloseWindow)
        {
          mUIView.ShowPiPi3();
          mCanCloseWindow = true;
        }
        break;
      case QUIT_BY_BOTH:
        if (mCanCloseWindow)
        {
          CloseWindow();
        }
        else
        {
          mUIView.ShowPiPi4();
          mCanCloseWindow = true;
        }
        break;
      default:
        var clickTimes = JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetClickPiPiTimes();
        if (clickTimes < MAX_CLICK_TIMES)
        {
          JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().AddClickPiPiTimes();
          // The local count is incremented to match the stored increment, so a stored 99 becomes
          // 100 here and reaches the first reward case.
          clickTimes++;
          switch (clickTimes)
          {
            case FIRST_CLICK_REWARD_TIMES:
              if (!JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetDayIsYiQianDao(CLICK_100_REWARD_ID))
              {
                JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().SetDayIsYiQianDao(CLICK_100_REWARD_ID, true);
                var rewardData = new JinxReward
                {
                  rewardType = JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().GetHuoBiGoodsInfo()
                    .goodListID,
                  rewardCount = 1000
                };
                mUIView.DoHide();
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(rewardData, () =>
                {
                  mUIView.DoShow();
                });
              }
              break;
            case SECOND_CLICK_REWARD_TIMES:
              if (!JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetDayIsYiQianDao(CLICK_200_REWARD_ID))
              {
                JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().SetDayIsYiQianDao(CLICK_200_REWARD_ID, true);
                var rewardData = new JinxReward
                {
                  rewardType = JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().GetHuoBiGoodsInfo()
                    .goodListID,
                  rewardCount = 1000
                };
                mUIView.DoHide();
                chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(rewardData, () =>
                {
                  mUIView.DoShow();
                });
              }
              break;
            
          }
          // The counter is updated only while under the limit.
          mUIView.ShowGobjClickCount(true);
          mUIView.SetLabClickCount(clickTimes.ToString());
        }
        // On the 300th click and on every later one, ShowPiPi6 is shown and the count no longer
        // grows.
        if (clickTimes>=MAX_CLICK_TIMES)
        {
          mUIView.ShowPiPi6();
        }
        break;
    } 
  }

  private void CheckAdWindowShow()
  {
    var adTimes = JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetCloseAdWindowTimes();
    // The ad window needs every config signed and fewer than 2 ad-window closes. ShowPiPi8 appears
    // on count 0 and ShowPiPi9 on count 1; from 2 onward neither is toggled.
    mUIView.ShowAdWindow(mNotSignConfig is {Count: < 1} && adTimes < 2 );
    if (adTimes < 2)
    {
      mUIView.ShowPiPi8(adTimes==0);
      mUIView.ShowPiPi9(adTimes==1);
    }
  }
  
  private void CloseWindow()
  {
    JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().HuiFuUIBGM();
    HideView();
    // This increment moves later opens into the next close sequence and can enable the click
    // counter.
    JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().AddClosePageTimes();
    if (mOnCloseWindow!=null)
    {
      mOnCloseWindow();
      // Cleared so the callback runs once.
      mOnCloseWindow = null;
    }
    UnityEngine.Object.Destroy(gameObject);
  }
  
  
  private void CloseAdWindow()
  {
    var adTimes = JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().GetCloseAdWindowTimes();
    JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().SetCloseAdWindowTimes(adTimes + 1);
    // Closing at count 0 swaps ShowPiPi8 for ShowPiPi9 and keeps the page open. Any later close
    // hides the ad window and closes the page.
    if (adTimes < 2 && adTimes < 1)
    {
      mUIView.ShowPiPi8(false);
      mUIView.ShowPiPi9(true);
    }
    else
    {
      mUIView.ShowAdWindow(false);
      CloseWindow();
    }
  }
  
  private void ClickWatchAD()
  {
    // Stopping by name first means repeated clicks restart the wait instead of running two waits.
    StopCoroutine(nameof(WatchAD));
    StartCoroutine(nameof(WatchAD));
  }
  
  private IEnumerator WatchAD()
  {
    // Buttons stay frozen and the spinner shows for ADwaitTime before the ad is requested.
    MyButton.isFreeze = true;
    JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow();
    yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);
    JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide();
    MyButton.isFreeze = false;
    SDKADTotalManager.sharedInstance.ShowAd(() =>
    {
      // Setting the count to 2 keeps CheckAdWindowShow from showing the ad window again. The page
      // then closes after the reward dialog; the failure callback does nothing.
      JinxServiceFactory.SharedJinxServiceFactory().GetFreeQianDaoDataService().SetCloseAdWindowTimes(2);
      var rewardData = new JinxReward
      {
        rewardType = "a554",
        rewardCount = 1
      };
      mUIView.DoHide();
      chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(rewardData, () =>
      {
        mUIView.ShowAdWindow(false);
        mUIView.DoShow();
        CloseWindow();
      });
    }, (string value) => { }, ADWeiZhi.Signin);
  }
  /// <summary>
  /// Each call alternates between the IN and OUT clip and plays the same sound both ways.
  /// </summary>
  private void YingLiuMove()
  {
    if (mIsOpeningYingLiu)
    {
      mUIView.PlayYingLiuInOrOut("YingLiuZhiZhu-OUT");
      JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskIn", 0.6f);
      mIsOpeningYingLiu = false;
    }
    else
    {
      mUIView.PlayYingLiuInOrOut("YingLiuZhiZhu-IN");
      JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_TaskIn", 0.6f);
      mIsOpeningYingLiu = true;
    }
  }
}
