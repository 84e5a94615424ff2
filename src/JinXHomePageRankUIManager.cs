/*
 * Runs the home-page ranking screen. The ranking prefab is loaded on demand, scores or rank-list
 * requests go to the game server, and the replies are kept in static and instance fields. Server
 * callbacks only set isLoadPlayerRankInfoListCompleted. Update sees that flag, starts
 * RefreshRankingList to fill the recycled list rows, and each frame shows or hides the pinned top
 * and bottom rows that hold the player's own entry. Any request that lacks a user id or server
 * info fetches it first and then reruns itself. Hiding the screen destroys the prefab and sets
 * homePageRankUI back to null, which most methods check before touching the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static DoOnMainThread;
using LitJson;
using PreviewLabs;
using UnityEngine;


/// <summary>
/// Must sit on a GameObject whose transform becomes the parent of the loaded ranking prefab. Every
/// JinxHttpPost request component is added to this same GameObject and destroyed in its callback.
/// </summary>
public class JinXHomePageRankUIManager : MonoBehaviour
{  
    /// <summary>
    /// Null until InitData has finished loading the prefab, and null again after JinxRankingUIHide.
    /// The accessor properties below return null in both of those states instead of throwing.
    /// </summary>
    private JinXRankingUIController homePageRankUI;
    

    private GameObject rankScrollViewGameObject
    {
        get
        {
            if (homePageRankUI == null)
            {
                return null;
            }

            return homePageRankUI.GetRankScrollViewGameObject();
        }
    }       

    private GameObject rankWrapContent
    {
        get
        {
            if (homePageRankUI == null)
            {
                return null;
            }
            return homePageRankUI.GetRankWrapContent();
        }
    }

    private GameObject topUserRankInfoDisplay
    {
        get
        {
            if (homePageRankUI == null)
            {
                return null;   
            }
            return homePageRankUI.GetTopUserRankInfoDisplay();
        }
    }

    private GameObject downUserRankInfoDisplay
    {
        get
        {
            if (homePageRankUI == null)
            {
                return null;
            }
            return homePageRankUI.GetDownUserRankInfoDisplay();
        }
    }

    /// <summary>
    /// Shared by both server callbacks. OnWrapContent reads it by rank, where list position 0 is
    /// rank 1.
    /// </summary>
    public static IList<JINXRankItemInfo> globalPlayerRankItemInfoList;
    /// <summary>
    /// The player's own entry from the last response. RefreshRankingList sets it to null when the
    /// list is shorter than the row pool or empty, which stops Update's not-in-rank branch from
    /// changing the pinned rows.
    /// </summary>
    private JINXRankItemInfo globalCurrentPlayerRankInfo;
    /// <summary>
    /// 1-based rank, where -1 means no rank. CheckCurrentUserRank may overwrite the server's value
    /// with the player's position in the returned list.
    /// </summary>
    public static int globalPlayerCurrentRank = -1;
    
    /// <summary>
    /// True only when the player's id appears in the returned list. This chooses which of Update's
    /// two branches runs.
    /// </summary>
    private bool isUserInRank = false;
    
    [Range(-2000, 2000)]
    private float upPosOffset = 33.0f;
    private float ipxupPosOffset = 113.0f;

    [Range(-2000, 2000)]
    private float downPosOffset = 52.0f;
    private float ipxdownPosOffset = 90.0f;    

    /// <summary>
    /// The large starting value only matters before Update first recomputes upPos for a player who
    /// is in the list.
    /// </summary>
    private float upPos = 100000.0f;
    private float downPos;    

    //上下排行榜显示条数配置
    private int MaxitemShow = 8;
    private int ipxMaxitemShow = 9;
    /// <summary>
    /// Height in local units of one list row. It is used for row positions, the wrap content item
    /// size and the scroll thresholds in Update.
    /// </summary>
    private int itemGridSize = 115;

    /// <summary>
    /// Stays -1 until a server reply supplies cur_top_index. GetScroeDuanwei maps -1 to "--".
    /// </summary>
    private int CurDuanwei = -1;

    /// <summary>
    /// The list row that currently shows the player's own entry. It is tracked so that profile and
    /// card changes can redraw it, and RefreshRankItem clears it when that recycled row is reused
    /// for another rank.
    /// </summary>
    private GameObject SeflItem;    

    /// <summary>
    /// SunnyPlayerPrefs key under which ThrowRankingResultToMainThread stores the reward text for
    /// the player's rank tier.
    /// </summary>
    private static string RANKING_REWARD_LIST = "RankingRewardList";

    /// <summary>
    /// 是否需要显示改名/或者改性别
    /// </summary>
    public static bool NeedShowChangeData
    {
        // Returns true only when none of the three flags is set: gender changed, gender and name
        // changed, or nickname changed. Any single one of them makes it false.
        get
        {
            if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetIsChangeGender()
                || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
                    .GetIsChangeGenderandName()
                || JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetNickNameIsChange()
                   )
            {
                return false;
            }
            else
            {
                return true;

            }

        }
    }

    // 上一时间记录
    public static string KEY_WUJIN_RANK_REFRESH_TIME
	{
		get
		{
			return GMKeys.K_T_WR_R;
		}
	}

    /// <summary>
    /// Looked up through the factory on every access rather than cached.
    /// </summary>
    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager();

    /// <summary>
    /// Subscribes to three notifications. On Samsun or iPX resolutions it swaps in taller-screen
    /// values: MaxitemShow 8→9, upPosOffset 33→113, downPosOffset 52→90.
    /// </summary>
    private void Start()
    {        
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_RANKING_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_UPDATE_CURRENT_ROUND_SCORE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_GET_RANK_LIST);
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun
            || GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            MaxitemShow = ipxMaxitemShow;
            downPosOffset = ipxdownPosOffset;
            upPosOffset = ipxupPosOffset;
        }
        
               
    }

    /// <summary>
    /// Because this method is async void, the caller continues before the prefab has loaded, so all
    /// later UI setup must go through onComplete. The spinner covers the load, and onComplete also
    /// runs at once when the UI already exists.
    /// </summary>
    private async void InitData(Action onComplete)
    {   
        if (homePageRankUI == null)
        {
            JinxCommonPopup.JuhuaShow();

            homePageRankUI = await ViewBaseEx.AddChildEx<JinXRankingUIController>(transform,
                "UI/HomePageRankUI");
            homePageRankUI.SetTryGetRankBthFun(TryGetRankListAgain);
            homePageRankUI.SetClickShowLeaderboardCardPageCallback(ClickShowLeaderboardCardPage);
            // JinxRankingUIHide unregisters this same ShowGobjRedPoint delegate before it destroys
            // the UI.
            JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager().RegisterHaveNewCard(homePageRankUI.ShowGobjRedPoint, -1, true);

            JinxCommonPopup.JuhuaHide();
        }
        onComplete?.Invoke();
    }




    public void ShowNeedNetWorkTips()
    {
        if (homePageRankUI == null)
        {
            return;
        }
        homePageRankUI.ShowGobjNeedNetWorkTips(true);
    }

    public void HideNeedNetWorkTips()
    {
        if (homePageRankUI == null)
        {
            return;
        }
        homePageRankUI.ShowGobjNeedNetWorkTips(false);
    }

    /// <summary>
    /// The flag is cleared right after the coroutine starts, so each completed load triggers
    /// exactly one refresh.
    /// </summary>
    private void Update()
    {        
        if (isLoadPlayerRankInfoListCompleted)
        {
            StartCoroutine(RefreshRankingList());
            isLoadPlayerRankInfoListCompleted = false;
            ShowDuanweiText();
        }        
        if (isUserInRank)
        {
            // For example, rank 20 on a standard screen gives upPos = 115*19+33 = 2218 and downPos
            // = 115*(20-8)+52 = 1432. A scroll y above 2218 activates the top pinned row, a y
            // below 1432 activates the bottom one, and anything in between hides both.
            upPos = itemGridSize * (globalPlayerCurrentRank - 1) + upPosOffset;
            downPos = itemGridSize * (globalPlayerCurrentRank - MaxitemShow) + downPosOffset;
            if (rankScrollViewGameObject != null)
            {
                if (rankScrollViewGameObject.transform.localPosition.y > upPos)
                {
                    topUserRankInfoDisplay.gameObject.SetActive(true);
                }
                else if (rankScrollViewGameObject.transform.localPosition.y < downPos)
                {
                    downUserRankInfoDisplay.gameObject.SetActive(true);
                }
                else
                {
                    topUserRankInfoDisplay.gameObject.SetActive(false);
                    downUserRankInfoDisplay.gameObject.SetActive(false);                    
                }
            }
        }
        else
        {
            // The player is outside the listed entries. A highest_score of -1 hides both pinned
            // rows; any other score keeps the bottom pinned row shown. The null check on
            // topUserRankInfoDisplay skips this while the UI is not loaded.
            if (globalCurrentPlayerRankInfo != null)
            {
                if (topUserRankInfoDisplay != null)
                {
                    if (globalCurrentPlayerRankInfo.highest_score == -1)
                    {
                        topUserRankInfoDisplay.gameObject.SetActive(false);
                        downUserRankInfoDisplay.gameObject.SetActive(false);
                    }
                    else
                    {
                        topUserRankInfoDisplay.gameObject.SetActive(false);
                        downUserRankInfoDisplay.gameObject.SetActive(true);
                    }
                }
            }
        }       
    }

    /// <summary>
    /// Writes the group label for CurDuanwei, or "--" for values outside 0..8.
    /// </summary>
    void ShowDuanweiText()
    {
        if (homePageRankUI == null)
        {
            return;
        }
        homePageRankUI.SetLabDuanwei(GetScroeDuanwei(CurDuanwei));
    }

    /// <summary>
    /// The notifications, label reset and button setup all wait for InitData. The list stays hidden
    /// here until RefreshRankingList shows it. When the device is offline, the tips and the home
    /// and card buttons are shown instead of the spinner.
    /// </summary>
    private void JinxRankingUIShow()
    {
        SetBackBtnToClose();
        InitData(() =>
        {            
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_GET_RANK_LIST);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_UI_HIDE);
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);

            // Placeholder label until ShowDuanweiText runs after data arrives.
            homePageRankUI.SetLabDuanwei("--");

            homePageRankUI.SetOnClickRankUiHide(JinxRankingUIHide);
            homePageRankUI.GetTopUserRankInfoDisplay().SetActive(false);
            homePageRankUI.GetDownUserRankInfoDisplay().SetActive(false);
            homePageRankUI.DoShow();            
            homePageRankUI.EnableSpringPanel(false);
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                RankLoadingShow();
                HideNeedNetWorkTips();
            }
            else
            {
                ShowNeedNetWorkTips();
                homePageRankUI.ShowBthHome(true);
                homePageRankUI.ShowBtnCard(true);
            }
            homePageRankUI.ShowRankingListGameObject(false);
        });
    }

    /// <summary>
    /// Hands ClickAndrReturnBtn to AlneNorADManager.SetonClickAndBackBth. The player-info and card
    /// pages get this method as their close callback, so it also restores the handler.
    /// </summary>
    private void SetBackBtnToClose()
    {        
        AlneNorADManager.SetonClickAndBackBth(ClickAndrReturnBtn);
    }

    /// <summary>
    /// Callback for the retry button. It uses the same reachability check as JinxRankingUIShow but
    /// calls JinxGetRankList directly instead of posting a notification.
    /// </summary>
    private void TryGetRankListAgain()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            RankLoadingShow();
            HideNeedNetWorkTips();
            JinxGetRankList();
        }
        else
        {
            ShowNeedNetWorkTips();
            homePageRankUI.ShowBthHome(true);
            homePageRankUI.ShowBtnCard(true);
        }
    }

    public void ClickAndrReturnBtn()
    {
        if (homePageRankUI == null)
        {
            return;
        }
        homePageRankUI.RankingUIHide();        
    }

    /// <summary>
    /// Needs homePageRankUI to be non-null, because the unregister call and the local cleanup both
    /// dereference it. Clearing the flag first keeps Update from starting a refresh on a UI that is
    /// about to be destroyed.
    /// </summary>
    private void JinxRankingUIHide()
    {
        isLoadPlayerRankInfoListCompleted = false;
        StopCoroutine(RefreshRankingList());
        JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager()
            .UnregisterHaveNewCard(homePageRankUI.ShowGobjRedPoint);

        UIHideHandle();

        void UIHideHandle()
        {
            isUserInRank = false;
            RankLoadingHide();
            Destroy(homePageRankUI.gameObject);
            homePageRankUI = null;
        }  
    }

    /// <summary>
    /// Uploads the best known score. The result is stored as the local pending score before the
    /// post, so it survives a failed request; only a successful UpdateScoreCallBack deletes it.
    /// </summary>
    void JinxCurrentRoundUpateScore()
    {     
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();        
        if (string.IsNullOrEmpty(userID) || userID == "-1")     //按理说，userID不可能出现为空的情况，因为在进入游戏时有获取过用户ID
        {
            // After the id has been fetched, the whole method runs again. If the fetch fails, a
            // network popup is shown.
            GetTheRealUserID(JinxCurrentRoundUpateScore);
            return;
        }
        else if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            GetSvInfo(JinxCurrentRoundUpateScore);
            return;
        }

        // Once the rank refresh time has passed, the stored weekly maximum is reset to
        // JiaFaLao(0), so last period's best does not count toward the value GetRealNeedUpScore
        // returns.
        if (isNeedRefresh)
        {
            //超过时间则置为0
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetAWeekMaxScore(FaLaoHuHang.JiaFaLao(0));
        }

        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        string realNeedUpScore = GetRealNeedUpScore();

        JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetNeedUpScoreInLocal(realNeedUpScore);

        string paramJson = JsonMapper.ToJson(new JinxPlayerScoreUpdateParam
        {   
            id = userId,
            currenScore = FaLaoHuHang.JieFaLaoZheng(realNeedUpScore),
            exts = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetPlayerInfo()
        });


        WWWForm rankForm = new WWWForm();     
         // If building the form throws, the error is only logged and the post below still goes out
         // with whatever fields were already added.
         try
        {
            var userDta = SunnyPlayerPrefs.GetSerializedOutput();
            rankForm.AddField("userData", SecretKeyFactory.DESEnCode(userDta)); 
            rankForm.AddField("updateScore", paramJson); 
        }
        catch (Exception ex)
        {
            Debug.LogError("ex=="+ex.ToString());
        }
        

        jinxUpdateScore = gameObject.AddComponent<JinxHttpPost>();
        jinxUpdateScore.StartPostData("/Jinx/EventServlet/UpdateScore", rankForm, UpdateScoreCallBack);
    }

    /// <summary>
    /// Returns the largest of three values, re-encoded with JiaFaLao. For example, current round
    /// 1200, weekly rank best 1500 and pending local 0 give 1500.
    /// </summary>
    private string GetRealNeedUpScore()
    {
        int newestScore = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetCurrentRoundScore();
        int lastBestScore = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetAWeekMaxScoreInRank());
        int haveLostScore = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetNeedUpScoreInLocal());

        //上传服务器的是当前的目前最高数，有可能是当前分数、本地记录，也有可能是服务器记录，取这三者的最大数上传
        int maxScore = Mathf.Max(new int[] { newestScore, lastBestScore, haveLostScore });
        return FaLaoHuHang.JiaFaLao(maxScore);
    }

     /// <summary>
     /// True once the server time has passed the rank refresh time. For example, a refresh at 10:00
     /// and server time 10:05 give -300 seconds, which returns true. A difference of exactly zero
     /// returns false.
     /// </summary>
     private bool isNeedRefresh
     {
         get
         {
             DateTime refreshRankTime = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetRefreshRankTime();
             DateTime serverTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
             TimeSpan ts = refreshRankTime - serverTime;
             int diffSeconds = (int)ts.TotalSeconds;
             if (diffSeconds < 0)
             {
                 return true;
             }
             return false;

         }
     }

    

    /// <summary>
    /// On success it clears the pending flag and the local pending score, then reads the
    /// "update_score_result" node, which carries the same rank fields as a rank-list reply. On
    /// failure the pending score stays stored, so the next JinxGetRankList call runs the update
    /// again. The request component is destroyed on both paths.
    /// </summary>
    void UpdateScoreCallBack(string result, bool status)
    {        
        if (status)
        {            
            GameStatisticsServiceImpl.isNeedUpScoreData = false;
            JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().DeletNeedUpScoreInLocal();
            JsonData data = JsonMapper.ToObject(result);
            var rdata = data["update_score_result"];
            JINXUpdateScoreResult re = JsonMapper.ToObject<JINXUpdateScoreResult>(rdata.ToJson());
            OnJinxUpdateScore(re);

            JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().SetisNotUpScroee(false);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
        }
        else
        {
            RankLoadingHide();
            ShowNeedNetWorkTips();
            if (homePageRankUI != null)
            {
                homePageRankUI.ShowRankingListGameObject(false);
            }
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
        Destroy(jinxUpdateScore);
    }

    /// <summary>
    /// Applied only while the UI is still open. It expects jinxCurrentUserInfo to be present,
    /// because its highest_score becomes the stored weekly maximum. Setting the completed flag
    /// hands the rest of the work to Update.
    /// </summary>
    void OnJinxUpdateScore(JINXUpdateScoreResult re)
    {
        if (homePageRankUI != null)
        {
            if (re != null)
            {
                globalPlayerRankItemInfoList = re.jinxRankItemInfoList;
                globalPlayerCurrentRank = re.playerCurrentRank;
                globalCurrentPlayerRankInfo = re.jinxCurrentUserInfo;

                CurDuanwei = re.cur_top_index;
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetAWeekMaxScore(FaLaoHuHang.JiaFaLao(globalCurrentPlayerRankInfo.highest_score));
                isUserInRank = CheckCurrentUserRank();
                isLoadPlayerRankInfoListCompleted = true;
            }
            else
            {
                Debug.LogError("UpdateScoreResult is null");
                RankLoadingHide();
                ShowNeedNetWorkTips();
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        }
        else
        {
            RankLoadingHide();
            ShowNeedNetWorkTips();
        }
    }

    /// <summary>
    /// Fetches the rank list for this user after the same id and server checks as the score update.
    /// </summary>
    void JinxGetRankList()
    {
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();        
        if (string.IsNullOrEmpty(userID) || userID == "-1")     //按理说，userID不可能出现为空的情况，因为在进入游戏时有获取过用户ID
        {
            GetTheRealUserID(JinxGetRankList);
            return;
        }
        else if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            GetSvInfo(JinxGetRankList);
            return;
        }

        ///добавлено, если tекущий рекорд не равен нулю,
        ///сначала обновим оценку,чтобы убедиться, что рейтинг находиться в последнем состоянии.
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsSpecialLevelModel && FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetNeedUpScoreInLocal()) > 0)
        {
            JinxCurrentRoundUpateScore();
            return;
        }
        

        string paramJson = JsonMapper.ToJson(new JinxGetRankListParam
        {           
            play_id = userID
        });
        
        WWWForm rankForm = new WWWForm();
        rankForm.AddField("getRankList", paramJson);

        jinxrankList = gameObject.AddComponent<JinxHttpPost>();
        jinxrankList.StartPostData("/Jinx/EventServlet/GetRankList", rankForm, GetRankListCallBack);
    }

    /// <summary>
    /// The request component is destroyed first so it is gone whatever happens next. A parse
    /// exception hides the spinner and shows the tips but no popup, unlike a failed request.
    /// </summary>
    void GetRankListCallBack(string result, bool status)
    {
        Destroy(jinxrankList);
        if (status)
        {       
            try
            {
               
                JsonData data = JsonMapper.ToObject(result);
                var rdata = data["user_rank_info_list"];
                JINXGetRankListResult re = JsonMapper.ToObject<JINXGetRankListResult>(rdata.ToJson());
                OnGetRankingList(re);

            }
             catch (Exception ex)
            {   
                
                Debug.Log("errro=="+ex.ToString());
                RankLoadingHide();
                ShowNeedNetWorkTips();
            }
                   
        }
        else
        {   

            RankLoadingHide();
            ShowNeedNetWorkTips();
            if (homePageRankUI != null)
            {
                homePageRankUI.ShowRankingListGameObject(false);
            }
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }
    }

    /// <summary>
    /// Mirrors OnJinxUpdateScore for the "user_rank_info_list" reply. If the UI was closed in the
    /// meantime, it only hides the spinner.
    /// </summary>
    void OnGetRankingList(JINXGetRankListResult re)
    {
        if (homePageRankUI != null)
        {
            if (re != null)
            {
                globalPlayerRankItemInfoList = re.jinxRankItemInfoList;
                globalPlayerCurrentRank = re.playerCurrentRank;
                globalCurrentPlayerRankInfo = re.jinxCurrentUserInfo;
                CurDuanwei = re.cur_top_index;
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetAWeekMaxScore(FaLaoHuHang.JiaFaLao(globalCurrentPlayerRankInfo.highest_score));
                isUserInRank = CheckCurrentUserRank();
                

                isLoadPlayerRankInfoListCompleted = true;

            }
            else
            {
                Debug.LogError("GetRankResult is null");
                RankLoadingHide();
                ShowNeedNetWorkTips();
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        }
        else
        {           
            RankLoadingHide();
        }
    }

    /// <summary>
    /// Ranks of 0 or -1 return false without scanning. Otherwise it walks the list counting from 1,
    /// and on an id match replaces the rank with that position. For example, a server rank of 7
    /// with the player as the 5th entry becomes 5. An id that is not found returns false even when
    /// the rank is valid.
    /// </summary>
    private bool CheckCurrentUserRank()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        if (globalPlayerCurrentRank == -1 || globalPlayerCurrentRank == 0)
        {
            return false;
        }

        int hasCheckRank = 1;
        foreach (JINXRankItemInfo info in globalPlayerRankItemInfoList)
        {
            if (info.player_id == userId)
            {
                if (globalPlayerCurrentRank != hasCheckRank)
                {
                    globalPlayerCurrentRank = hasCheckRank;
                }
                return true;
            }
            hasCheckRank++;
        }

        return false;
    }

    private bool isLoadPlayerRankInfoListCompleted = false;
    JinxHttpPost jinxHttpPost;
    JinxHttpPost jinxUpdateScore;
    JinxHttpPost jinxrankList;

    /// <summary>
    /// Waits 0.1 s, then resets every pooled row to active, spaced 115 units apart: row 3 ends up
    /// at y = -345.
    /// </summary>
    private IEnumerator RefreshRankingList()
    {
        yield return new WaitForSeconds(0.1f);

        if (rankWrapContent != null)
        {
            //根据排行榜返回的排行情况更新ranking list item
            for (int index = 0; index < rankWrapContent.transform.childCount; index++)
            {
                rankWrapContent.transform.GetChild(index).gameObject.SetActive(true);
                rankWrapContent.transform.GetChild(index).localPosition = new Vector3(0, -1 * itemGridSize * index, 0);
            }
            homePageRankUI.EnableSpringPanel(false);

            if (globalCurrentPlayerRankInfo == null)
            {
                Debug.LogError("globalPlayerCurrentInfo is null");
                ShowNeedNetWorkTips();
            }
            else
            {
                // Both pinned rows get the player's entry and are then hidden; Update decides
                // which of them to show.
                RefreshRankItem(globalPlayerCurrentRank, globalCurrentPlayerRankInfo, homePageRankUI.GetTopUserRankInfoDisplay());
                RefreshRankItem(globalPlayerCurrentRank, globalCurrentPlayerRankInfo, homePageRankUI.GetDownUserRankInfoDisplay());
                homePageRankUI.GetTopUserRankInfoDisplay().SetActive(false);
                homePageRankUI.GetDownUserRankInfoDisplay().SetActive(false);
                if (globalPlayerRankItemInfoList != null)
                {
                    int playerRankInfoListSize = globalPlayerRankItemInfoList.Count;
                    if (playerRankInfoListSize > 0)
                    {
                        // With at least as many entries as pooled rows, every row is filled and a
                        // wrap content recycles them. For example, 100 entries give minIndex -99
                        // and maxIndex 0.
                        if (playerRankInfoListSize >= rankWrapContent.transform.childCount)
                        {
                            for (int index = 1; index <= rankWrapContent.transform.childCount; index++)
                            {
                                JINXRankItemInfo info = globalPlayerRankItemInfoList[index - 1];
                                var itemGo = rankWrapContent.transform.GetChild(index - 1).gameObject.transform.GetChild(0).gameObject;
                                RefreshRankItem(index, info, itemGo);
                            }
                            var wrapContent = rankWrapContent.AddComponent<JinXRankListWrapContent>();
                            wrapContent.itemSize = itemGridSize;
                            wrapContent.maxIndex = 0;
                            wrapContent.minIndex = -1 * (playerRankInfoListSize - 1);
                            wrapContent.SetOnRefreshItem(OnWrapContent);
                        }
                        else
                        {
                            // With fewer entries than rows, only the first playerRankInfoListSize
                            // rows are filled and the rest are deactivated, so no wrap content is
                            // added.
                            for (int index = 1; index <= playerRankInfoListSize; index++)
                            {
                                JINXRankItemInfo info = globalPlayerRankItemInfoList[index - 1];
                                var itemGo = rankWrapContent.transform.GetChild(index - 1).gameObject.transform.GetChild(0).gameObject;
                                RefreshRankItem(index, info, itemGo);
                            }
                            for (int added = playerRankInfoListSize; added < rankWrapContent.transform.childCount; added++)
                            {                               
                                rankWrapContent.transform.GetChild(added).gameObject.SetActive(false);
                            }
                            for (int index = 0; index < playerRankInfoListSize; index++)
                            {                                
                                rankWrapContent.transform.GetChild(index).gameObject.SetActive(true);
                            }
                            globalCurrentPlayerRankInfo = null;
                        }
                        RankLoadingHide();
                        HideNeedNetWorkTips();
                        homePageRankUI.ShowRankingListGameObject(true);

                    }

                    else
                    {
                        // An empty list leaves the loading spinner up and the list hidden.
                        globalCurrentPlayerRankInfo = null;
                        RankLoadingShow();
                        homePageRankUI.ShowRankingListGameObject(false);
                    }
                }
                else
                {
                    Debug.LogError("globalPlayerRankItemInfoList is null");
                    RankLoadingShow();
                    homePageRankUI.ShowRankingListGameObject(false);
                }

                // Runs after every branch that had player info.
                homePageRankUI.ResetPos();
            }
        }
    }

    /// <summary>
    /// Maps wrap indices 0, -1, -2 … to ranks 1, 2, 3 … through index = 1 - realIndex. For example,
    /// realIndex -4 gives rank 5, read from list position 4.
    /// </summary>
    private void OnWrapContent(int realIndex, GameObject go)
    {
        int index = (realIndex - 1) * -1;
        JINXRankItemInfo info = globalPlayerRankItemInfoList[index - 1];

        if (info != null)
        {
            var itemGo = go.transform.GetChild(0).gameObject;
            RefreshRankItem(index, info, itemGo);           
        }
        else
        {
            Debug.LogError("get info faild from globalPlayerRankItemInfoDict");
        }
    }

    /// <summary>
    /// A row counts as the player's own when its order equals globalPlayerCurrentRank. If a
    /// recycled row that was SeflItem now shows another rank, SeflItem is cleared so later redraws
    /// do not write the player's data into it.
    /// </summary>
    private void RefreshRankItem(int order, JINXRankItemInfo info, GameObject pp)
    {        
        bool isSelf = globalPlayerCurrentRank == order;

        if (isSelf)
        {
            SeflItem = pp;
        }
        else
        {
            if (pp.Equals(SeflItem))
            {
                SeflItem = null;
            }
        }

        pp.GetComponent<RankItemUIViewModel>().SetRankItem(order, isSelf, info, ShowPlayerInfoDetailPage);
    }
    
    /// <summary>
    /// Negative numbers return a message instead of digits. Otherwise the digits are reversed,
    /// grouped in threes with commas, and reversed back: 1234567 becomes "7654321", then
    /// "765,432,1", then "1,234,567". Three digits or fewer get no comma.
    /// </summary>
    public static string RankFormatString(int num)
    { 
        if (num < 0)
        {
            return "PLAY AT LEAST ONCE TO ENTER THE LEADERBOARD";
        }    
        string str = num.ToString();
        char[] charArray = str.ToCharArray();
        Array.Reverse(charArray);
        str = new string(charArray);
        string formatStr = string.Empty;
        for (int i = 0; i < str.Length; i = i + 3)
        {
            formatStr += ((i + 3 < str.Length) ? (str.Substring(i, 3) + ",") : str.Substring(i));
        }
        char[] revert = formatStr.ToCharArray();
        Array.Reverse(revert);
        formatStr = new string(revert);
        return formatStr;
    }   

    private void GetClassicalEventReward()
    {
        JINXGetClassicalEventReward();
    }
    

    /// <summary>
    /// Same id and server pre-checks as the other requests. event_id is fixed at 1.
    /// </summary>
    void JINXGetClassicalEventReward()
    {
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userID) || userID == "-1")     //按理说，userID不可能出现为空的情况，因为在进入游戏时有获取过用户ID
        {
            GetTheRealUserID(JINXGetClassicalEventReward);
            return;
        }
        else if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
        {
            GetSvInfo(JINXGetClassicalEventReward);
            return;
        }

        //经典无限活动
        string paramJson = JsonMapper.ToJson(new JinxGetCurrentEventRewardParam
        {
            player_id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(),
            event_id = 1
        });
        WWWForm getRewardForm = new WWWForm();
        getRewardForm.AddField("getReward", paramJson);

        jinxHttpPost = gameObject.AddComponent<JinxHttpPost>();
        jinxHttpPost.StartPostData("/Jinx/EventServlet/GetCurrentEventReward", getRewardForm, GetRewardPostCallBack);
    }

    /// <summary>
    /// A failed request is silently dropped apart from destroying its component.
    /// </summary>
    void GetRewardPostCallBack(string result, bool status)
    {
        Destroy(jinxHttpPost);
        if (status)
        {
            JsonData data = JsonMapper.ToObject(result);
            var rdata = data["reward_string"];
            JINXGetEventRewardInfoResult re = JsonMapper.ToObject<JINXGetEventRewardInfoResult>(rdata.ToJson());
            OnJINXGetClassicalEventRewardInfo(re);
        }
    }

    /// <summary>
    /// Both branches go through the ExecuteOnMainThread queue, locked while enqueuing, so the
    /// coroutine is started from the main thread. A null result still arrives there and is logged.
    /// </summary>
    private void OnJINXGetClassicalEventRewardInfo(JINXGetEventRewardInfoResult re)
    {
        if (re == null)
        {
            lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(ThrowRankingResultToMainThread(null));
            });
        }
        else
        {
            lock (ExecuteOnMainThread) ExecuteOnMainThread.Enqueue(() =>
            {
                StartCoroutine(
                    ThrowRankingResultToMainThread(re.eventRewardInfo));
            });
        }
    }

    /// <summary>
    /// Yields one frame before reading the result. Players with rank -1 get nothing stored.
    /// </summary>
    private IEnumerator ThrowRankingResultToMainThread(JINXEventRewardInfo re)
    {
        yield return null;

        if (re == null)
        {
            Debug.LogError("普通无尽模式排行个人奖励 failed.......");
        }
        else if (globalPlayerCurrentRank == -1)
        {
            Debug.LogError("玩家未上榜无奖励(暂无奖励).......");
        }
        else
        {
            string rewardInfo = "";

            // rank_reward_info is split on '|', and tier texts are picked from positions 0 to 2.
            // For example, rank_index_3 = 50 with rank_range_3 = 50 sends ranks 51 to 100 to
            // rangeList[2]. A rank in no tier leaves rewardInfo empty and nothing is saved.
            string[] rangeList = re.rank_reward_info.Split('|');
            if (globalPlayerCurrentRank <= re.rank_range_3 + re.rank_index_3 &&
                globalPlayerCurrentRank > re.rank_index_3)
            {
                rewardInfo = rangeList[2];
            }
            else if (globalPlayerCurrentRank < re.rank_index_3 &&
                     globalPlayerCurrentRank >= re.rank_index_2)
            {
                rewardInfo = rangeList[1];
            }
            else if (globalPlayerCurrentRank < re.rank_range_2 &&
                     globalPlayerCurrentRank >= re.rank_index_1)
            {
                rewardInfo = rangeList[0];
            }

            if (rewardInfo != "")
            {
                SunnyPlayerPrefs.SetString(RANKING_REWARD_LIST, rewardInfo, true);
            }
        }
    }   

    /// <summary>
    /// Needs homePageRankUI to be non-null. RankLoadingHide, by contrast, hides the spinner even
    /// after the UI is gone.
    /// </summary>
    private void RankLoadingShow()
    {
        JinxCommonPopup.JuhuaShow();
        homePageRankUI.ShowBthHome(false);
        homePageRankUI.ShowBtnCard(false);
    }

    public void RankLoadingHide()
    {
        JinxCommonPopup.JuhuaHide();
        if (homePageRankUI == null)
        {
            return;
        }
        homePageRankUI.ShowBthHome(true);
        homePageRankUI.ShowBtnCard(true);
    }

    /// <summary>
    /// Click handler passed to each row. Results that are not JINXRankItemInfo are ignored, and
    /// isSelf comes from comparing the row's order with the player's rank.
    /// </summary>
    private void ShowPlayerInfoDetailPage(IRankResult result, int order)
    {
        var r = result as JINXRankItemInfo;
        if (r != null)
        {
            ShowPlayerInfoDetailPage(r, globalPlayerCurrentRank == order);
        }
    }

    /// <summary>
    /// When the page closes, both pinned rows and any tracked own row are redrawn from
    /// globalCurrentPlayerRankInfo, and the home UI is flagged to refresh its YueKa status.
    /// SetBackBtnToClose restores the back handler.
    /// </summary>
    private void ShowPlayerInfoDetailPage(JINXRankItemInfo info, bool isSelf)
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowPlayerInfoPage(info, isSelf, SetBackBtnToClose, state =>
        {
            RefreshRankItem(globalPlayerCurrentRank, globalCurrentPlayerRankInfo,
                homePageRankUI.GetTopUserRankInfoDisplay());
            RefreshRankItem(globalPlayerCurrentRank, globalCurrentPlayerRankInfo,
                homePageRankUI.GetDownUserRankInfoDisplay());
            if (SeflItem != null)
            {
                RefreshRankItem(globalPlayerCurrentRank, globalCurrentPlayerRankInfo, SeflItem);
            }
            JinXHomeUiController.NeedRefreshYueKaStatusOnShowHomeUi = true;          
        });
    }

    /// <summary>
    /// Pushes the new card data to both pinned rows and to the tracked own row. The local null
    /// check covers SeflItem being empty.
    /// </summary>
    private void OnChangeLeaderboardCard(LeaderboardCardData cardData)
    {
        // 当卡牌数据改变时,需要刷新相应的UI
        void ChangeLeaderboardCard(GameObject gobj)
        {
            if (gobj!=null)
            {
                // 卡牌数据刷新
                gobj.GetComponent<RankItemUIViewModel>().LoadRankCard(cardData, true,false);  
            }
        }
        ChangeLeaderboardCard(homePageRankUI.GetTopUserRankInfoDisplay());
        ChangeLeaderboardCard(homePageRankUI.GetDownUserRankInfoDisplay());
        ChangeLeaderboardCard(SeflItem);
    }  
    /// <summary>
    /// Indices 0 and 1 both map to Newbie_Group. Any index outside 0..8, including the initial -1,
    /// stays "--".
    /// </summary>
    private string GetScroeDuanwei(int Index)
    {
        string Str = "--";
        switch (Index)
        {
            case 0:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Newbie_Group");
                break;
            case 1:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Newbie_Group");
                break;
            case 2:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Bronze_Group");
                break;
            case 3:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Silver_Group");
                break;
            case 4:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Gold_Group");
                break;
            case 5:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Platinum_Group");
                break;
            case 6:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Diamond_Group");
                break;
            case 7:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("King_Group");
                break;
            case 8:
                Str = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Top_Group");
                break;
        }
        return Str;
    }

    /// <summary>
    /// Runs callback after server info is fetched. On failure a network popup is shown instead.
    /// </summary>
    void GetSvInfo(Action callback)
    {
        JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, callback, () =>
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        });
    }

    /// <summary>
    /// Runs callback once the user id is fetched. On failure a network popup is shown instead.
    /// </summary>
    void GetTheRealUserID(Action callback)
    {
        JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, callback, () =>
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        });
    }
    /// <summary>
    /// Opens the card page. Card changes come back through OnChangeLeaderboardCard, and closing it
    /// restores the back handler.
    /// </summary>
    private void ClickShowLeaderboardCardPage()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowLeaderboardCardPage(SetBackBtnToClose, OnChangeLeaderboardCard);
    }
}
