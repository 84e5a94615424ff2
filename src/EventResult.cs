/*
 * Holds one player's record for an event and guards each stored value against in-memory tampering.
 * Every property setter stores the value and a hash of it from MD5Ex.encrypt, and every getter
 * recomputes that hash and throws if the two no longer match. Progress rewards are tracked as a
 * bit mask in progress_rwded, one bit per step. EventResult can be filled from an
 * EventResultJoined or from a JSON object, and EventResultJoined adds an unguarded counter.
 */
using Core.Kernel.Cipher;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

public class EventResultBase
{
    int _id;
    public int id
    {
        get
        {
            // Recomputes the hash of the current backing value; a mismatch means the field was
            // changed without going through the setter.
            if (false == _md5_id.Equals(MD5Ex.encrypt(_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            _id = value;
            // The hash is refreshed on every assignment, so only values written through this
            // setter pass the getter check.
            _md5_id = MD5Ex.encrypt(_id) + "";
        }
    }
    int _event_id;
    public int event_id
    {
        get
        {
            if (false == _md5_event_id.Equals(MD5Ex.encrypt(_event_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _event_id;
        }
        set
        {
            _event_id = value;
            _md5_event_id = MD5Ex.encrypt(_event_id) + "";
        }
    }
    string _user_id;
    public string user_id
    {
        get
        {
            if (false == _md5_user_id.Equals(MD5Ex.encrypt(_user_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _user_id;
        }
        set
        {
            _user_id = value;
            _md5_user_id = MD5Ex.encrypt(_user_id) + "";
        }
    }
    int _group_id;
    public int group_id
    {
        get
        {
            if (false == _md5_group_id.Equals(MD5Ex.encrypt(_group_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _group_id;
        }
        set
        {
            _group_id = value;
            _md5_group_id = MD5Ex.encrypt(_group_id) + "";
        }
    }
    int _result;
    public int result 
    {
        get
        {
            if (false == _md5_result.Equals(MD5Ex.encrypt(_result)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _result;
        }
        set
        {
            _result = value;
            _md5_result = MD5Ex.encrypt(_result) + "";
        }
    }
    int _progress;
    public int progress
    {
        get
        {
            if (false == _md5_progress.Equals(MD5Ex.encrypt(_progress)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _progress;
        }
        set
        {
            _progress = value;
            _md5_progress = MD5Ex.encrypt(_progress) + "";
        }
    }

    int _progress_rwded;
    public int progress_rwded
    {
        get
        {
            if (false == _md5_progress_rwded.Equals(MD5Ex.encrypt(_progress_rwded)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _progress_rwded;
        }
        set
        {
            _progress_rwded = value;
            _md5_progress_rwded = MD5Ex.encrypt(_progress_rwded) + "";
        }
    }
    string _exts;
    public string exts
    {
        get
        {
            if (false == _md5_exts.Equals(MD5Ex.encrypt(_exts)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _exts;
        }
        set
        {
            _exts = value;
            _md5_exts = MD5Ex.encrypt(_exts) + "";
        }
    }

    /// <summary>
    /// Each hash starts empty and gets its first real value when its property is first assigned.
    /// </summary>
    string _md5_id = "";
    string _md5_event_id = "";
    string _md5_user_id = "";
    string _md5_group_id = "";
    string _md5_result = "";
    string _md5_progress = "";
    string _md5_progress_rwded = "";
    string _md5_exts = "";


    /// <summary>
    /// Assigns the defaults through the setters so their hashes are computed; event_id and user_id
    /// are left for callers to set.
    /// </summary>
    public EventResultBase()
    {
        id = 0;
        group_id = 0;
        result = 0;
        progress = 0;
        progress_rwded = 0;
        exts = "";
    }

    /// <summary>
    /// Example: progress 5 with step_need_progress 5 counts as completed, since the comparison is
    /// &gt;=.
    /// </summary>
    public bool IsCompleted(int step_need_progress)
    {
        return progress >= step_need_progress;
    }

    /// <summary>
    /// Step n is stored as bit n, so bit 0 is never used. Example: progress_rwded 10 (binary 1010)
    /// reports steps 1 and 3 as rewarded.
    /// </summary>
    public bool IsRwdedProgress(int step)
    {
        if (progress_rwded <= 0 || step <= 0)
        { return false; }
        int check = 1 << step;
        return (progress_rwded & check) == check;
    }
    public void SaveRwdedProgress(int step)
    {
        // Steps of zero or below are ignored, matching the false result in IsRwdedProgress.
        if (step <= 0) return;
        int check = 1 << step;
        if (progress_rwded <= 0)
        {
            progress_rwded = check;
        }
        else
        {
            // The compound assignment reads through the getter, which verifies the hash, then
            // writes through the setter, which rehashes. Example: 8 with step 1 becomes 10.
            progress_rwded |= check;
        }
    }

}

public class EventResult : EventResultBase, IRankResult
{
    public string pic_string;
    public string nick_name;

    public EventResult() : base() { }
    /// <summary>
    /// Each value is read through the joined object's checked getters, so a tampered source throws
    /// here.
    /// </summary>
    public EventResult(EventResultJoined joined)
    {
        id = joined.id;
        event_id = joined.event_id;
        user_id = joined.user_id;
        group_id = joined.group_id;
        result = joined.result;
        progress = joined.progress;
        progress_rwded = joined.progress_rwded;
        exts = joined.exts;
    }

    /// <summary>
    /// Every listed key has to be present, since the indexer returns null for a missing key and
    /// ToObject is then called on it.
    /// </summary>
    public EventResult(JObject jsonData) 
    {
        id = jsonData["id"].ToObject<int>();
        event_id = jsonData["event_id"].ToObject<int>();

        user_id = jsonData["user_id"].ToObject<string>();
        group_id =jsonData["group_id"].ToObject<int>();
        result = jsonData["result"].ToObject<int>();
        progress = jsonData["progress"].ToObject<int>();
        progress_rwded = jsonData["progress_rwded"].ToObject<int>();
        exts = jsonData["exts"].ToObject<string>();
    }
}
public class EventResultJoined : EventResultBase
{
    public EventResultJoined() : base() { }
    /// <summary>
    /// A plain field, so it gets no hash check.
    /// </summary>
    public int upscore_times;
}
