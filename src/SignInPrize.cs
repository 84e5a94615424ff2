/*
 * Sign-in prize entity holding a prize type, a count, and an ad-bonus reward type and count, each
 * kept with a check string from MD5Ex.encrypt. Setters write the value and then its check string.
 * Getters recompute the string and throw on a mismatch, so a value changed without its setter is
 * not returned.
 */
using Core.Kernel.Cipher;
using System;

/// <summary>
/// 签到任务数据结构，表示一个签到奖品实体。
/// 作用：此类定义了签到的各个属性，每个签到包括一个奖品识别数字、奖品的数量和广告奖品类型。
/// 信息流向类型：实体数据结构，仅用于数据表达，并通过序列化和反序列化在系统中传输任务数据。
/// </summary>
public class SignInPrize
{

    private string _prizeTypeNumber;
    public string prizeTypeNumber {
        get
        {
            // String values are checked the same way as ints, by passing the string itself to
            // MD5Ex.encrypt.
            if (!_md5_prizeTypeNumber.Equals(MD5Ex.encrypt(_prizeTypeNumber)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _prizeTypeNumber;
        }
        set
        {
            _prizeTypeNumber = value;
            // Assigned after the backing field because it is computed from it.
            _md5_prizeTypeNumber = MD5Ex.encrypt(_prizeTypeNumber);
        }
    }

    private int _count;
    public int count {
        get
        {
            if (!_md5_count.Equals(MD5Ex.encrypt(_count)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _count;
        }
        set
        {
            _count = value;
            _md5_count = MD5Ex.encrypt(_count);
        }
    }

    // 广告多倍礼品
    private string _WatchADRewardType;
    public string WatchADRewardType {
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
    public int WatchADRewardCount {
        get
        {
            // Same guard as count, keyed to _md5_WatchADRewardCount.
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

    /// <summary>
    /// Only the matching setter updates each of these four check strings. Changing a backing field
    /// directly leaves its check string stale.
    /// </summary>
    private string _md5_prizeTypeNumber = "";
    private string _md5_count = "";
    private string _md5_WatchADRewardType = "";
    private string _md5_WatchADRewardCount = "";
}
