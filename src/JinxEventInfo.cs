/*
 * Holds the settings of one timed event and guards most of its numeric and id fields against
 * in-memory changes. Each guarded property keeps a private value plus a companion string computed
 * by MD5Ex.encrypt. The setter writes both, and the getter recomputes the hash and throws if it no
 * longer matches. The two rank description properties instead translate their stored keys through
 * the shared data service on every read. EventWatchDogs is a plain three-field record.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class JinxEventInfo
{
    /// <summary>
    /// Backing value for id, written only through the id setter so that its hash in _md5_id stays
    /// in step.
    /// </summary>
    private int _id;

    /// <summary>
    /// 活动类型(1. 消除关卡挑战活动)
    /// </summary>
    private int _event_type;
    /// <summary>
    /// 活动类型对应的参数, 如 活动类型为消除关卡，值为消除的关卡数
    /// </summary>
    private int _event_type_count;
    /// <summary>
    /// 活动类型奖励等级，(达到指定等级发放挑战的奖励，感叹号用于奖杯活动，如消联动XX关), unit: startGroupIndex
    /// </summary>
    private int _event_reward_Level;

    /// <summary>
    /// 活动阳限次数, 0只可玩一次，100可玩很多次
    /// </summary>
    private int _event_Limit_ATK;

    /// <summary>
    /// 额外加成的次数，不受ATK限制
    /// </summary>
    private int _event_Limit_additionScroe;
    
    public string event_name;
    public string start_time;
    public string end_time;
    public string show_time;
    public string delet_time;
    public string level_map;

    /// <summary>
    /// Raw language keys; the matching properties return translated text, not these stored values.
    /// </summary>
    private string _land_rank_des;
    private string _final_rank_des;
    
    private string _target_id;

    public string rank_type ;
    public string pic_name;
    
    /// <summary>
    /// 额外加成 1, 2, 3
    /// </summary>
    public List<EventAdditionInfo> eventAdditonInfoList;

    public List<EventFinalRankReward> eventFinalRankRewardList;
    public List<EventLandRankReward> eventLandRankRewardList;
    /// <summary>
    /// Backing value for dogs, guarded by _md5_dogs in the same way as the int fields.
    /// </summary>
    private string _dogs;

    /// <summary>
    /// Every guarded property below follows this pattern: set stores the value and then its hash,
    /// and get throws rather than return a value whose hash differs. For example, setting id to 5
    /// stores encrypt(5); if _id later becomes 6 by any other route, the next read throws.
    /// </summary>
    public int id
    {
        get
        {
            if (!_md5_id.Equals(MD5Ex.encrypt(_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            _id = value;
            // Hashes the field after assignment, so the getter recomputes from the same stored
            // value it compares against.
            _md5_id = MD5Ex.encrypt(_id);
        }
    }
    
    public int event_type
    {
        get
        {
            if (!_md5_event_type.Equals(MD5Ex.encrypt(_event_type)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_type;
        }
        set
        {
            _event_type = value;
            _md5_event_type = MD5Ex.encrypt(_event_type);
        }
    }
    
    public int event_type_count
    {
        get
        {
            if (!_md5_event_type_count.Equals(MD5Ex.encrypt(_event_type_count)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_type_count;
        }
        set
        {
            _event_type_count = value;
            _md5_event_type_count = MD5Ex.encrypt(_event_type_count);
        }
    }
    
    public int event_reward_Level
    {
        get
        {
            if (!_md5_event_reward_Level.Equals(MD5Ex.encrypt(_event_reward_Level)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_reward_Level;
        }
        set
        {
            _event_reward_Level = value;
            _md5_event_reward_Level = MD5Ex.encrypt(_event_reward_Level);
        }
    }
    
    public int limit_atk
    {
        get
        {
            if (!_md5_event_Limit_ATK.Equals(MD5Ex.encrypt(_event_Limit_ATK)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_Limit_ATK;
        }
        set
        {
            _event_Limit_ATK = value;
            _md5_event_Limit_ATK = MD5Ex.encrypt(_event_Limit_ATK);
        }
    }
    
    public int limit_addscroe
    {
        get
        {
            if (!_md5_event_Limit_additionScroe.Equals(MD5Ex.encrypt(_event_Limit_additionScroe)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_Limit_additionScroe;
        }
        set
        {
            _event_Limit_additionScroe = value;
            _md5_event_Limit_additionScroe = MD5Ex.encrypt(_event_Limit_additionScroe);
        }
    }

    public string land_rank_des
    {
        // Removes every space from the key before lookup, so "Rank Des" and "RankDes" resolve
        // alike; the field must be set first or Replace throws a NullReferenceException.
        get => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_land_rank_des.Replace(" ",""));
        set => _land_rank_des = value;
    }

    public string final_rank_des
    {
        get => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_final_rank_des.Replace(" ",""));
        set => _final_rank_des = value;
    }
    
    public string target_id
    {
        get
        {
            if (!_md5_target_id.Equals(MD5Ex.encrypt(_target_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _target_id;
        }
        set
        {
            _target_id = value;
            _md5_target_id = MD5Ex.encrypt(_target_id);
        }
    }

    public string dogs
    {
        get
        {
            if (!_md5_dogs.Equals(MD5Ex.encrypt(_dogs)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _dogs;
        }
        set
        {
            _dogs = value;
            _md5_dogs = MD5Ex.encrypt(_dogs);
        }
    }

    /// <summary>
    /// Hash fields start empty, so reading a guarded property before its setter runs compares its
    /// default value against this empty string.
    /// </summary>
    private string _md5_id = "";
    private string _md5_event_type = "";
    private string _md5_event_type_count = "";
    private string _md5_event_reward_Level = "";
    private string _md5_event_Limit_ATK= "";
    private string _md5_event_Limit_additionScroe = "";
    private string _md5_target_id = "";

    /// <summary>
    /// Plain defaults set by initializers and not hash-guarded: -1, 9 and 3 until overwritten.
    /// </summary>
    public int startGroupIndex = -1;
    public int loopGroupIndex = 9;
    public int chest_Price = 3;
    private string _md5_dogs = "";
}


/// <summary>
/// Plain data holder with no checks; its fields default to null and 0.
/// </summary>
public class EventWatchDogs
{
    public string DogsName;
    public string DogsHeadICON;
    public int DogsScroe;
}
