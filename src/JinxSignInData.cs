/*
 * Holds one day's sign-in reward settings: a day number, a reward type and count, an ad-watch
 * reward type and count, and a second set of the same four under NewWay names. Unlike the other
 * guarded classes here, it derives from no base class and imports only the cipher namespace. All
 * nine properties follow one pattern: the setter stores the value and records MD5Ex.encrypt of it
 * in a private check string, and the getter recomputes that and throws System.Exception when the
 * two differ. Types and counts are separate properties, so a caller pairs SIRType with SIRCount,
 * and so on, itself.
 */
using Core.Kernel.Cipher;
using System;

[Serializable]
public class JinxSignInData
{
    private int _Days;
    /// <summary>
    /// 第几天奖励
    /// </summary>
    public int Days
    {
        get
        {
            // After Days is set to 7, a read compares the stored check for 7 with a fresh result
            // from _Days; any direct change to _Days makes this throw instead of returning.
            if (!_md5_Days.Equals(MD5Ex.encrypt(_Days)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Days;
        }
        set
        {
            // The field is written before its check is recomputed, since the hash call reads the
            // field; reversed, the check would lag one value behind.
            _Days = value;
            _md5_Days = MD5Ex.encrypt(_Days);
        }
    }

    private string _SIRType;
    /// <summary>
    /// 奖励类型
    /// </summary>
    public string SIRType
    {
        get
        {
            // Type strings are checked only as stored; no validation of their content happens
            // here.
            if (!_md5_SIRType.Equals(MD5Ex.encrypt(_SIRType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SIRType;
        }
        set
        {
            _SIRType = value;
            _md5_SIRType = MD5Ex.encrypt(_SIRType);
        }
    }
    private int _SIRCount;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public int SIRCount
    {
        get
        {
            if (!_md5_SIRCount.Equals(MD5Ex.encrypt(_SIRCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SIRCount;
        }
        set
        {
            _SIRCount = value;
            // Counts are plain ints with no range check; negative or zero counts are stored and
            // returned unchanged.
            _md5_SIRCount = MD5Ex.encrypt(_SIRCount);
        }
    }

    private string _WatchADRewardType;
    /// <summary>
    /// 看广告奖励类型
    /// </summary>
    public string WatchADRewardType
    {
        get
        {
            if (!_md5_WatchADRewardType.Equals(MD5Ex.encrypt(_WatchADRewardType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _WatchADRewardType;
        }
        set
        {
            _WatchADRewardType = value;
            _md5_WatchADRewardType = MD5Ex.encrypt(_WatchADRewardType);
        }
    }
    private int _WatchADRewardCount;
    /// <summary>
    /// 看广告奖励数量
    /// </summary>
    public int WatchADRewardCount
    {
        get
        {
            if (!_md5_WatchADRewardCount.Equals(MD5Ex.encrypt(_WatchADRewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _WatchADRewardCount;
        }
        set
        {
            _WatchADRewardCount = value;
            _md5_WatchADRewardCount = MD5Ex.encrypt(_WatchADRewardCount);
        }
    }

    private string _NewWaySIRType;
    /// <summary>
    /// 奖励类型
    /// </summary>
    public string NewWaySIRType
    {
        get
        {
            // The NewWay properties have check strings of their own, so setting SIRType neither
            // refreshes nor affects the NewWay checks.
            if (!_md5_NewWaySIRType.Equals(MD5Ex.encrypt(_NewWaySIRType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NewWaySIRType;
        }
        set
        {
            _NewWaySIRType = value;
            _md5_NewWaySIRType = MD5Ex.encrypt(_NewWaySIRType);
        }
    }
    private int _NewWaySIRCount;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public int NewWaySIRCount
    {
        get
        {
            if (!_md5_NewWaySIRCount.Equals(MD5Ex.encrypt(_NewWaySIRCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NewWaySIRCount;
        }
        set
        {
            _NewWaySIRCount = value;
            _md5_NewWaySIRCount = MD5Ex.encrypt(_NewWaySIRCount);
        }
    }

    private string _NewWayWatchADRewardType;
    /// <summary>
    /// 看广告奖励类型
    /// </summary>
    public string NewWayWatchADRewardType
    {
        get
        {
            if (!_md5_NewWayWatchADRewardType.Equals(MD5Ex.encrypt(_NewWayWatchADRewardType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NewWayWatchADRewardType;
        }
        set
        {
            _NewWayWatchADRewardType = value;
            _md5_NewWayWatchADRewardType = MD5Ex.encrypt(_NewWayWatchADRewardType);
        }
    }
    private int _NewWayWatchADRewardCount;
    /// <summary>
    /// 看广告奖励数量
    /// </summary>
    public int NewWayWatchADRewardCount
    {
        get
        {
            if (!_md5_NewWayWatchADRewardCount.Equals(MD5Ex.encrypt(_NewWayWatchADRewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NewWayWatchADRewardCount;
        }
        set
        {
            _NewWayWatchADRewardCount = value;
            _md5_NewWayWatchADRewardCount = MD5Ex.encrypt(_NewWayWatchADRewardCount);
        }
    }

    /// <summary>
    /// There are nine check strings, one per property, each written only by its own setter; code
    /// that fills the backing fields another way must set these too, or the next read throws.
    /// </summary>
    private string _md5_Days = "";
    private string _md5_SIRType = "";
    private string _md5_SIRCount = "";
    private string _md5_WatchADRewardType = "";
    private string _md5_WatchADRewardCount = "";
    private string _md5_NewWaySIRType = "";
    private string _md5_NewWaySIRCount = "";
    private string _md5_NewWayWatchADRewardType = "";
    private string _md5_NewWayWatchADRewardCount = "";
} // end class JinxSignInData
