/*
 * Fills one leaderboard row with the avatar, decoded nickname, score, rank, gender, YueKa status
 * and background card. SetRankItem handles regular leaderboard entries and SetEventRankItem
 * handles event entries. The event version also formats scores with a culture, shows a rank-type
 * icon, and handles the special "watchdog01" entry. Both store the order, result and click
 * callback that OnClick later passes back. For the player's own row, gender, YueKa id and card
 * come from local services; for other players they come from the entry's exts data. LoadRankCard
 * then shows either a fallback background or a pooled card prefab, reusing the current card when
 * its name matches the requested path.
 */
using Core.Kernel.Cipher;
using BrireRel;
using System;
using UnityEngine;

[RequireComponent(typeof(RankItemUIView))]
public class RankItemUIViewModel : ViewModeBase<RankItemUIView>
{
    [SerializeField] UserIconUIViewModel UserIconUi;
    [SerializeField] NickNameItemUIViewModel NickNameVM;
    [SerializeField] JinxRankItemCopyNickName CopyTool;
    [SerializeField] Transform bgParent;

    private int mOrder;
    private IRankResult mRankResult;
    private Action<IRankResult, int> mClickItemFunc;
    /// <summary>
    /// The pooled card currently under bgParent. Its GameObject name is compared with the requested
    /// path to decide whether it can be reused.
    /// </summary>
    private RankCardControl mRankCardControl;

    YueKaDataManager yueKaManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); } }
    LeaderboardCardDataManager LeaderboardCardDataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetLeaderboardCardDataManager(); } }

    public void SetRankItem(int order, bool isSelf, JINXRankItemInfo rankResult, Action<IRankResult, int> clickItemFunc)
    {
        mOrder = order;
        mRankResult = rankResult;
        mClickItemFunc = clickItemFunc;

        // The copy button state is checked before any field of the row is refilled.
        CheckNeedCloseCopyBtnOnRefreshBarItem();
        try
        {
            // An empty or null avatar, or "a000", is replaced by "a005".
            if (string.IsNullOrEmpty(rankResult.pic_string) || rankResult.pic_string == "a000")
            {
                UserIconUi.SetUserIcon("a005", false);
            }
            else
            {
                // Bare numbers are padded and prefixed, so "7" becomes "a007" and "12" becomes
                // "a012"; values already starting with "a", and "touxiang_moren", are kept. The
                // field is rewritten on rankResult itself.
                if (!rankResult.pic_string.StartsWith("a") && rankResult.pic_string != "touxiang_moren") { rankResult.pic_string = ("a" + rankResult.pic_string.PadLeft(3, '0')); }
                UserIconUi.SetUserIcon(rankResult.pic_string, false);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ex===" + ex);
            UserIconUi.SetUserIcon(JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(1), false);
        }


        NickNameVM.SetNickName(DecodeNickName(rankResult.nick_name));
        // Ranks 1 to 3 draw the score in (255, 235, 163), and every later rank draws it in white;
        // for example, order 3 is tinted and order 4 is white.
        mUIView.SetPlayerResult(JinXHomePageRankUIManager.RankFormatString(rankResult.highest_score), order > 3 ? (Color32)Color.white : new Color32(255, 235, 163, 255));
        mUIView.SetMingCi(order);
        mUIView.ShowSelfTag(isSelf);
        mUIView.ShowFixNameBtn(isSelf && JinXHomePageRankUIManager.NeedShowChangeData);

        // Regular rows default to SECRET, whereas event rows default to UNKNOW.
        JinxGender userGender = JinxGender.SECRET;
        string yuekaId = "";
        LeaderboardCardData leaderboardCardData = null;

        if (isSelf)
        {
            userGender = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerGender();
            // A non-empty id passes through LianHuaQingWenstr, has every occurrence of the MiYao
            // string removed, then loses its last four characters, so a 10-character result keeps
            // 6. A result shorter than four characters throws inside the try and ends as "".
            yuekaId = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            leaderboardCardData = LeaderboardCardDataManager.GetDefaultLeaderboardCardData();
            try
            {
                if (!string.IsNullOrEmpty(yuekaId))
                {
                    yuekaId = QiaoGeNiuBi.LianHuaQingWenstr(yuekaId).Replace(yueKaManager.GetCurYiGouMaiYueKaIdMiYao(), "");
                    yuekaId = yuekaId.Substring(0, yuekaId.Length - 4);
                }
                else
                {
                    yuekaId = "";
                }
            }
            catch (Exception)
            {
                yuekaId = "";
            }
        }
        else if (rankResult.exts != "")
        {
            PlayerInfoDetail playerInfoDetail = EventPlayerInfoDetail.BuildOtherEventPlayerInfoDetail(rankResult);
            // If parsing yields null, gender, id and card keep their defaults.
            if (playerInfoDetail != null)
            {
                userGender = playerInfoDetail.UserGender;
                yuekaId = playerInfoDetail.YueKaId;
                leaderboardCardData = LeaderboardCardDataManager.GetLeaderboardCardData(playerInfoDetail.RankCardId);
            }
        }
        mUIView.SetSprPlayerJinxGender(userGender);
        // Runs even with an empty id, in which case the lookup decides the status.
        SetIsOwnYueKa(yuekaId);

        LoadRankCard(leaderboardCardData, isSelf, false);
    }

    public void SetEventRankItem(int order, bool isSelf, EventResult rankResult, Action<IRankResult, int> clickItemFunc)
    {
        mOrder = order;
        mRankResult = rankResult;
        mClickItemFunc = clickItemFunc;

        CheckNeedCloseCopyBtnOnRefreshBarItem();
        try
        {
            if (string.IsNullOrEmpty(rankResult.pic_string) || rankResult.pic_string == "a000")
            {
                UserIconUi.SetUserIcon("a005", false);
            }
            else
            {
                // The event path also leaves "watchdog01" unpadded, which the check below relies
                // on.
                if (!rankResult.pic_string.StartsWith("a") && rankResult.pic_string != "touxiang_moren" && rankResult.pic_string != "watchdog01") { rankResult.pic_string = ("a" + rankResult.pic_string.PadLeft(3, '0')); }
                UserIconUi.SetUserIcon(rankResult.pic_string, false);
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ex===" + ex);
            UserIconUi.SetUserIcon(JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(1), false);
        }


        var isWatchDog = rankResult.pic_string == "watchdog01";

        NickNameVM.SetNickName(isWatchDog ? JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("WatchDogName") : DecodeNickName(rankResult.nick_name));


        // rank_type "0" maps to the total-score target type; any other value is passed through as
        // the type. The static current event info must be set before this runs.
        string taskIcon = TaskService.SharedTaskService.GetTaskIconByType(JinxEventRankPageController.currentJinxEventInfo.rank_type == "0" ? TaskService.TARGET_TYPE_TOTAL_SCORE : JinxEventRankPageController.currentJinxEventInfo.rank_type);
        mUIView.SetRankType(taskIcon);
        // N0 adds group separators and drops decimals, so 1234567 shows as "1,234,567" under a
        // comma-separating culture. The watchdog row is always white.
        mUIView.SetPlayerResult(string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:N0}", rankResult.result), order > 3 || isWatchDog ? (Color32)Color.white : new Color32(255, 235, 163, 255));
        mUIView.SetMingCi(order);
        mUIView.ShowSelfTag(isSelf);
        mUIView.ShowFixNameBtn(isSelf && JinXHomePageRankUIManager.NeedShowChangeData);

        // The watchdog row keeps UNKNOW, no YueKa id and no card.
        JinxGender userGender = JinxGender.UNKNOW;
        string yuekaId = "";
        LeaderboardCardData leaderboardCardData = null;
        if (!isWatchDog)
        {
            if (isSelf)
            {
                userGender = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerGender();
                leaderboardCardData = LeaderboardCardDataManager.GetDefaultLeaderboardCardData();
                yuekaId = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
                try
                {
                    if (!string.IsNullOrEmpty(yuekaId))
                    {
                        yuekaId = QiaoGeNiuBi.LianHuaQingWenstr(yuekaId).Replace(yueKaManager.GetCurYiGouMaiYueKaIdMiYao(), "");
                        yuekaId = yuekaId.Substring(0, yuekaId.Length - 4);
                    }
                    else
                    {
                        yuekaId = "";
                    }
                }
                catch (Exception)
                {
                    yuekaId = "";
                }
            }
            else if (!string.IsNullOrEmpty(rankResult.exts))
            {
                PlayerInfoDetail playerInfoDetail = EventPlayerInfoDetail.BuildOtherEventPlayerInfoDetail(rankResult);
                if (playerInfoDetail != null)
                {
                    userGender = playerInfoDetail.UserGender;
                    yuekaId = playerInfoDetail.YueKaId;
                    leaderboardCardData = LeaderboardCardDataManager.GetLeaderboardCardData(playerInfoDetail.RankCardId);
                }
            }
            else
            {
                // Only other players with empty exts are marked SECRET.
                userGender = JinxGender.SECRET;
            }

        }
        mUIView.SetSprPlayerJinxGender(userGender);
        SetIsOwnYueKa(yuekaId);

        LoadRankCard(leaderboardCardData, isSelf, isWatchDog);
    }

    private string DecodeNickName(string nickName)
    {
        // Base64Ex decode with newlines stripped; an empty result shows "11secret11", and Arabic
        // text is reshaped by ArabicFixer before display.
        nickName = Core.Kernel.Cipher.Base64Ex.Decode(nickName).Replace("\n", "");
        if (string.IsNullOrEmpty(nickName))
        {
            return "11secret11";
        }
        if (ArabicCharChecker.IsArabicText(nickName))
        {
            nickName = ArabicSupport.ArabicFixer.Fix(nickName, false, false);
        }    
        return nickName;
    }

    /// <summary>
    /// 设置是否拥有悦卡
    /// </summary>
    /// <param name="yueKaId"></param>
    private void SetIsOwnYueKa(string yueKaId)
    {
        // The config is looked up by BoJiBan of the id joined with the config MiYao. When none
        // matches, both widgets get YueKaState.None and the icon's status display is turned off.
        string configMiYao = yueKaManager.GetConfigMiYao();
        YueKaConfig config = yueKaManager.GetYueKaConfig(QiaoGeNiuBi.BoJiBan(yueKaId + configMiYao));
        if (config != null)
        {
            NickNameVM.SetYueKaStatus(config.State);
            UserIconUi.SetYueKaStatus(config.State, true, LayerEnum.NGUI);
        }
        else
        {
            NickNameVM.SetYueKaStatus(YueKaState.None);
            UserIconUi.SetYueKaStatus(YueKaState.None, false, LayerEnum.NGUI);
        }
    }

    public void LoadRankCard(LeaderboardCardData cardData, bool isSelf, bool isWatchDog = false)
    {
        // All three fallback backgrounds are cleared first. A null card then shows exactly one of
        // them (self first, then watchdog, then other) and hides bgParent.
        mUIView.ShowSelfBg(false);
        mUIView.ShowWatchDogBg(false);
        mUIView.ShowOtherBg(false);
        if (cardData == null)
        {
            if (isSelf)
                mUIView.ShowSelfBg(true);
            else if (isWatchDog)
                mUIView.ShowWatchDogBg(true);
            else
                mUIView.ShowOtherBg(true);

            bgParent.SetActiveEx(false);
            return;
        }

        LoadRankCard(cardData.RankBgPath);
        bgParent.SetActiveEx(true);
    }

    private void LoadRankCard(string cardPath)
    {
        // A card whose name differs from the path is returned to the pool and released.
        if (mRankCardControl != null && mRankCardControl.gameObject.name != cardPath)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mRankCardControl.gameObject);
            mRankCardControl = null;
        }

        if (mRankCardControl == null)
        {
            // The pool answers through a callback, so mRankCardControl stays null until it runs. A
            // null object leaves it null, and the next call requests the load again.
            ObjectPool.DefaultObjectPool.GetObjectFromPool(cardPath, (gobj) =>
            {
                if (gobj == null) return;
                mRankCardControl = bgParent.AddChildEx<RankCardControl>(gobj);
                if (mRankCardControl != null)
                {
                    mRankCardControl.ShowGobjYaAn(false);
                }
            });
        }
        else
        {
            // A matching card is kept, and only ShowGobjYaAn(false) is reapplied.
            if (mRankCardControl != null)
            {
                mRankCardControl.ShowGobjYaAn(false);
            }
        }
    }

    void OnClick()
    {
        // Reports the result and order stored by the last Set call; nothing happens if no callback
        // was given.
        mClickItemFunc?.Invoke(mRankResult, mOrder);
    }

    public void ClickNameDo()
    {
        // Opens the rename popup, passing whether the sign-in service currently allows signing up.
        JinxCommonPopup.jinxCommonPopupInstance.ShowNewGiveName(JinxServiceFactory.SharedJinxServiceFactory().GetJinxSignInService().CanSigUp());
    }

    private void CheckNeedCloseCopyBtnOnRefreshBarItem()
    {
        CopyTool.CheckNeedCloseCopyBtnOnRefreshBarItem();
    }

}
