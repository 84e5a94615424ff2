/*
 * Drives the in-game mailbox. It loads every message once into a grid of panel items and shows
 * either the list or an empty tip. A chosen message goes to the detail page with two callbacks:
 * one to claim rewards, one to confirm reading. Both paths end in ComfirmReadMessage, which
 * returns to the list or opens the next queued message, depending on IsFormList. The
 * pushed-message path opens each queued message in turn and fires the reward pop callback once the
 * queue is empty.
 */
using System;
using System.Collections.Generic;
using ArabicSupport;
using BrireRel;
using UnityEngine;

public class JinxMessageBoxUIManager : MonoBehaviour
{
    [SerializeField] private GameObject messageListPanel;
    [SerializeField] private GameObject MessageList;
    [SerializeField] private GameObject EmptyTip;
    [SerializeField] private Transform MessagelistPapa;
    [SerializeField] private UIScrollView MessageListScro;
    [SerializeField] private JinxMessageDetailPageManager Detailpanel;
    /// <summary>
    /// True when entered through ShowMessageList, false when entered through
    /// AfterLoadingPostMessage; ComfirmReadMessage reads it to choose between returning to the list
    /// and opening the next queued message.
    /// </summary>
    bool IsFormList;
    /// <summary>
    /// Resolved from the shared factory on every access rather than cached.
    /// </summary>
    private JinxMessageService _jinxMessageService => JinxServiceFactory.SharedJinxServiceFactory()
        .GetJinxMessageService();

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public RewardPopDelegate rewardPopCallBack;
    private Action onCloseWindow;

    /// <summary>
    /// isInit is set when loading starts and isFinishInit once the panel items exist. A second call
    /// during loading returns without running its callback, while a call after loading runs it at
    /// once.
    /// </summary>
    private bool isInit;
    private bool isFinishInit;

    /// <summary>
    /// Registered as the click/back handler while the list is showing; it closes the list and the
    /// whole window.
    /// </summary>
    private void CloseMessageList()
    {
        RealCloseMessageList(true);
    }

    /// <summary>
    /// With false it only hides the list and empty tip, as before opening a detail page. With true
    /// it also runs the close callback and destroys this window's GameObject, so this component
    /// should not be used afterwards.
    /// </summary>
    private void RealCloseMessageList(bool isReturnHome)
    {
        messageListPanel.SetActive(false);
        EmptyTip.SetActive(false);
        if (isReturnHome)
        {
            onCloseWindow?.Invoke();
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Loads the messages and builds one panel item per message under MessagelistPapa; isInit keeps
    /// this to once per instance.
    /// </summary>
    public void InitMessageList(Action onComplete)
    {
        if (isInit)
        {
            if (isFinishInit)
            {
                onComplete?.Invoke();
            }

            return;
        }

        isInit = true;
        isFinishInit = false;
        List<MsgInfo> MsgInfoList = _jinxMessageService.LoadAllMessage();
        // Starts as an empty list so allMsgPanel.Count can be read even if item creation returns
        // nothing.
        allMsgPanel = new List<JinxMessagePanelViewModel>();
        MessagelistPapa.AddChildEx<JinxMessagePanelViewModel>("UI/EmailPanle", MsgInfoList.Count, (objs) =>
        {
            if (objs != null && objs.Count > 0)
            {
                allMsgPanel = objs;
                // Indexes objs by the message count, relying on AddChildEx returning one item per
                // message in the same order.
                for (int i = 0; i < MsgInfoList.Count; i++)
                {
                    allMsgPanel[i].SetMsgInfo(MsgInfoList[i]);
                    allMsgPanel[i].SetOnclick(OpenDetailPage);
                }

                // Asks the grid to lay out the newly added items.
                MessagelistPapa.GetComponent<UIGrid>().repositionNow = true;
            }

            // The detail page starts hidden, and isFinishInit is set only after this, so callers
            // waiting on onComplete see a ready list.
            Detailpanel.SetActiveEx(false);
            isFinishInit = true;
            onComplete?.Invoke();
        });
    }

    
    private void RealShowMessageList()
    {
        messageListPanel.SetActive(true);
        for (int i = 0; i < allMsgPanel.Count; i++)
        {
            allMsgPanel[i].RefreshItem();
        }
    }

    private List<JinxMessagePanelViewModel> allMsgPanel;

    /// <summary>
    /// Stores the close callback and routes the click/back action to closing. It then shows a
    /// loading indicator while the list is built.
    /// </summary>
    public void ShowMessageList(Action _onCloseWindow)
    {
        onCloseWindow = _onCloseWindow;
        AlneNorADManager.SetonClickAndBackBth(CloseMessageList);
        IsFormList = true;
        JinxCommonPopup.JuhuaShow();
        InitMessageList(() =>
        {
            JinxCommonPopup.JuhuaHide();
            // For example, three messages give three panel items and show the list; zero messages
            // or failed item creation leave allMsgPanel empty and show EmptyTip.
            if (allMsgPanel.Count > 0)
            {
                MessageList.SetActive(true);
                EmptyTip.SetActive(false);
            }
            else
            {
                MessageList.SetActive(false);
                EmptyTip.SetActive(true);
            }

            // Runs in both branches so messageListPanel is activated and every item refreshes its
            // state.
            RealShowMessageList();
        });
    }
    
    /// <summary>
    /// Messages to open one after another; StartPostMessage dequeues from this same queue object.
    /// </summary>
    private Queue<MsgInfo> postMessageIdList;


    /// <summary>
    /// Opens the given messages one by one instead of the list, and keeps the callback to run once
    /// all of them are handled.
    /// </summary>
    public void AfterLoadingPostMessage(Queue<MsgInfo> ZhuDongTuiMessage, RewardPopDelegate _rewardPopCallBack = null)
    {
        IsFormList = false;
        rewardPopCallBack = _rewardPopCallBack;
        postMessageIdList = ZhuDongTuiMessage;
        JinxCommonPopup.JuhuaShow();
        InitMessageList(() =>
        {
            JinxCommonPopup.JuhuaHide();
            StartPostMessage();
        });
    }

    /// <summary>
    /// Hides the list, marks the message type as read and shows the detail page.
    /// GetAllMessageRewardDo is the claim callback and ComfirmReadMessage the read/back callback; a
    /// null message is ignored.
    /// </summary>
    public void OpenDetailPage(MsgInfo currentMsg)
    {
        if (currentMsg == null)
        {
            return;
        }

        RealCloseMessageList(false);
        _jinxMessageService.SetJinxMessageIsRead(currentMsg.msg_type);
        Detailpanel.SetActiveEx(true);
        Detailpanel.ShowDetailPanel(currentMsg, GetAllMessageRewardDo, ComfirmReadMessage);
        // The back action now confirms reading, which leads back to the list or on to the next
        // queued message.
        AlneNorADManager.SetonClickAndBackBth(ComfirmReadMessage);
    }

    /// <summary>
    /// 弹邮箱
    /// </summary>
    private void StartPostMessage()
    {
        // With a missing or empty queue the reward pop callback runs once and is cleared, so a
        // later empty call does not fire it again.
        if (postMessageIdList == null || postMessageIdList.Count <= 0)
        {
            if (rewardPopCallBack != null)
            {
                rewardPopCallBack();
                rewardPopCallBack = null;
            }

            return;
        }

        // Each call shows one message, and closing it calls back here through ComfirmReadMessage,
        // which walks the whole queue.
        MsgInfo currentMsg = postMessageIdList.Dequeue();
        OpenDetailPage(currentMsg);
    }


    /// <summary>
    /// Claims all rewards of a message. If the service reports them as already taken, it only
    /// confirms reading. Otherwise each reward entry is applied to its service, totals per type are
    /// gathered for statistics, and the message is marked as claimed.
    /// </summary>
    private void GetAllMessageRewardDo(MsgInfo currentMsg)
    {
        // Defaults to claimed, so with an empty user id or an id of "-1" no rewards are granted
        // and the message just closes.
        bool isgetreward = true;

        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (!string.IsNullOrEmpty(userId) && !"-1".Equals(userId))
        {
            // The stored value goes through JieFaLaoZi and the user id is removed from it; only a
            // remainder of exactly "0" counts as already claimed.
            isgetreward = ("" + _jinxMessageService.GetJinxRewardMessageIsGetAll(currentMsg.msg_type)).JieFaLaoZi()
                .Replace(userId, "") == "0";
        }

        if (isgetreward == true)
        {
            ComfirmReadMessage();
        }
        else
        {
            List<JinxReward> GetRewardList = new List<JinxReward>();
            JinxReward TempReward;
            Dictionary<string, int> RewardTypeAddup = new Dictionary<string, int>();
            for (int i = 0; i < currentMsg.listRwds.Count; i++)
            {
                // Sums counts per reward type; two entries of the same type with counts 5 and 3
                // give 8 in the statistics dictionary.
                if (!RewardTypeAddup.TryAdd(currentMsg.listRwds[i].rewardType, currentMsg.listRwds[i].rewardCount))
                {
                    RewardTypeAddup[currentMsg.listRwds[i].rewardType] += currentMsg.listRwds[i].rewardCount;
                }

                // The types handled in these branches are applied directly to their services and
                // never added to GetRewardList, so they do not appear on the reward page.
                if (currentMsg.listRwds[i].rewardType.Equals("moneycoin"))
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SaveUserMoney(_jinxMessageService.GetUseMoneyCount(currentMsg.listRwds[i]), false
                        );
                }
                else if (currentMsg.listRwds[i].rewardType.Equals("realmoneycoin"))
                {
                    // The same amount feeds several progress counters; some receive it after
                    // JiaFaLao, while SaveUserMoney receives it as returned.
                    var realmoneycoin = _jinxMessageService.GetUseMoneyCount(currentMsg.listRwds[i]);
                    JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().AddCurLeiChongJinDu(realmoneycoin.JiaFaLao());
                    JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().AddLeiChong(realmoneycoin.JiaFaLao());
                    JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySignDataService().AddTotalJiFen(realmoneycoin);
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SaveUserMoney(realmoneycoin, true);
                    JinxServiceFactory.SharedJinxServiceFactory().GetThirtyDaysSignManager()
                        .SetTodayIsRecharge(true);
                    // Sets the paid flag only if it is not already set.
                    if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                            .GetPlayerIsPayRealMoney())
                        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                            .SetPlayerIsPayRealMoney(true);
                }
                else if (currentMsg.listRwds[i].rewardType.Equals("paytimes"))
                {
                    var paytimesreward = currentMsg.listRwds[i].rewardCount; 
                    JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                        .AddUserPayTimes(paytimesreward);
                }
                else if (currentMsg.listRwds[i].rewardType.Equals("DianQuanOnBuy")) // 奖励玩家点券
                { 
                    // The user id and count are joined and passed through BoJiBan, and the result
                    // is handed to three counters.
                    string coinCount = $"{userId}{currentMsg.listRwds[i].rewardCount}".BoJiBan();
                    JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddDianQuanLeiChongCount(coinCount, AddFromType.Message, PlayActionType.AddDianQuan);
                    JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddJiSuanRewardDianQuanLeiChongCount(coinCount, AddFromType.Message, PlayActionType.AddDianQuan);
                    JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager().AddXianShiLeiChongJinDu(coinCount, AddFromType.Message, PlayActionType.AddDianQuan, true);

                }
                else if (currentMsg.listRwds[i].rewardType.Equals("CunQianGuan"))
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetCurLimitHuoBiBattleRuKou()
                        .GetCunQianGuanConfig().IsBuyCunQianGuan = 1534.JiaFaLao();
                }
                else if (currentMsg.listRwds[i].rewardType.Equals("CunQianGuanLast"))
                {
                    JinxServiceFactory.SharedJinxServiceFactory().GetLastLimitHuoBiBattleRuKou()
                        .GetCunQianGuanConfig().IsBuyCunQianGuan = 1534.JiaFaLao();
                }
                else
                {
                    // Any other type becomes a shown reward and is reported to statistics.
                    TempReward = new JinxReward(currentMsg.listRwds[i]);
                    GetRewardList.Add(TempReward);
                    GetRewradFromMailToFlurry(TempReward.rewardType, TempReward.rewardCount);
                    // YueKa types also add reward a571 if the user does not own it. They then look
                    // up the config keyed by the type plus GetConfigMiYao through BoJiBan, and
                    // increase that config's purchase count.
                    if (currentMsg.listRwds[i].rewardType.StartsWith("YueKa"))
                    {
                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
                                .GetUserIconIsOwn("a571"))
                        {
                            TempReward = new JinxReward
                            {
                                rewardType = "a571",
                                rewardCount = 1
                            };
                            GetRewardList.Add(TempReward);
                            GetRewradFromMailToFlurry(TempReward.rewardType, TempReward.rewardCount);
                        }

                        string mi = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .GetConfigMiYao();
                        YueKaConfig config =
                            JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                                .GetYueKaConfig(($"{currentMsg.listRwds[i].rewardType}{mi}")
                                    .BoJiBan());
                        JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .AddCurGouMaiTimes(config.YueKaId);
                    }

                    // JiKa types do the same, also adding a612 if it is not owned.
                    if (currentMsg.listRwds[i].rewardType.StartsWith("JiKa"))
                    {
                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
                                .GetUserIconIsOwn("a571"))
                        {
                            TempReward = new JinxReward
                            {
                                rewardType = "a571",
                                rewardCount = 1
                            };
                            GetRewardList.Add(TempReward);
                            GetRewradFromMailToFlurry(TempReward.rewardType, TempReward.rewardCount);
                        }

                        if (!JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
                                .GetUserIconIsOwn("a612"))
                        {
                            TempReward = new JinxReward
                            {
                                rewardType = "a612",
                                rewardCount = 1
                            };
                            GetRewardList.Add(TempReward);
                            GetRewradFromMailToFlurry(TempReward.rewardType, TempReward.rewardCount);
                        }

                        string mi = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .GetConfigMiYao();
                        YueKaConfig config =
                            JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                                .GetYueKaConfig(($"{currentMsg.listRwds[i].rewardType}{mi}")
                                    .BoJiBan());
                        JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .AddCurGouMaiTimes(config.YueKaId);
                    }
                }
            }

            // Marked as claimed before the reward page shows, so reopening the message takes the
            // already-claimed path.
            _jinxMessageService.SetJinxRewardMessageIsGetAll(currentMsg.msg_type);
            Detailpanel.SetActiveEx(false);
            FlurryStatisticsGame.FlurryGetRewardFromMail(DateTime.Now, RewardTypeAddup);
            // If only directly applied types were present the list is empty, and a simple popup
            // shows instead of the reward page.
            if (GetRewardList.Count > 0)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
                // The player model is hidden while the reward page is open. When the page closes,
                // the player and home assets refresh, and only then is reading confirmed.
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(GetRewardList, () =>
                {
                    NotificationCenter.DefaultCenter.PostNotification(this,
                        JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
                    NotificationCenter.DefaultCenter.PostNotification(this,
                        JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);
                    ComfirmReadMessage();
                });
            }
            else
            {
                ComfirmReadMessage();
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey(LanguageConstant
                    .JINXCOMMONPOPUP_EVENTTICKS_FINISHWATCH);
            }

            // Reports coin, diamond and rebirth item counts from mail to statistics; other types
            // are not reported here.
            void GetRewradFromMailToFlurry(string Type, int RewardCount)
            {
                if (Type == "q000" || Type == "qm000")
                {
                    FlurryStatisticsGame.Coin_Get_Way_FromMail(RewardCount);
                }
                else if (Type == "q001" || Type == "qm001")
                {
                    FlurryStatisticsGame.Diamond_Get_Way_FromMail(RewardCount);
                }
                else if (Type == "rebirthtool")
                {
                    FlurryStatisticsGame.RebirthItem_Get_Way_FromMail(RewardCount);
                }
            }
        }
    }

    /// <summary>
    /// Common exit from the detail page: it resets the list scroll and hides the detail page. It
    /// then either reshows the list and restores the close handler, or opens the next queued
    /// message.
    /// </summary>
    private void ComfirmReadMessage()
    {
        MessageListScro.ResetPosition();
        Detailpanel.SetActiveEx(false);
        if (IsFormList)
        {
            RealShowMessageList();
            AlneNorADManager.SetonClickAndBackBth(CloseMessageList);
        }
        else
        {
            StartPostMessage();
        }
    }
}
