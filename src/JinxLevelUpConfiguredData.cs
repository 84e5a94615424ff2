/*
 * Stores one level's upgrade settings: level, experience needed, score multiplier, coin and
 * diamond costs, granted diamonds, a reward box id and free coins. Each checked property keeps a
 * private backing value plus a string from MD5Ex.encrypt, which the setter computes and the getter
 * recomputes and compares, throwing if they differ. The two cost properties and diamondCount also
 * store their value XOR-ed with a random per-write key. A property must be written through its
 * setter before it is read, or the getter compares against a string the setter never produced.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class JinxLevelUpConfiguredData
{
    /// <summary>
    /// Writing zero through both cost setters gives them a key and a matching check string, so they
    /// can be read before any configuration is loaded.
    /// </summary>
    public JinxLevelUpConfiguredData()
    {
        upGradeCostDiamondCount = 0;
        upGradeCostCoinCount = 0;
    }

    private int _level;
    private string
        _md5_JinxLevelUpConfiguredDatalevel = "";

    public int level
    {
        get
        {
            // The check string is recomputed from the current backing value on every read, so any
            // change to _level that bypasses the setter makes the strings differ.
            if (!_md5_JinxLevelUpConfiguredDatalevel.Equals(MD5Ex.encrypt(_level)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _level;
        }
        // The backing value and its check string are always written together; assigning only one
        // of them makes the next get throw.
        set
        {
            _level = value;
            _md5_JinxLevelUpConfiguredDatalevel = MD5Ex.encrypt(_level);
        }
    }

    private int _upGradeExp;
    private string
        _md5_JinxLevelUpConfiguredDataupGradeExp = "";

    public int upGradeExp
    {
        get
        {
            if (!_md5_JinxLevelUpConfiguredDataupGradeExp.Equals(MD5Ex.encrypt(_upGradeExp)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _upGradeExp;
        }
        set
        {
            _upGradeExp = value;
            _md5_JinxLevelUpConfiguredDataupGradeExp = MD5Ex.encrypt(_upGradeExp);
        }
    }

    private float _scoreMultiper;
    private string
        _md5_JinxLevelUpConfiguredDatascoreMultiper = "";

    public float scoreMultiper
    {
        get
        {
            // The float is passed to MD5Ex.encrypt as stored, so the check depends on its exact
            // bits, not on a rounded value.
            if (!_md5_JinxLevelUpConfiguredDatascoreMultiper.Equals(MD5Ex.encrypt(_scoreMultiper)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _scoreMultiper;
        }
        set
        {
            _scoreMultiper = value;
            _md5_JinxLevelUpConfiguredDatascoreMultiper = MD5Ex.encrypt(_scoreMultiper);
        }
    }

    #region 钻石价格

    private int _upGradeCostDiamondCount;
    private int _upGradeCostDiamondCountKey;

    public int upGradeCostDiamondCount
    {
        get
        {
            // The check string covers the masked value, not the plain cost, so it is compared
            // against the XOR-ed backing field.
            if (!_md5_upGradeCostDiamondCount.Equals(MD5Ex.encrypt(_upGradeCostDiamondCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            // Undoes the mask: with key 5 and a stored 97, 97 ^ 5 gives back the cost 100.
            return _upGradeCostDiamondCount ^ _upGradeCostDiamondCountKey;
        }
        set
        {
            // Range with int bounds excludes the upper bound, so the key lies in 0 to 65534; a key
            // of 0 leaves the stored value equal to the plain cost.
            _upGradeCostDiamondCountKey = UnityEngine.Random.Range(0, 65535);
            // A new key is drawn on every write, so the same cost is stored differently each time.
            _upGradeCostDiamondCount = (value) ^ _upGradeCostDiamondCountKey;
            _md5_upGradeCostDiamondCount = MD5Ex.encrypt(_upGradeCostDiamondCount);
        }
    }

    private
        string _md5_upGradeCostDiamondCount = "";

    #endregion

    #region 金币价格

    private int _upGradeCostCoinCount;
    private int _upGradeCostCoinCountKey;

    public int upGradeCostCoinCount
    {
        get
        {
            if (!_md5_upGradeCostCoinCount.Equals(MD5Ex.encrypt(_upGradeCostCoinCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            // Unmasks with the key drawn by the most recent set, so key and masked value must stay
            // paired.
            return _upGradeCostCoinCount ^ _upGradeCostCoinCountKey;
        }
        set
        {
            _upGradeCostCoinCountKey = UnityEngine.Random.Range(0, 65535);
            _upGradeCostCoinCount = (value) ^ _upGradeCostCoinCountKey;
            _md5_upGradeCostCoinCount = MD5Ex.encrypt(_upGradeCostCoinCount);
        }
    }

    private
        string _md5_upGradeCostCoinCount = "";

    #endregion

    #region

    /// <summary>
    /// A plain public field, read and written directly with no mask or check string.
    /// </summary>
    public string upgradeUnlockFunctionId;   // 可解锁

    #endregion

    #region 赠送钻石

    private int _diamondCount;
    private int _diamondCountKey;

    public int diamondCount
    {
        get
        {
            if (!_md5_diamondCount.Equals(MD5Ex.encrypt(_diamondCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _diamondCount ^ _diamondCountKey;
        }
        set
        {
            _diamondCountKey = UnityEngine.Random.Range(0, 65535);
            // Masked like the cost properties; 30 with key 7 is stored as 25.
            _diamondCount = (value) ^ _diamondCountKey;
            _md5_diamondCount = MD5Ex.encrypt(_diamondCount);
        }
    }

    private string
        _md5_diamondCount = "";

    #endregion

    private string _rwd_box_id;
    private string
        _md5_JinxLevelUpConfiguredDatarwd_box_id = "";

    public string rwd_box_id
    {
        get
        {
            // The check string is computed from the string itself, so any change to the reference
            // made outside the setter is caught on the next read.
            if (!_md5_JinxLevelUpConfiguredDatarwd_box_id.Equals(MD5Ex.encrypt(_rwd_box_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _rwd_box_id;
        }
        set
        {
            _rwd_box_id = value;
            _md5_JinxLevelUpConfiguredDatarwd_box_id = MD5Ex.encrypt(_rwd_box_id);
        }
    }


    private int _freeCoin;
    private string
        _md5_freeCoin = "";

    public int freeCoin
    {
        get
        {
            // freeCoin is checked but not masked, so the getter returns the backing value as it is
            // stored.
            if (!_md5_freeCoin.Equals(MD5Ex.encrypt(_freeCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _freeCoin;
        }
        set
        {
            _freeCoin = value;
            _md5_freeCoin = MD5Ex.encrypt(_freeCoin);
        }
    }
}
