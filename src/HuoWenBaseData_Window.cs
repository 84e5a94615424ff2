/*
 * Holds event configuration records whose values sit behind properties that check them on every
 * read. Each guarded int is stored XOR-ed with a fresh random key and paired with the
 * MD5Ex.encrypt string of that stored value. Reading recomputes the string and throws if it
 * differs, so a field changed without its setter fails on the next read. HuoWenBattle_Data and the
 * string property keep only the check string, with no key. HuoWenDuiHuanConfig.GetConfig builds
 * one exchange entry from a row of text columns.
 */
using UnityEngine;
using Core.Kernel.Cipher;

public class HuoWenBaseData
{
    public string EventName;
    public System.DateTime StartTime;
    public System.DateTime CloseTime;

    private string _md5_huoBattleChiXuDays = "";
    private int _huoBattleChiXuDaysKey;
    private int _huoBattleChiXuDays;
    public int huoBattleChiXuDays
    {
        get
        {
            // The check string is taken from the masked value, not the plain one, so the
            // comparison needs no key; a mismatch means the masked field or its string changed
            // outside the setter.
            if (!_md5_huoBattleChiXuDays.Equals(MD5Ex.encrypt(_huoBattleChiXuDays)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _huoBattleChiXuDays ^ _huoBattleChiXuDaysKey;
        }
        set
        {
            // A new key is drawn on every assignment, so the same value is stored differently each
            // time; Unity's int Random.Range excludes its upper bound, giving keys 0 to 65534.
            _huoBattleChiXuDaysKey = Random.Range(0, 0xFFFF);
            // XOR undoes itself: storing 7 with key 5 keeps 2, and the getter returns 2 ^ 5 = 7.
            _huoBattleChiXuDays = value ^ _huoBattleChiXuDaysKey;
            // Must follow the masking line, because the getter rehashes the masked field and
            // compares it with this string.
            _md5_huoBattleChiXuDays = MD5Ex.encrypt(_huoBattleChiXuDays);
        }
    }

    private string _md5_DoubleStartday = "";
    private int _DoubleStartdayKey;
    private int _DoubleStartday;
    public int huoChiDoubleStartday
    {
        get
        {
            if (!_md5_DoubleStartday.Equals(MD5Ex.encrypt(_DoubleStartday)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _DoubleStartday ^ _DoubleStartdayKey;
        }
        set
        {
            _DoubleStartdayKey = Random.Range(0, 0xFFFF);
            _DoubleStartday = value ^ _DoubleStartdayKey;
            _md5_DoubleStartday = MD5Ex.encrypt(_DoubleStartday);
        }
    }

    public string huoWenCost;

    private string _md5_LuckGiftMaoTaiID = "";
    private string _LuckGiftMaoTaiID;
    public string XingYLBMaoTai
    {
        get
        {
            // Unlike the int properties, this string is stored as given with no key; only the
            // check string guards it.
            if (!_md5_LuckGiftMaoTaiID.Equals(MD5Ex.encrypt(_LuckGiftMaoTaiID)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _LuckGiftMaoTaiID;
        }
        set
        {
            _LuckGiftMaoTaiID = value;
            _md5_LuckGiftMaoTaiID = MD5Ex.encrypt(_LuckGiftMaoTaiID);
        }
    }

    private string _md5_LuckSuiPianCount = "";
    private int _LuckSuiPianCount;
    private int _LuckSuiPianCountKey;
    public int XingYLBSPCount
    {
        get
        {
            if (!_md5_LuckSuiPianCount.Equals(MD5Ex.encrypt(_LuckSuiPianCount)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _LuckSuiPianCount ^ _LuckSuiPianCountKey;
        }
        set
        {
            _LuckSuiPianCountKey = Random.Range(0, 0xFFFF);
            _LuckSuiPianCount = value ^ _LuckSuiPianCountKey;
            _md5_LuckSuiPianCount = MD5Ex.encrypt(_LuckSuiPianCount);
        }
    }
}



/// <summary>
/// Each int here is stored as given and guarded only by its check string, so the getter returns the
/// field directly once the comparison passes.
/// </summary>
public class HuoWenBattle_Data
{
    private string _md5_LevelDiffcult = "";
    private int _LevelDiffcult;
    public int LevelDiffcult
    {
        get
        {
            if (!_md5_LevelDiffcult.Equals(MD5Ex.encrypt(_LevelDiffcult)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _LevelDiffcult;
        }
        set
        {
            _LevelDiffcult = value;
            _md5_LevelDiffcult = MD5Ex.encrypt(_LevelDiffcult);
        }
    }

    private string _md5_CheckpointHuowenBi = "";
    private int _CheckpointHuowenBi;
    public int CheckpointHuowenBi
    {
        get
        {
            if (!_md5_CheckpointHuowenBi.Equals(MD5Ex.encrypt(_CheckpointHuowenBi)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _CheckpointHuowenBi;
        }
        set
        {
            _CheckpointHuowenBi = value;
            _md5_CheckpointHuowenBi = MD5Ex.encrypt(_CheckpointHuowenBi);
        }
    }
    private string _md5_CheckpointAddTimes = "";
    private int _CheckpointAddTimes;
    public int CheckpointAddTimes
    {
        get
        {
            if (!_md5_CheckpointAddTimes.Equals(MD5Ex.encrypt(_CheckpointAddTimes)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _CheckpointAddTimes;
        }
        set
        {
            _CheckpointAddTimes = value;
            _md5_CheckpointAddTimes = MD5Ex.encrypt(_CheckpointAddTimes);
        }
    }
}
public class HuoWenDuiHuanConfig
{
    public int ID;

    private string _md5_DuiHuanCost = "";
    private int _DuiHuanCostKey;
    private int _DuiHuanCost;
    /// <summary>
    /// The setter is private, so outside this class only GetConfig can set the cost.
    /// </summary>
    public int DuiHuanCost
    {
        get
        {
            if (!_md5_DuiHuanCost.Equals(MD5Ex.encrypt(_DuiHuanCost)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _DuiHuanCost ^ _DuiHuanCostKey;
        }
        private set
        {
            _DuiHuanCostKey = Random.Range(0, 0xFFFF);
            _DuiHuanCost = value ^ _DuiHuanCostKey;
            _md5_DuiHuanCost = MD5Ex.encrypt(_DuiHuanCost);
        }
    }

    public JinxReward DuiHuanReward;

    private string _md5_MaxDuiHuanTimes = "";
    private int _MaxDuiHuanTimesKey;
    private int _MaxDuiHuanTimes;
    public int MaxDuiHuanTimes
    {
        get
        {
            if (!_md5_MaxDuiHuanTimes.Equals(MD5Ex.encrypt(_MaxDuiHuanTimes)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _MaxDuiHuanTimes ^ _MaxDuiHuanTimesKey;
        }
        set
        {
            _MaxDuiHuanTimesKey = Random.Range(0, 0xFFFF);
            _MaxDuiHuanTimes = value ^ _MaxDuiHuanTimesKey;
            _md5_MaxDuiHuanTimes = MD5Ex.encrypt(_MaxDuiHuanTimes);
        }
    }

    /// <summary>
    /// Reads five columns in a fixed order: ID, reward type, reward count, cost, maximum exchange
    /// count. The row {"3", "gem", "50", "200", "5"} gives ID 3, a reward of 50 "gem", cost 200 and
    /// limit 5. Columns past the fifth are ignored. Fewer than five columns throw
    /// IndexOutOfRangeException, and a non-numeric number column makes int.Parse throw
    /// FormatException.
    /// </summary>
    public static HuoWenDuiHuanConfig GetConfig(string[] columns)
    {
        var index = 0;
        // Object initializer members run in the order written, so index++ follows the listed
        // order; reordering these lines changes which column feeds which member.
        return new HuoWenDuiHuanConfig
        {
            ID = int.Parse(columns[index++]),
            DuiHuanReward = new JinxReward()
            {
                rewardType = columns[index++],
                rewardCount = int.Parse(columns[index++])
            },
            DuiHuanCost = int.Parse(columns[index++]),
            MaxDuiHuanTimes = int.Parse(columns[index++]),
        };
    }
}
