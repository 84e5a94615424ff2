/*
 * Holds one message's fields and parses two string fields whenever they are assigned. Setting
 * rewards fills the reward list from "type,count;type,count" text and keeps only entries whose
 * count parses. Setting show_condition clears the conditions and flags, then reads either a JSON
 * object with show and hide sections or the older "type,value;...|single" text, which fills only
 * the show list. _IsGotReward decodes the stored reward state for msg_type and compares it, with
 * the user id removed, to "0".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using BrireRel;
using UnityEngine;

/// <summary>
/// 消息信息
/// </summary>
public class MsgInfo
{
    public int id;
    public string show_time;
    public string close_time;
    public int prompt_type;
    public string title;
    public string msg_text;
    public int msg_type;
    public string user_id;
    private string _rewards;
    public bool haveHyperlink;
    private string _show_condition;
    /// <summary>
    /// True when one show condition is enough; false after an empty assignment or when no flag is
    /// given.
    /// </summary>
    public bool CheckSingleShow;
    public bool CheckSingleHide;

    private List<JinxReward> _list = new List<JinxReward>();
    private List<MsgInfoShowCondition> _showConditions = new List<MsgInfoShowCondition>();
    private List<MsgInfoShowCondition> _hideConditions = new List<MsgInfoShowCondition>();

    public string rewards
    {
        get { return _rewards; }
        set
        {
            _rewards = value;
            // Parsing runs on every assignment; null or empty input returns early and leaves the
            // previous list in place.
            ToRewardList(_rewards);
        }
    }

    public string show_condition
    {
        get { return _show_condition; }
        set
        {
            _show_condition = value;
            // Unlike rewards, an empty value here clears the previous conditions.
            ToShowCondition(_show_condition);
        }
    }

    public List<JinxReward> listRwds
    {
        get { return _list; }
    }

    public List<MsgInfoShowCondition> ShowConditions
    {
        get { return _showConditions; }
    }

    public List<MsgInfoShowCondition> HideConditions
    {
        get { return _hideConditions; }
    }

    //奖励字符串格式: 类型,数量;类型,数量
    private void ToRewardList(string rwdStr)
    {
        if (string.IsNullOrEmpty(rwdStr))
        {
            return;
        }
        _list.Clear();
        // For example, "a,100;b,x;c" yields one reward, a with 100; b has no valid count and c has
        // no count.
        string[] rewardItems = rwdStr.Split(';', StringSplitOptions.None);
        int count = rewardItems.Length;
        string[] parts = null;
        JinxReward reward = null;
        int rewardCount = 0;
        for (int i = 0; i < count; i++)
        {
            parts = rewardItems[i].Split(',', StringSplitOptions.None);
            // NumberStyles.None accepts digits only, so entries like "-5" or " 5" are skipped.
            if (parts.Length >= 2 && int.TryParse(parts[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out rewardCount))
            {
                reward = new JinxReward();
                reward.rewardType = parts[0];
                reward.rewardCount = rewardCount;
                _list.Add(reward);
            }
        }
    }

    private void ToShowCondition(string conditionStr)
    {
        //旧格式: 类型,值;类型,值|是否单条满足
        void oldRead()
        {
            // Only the text after the first '|' is read as the single flag; text that is not true
            // or false leaves it false.
            string[] sections = conditionStr.Split('|', StringSplitOptions.None);
            if (sections.Length > 1)
            {
                bool.TryParse(sections[1], out CheckSingleShow);
            }
            sections = sections[0].Split(';', StringSplitOptions.None);
            int count = sections.Length;
            string[] parts = null;
            MsgInfoShowCondition condition = null;
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                parts = sections[i].Split(',', StringSplitOptions.None);
                // Entries with a non-numeric value are skipped, and the enum default is passed as
                // the fallback type.
                if (parts.Length >= 2 && IntTool.TryParse(parts[1], out value))
                {
                    condition = new MsgInfoShowCondition();
                    condition.ConditionType = EnumGetter<MsgInfoShowConditionType>.GetEnum(parts[0], default(MsgInfoShowConditionType));
                    condition.ConditionValue = value;
                    _showConditions.Add(condition);
                }
            }
        }

        //新格式: json
        void newRead()
        {
            JsonData root = JsonMapper.ToObject(conditionStr);
            JsonData show = root["show"];
            JsonData hide;
            if (show != null)
            {
                CheckSingleShow = (bool)show["single"];
                JsonData showConditionData = show["condition"];
                int showCount = showConditionData.Count;
                // Replaces the list object, so a list fetched earlier through ShowConditions or
                // HideConditions does not see the new entries.
                _showConditions = new List<MsgInfoShowCondition>(showCount);
                for (int i = 0; i < showCount; i++)
                {
                    MsgInfoShowCondition condition = new MsgInfoShowCondition()
                    {
                        ConditionType = EnumGetter<MsgInfoShowConditionType>.GetEnum((string)showConditionData[i]["key"], default(MsgInfoShowConditionType)),
                        ConditionValue = (int)showConditionData[i]["value"]
                    };
                    _showConditions.Add(condition);
                }
            }
            hide = root["hide"];
            if (hide != null)
            {
                CheckSingleHide = (bool)hide["single"];
                JsonData hideConditionData = hide["condition"];
                int hideCount = hideConditionData.Count;
                _hideConditions = new List<MsgInfoShowCondition>(hideCount);
                for (int i = 0; i < hideCount; i++)
                {
                    MsgInfoShowCondition condition = new MsgInfoShowCondition()
                    {
                        ConditionType = EnumGetter<MsgInfoShowConditionType>.GetEnum((string)hideConditionData[i]["key"], default(MsgInfoShowConditionType)),
                        ConditionValue = (int)hideConditionData[i]["value"]
                    };
                    _hideConditions.Add(condition);
                }
            }
        }

        // Cleared before parsing so a reassignment keeps no conditions from the previous value.
        _showConditions.Clear();
        _hideConditions.Clear();
        CheckSingleShow = false;
        CheckSingleHide = false;
        if (string.IsNullOrEmpty(conditionStr))
        {
            return;
        }
        // Only text that starts with '{' and ends with '}' goes to the JSON reader; all other text
        // uses the old format.
        if (conditionStr.StartsWith("{") && conditionStr.EndsWith("}"))
        {
            newRead();
            return;
        }
        oldRead();
    }

    public bool _IsGotReward
    {
        get
        {
            string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            // With no user id, or a user id of "-1", the reward counts as collected after the
            // error is logged.
            if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
            {
                Debug.LogError("代码错误UDERID为空无法加密");
                return true;
            }
            // Returns true only when the decoded state, with every occurrence of the user id
            // removed, is exactly "0".
            return FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService().GetJinxRewardMessageIsGetAll(msg_type)).Replace(userId, "") == "0";
        }
    }
}

/// <summary>
/// One parsed condition, a type with its integer value, used in both the show list and the hide
/// list.
/// </summary>
public class MsgInfoShowCondition
{
    public MsgInfoShowConditionType ConditionType;
    public int ConditionValue;
}
