/*
 * Holds weapon upgrade parameters with integrity checks. Each property setter stores the value
 * together with an MD5Ex hash of it. The getter recomputes the hash and throws if it no longer
 * matches, so a field changed without going through its setter makes the next read fail.
 * enhanceCurrencyCost is also stored XOR-masked with a random key drawn on each write. nquality is
 * a plain field with neither check.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class WeaponUpgradeInfo
{
    public int nquality;

    private int _targetLevel;

    public int targetLevel
    {
        get
        {
            // Throws instead of returning a value whose recorded hash differs, so callers reading
            // any guarded property must be ready for this exception.
            if (!_md5_targetLevel.Equals(MD5Ex.encrypt(_targetLevel)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _targetLevel;
        }
        set
        {
            _targetLevel = value;
            _md5_targetLevel = MD5Ex.encrypt(_targetLevel);
        }
    }

    private string _enhanceCurrencyType;
    public string enhanceCurrencyType
    {
        get
        {
            if (!_md5_enhanceCurrencyType.Equals(MD5Ex.encrypt(_enhanceCurrencyType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _enhanceCurrencyType;
        }
        set
        {
            _enhanceCurrencyType = value;
            _md5_enhanceCurrencyType = MD5Ex.encrypt(_enhanceCurrencyType);
        }
    }

    private int _enhanceCurrencyCost;
    /// <summary>
    /// Random mask for _enhanceCurrencyCost, so the backing field never holds the real cost.
    /// </summary>
    private int _enhanceCurrencyCostKey;
    public int enhanceCurrencyCost
    {
        get
        {
            // The hash covers the masked value rather than the real cost, so the check runs before
            // unmasking.
            if (!_md5_enhanceCurrencyCost.Equals(MD5Ex.encrypt(_enhanceCurrencyCost)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            // Example: a cost of 100 written with key 7 is stored as 103, and reading gives 103 ^
            // 7 = 100.
            return _enhanceCurrencyCost ^ _enhanceCurrencyCostKey;
        }
        set
        {
            // Random.Range with int bounds excludes the upper bound, so the key falls between 0
            // and 65534. A new key is drawn on every write, which changes the stored bits even
            // when the same cost is written again.
            _enhanceCurrencyCostKey = UnityEngine.Random.Range(0, 65535);
            _enhanceCurrencyCost = value ^ _enhanceCurrencyCostKey;
            _md5_enhanceCurrencyCost = MD5Ex.encrypt(_enhanceCurrencyCost);
        }
    }

    private string _boostUpCurrencyType;
    public string boostUpCurrencyType
    {
        get
        {
            if (!_md5_boostUpCurrencyType.Equals(MD5Ex.encrypt(_boostUpCurrencyType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _boostUpCurrencyType;
        }
        set
        {
            _boostUpCurrencyType = value;
            _md5_boostUpCurrencyType = MD5Ex.encrypt(_boostUpCurrencyType);
        }
    }

    private int _boostUpCurrencyCost;
    public int boostUpCurrencyCost
    {
        get
        {
            if (!_md5_boostUpCurrencyCost.Equals(MD5Ex.encrypt(_boostUpCurrencyCost)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _boostUpCurrencyCost;
        }
        set
        {
            _boostUpCurrencyCost = value;
            _md5_boostUpCurrencyCost = MD5Ex.encrypt(_boostUpCurrencyCost);
        }
    }

    private int _failUpgrageRetrun;
    public int failUpgrageRetrun
    {
        get
        {
            if (!_md5_failUpgrageRetrun.Equals(MD5Ex.encrypt(_failUpgrageRetrun)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _failUpgrageRetrun;
        }
        set
        {
            _failUpgrageRetrun = value;
            _md5_failUpgrageRetrun = MD5Ex.encrypt(_failUpgrageRetrun);
        }
    }

    private float _scoreAddition;
    public float scoreAddition
    {
        get
        {
            if (!_md5_scoreAddition.Equals(MD5Ex.encrypt(_scoreAddition)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _scoreAddition;
        }
        set
        {
            _scoreAddition = value;
            _md5_scoreAddition = MD5Ex.encrypt(_scoreAddition);
        }
    }

    /// <summary>
    /// Hash of each backing field as last recorded by its setter. Each getter compares against the
    /// matching entry here.
    /// </summary>
    private string _md5_targetLevel = "";
    private string _md5_enhanceCurrencyType = "";
    private string _md5_enhanceCurrencyCost = "";
    private string _md5_boostUpCurrencyType = "";
    private string _md5_boostUpCurrencyCost = "";
    private string _md5_failUpgrageRetrun = "";
    private string _md5_scoreAddition = "";
}
