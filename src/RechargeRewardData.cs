/*
 * Holds one reward row for a recharge level. Each of the five typed properties keeps an
 * MD5Ex.encrypt digest of its value: the setter stores value and digest together, and the getter
 * recomputes the digest and throws Exception on a mismatch. dataBiaoShi is a plain field with no
 * digest. Values must be written through the setters, since the getters compare against the digest
 * saved there.
 */
using Core.Kernel.Cipher;
using System;

public class RechargeRewardData
{
    private int _level;
    private string _rewardType;
    private int _rewardCount;
    private string _changeRewardType;
    private int _changeRewardCount;

    private string _md5_level = "";
    private string _md5_rewardType = "";
    private string _md5_rewardCount = "";
    private string _md5_changeRewardType = "";
    private string _md5_changeRewardCount = "";

    public string dataBiaoShi;

    public int level
    {
        get
        {
            // Checked on every read, so a changed level throws rather than returning a wrong
            // value.
            if (!_md5_level.Equals(MD5Ex.encrypt(_level)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _level;
        }
        set { _level = value; _md5_level = MD5Ex.encrypt(_level); }
    }

    public string rewardType
    {
        get
        {
            if (!_md5_rewardType.Equals(MD5Ex.encrypt(_rewardType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _rewardType;
        }
        // The digest is taken from the string just stored, so a later read only passes if that
        // same text is still held.
        set { _rewardType = value; _md5_rewardType = MD5Ex.encrypt(_rewardType); }
    }

    public int rewardCount
    {
        get
        {
            if (!_md5_rewardCount.Equals(MD5Ex.encrypt(_rewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _rewardCount;
        }
        set
        {
            // The value and its digest change together here, so the next read compares against the
            // new count.
            _rewardCount = value; _md5_rewardCount = MD5Ex.encrypt(_rewardCount);
        }
    }

    public string changeRewardType
    {
        get
        {
            if (!_md5_changeRewardType.Equals(MD5Ex.encrypt(_changeRewardType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _changeRewardType;
        }
        set
        {
            _changeRewardType = value;
            _md5_changeRewardType = MD5Ex.encrypt(_changeRewardType);
        }
    }

    public int changeRewardCount
    {
        get
        {
            if (!_md5_changeRewardCount.Equals(MD5Ex.encrypt(_changeRewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _changeRewardCount;
        }
        set
        {
            _changeRewardCount = value; _md5_changeRewardCount = MD5Ex.encrypt(_changeRewardCount);
        }
    }
}
