/*
 * Drives the in-game event ranking widget. In JINXEVENT mode, OnInite loads the event's rank list
 * and the player's best rank once. After that, each AutoRefreshData compares the current round
 * score with that list. While the score is below the next opponent's result, the slider shows
 * progress between the previous and next opponent scores. Once the score reaches that result,
 * ChangePaiMing finds the new opponent, pushes the new rank to the statistics service and the
 * view, and resets the score window it shares with AutoRefreshData.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
[RequireComponent(typeof(GameEventPaiMingView))]
public class GameEventPaiMingViewModel : ViewModeBase<GameEventPaiMingView>
{
    /// <summary>
    /// Rank list for the event, loaded in OnInite, where index i is treated as rank i + 1. It stays
    /// null outside JINXEVENT mode, which sends every refresh to the no-internet display.
    /// </summary>
    private List<EventResult> ListEventResult;
    /// <summary>
    /// Best rank so far. It is 100 until OnInite reads it from the event service, and it is only
    /// compared against here, never written after that.
    /// </summary>
    private int HistoryBestMingCi = 100;
    /// <summary>
    /// Score window for the slider. LastDuiShouScore is the result of the entry ranked just below
    /// the current opponent, or 0 when there is none, and NextDuiShouScore is the opponent's
    /// result. Both start at 0, so the first refresh with a non-negative score always runs
    /// ChangePaiMing.
    /// </summary>
    private int LastDuiShouScore;
    private int NextDuiShouScore;
    /// <summary>
    /// Slider fraction last sent to the view, also reported by GetCureEventPaiMingInFor.
    /// </summary>
    private float SlideValue;
    private JinxEventService EventService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
    private string UserSelfICONSprName => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetSelfIConName();
    private UserIcon MoRenICON => JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICONData();

    /// <summary>
    /// Set to false once no entry's result is above the score, which means the player is first.
    /// From then on AutoRefreshData does nothing, not even its base call.
    /// </summary>
    private bool CanRefresh = true;
    
    #region  获取事件的相关信息

    private InGameDataManager ingamedatamanager => Player.sharedPlayer().ingamedatamanager;

    private int GetYourcount()
    {
        return ingamedatamanager.GetCurrentRoundScore();
    }

    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();

    private GameStatisticsService CurGameStaticService =>
        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();

    private GAMEPLAYMODE CurGamePlayMode => CurGameStaticService.GetStartGameMode();
    #endregion

    protected override void OnInite()
    {
        void IniteEventInfo()
        {
            int eventId = EventService.GetNewStartEventInfo().id;
            ListEventResult = EventService.GetEventUserRankInfoById(eventId);
            HistoryBestMingCi = EventService.GeEventRank(eventId);
        }

        // The view starts hidden and without the top-three display. Only JINXEVENT mode fills in
        // the icon and the best-rank tip.
        HideView();
        
        mUIView.ShowQianSan(false);
        
        //如果是金箱活动 初始化UI
        if (CurGamePlayMode == GAMEPLAYMODE.JINXEVENT)
        {
            IniteEventInfo();

            YueKaState CurStateYueKaST = YueKaState.None;
            // Works out the month-card state shown beside the player's icon. The stored key is
            // passed through LianHuaQingWenstr, the text from GetCurYiGouMaiYueKaIdMiYao is
            // removed, and the rest is split on underscores. The first two parts are used to look
            // up a config only when the last part parses to 753. Any exception, such as too few
            // parts, leaves the state at None.
            try
            {
                var key = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                    .GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
                if (!string.IsNullOrEmpty(key))
                {
                    var tempcurId = QiaoGeNiuBi.LianHuaQingWenstr(key).Replace(JinxServiceFactory.SharedJinxServiceFactory()
                        .GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao(),"");
                    
                    string[] tempInfor = tempcurId.Split("_");

                    if (IntTool.Parse(tempInfor[tempInfor.Length - 1]) == 753)
                    {
                        var configMiyao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .GetConfigMiYao();
                        CurStateYueKaST = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager()
                            .GetYueKaConfig(QiaoGeNiuBi.BoJiBan($"{tempInfor[0]}_{tempInfor[1]}{configMiyao}")).State;
                    }
                }
            }
            catch (System.Exception)
            {
                CurStateYueKaST = YueKaState.None;
            }

            mUIView.SetSelfICON(UserSelfICONSprName, CurStateYueKaST);

            mUIView.SetUIBestMingCiTips(HistoryBestMingCi);
        }
    } 

    public override void AutoRefreshData()
    {
        if (CanRefresh)
        {
            base.AutoRefreshData();
            // Without a network connection or without a loaded list, the opponent area falls back
            // to the default icon.
            if (Application.internetReachability != NetworkReachability.NotReachable && ListEventResult != null)
            {
                // Reaching the opponent's result triggers a new rank lookup, and the slider is
                // tweened to full.
                if (GetYourcount() >= NextDuiShouScore)
                {
                    ChangePaiMing();
                    SlideValue = 1f;
                    mUIView.SetSliderValueByTween(SlideValue);
                }
                else
                {
                    // Progress inside the current window. For example, Last 100, Next 300 and a
                    // score of 150 give (150 - 100) / 200 = 0.25.
                    SlideValue = (float)(GetYourcount() - LastDuiShouScore) /
                                 (NextDuiShouScore - LastDuiShouScore);

                    mUIView.SetSliderValueByTween(SlideValue);
                }
            }
            else
            {
                mUIView.ChangePaiMingNoInterNet(JinxServiceFactory.SharedJinxServiceFactory()
                    .GetUserIconDataService().GetMoRenICON());
            }
        }
    }
    
    #region 更新排名
    
    /// <summary>
    /// Result of the last ChangePaiMing. It is null until the first one runs, so
    /// GetCureEventPaiMingInFor needs at least one rank change before it is called.
    /// </summary>
    private PaiMingShowInfoData  NeedRefreshMinciUIData;
    private void ChangePaiMing()
    {
        PaiMingShowInfoData ChangePlayerMingciAndGetMingciUIinfo()
        {

            // The player's own month-card id, used as the opponent id when no entry is above the
            // player. It goes through the same LianHuaQingWenstr and removal steps as in OnInite
            // and then loses its last four characters. An empty key or any exception gives an
            // empty string.
            string key = yueKaManager
                .GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    key = QiaoGeNiuBi.LianHuaQingWenstr(key).Replace(yueKaManager.GetCurYiGouMaiYueKaIdMiYao(), "");
                    key = key.Substring(0, key.Length - 4);
                }
                else
                {
                    key = "";
                }
            }
            catch (System.Exception)
            {
                key = "";
            }
            // The defaults describe first place: self rank 1, with the player's own icon and id
            // standing as the opponent.
            PaiMingShowInfoData tempdata = new PaiMingShowInfoData
            {
                SelfPaiMing = 1,
                DuiShouICONName = UserSelfICONSprName,
                DuiShouPaiMing = 1,
                DuiShouYueKaId = key
            };

            // Walks from the last entry toward index 0 and stops at the first result above the
            // current score. With results ordered high to low, this is the entry just above the
            // player. For results [500, 300, 100] and a score of 150, i = 1 matches, giving self
            // rank 3, opponent rank 2, Next 300 and Last 100.
            if (ListEventResult != null)
                for (int i = ListEventResult.Count - 1; i >= 0; i--)
                {
                    var tempitem = ListEventResult[i];
                    var minci = i + 1;
                    if (GetYourcount() < tempitem.result)
                    {
                        tempdata.SelfPaiMing = minci + 1;

                        //防止不会显示不全组装图标
                        if (tempitem.pic_string == null ||
                            !tempitem.pic_string.StartsWith("a") && tempitem.pic_string != "watchdog01")
                        {
                            // An entry gets the default icon and no card id when its pic_string is
                            // null, or when it neither starts with "a" nor equals "watchdog01".
                            tempdata.DuiShouICONName = MoRenICON.IconName;
                            tempdata.DuiShouYueKaId = "";
                        }
                        else
                        {
                            tempdata.DuiShouICONName = tempitem.pic_string;
                            
                            var tempstr = "";
                            // The card id comes from the entry's exts through
                            // EventPlayerInfoDetail. Empty exts or a null detail give an empty id.
                            if (!string.IsNullOrEmpty(tempitem.exts))
                            {
                                var hehe = EventPlayerInfoDetail.BuildOtherEventPlayerInfoDetail(tempitem);

                                tempstr = hehe != null ? hehe.YueKaId : "";
                            }
                            else
                            {
                                tempstr = "";
                            }

                            tempdata.DuiShouYueKaId = tempstr;
                        }
                        
                        tempdata.DuiShouPaiMing = minci;
                        NextDuiShouScore = tempitem.result;

                        // The last entry has nobody below it, so the window starts at 0.
                        if (i >= ListEventResult.Count - 1)
                        {
                            LastDuiShouScore = 0;
                        }
                        else
                        {
                            LastDuiShouScore = ListEventResult[i + 1].result;
                        }
                        return tempdata;
                    }
                }

            // No entry beats the score, so the player is in first place and refreshing stops.
            CanRefresh = false;
            return tempdata;
        }

        NeedRefreshMinciUIData = ChangePlayerMingciAndGetMingciUIinfo();
        CurGameStaticService.SetCurrentEventSelfPaiMing(NeedRefreshMinciUIData.SelfPaiMing);
         mUIView.ChangePaiMingUIInfo(NeedRefreshMinciUIData);
         // The best-rank tip changes only when the stored best is unset (0 or less) or the new
         // rank is lower. HistoryBestMingCi itself is not changed here.
         if (HistoryBestMingCi <= 0 || NeedRefreshMinciUIData.SelfPaiMing < HistoryBestMingCi)
         {
             mUIView.SetUIBestMingCiTips(NeedRefreshMinciUIData.SelfPaiMing);
         }
    }

    protected override void OnRest()
    {
    }

    #endregion

    public void SetSaishiPaiMingUIState(bool isInfever)
    {
        mUIView.SetSaishiPaiMingUIState(isInfever);
    }


    /// <summary>
    /// Copies the last rank snapshot together with the current score target and slider value.
    /// </summary>
    public EventPaiMingJinDuShowInfo GetCureEventPaiMingInFor()
    {
        return new EventPaiMingJinDuShowInfo
        {
            SelfPaiMing = NeedRefreshMinciUIData.SelfPaiMing,
            DuiShouPaiMing = NeedRefreshMinciUIData.DuiShouPaiMing,
            DuiShouICONName = NeedRefreshMinciUIData.DuiShouICONName,
            NextDuiShouScore = NextDuiShouScore,
            CurJinDuValue = SlideValue,
            DuiShouYueKaId = NeedRefreshMinciUIData.DuiShouYueKaId
        };
    }
}

public class PaiMingShowInfoData
{
    public int SelfPaiMing;
    public string DuiShouICONName;
    public int DuiShouPaiMing;
    public string DuiShouYueKaId;
}

public class EventPaiMingJinDuShowInfo
{
    public int SelfPaiMing;
    public string DuiShouICONName;
    public int DuiShouPaiMing;
    public int NextDuiShouScore;
    public float CurJinDuValue;
    public string DuiShouYueKaId;
}
