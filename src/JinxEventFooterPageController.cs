/*
 * Drives the event footer page: it listens on the shared NotificationCenter for show, close,
 * refresh and prize-check messages, toggles one child object as the visible page, and fills its
 * coin, diamond, gold-ticket and join-count labels from the service factory. Start must run before
 * the other methods, because it caches the container and info page transforms that they use. Rank
 * prizes are handled as a chain: CheckEventRankPrize finds one unclaimed final-rank prize, saves
 * it and opens a popup, and RewardPopDelegate collects that reward and calls CheckEventRankPrize
 * again. When no prize is left, the stored start-game callback runs once and is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JinxEventFooterPageController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the last instance that ran Start; it is null until Start has run.
    /// </summary>
    public static JinxEventFooterPageController jinxEventFooterPageControllerInstance;
    private GameObject container;
    private GameObject infoPage;
    public GameObject EventListPage;
    public UILabel EventJointCount;
    public UILabel EventGOLDJointCount;
    private EventResult jinxEventUserResultinfo;
    private int EventTaskNumber;
    private JinxEventInfo _jinxEventInfo;

    /// <summary>
    /// Rewards for the prize popup now on screen. CheckEventRankPrize writes it and
    /// RewardPopDelegate reads it when the popup closes, so a second popup opened before the first
    /// closes would overwrite it.
    /// </summary>
    private List<JinxReward> eventRewardList;
     /// <summary>
     /// Optional callback for when the prize chain ends. Each exit of CheckEventRankPrize that
     /// opens no popup invokes it and then sets it to null, so one registration fires at most once.
     /// </summary>
     public UIStartGameCountDownEventRankRewardDelegate uIStartGameCountDownEventRankRewardDelegateCallBack;

    [SerializeField]
    private UISprite FooterPageBG;

    /// <summary>
    /// Tints for the today and yesterday event lists; alpha 230 leaves the background slightly
    /// see-through.
    /// </summary>
    private Color32 FooterPageBGTodayColor = new Color32(35, 45, 70, 230);
    private Color32 FooterPageBGYestdayColor = new Color32(77, 30, 30, 230);

    private Color32 FooterPageBottomBGTodayColor = new Color32(0, 118, 255, 255);
    private Color32 FooterPageBottomBGYestdayColor = Color.red;


    /// <summary>
    /// Fetched from the factory on every access rather than cached in a field.
    /// </summary>
    private JinxEventService _jinxEventService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }



   
    void Start()
    {
        // Registration happens in Start, so notifications posted before the first frame of this
        // object are not received.
        jinxEventFooterPageControllerInstance = this;
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.SHOW_EVENT_FOOTER_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CLOSE_EVENT_FOOTER_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CLOSE_EVENT_FOOTER_PAGE_WITHOUT_OPEN_HOME_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.REFRESH_EVENT_FOOTER_PAGE_ASSET);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.CHECK_EVENT_RANK_PRIZE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.REFRESH_EVENT_JOINCOUNT);
        // The first child is the page toggled by show and close. The info page is child 0 of the
        // container's child 1 and holds the coin and diamond labels.
        container = transform.GetChild(0).gameObject;
        infoPage = container.transform.GetChild(1).GetChild(0).gameObject;
    }
    private void ShowEventFooterPage()
    {
        container.SetActive(true);

        // The loading cover is hidden 0.1 seconds after the page is activated, not in the same
        // frame.
        StartCoroutine(HideLoadingCover());
        // Labels are filled every time the page is shown, so values changed while it was hidden
        // are picked up.
        RrefreshEventFooterPageAsset();
    }


    private IEnumerator HideLoadingCover()
    {
        yield return new WaitForSeconds(0.1f);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_LOADING_COVER_HIDE);
    }
    private void CloseEventFooterPage()
    {
        // Hides the page, posts a request to destroy the event prefab, then posts a refresh and a
        // show of the home UI. The variant below stops after the destroy request.
        container.SetActive(false);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_DETROY_EVENTPREFB);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_SHOW);

    }

    private void CloseEventFooterPageWithoutOpenHomePage()
    {
        container.SetActive(false);

        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_DETROY_EVENTPREFB);

    }

    public void RrefreshEventFooterPageAsset()
    {
        // Label lookups go by child index: the coin text is under child 0 of the info page and the
        // diamond text under child 1. Reordering those children breaks the lookups.
        infoPage.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount().ToString();
        infoPage.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount().ToString();
        EventGOLDJointCount.text = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetEventGoldTicksCount().ToString();
        RefreshJoinCount();

    }

    /// <summary>
    /// Shared exit for both market shortcuts. It closes without reopening home, then posts
    /// EVENT_PAGE_CLOSE_ALL.
    /// </summary>
    private void EventPageAllClose()
    {
        CloseEventFooterPageWithoutOpenHomePage();
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.EVENT_PAGE_CLOSE_ALL);
    }
    /// <summary>
    /// The coin and diamond variants run the same steps.
    /// </summary>
    public void EventToMarketCoin()
    {
        EventPageAllClose();
    }
    public void EventToMarketDiamond()
    {
        EventPageAllClose();
    }




    /// <summary>
    /// A null argument keeps any callback already stored instead of clearing it, so calling again
    /// with null does not drop a callback that is still pending.
    /// </summary>
    public void CheckEventRankPrizeWithDelegate(UIStartGameCountDownEventRankRewardDelegate _uIStartGameCountDownEventRankRewardDelegateCallBack = null)
    {
        if (_uIStartGameCountDownEventRankRewardDelegateCallBack != null)
        {
            this.uIStartGameCountDownEventRankRewardDelegateCallBack = _uIStartGameCountDownEventRankRewardDelegateCallBack;
        }
        CheckEventRankPrize();
    }

    public void CheckEventRankPrize()
    {
        // If the event list page's first child is inactive, no prize is looked up; the stored
        // callback runs and is cleared at once.
        if(!EventListPage.transform.GetChild(0).gameObject.activeSelf)
        {
            if (uIStartGameCountDownEventRankRewardDelegateCallBack != null)
            {
                this.uIStartGameCountDownEventRankRewardDelegateCallBack();
                this.uIStartGameCountDownEventRankRewardDelegateCallBack = null;
            }
            return;
        }

        // Each call reloads the full local event list, so every pass of the chain sees the events
        // afresh.
        List<JinxEventInfo> eventInfoList = _jinxEventService.LoadLocalAllEvents();

        // With no local events the method takes the same early exit as above.
        if (eventInfoList.Count <= 0)
        {
            if (uIStartGameCountDownEventRankRewardDelegateCallBack != null)
            {
                this.uIStartGameCountDownEventRankRewardDelegateCallBack();
                this.uIStartGameCountDownEventRankRewardDelegateCallBack = null;
            }
            return;
        }
        // Starts empty; it is replaced by the parsed tier rewards only when a prize is found.
        eventRewardList = new List<JinxReward>();

        for (int i = 0; i < eventInfoList.Count; i++)
        {

            //不是进行中 + 可以获奖 + 有最终排名信息 + 没领奖
            if (_jinxEventService.GetEventStatus(eventInfoList[i]) == JinxEventStatus.CLOSED
                && _jinxEventService.GetDownLoadEventRankStatusAfterEventFinished(eventInfoList[i].id)
                && _jinxEventService.GetPlayerEventUserRankInfoById(eventInfoList[i].id) != null
                && !(_jinxEventService.GetJinxEventRankPrizeIsGetReward(eventInfoList[i].id))
                )
            {
                // Scans every reward tier whose inclusive start_num to end_num range holds the
                // player's rank, and keeps the last match. For example, rank 3 with tiers 1-1, 2-5
                // and 6-10 gives arridx 1. A rank outside every tier leaves -1, and the loop moves
                // on to the next event.
                int arridx = -1;
                int finalRank = _jinxEventService.GeEventRank(eventInfoList[i].id);
                for (int j = 0; j < eventInfoList[i].eventFinalRankRewardList.Count; j++)
                {
                    if (finalRank <= eventInfoList[i].eventFinalRankRewardList[j].end_num && finalRank >= eventInfoList[i].eventFinalRankRewardList[j].start_num)
                    {
                        arridx = j;
                    }
                }
                if (arridx != -1)
                {
                    // The matching tier's reward string is parsed into a new list, which replaces
                    // the empty one.
                    string myfinalrankreward = eventInfoList[i].eventFinalRankRewardList[arridx].rewards;
                    eventRewardList = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetFinRankJinxRewardListFromRewardStr(myfinalrankreward);
                    //add item
                    if (finalRank == 1)
                    {
                        // For first place only, event_reward_Level 0 to 3 selects one of the items
                        // a400 to a403. The item is added with count 1 only if the user icon
                        // service reports it not owned; any other level adds nothing.
                        switch (eventInfoList[i].event_reward_Level)
                        {
                            case 0:
                                if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a400"))
                                {
                                    JinxReward tempreward = new JinxReward();
                                    tempreward.rewardType = "a400";
                                    tempreward.rewardCount = 1;
                                    eventRewardList.Add(tempreward);
                                }
                                break;
                            case 1:
                                if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a401"))
                                {
                                    JinxReward tempreward = new JinxReward();
                                    tempreward.rewardType = "a401";
                                    tempreward.rewardCount = 1;
                                    eventRewardList.Add(tempreward);
                                }
                                break;
                            case 2:
                                if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a402"))
                                {
                                    JinxReward tempreward = new JinxReward();
                                    tempreward.rewardType = "a402";
                                    tempreward.rewardCount = 1;
                                    eventRewardList.Add(tempreward);
                                }
                                break;
                            case 3:
                                if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn("a403"))
                                {
                                    JinxReward tempreward = new JinxReward();
                                    tempreward.rewardType = "a403";
                                    tempreward.rewardCount = 1;
                                    eventRewardList.Add(tempreward);
                                }
                                break;
                        }
                    }

                    
                    // Shows the busy indicator while the prize is saved. The save callback hides
                    // it, then opens the reward popup with the list, the rank and the event's
                    // final_rank_des. RewardPopDelegate runs when the popup closes.
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
                    _jinxEventService.SaveGotEventRankPrize(eventInfoList[i].id, (success) =>
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
                        JinxCommonPopup.jinxCommonPopupInstance.ShowEventRewardPageWithRankPrize(eventRewardList, finalRank,
                            eventInfoList[i].final_rank_des,
                            new RewardPopDelegate(RewardPopDelegate));
                    }
                    );
                    // One prize is handled per call. The method returns here without firing the
                    // stored callback, which waits for the pass that RewardPopDelegate starts.
                    return;

                }

            }
        }
        // Reached once no event qualifies. If the grade prompt has not been pushed it is enabled,
        // then the push service checks it under the EventGetReward tag.
        if (!JinxPushNotificationService.SharedJinxPushNotificationService.GetGradeIsPushed())
        {
            JinxPushNotificationService.SharedJinxPushNotificationService.CanShowGrade = true;
        }

        JinxPushNotificationService.SharedJinxPushNotificationService.CheckCanSendGradePopups("EventGetReward", true);
        //检查活动进度奖励是否可领取
        CheckALLEventProcessPrize();
        // The stored callback fires only after the progress-prize check has been started.
        if (uIStartGameCountDownEventRankRewardDelegateCallBack != null)
        {
            this.uIStartGameCountDownEventRankRewardDelegateCallBack();
            this.uIStartGameCountDownEventRankRewardDelegateCallBack = null;
        }

        // Only this exit saves user data; the two early exits above skip it.
        JinxHttpClien.SharedJinxHttpClien().SaveUserData();
    }

    /// <summary>
    /// 检查活动进度奖励是否可领取
    /// </summary>
    public void CheckALLEventProcessPrize()
    {
        // Passes the full local event list, unfiltered, to the common popup's progress-prize
        // check.
        List<JinxEventInfo> eventInfoList = _jinxEventService.LoadLocalAllEvents();
        JinxCommonPopup.jinxCommonPopupInstance.CheckEventProcessPrize(eventInfoList);

    }
    /// <summary>
    /// 奖励弹窗关闭delegate
    /// </summary>
    public void RewardPopDelegate()
    {
        // Collects the rewards stored when the popup opened, then runs the check again so the next
        // unclaimed event prize, if any, is shown.
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardByEventRank(eventRewardList);
        CheckEventRankPrize();
    }

    public void RefreshJoinCount()
    {
        // Shows joins left over the daily cap; for example, 3 left with a cap of 5 reads "3/5".
        int can_join_num = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetEventCanJoinCount();
        EventJointCount.text = can_join_num.ToString() + "/" + JinxUserInfoServiceImpl.MaxEventJoinCountOneDay.ToString();
    }
    public void MoveEventListTweenColor(bool IsTodayList,float hottwenlistTime)
    {
        if(IsTodayList)
        {
            // Tweens the background to the today or yesterday tint over hottwenlistTime seconds.
            TweenColor.Begin(FooterPageBG.gameObject, hottwenlistTime, FooterPageBGTodayColor);
        }
        else
        {
            TweenColor.Begin(FooterPageBG.gameObject, hottwenlistTime, FooterPageBGYestdayColor);
        }
    }

    public void RefreshEventListBGColor()
    {
        // Sets the today tint at once, with no tween.
        FooterPageBG.color = FooterPageBGTodayColor;
    }

    
}
