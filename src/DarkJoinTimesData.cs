/*
 * Stores seven configuration values, six ints and one string, each in a private backing field
 * paired with a private check string. Each setter stores the value and then records MD5Ex.encrypt
 * of the stored field in its check string. Each getter recomputes MD5Ex.encrypt from the backing
 * field and throws System.Exception when the result differs from the recorded string. Values are
 * meant to be written through the setters before they are read, and any change that bypasses a
 * setter makes the next read throw.
 */
using Core.Data;
using Core.Kernel.Cipher;
using System;

/// <summary>
/// 参赛次数
/// </summary>
[Serializable]
public class DarkJoinTimesData : TableData
{
    private int _maxJoinTimes;
    /// <summary>
	/// 最大参赛次数
	/// </summary>
	public int maxJoinTimes
    {
        get
        {
            // The check is recomputed from the current backing value. For example, after
            // maxJoinTimes = 5 the check string holds MD5Ex.encrypt(5); if the int is later found
            // as 9, the two no longer match and this throws.
            if (!_md5_maxJoinTimes.Equals(MD5Ex.encrypt(_maxJoinTimes)))
            {
                // A plain System.Exception is thrown, so callers cannot catch it by a narrower
                // type, and the property yields no value on a mismatch.
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _maxJoinTimes;
		}
        set
        {
			// The field must be assigned before the check string is recomputed, because the next
			// line reads the field rather than value; swapped, the old value would be recorded and
			// the next get would throw.
			_maxJoinTimes = value;
			_md5_maxJoinTimes = MD5Ex.encrypt(_maxJoinTimes );
		}
	}
	private int _JoinUseTimes;
	/// <summary>
    /// 每次使用的参赛次数
    /// </summary>
    public int JoinUseTimes
    {
        get
        {
            if (!_md5_JoinUseTimes.Equals(MD5Ex.encrypt(_JoinUseTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _JoinUseTimes;
		}
        set
        {
			_JoinUseTimes = value;
			_md5_JoinUseTimes = MD5Ex.encrypt(_JoinUseTimes );
		}
	}
	private int _RecoverTimes;
	/// <summary>
    /// 每次恢复几次
    /// </summary>
    public int RecoverTimes
    {
        get
        {
            if (!_md5_RecoverTimes.Equals(MD5Ex.encrypt(_RecoverTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _RecoverTimes;
		}
        set
        {
			_RecoverTimes = value;
			_md5_RecoverTimes = MD5Ex.encrypt(_RecoverTimes );
		}
	}
	private int _AddOneTimeNeedTime;
	/// <summary>
    /// 增加一次需要的时间
    /// </summary>
    public int AddOneTimeNeedTime
    {
        get
        {
            if (!_md5_AddOneTimeNeedTime.Equals(MD5Ex.encrypt(_AddOneTimeNeedTime)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _AddOneTimeNeedTime;
		}
        set
        {
			_AddOneTimeNeedTime = value;
			_md5_AddOneTimeNeedTime = MD5Ex.encrypt(_AddOneTimeNeedTime );
		}
	}
	private int _RMBBuyTimes;
	/// <summary>
    /// RMB购买下增加的次数
    /// </summary>
    public int RMBBuyTimes
    {
        get
        {
            if (!_md5_RMBBuyTimes.Equals(MD5Ex.encrypt(_RMBBuyTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _RMBBuyTimes;
		}
        set
        {
			_RMBBuyTimes = value;
			_md5_RMBBuyTimes = MD5Ex.encrypt(_RMBBuyTimes );
		}
	}
	private string _RMBType;
	/// <summary>
    /// 货币的类型
    /// </summary>
    public string RMBType
    {
        get
        {
            if (!_md5_RMBType.Equals(MD5Ex.encrypt(_RMBType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _RMBType;
		}
        set
        {
			_RMBType = value;
			_md5_RMBType = MD5Ex.encrypt(_RMBType );
		}
	}
	private int _ADGetTimes;
	/// <summary>
    /// 看广告词数
    /// </summary>
    public int ADGetTimes
    {
        get
        {
            if (!_md5_ADGetTimes.Equals(MD5Ex.encrypt(_ADGetTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _ADGetTimes;
		}
        set
        {
			_ADGetTimes = value;
			_md5_ADGetTimes = MD5Ex.encrypt(_ADGetTimes );
		}
	}
	
	/// <summary>
	/// Check strings are refreshed only by their matching setters, so code that writes a backing
	/// field directly must also update its check string or the next get throws.
	/// </summary>
	private string _md5_maxJoinTimes	= "";
	private string _md5_JoinUseTimes	= "";
	private string _md5_RecoverTimes	= "";
	private string _md5_AddOneTimeNeedTime	= "";
	private string _md5_RMBBuyTimes	= "";
	private string _md5_RMBType	= "";
	private string _md5_ADGetTimes	= "";
}// end class DarkJoinTimesData
