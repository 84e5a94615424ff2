/*
 * Holds the player's in-game message list and the per-message-type flags around it.
 * GetAllMsgInfoList posts through a JinxHttpPost on this object, and a successful reply reaches
 * ResetAllMsg. ResetAllMsg keeps the messages addressed to this user, saves them to PlayerPrefs
 * newest first, and reloads them into msgInfoSave through InitMessageData. LoadAllMessage filters
 * msgInfoSave by each message's hide and show conditions. Read, download, prompt and reward-claim
 * flags live in SunnyPlayerPrefs, the reward flag under a per-user key, and GetRealRewardList and
 * GetUseMoneyCount split a message's rewards into items and currency.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;


using System.Collections;
using PreviewLabs;
using BrireRel;

/// <summary>
/// Orders by show_time descending, newest first, because y is compared to x. A show_time that
/// DateTime.Parse rejects throws out of the comparison, and List.Sort rethrows it wrapped in
/// InvalidOperationException.
/// </summary>
public class MsgInfoTimeComparer : IComparer<MsgInfo>
{
    public int Compare(MsgInfo x, MsgInfo y)
    {
        return DateTime.Parse(y.show_time, JinxServerTimeServiceImpl.cultureInfo)
            .CompareTo(DateTime.Parse(x.show_time, JinxServerTimeServiceImpl.cultureInfo));
    }
}

public class JinxMessageServiceImpl : MonoBehaviour, JinxMessageService
{
    private static JinxMessageServiceImpl _sharedInstance;

    static string JINX_MESSAGE_SAVE_KEY
    {
        get
        {
            return GMKeys.K_M_SAVE;
        }
    }

    static string JINX_MESSAGE_IS_READ
    {
        get
        {
            return GMKeys.KM_IR_N_;
        }
    }

    public static string JINX_REWARD_MESSAGE_IS_GET_ALL
    {
        get
        {
            return GMKeys.KM_IG_N_;
        }
    }

    public static string JINX_REWARD_MESSAGE_IS_POSTPROMPT
    {
        get
        {
            return GMKeys.K_M_IP;
        }
    }

    private string JINX_REWARD_MESSAGE_IS_GET_ALL_NEW = GMKeys.KM_IG_NN_;

    static string JINX_MESSAGE_IS_DOWNLOAD
    {
        get
        {
            return GMKeys.K_M_ID;
        }
    }

    /// <summary>
    /// The instance is built lazily on a GameObject kept across scene loads. The check uses Unity's
    /// null, so a destroyed instance is replaced by a fresh one whose list is reloaded from
    /// storage.
    /// </summary>
    public static JinxMessageService SharedJinxMessageService
    {
        get
        {
            if (!_sharedInstance)
            {
                JinxMessageServiceObject = new GameObject("Default JinxMessageService");
                DontDestroyOnLoad(JinxMessageServiceObject);
                _sharedInstance = JinxMessageServiceObject.AddComponent<JinxMessageServiceImpl>();
                _sharedInstance.InitMessageData();
            }

            return _sharedInstance;
        }
    }
	private YueKaDataManager yueKaManager {get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); }}
    private static GameObject JinxMessageServiceObject;
    JinxHttpPost httpGetAllMsgInfoList;

    public void InitMessageData()
    {
        msgInfoSave = ReadMsgInfoSave();
    }

    private List<MsgInfo> msgInfoSave;

    /// <summary>
    /// Returns a new list, so adding to or removing from the result leaves msgInfoSave unchanged;
    /// with nothing to show it is empty, not null.
    /// </summary>
    public List<MsgInfo> LoadAllMessage()
    {
        List<MsgInfo> list = new List<MsgInfo>(msgInfoSave.Count);
        for (int i = 0; i < msgInfoSave.Count; i++)
        {
            if (CheckShowCondition(msgInfoSave[i]))
            {
                list.Add(msgInfoSave[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Searches the unfiltered list, so it finds messages that LoadAllMessage would hide; the first
    /// match wins, and null means no match.
    /// </summary>
    public MsgInfo LoadMessageById(int msgId)
    {
        for (int i = 0; i < msgInfoSave.Count; i++)
        {
            if (msgInfoSave[i].id == msgId)
            {
                return msgInfoSave[i];
            }
        }

        return null;
    }

    // 检查是否是自己的GM信
    private List<MsgInfo> CheckMsgInfoList(List<MsgInfo> msgInfoList)
    {
        string myId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        List<MsgInfo> myMsgInfoList = new List<MsgInfo>();
        foreach (MsgInfo tempMsgInfo in msgInfoList)
        {
            // A user_id of "0" goes to everyone. Otherwise it is a comma-separated id list
            // compared exactly, so "12,34" matches user "34" but "12, 34" does not, since " 34"
            // keeps its space.
            if (tempMsgInfo.user_id == "0")
            {
                myMsgInfoList.Add(tempMsgInfo);
            }
            else
            {
                bool isShowMsg = false;
                var targetUserIds = tempMsgInfo.user_id.Split(',');
                foreach (var targetUserId in targetUserIds)
                {
                    if (targetUserId == myId)
                    {
                        isShowMsg = true;
                        break;
                    }
                }

                if (isShowMsg)
                {
                    myMsgInfoList.Add(tempMsgInfo);
                }
            }
        }


        return myMsgInfoList;
    }

    /// <summary>
    /// Hide conditions are tested first and win. With CheckSingleShow, one condition reaching its
    /// value is enough; without it, all must. For example, with LoginDay 7 and Recharge 100, a user
    /// with 10 login days and 50 recharged is shown only under CheckSingleShow.
    /// </summary>
    private bool CheckShowCondition(MsgInfo msgInfo)
    {
        if (NeedHide())
        {
            return false;
        }

        if (msgInfo.ShowConditions.Count == 0)
        {
            return true;
        }

        if (msgInfo.CheckSingleShow)
        {
            for (int i = 0; i < msgInfo.ShowConditions.Count; i++)
            {
                if (GetConditionValue(msgInfo.ShowConditions[i].ConditionType) >= msgInfo.ShowConditions[i].ConditionValue)
                {
                    return true;
                }
            }

            return false;
        }
        else
        {
            for (int i = 0; i < msgInfo.ShowConditions.Count; i++)
            {
                if (GetConditionValue(msgInfo.ShowConditions[i].ConditionType) <
                    msgInfo.ShowConditions[i].ConditionValue)
                {
                    return false;
                }
            }

            return true;
        }

        // This mirrors the show test: with no hide conditions nothing is hidden, CheckSingleHide
        // hides when any condition reaches its value, and otherwise all must.
        bool NeedHide()
        {
            if (msgInfo.HideConditions.Count == 0)
            {
                return false;
            }

            if (msgInfo.CheckSingleHide)
            {
                for (int i = 0; i < msgInfo.HideConditions.Count; i++)
                {
                    if (GetConditionValue(msgInfo.HideConditions[i].ConditionType) >= msgInfo.HideConditions[i].ConditionValue)
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                for (int i = 0; i < msgInfo.HideConditions.Count; i++)
                {
                    if (GetConditionValue(msgInfo.HideConditions[i].ConditionType) < msgInfo.HideConditions[i].ConditionValue)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
    }

    private int GetConditionValue(MsgInfoShowConditionType type)
    {
        switch (type)
        {
            // Gives the absolute number of whole days between signup and current server time, so
            // 36 hours counts as 1. The signup string is parsed with the current thread culture,
            // and the server time, after FaLaoHuHang.JieFaLaoChang, is taken as DateTime ticks.
            case MsgInfoShowConditionType.SignDistanceDay:
                var singupData = DateTime.Parse(FlurryStatisticsGame.signuptime);
                var currentTime = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
                return Math.Abs(currentTime.Subtract(singupData).Days);
            case MsgInfoShowConditionType.LoginDay:
                return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays();
            case MsgInfoShowConditionType.Recharge:
                return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi();
            // Dots are removed before parsing, so bundle version "1.2.3" compares as 123.
            case MsgInfoShowConditionType.Version:
                return IntTool.Parse(new TrackedBundleVersion().current.version.Replace(".", ""));
            default:
                throw new ArgumentOutOfRangeException("type", type, null);
        }
    }

    private void SaveMsgInfo(List<MsgInfo> MsgInfoList)
    {
        // Sorts the caller's list in place, so both the stored JSON and that list end up newest
        // first.
        MsgInfoList.Sort(new MsgInfoTimeComparer());

        string jsonstr = JsonConvert.SerializeObject(MsgInfoList);
        PlayerPrefs.SetString(JINX_MESSAGE_SAVE_KEY, jsonstr);
    }

    private List<MsgInfo> ReadMsgInfoSave()
    {
        SunnyPlayerPrefs.DeleteKey(JINX_MESSAGE_SAVE_KEY, true);
        
        // With no entry stored, an empty list is saved first, so the parse below sees an empty
        // JSON array.
        if (!PlayerPrefs.HasKey(JINX_MESSAGE_SAVE_KEY))
        {
            SaveMsgInfo(new List<MsgInfo>());
        }

        List<MsgInfo> msgInfoList = new List<MsgInfo>();

        string jsonMsgInfoList = PlayerPrefs.GetString(JINX_MESSAGE_SAVE_KEY);

        // A missing required field or malformed JSON jumps to the catch and keeps only the
        // messages parsed before it; only show_condition may be absent.
        try
        {
            JArray jdata = JArray.Parse(jsonMsgInfoList);

            for (int i = 0; i < jdata.Count; i++)
            {
                JToken tempMsgInfo = jdata[i];
                MsgInfo msgInfo = new MsgInfo();
                msgInfo.id = tempMsgInfo["id"].ToObject<int>();
                msgInfo.show_time = tempMsgInfo["show_time"].ToObject<string>();
                msgInfo.close_time = tempMsgInfo["close_time"].ToObject<string>();
                msgInfo.prompt_type = tempMsgInfo["prompt_type"].ToObject<int>();
                msgInfo.title = tempMsgInfo["title"].ToObject<string>();
                msgInfo.msg_text = tempMsgInfo["msg_text"].ToObject<string>();
                msgInfo.msg_type = tempMsgInfo["msg_type"].ToObject<int>();
                msgInfo.rewards = tempMsgInfo["rewards"].ToObject<string>();
                msgInfo.user_id = tempMsgInfo["user_id"].ToObject<string>();
                msgInfo.show_condition = tempMsgInfo["show_condition"]?.ToObject<string>();
                msgInfo.haveHyperlink = CheckHaveHyperlink(msgInfo.msg_text);
                msgInfoList.Add(msgInfo);
            }
        }
        catch (Exception e)
        {
            Debug.Log("e==" + e);
        }

        return msgInfoList;

        bool CheckHaveHyperlink(string context)
        {
            var start = context.IndexOfEx("[url=");
            if (start == -1)
            {
                return false;
            }

            // The search starts just past the five characters of "[url=", so "[url=abc]" counts as
            // a link and "[url=abc" does not.
            start += 5;

            var end = context.IndexOfEx("]", start);
            if (end == -1)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// The first read for a msg_type stores false, so later reads find the key.
    /// </summary>
    public bool GetJinxMessageIsRead(int msg_type)
    {
        if (!SunnyPlayerPrefs.HasKey(JINX_MESSAGE_IS_READ + msg_type.ToString()))
        {
            SunnyPlayerPrefs.SetBool(JINX_MESSAGE_IS_READ + msg_type.ToString(), false, true);
        }

        return SunnyPlayerPrefs.GetBool(JINX_MESSAGE_IS_READ + msg_type.ToString());
    }

    public void SetJinxMessageIsRead(int msg_type)
    {
        SunnyPlayerPrefs.SetBool(JINX_MESSAGE_IS_READ + msg_type.ToString(), true, true);
    }

    /// <summary>
    /// Returns "" and stores nothing when the user id is empty or "-1". Otherwise
    /// FaLaoHuHang.JiaFaLao builds both key and value with the user id, giving each user a separate
    /// flag per msg_type.
    /// </summary>
    public string GetJinxRewardMessageIsGetAll(int msg_type)
    {
        string playerId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(playerId) || "-1".Equals(playerId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }

        string saveKey = FaLaoHuHang.JiaFaLao($"{JINX_REWARD_MESSAGE_IS_GET_ALL_NEW}{msg_type}{playerId}");

        if (SunnyPlayerPrefs.HasKey(saveKey))
        {
            return SunnyPlayerPrefs.GetString(saveKey);
        }

        //这里是兼容性，原先的数据发个礼包可能会被领取了，但红点一直掉不了，这里是处理这种情况
        var isTakeAll = false;
        // The legacy key has no user id in it. It is deleted once read, so its value is carried
        // into a new per-user key at most once.
        var oldSaveKey = JINX_REWARD_MESSAGE_IS_GET_ALL + msg_type.ToString();

        if (SunnyPlayerPrefs.HasKey(oldSaveKey))
        {
            isTakeAll = SunnyPlayerPrefs.GetBool(oldSaveKey);
            SunnyPlayerPrefs.DeleteKey(oldSaveKey, true);
        }

        // The value is 0 when everything was taken and 1 otherwise, followed by the user id. For
        // user "42", a legacy true stores JiaFaLao("042"), and no legacy key stores
        // JiaFaLao("142").
        var strValue = FaLaoHuHang.JiaFaLao($"{(isTakeAll ? 0 : 1)}{playerId}");
        SunnyPlayerPrefs.SetString(saveKey, strValue, true);
        return strValue;
    }

    public void SetJinxRewardMessageIsGetAll(int msg_type)
    {
        string playerId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        if (string.IsNullOrEmpty(playerId) || "-1".Equals(playerId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string saveKey = FaLaoHuHang.JiaFaLao($"{JINX_REWARD_MESSAGE_IS_GET_ALL_NEW}{msg_type}{playerId}");
        // This is the same value a migrated true flag gets: JiaFaLao("0" + user id).
        var strV = FaLaoHuHang.JiaFaLao($"{0}" + playerId);
        SunnyPlayerPrefs.SetString(saveKey, strV, true);
    }

    public bool GetJinxMessageIsDownload()
    {
        //firtSeting
        if (!SunnyPlayerPrefs.HasKey(JINX_MESSAGE_IS_DOWNLOAD))
        {
            SunnyPlayerPrefs.SetBool(JINX_MESSAGE_IS_DOWNLOAD, false, true);
        }

        return SunnyPlayerPrefs.GetBool(JINX_MESSAGE_IS_DOWNLOAD);
    }

    public void SetJinxMessageIsPostPrompt(bool _ISPOST)
    {
        SunnyPlayerPrefs.SetBool(JINX_REWARD_MESSAGE_IS_POSTPROMPT, _ISPOST, false);
    }

    public bool GetJinxMessageIsPostPrompt()
    {
        return SunnyPlayerPrefs.GetBool(JINX_REWARD_MESSAGE_IS_POSTPROMPT);
    }

    public void SetJinxMessageIsDownload(bool boolean)
    {
        SunnyPlayerPrefs.SetBool(JINX_MESSAGE_IS_DOWNLOAD, boolean, true);
    }

    public void GetAllMsgInfoList(bool IsNeedPost = false)
    {
        // The download flag is set before posting, so ResetAllMsg will not raise the prompt flag
        // for prompt_type 0 messages in this reply.
        if (IsNeedPost)
        {
            SetJinxMessageIsDownload(true);
        }

        WWWForm postForm = new WWWForm();
        postForm.AddField("msgInfoJsonform", "");
        string languageSys = EmailLanguageCheck(GameLanguageIP.sysLanguage);
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        postForm.AddField("language", languageSys);
        postForm.AddField("user_id", userID);

        // Each call adds its own JinxHttpPost component, so overlapping calls do not share request
        // state.
        httpGetAllMsgInfoList = gameObject.AddComponent<JinxHttpPost>();
        httpGetAllMsgInfoList.StartPostData("/Jinx/servlet/GetAllMsgInfoServlet", postForm,
            GetAllMsgInfoListCallBack);
    }

    void GetAllMsgInfoListCallBack(string result, bool status)
    {
        // status is true only after JinxHttpPost has parsed the body as a JSON object, so Parse
        // here succeeds. A body with any "code" field is ignored, and the stored list stays as it
        // was.
        if (status && result != "")
        {
            JObject json = JObject.Parse(result);

            if (json["code"] != null)
            {
                return;
            }

            ResetAllMsg(json);
        }
    }

    public void ResetAllMsg(JObject jdata)
    {
        List<MsgInfo> _newMineMsgInfoList = new List<MsgInfo>();

        // "index" is the message count: with 3, entries msg0, msg1 and msg2 are read.
        int index = int.Parse(jdata["index"].ToString());
        for (int i = 0; i < index; i++)
        {
            MsgInfo msginfo = jdata["msg" + i.ToString()].ToObject<MsgInfo>();
            // Any message with prompt_type 0 sets the prompt flag while the download flag is still
            // false.
            if (msginfo.prompt_type == 0 && !GetJinxMessageIsDownload())
            {
                SetJinxMessageIsPostPrompt(true);
            }

            _newMineMsgInfoList.Add(msginfo);
        }

        List<MsgInfo> newMineMsgInfoList = CheckMsgInfoList(_newMineMsgInfoList);
        SaveMsgInfo(newMineMsgInfoList);
        // The saved list replaces the previous one as a whole, so messages missing from this reply
        // are dropped. Reloading through ReadMsgInfoSave also fills haveHyperlink.
        InitMessageData();
    }


    public List<JinxReward> GetRealRewardList(List<JinxReward> _msgReward)
    {
        var res = new List<JinxReward>();

        Debug.Log("_msgReward.Count==="+_msgReward.Count);

        for (int i = 0; i < _msgReward.Count; i++)
        {
            var temp = _msgReward[i];
            Debug.Log("temp==="+temp.rewardType);
            if (temp.rewardType == "moneycoin" ||
                temp.rewardType == "realmoneycoin" || temp.rewardType == "DianQuanOnBuy")
                continue;

            res.Add(temp);

            if (temp.rewardType.StartsWith("YueKa")) //是月卡类的道具
            {
                string miyao = yueKaManager.GetConfigMiYao();
				// The record splits on "_" into a count and a check token, and the count stands
				// only if the check is the count written twice. So "0_00" gives 0, while "0_0"
				// gives -1.
				string[] tokes = QiaoGeNiuBi.LianHuaQingWenstr(yueKaManager.GetCurGouMaiTimes(QiaoGeNiuBi.BoJiBan(temp.rewardType + miyao))).Split("_");
                long spend = longTool.Parse(tokes[0]);
				if(string.Format("{0}{1}",spend,spend) != tokes[1])
                {
                    spend = -1;
                }
                if (spend == 0) //这个月卡没买
                {
                    // A card whose count is 0 adds one "a571" reward right after the card itself;
                    // a count of -1 adds nothing.
                    res.Add(new JinxReward {rewardType = "a571", rewardCount = 1});
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Only moneycoin and realmoneycoin are summed; DianQuanOnBuy, though GetRealRewardList drops
    /// it too, counts as 0.
    /// </summary>
    public int GetUseMoneyCount(JinxReward _msgReward)
    {
        int count = 0;
        if (_msgReward.rewardType == "moneycoin" || _msgReward.rewardType == "realmoneycoin")
        {
            count = count + _msgReward.rewardCount;
        }

        return count;
    }
    public static string EmailLanguageCheck(string Language)
    {
        if (Language == SystemLanguage.Vietnamese.ToString())
			Language = SystemLanguage.English.ToString();
        return Language;
    }
}
