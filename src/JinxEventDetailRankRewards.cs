/*
 * Drives the event's final ranking reward panel: the title, the rank-type icon, the player's own
 * avatar and membership badge, one JinxEventDetailRanKRewardItem row per reward bracket, and the
 * player's own place. RefreshRankRewards stores the event id and the yesterday flag and fills the
 * header and avatar right away. It then tops up the row list through AddChildEx and fills rows
 * only in that callback, so onComplete runs after the rows are built.
 * RefreshEventDetailPageSelfRank checks membership in the ranking with the stored id, so it relies
 * on RefreshRankRewards having run for the same event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JinxEventDetailRankRewards : MonoBehaviour
{
    /// <summary>
    /// 标题名字
    /// </summary>
    [SerializeField]
    private UILabel LabRankTitle;

    /// <summary>
    ///参加的活动类型图标
    /// </summary>
    [SerializeField]
    private UISprite SprRankTypeRankBthICON;
 
    /// <summary>
    /// The player's own avatar, filled by SetUserINFO with a head icon and a membership status.
    /// </summary>
    [SerializeField]
    private UserIconUIViewModel SprSelfUseicon;
    /// <summary>
    /// 自己的排名
    /// </summary>
    [SerializeField]
    private UILabel LabSelfMingci;
    /// <summary>
    /// 未上榜
    /// </summary>
    [SerializeField]
    private UILabel LabNOMingci;
    /// <summary>
    /// Ordinal suffix written after the rank number; RestMingci clears it.
    /// </summary>
    [SerializeField]
    private UILabel LabSelfMingciFuhao;
    /// <summary>
    /// 排行榜页面  页签
    /// </summary>
    [SerializeField]
    private GameObject RankList;
 
    /// <summary>
    /// 当前活动对应的 ID
    /// </summary>
    private int currecteventid;

    /// <summary>
    /// 排行榜起始起点
    /// </summary>
    private const float rankListStartY = 104.9f;

    /// <summary>
    /// 排行榜间隔
    /// </summary>
    private const float rankListIntervalY = 140.5f;

    /// <summary>
    /// 是否已经昨天
    /// </summary>
    private bool IsYestoday = false;

    /// <summary>
    /// Font applied to the rank number whenever a positive rank is shown.
    /// </summary>
    public Font RankUseEnglishFont;

    /// <summary>
    /// Resolved from the factory on each access; the 'as' cast yields null when the factory returns
    /// another implementation.
    /// </summary>
    JinxUserInfoServiceImpl m_mgrUserInfo
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl;
        }
    }

    JinxEventService _jinxEventService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService();
        }
    }
    YueKaDataManager yueKaManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); } }

    /// <summary>
    /// 重置排名
    /// </summary>
    public void RestMingci()
    {
        // "--" stays until RefreshEventDetailPageSelfRank writes a real rank.
        LabSelfMingci.text = "--";
        LabSelfMingciFuhao.text = "";
    }
    /// <summary>
    /// 对象池的回收
    /// </summary>
    public void CleanObjectFromPool()
    {
        // Every child of RankList must carry a JinxEventDetailRanKRewardItem, since each one is
        // asked to return its pooled models.
        for (int i = 0; i < RankList.transform.childCount; i++)
        {
            RankList.transform.GetChild(i).GetComponent<JinxEventDetailRanKRewardItem>().CleanObjectFromPool();
        }
    }

    /// <summary>
    /// 刷新排行榜二级页面
    /// 就是刷新奖励
    /// </summary>
    /// <param name="_jinxEventInfo"></param>
    public void RefreshRankRewards(JinxEventInfo _jinxEventInfo, bool IsYestoday, Action onComplete)
    {
        // The stored id is read later by RefreshEventDetailPageSelfRank.
        currecteventid = _jinxEventInfo.id;
        this.IsYestoday = IsYestoday;
        LabRankTitle.text = _jinxEventInfo.final_rank_des.ToUpper();
        string CurRankingType = "Player_Icon_Jiangbei_Big";

        // A rank_type of "0" keeps the default trophy icon; any other value looks the icon up by
        // type.
        if (_jinxEventInfo.rank_type != "0")
        {
            CurRankingType = TaskService.SharedTaskService.GetTaskIconByType(_jinxEventInfo.rank_type);
        }
        SprRankTypeRankBthICON.spriteName = CurRankingType;
        // The avatar is set synchronously, before the reward rows finish loading.
        SetUserINFO();
        InitRankRewadItem(_jinxEventInfo, () =>
        {
            //先隐藏奖励
            for (int i = 0; i < RankList.transform.childCount; i++)
            {
                // All rows are hidden first, so rows left over from an event with more brackets
                // stay hidden; then only the first count rows are filled and shown.
                RankList.transform.GetChild(i).gameObject.SetActive(false);
            }
            int count = _jinxEventInfo.eventFinalRankRewardList.Count;
            for (int i = 0; i < count; i++)
            {
                RefreshRankListReward(RankList.transform.GetChild(i).gameObject, _jinxEventInfo, i);
            }
            if (onComplete != null)
            {
                onComplete();
            }
        });

    }
    /// <summary>
    /// 初始化排行榜奖励 item 不够的话 加载充足 item 过多的话 重置visible
    /// </summary>
    void InitRankRewadItem(JinxEventInfo _jinxEventInfo, Action onComplete)
    {
        // Requests the shortfall between bracket count and existing rows, e.g. 5 brackets and 3
        // rows asks for 2 more. The grid is repositioned in the callback before onComplete runs.
        RankList.transform.AddChildEx("UI/Event/EventRankRewardItem", _jinxEventInfo.eventFinalRankRewardList.Count - RankList.transform.childCount, delegate (List<GameObject> _gameObjects)
        {
            // 刷新 排列
            RankList.transform.GetComponent<UIGrid>().repositionNow = true;
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// 设置排行榜的用户信息
    /// </summary>
    void SetUserINFO()
    {

        // The user info is a JSON string; only its "picString" field is used as the head icon.
        string CurSelfHeadIcon = m_mgrUserInfo.GetJinxUserInfo();
        var useringameiconservice = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService();
        string useingameicon = "";
        if (!string.IsNullOrEmpty(CurSelfHeadIcon))
        {
            var tempdata = LitJson.JsonMapper.ToObject(CurSelfHeadIcon);
            if (tempdata != null)
            {
                if (tempdata["picString"] != null)
                {
                    useingameicon = tempdata["picString"].ToString();
                }
            }

        }
        // Falls back to the default icon at index 0 when no icon was found or it does not start
        // with "a".
        if (string.IsNullOrEmpty(useingameicon) || !useingameicon.StartsWith("a"))
        {
            useingameicon = useringameiconservice.GetMoRenICON(0);
        }
        SprSelfUseicon.SetUserIcon(useingameicon, false, LayerEnum.Default);
        YueKaState yueKaState = YueKaState.None;
        // Any exception during the membership lookup leaves the status at None, so the avatar is
        // still shown.
        try
        {
            string curYueKaId = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(curYueKaId))
            {
                string curYueKaIdMiYao = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                string YueKaId = MileZaNiuBi.LianHuaQingWenstr(curYueKaId);
                // The configured string is removed from the converted id and the rest is split on
                // '_'; only when the last part parses to 753 is a config looked up, keyed by the
                // first two parts plus the value from GetConfigMiYao passed through BoJiBan.
                string[] StrList = YueKaId.Replace(curYueKaIdMiYao, "").Split('_');
                if (IntTool.Parse(StrList[StrList.Length - 1]) == 753)
                {
                    string pf = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetConfigMiYao();
                    yueKaState = JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager().GetYueKaConfig(MileZaNiuBi.BoJiBan(StrList[0] + "_" + StrList[1] + pf)).State;
                }
            }
        }
        catch (Exception)
        {
            yueKaState = YueKaState.None;
        }
        SprSelfUseicon.SetYueKaStatus(yueKaState, false, LayerEnum.NGUI);
    }
    /// <summary>
    /// 根据 格式设置活动排行补贴
    /// </summary>
    /// <param name="objRank"></param>
    /// <param name="_jinxEventInfo"></param>
    /// <param name="i"></param>
    void RefreshRankListReward(GameObject objRank, JinxEventInfo _jinxEventInfo, int i)
    {
        JinxEventDetailRanKRewardItem curitem = objRank.transform.GetComponent<JinxEventDetailRanKRewardItem>();
        curitem.SetRewardList(_jinxEventInfo.eventFinalRankRewardList[i], IsYestoday);
        int count = _jinxEventInfo.eventFinalRankRewardList.Count;
        // The last row hides its background, so dividers appear only between rows; the other rows
        // get a translucent tint that depends on the yesterday flag.
        if (i == count - 1)
        {
            curitem.ItemBG.gameObject.SetActive(false);
        }
        else
        {
            if (IsYestoday)
            {
                curitem.ItemBG.color = new Color32(255, 110, 127, (76));
            }
            else
            {
                curitem.ItemBG.color = new Color32(110, 165, 217, (76));
            }

            curitem.ItemBG.gameObject.SetActive(true);
        }
        curitem.gameObject.SetActive(true);
        // The range label reads "start - end", e.g. "4 - 10".
        curitem.SetLabRankAreaText(_jinxEventInfo.eventFinalRankRewardList[i].start_num + " - " + _jinxEventInfo.eventFinalRankRewardList[i].end_num, IsYestoday);
    }

    /// <summary>
    /// 刷新排行榜的自己排名
    /// </summary>
    /// <param name="_jinxEventInfo"></param>
    public void RefreshEventDetailPageSelfRank(JinxEventInfo _jinxEventInfo)
    {
        // The rank comes from the passed event's id, while the in-ranking check below uses the id
        // stored by the last RefreshRankRewards.
        int SelfRanking = _jinxEventService.GeEventRank(_jinxEventInfo.id);
        bool isInRanking = false;
        if (_jinxEventService.GetPlayerEventUserRankInfoById(currecteventid) != null)
        {
            isInRanking = true;
        }
        // The number is shown only when the player has a result and a positive rank; otherwise the
        // not-ranked label takes its place.
        bool showMingCi = isInRanking && SelfRanking > 0;
        if (isInRanking)
        {
            if (SelfRanking > 0)
            {
                LabSelfMingci.text = SelfRanking.ToString();
                LabSelfMingci.trueTypeFont = RankUseEnglishFont;
                LabSelfMingci.fontSize = 60;
            }
            // Only ranks 1, 2 and 3 get special suffixes and a non-positive rank gets a space;
            // every other rank, including 11 and 21, gets "th".
            if (SelfRanking == 1)
            {

                LabSelfMingciFuhao.text = "st";
            }
            else if (SelfRanking == 2)
            {
                LabSelfMingciFuhao.text = "nd";

            }
            else if (SelfRanking == 3)
            {
                LabSelfMingciFuhao.text = "rd";
            }
            else if (SelfRanking <= 0)
            {
                LabSelfMingciFuhao.text = " ";
            }
            else
            {
                LabSelfMingciFuhao.text = "th";

            }
        }
        // Exactly one of the two labels is visible after each call.
        LabNOMingci.gameObject.SetActive(!showMingCi);
        LabSelfMingci.gameObject.SetActive(showMingCi);
    }
}
