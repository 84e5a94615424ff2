/*
 * Holds a config entry whose DayIndex and BuQianCost are stored XOR-masked with a random key, next
 * to an MD5Ex hash of the masked value. Each getter rehashes the stored value and throws if it no
 * longer matches, so the memory has been edited.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class FreeQianDaoConfig
{
    public int ConfigId;
    #region 内存加密修改工具
    private string _md5_DayIndex = "";
    private int _DayIndex;
    private int _DayIndexKey;
    public int DayIndex
    {
        get 
        {
            // The hash covers only the masked value, not the key.
            if (!_md5_DayIndex.Equals(MD5Ex.encrypt(_DayIndex)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }

            return _DayIndex ^ _DayIndexKey;
        }
        set 
        {
            // A new key is drawn on every write, from 0 to 65534 (the integer Range excludes its
            // upper bound); for example, value 5 with key 3 stores 6, and the getter returns 6 ^ 3
            // = 5.
            _DayIndexKey = UnityEngine.Random.Range(0, 65535);
            _DayIndex = value ^ _DayIndexKey;
            _md5_DayIndex = MD5Ex.encrypt(_DayIndex);
        }
    }
    #endregion

    public JinxReward Reward;

    #region 内存加密修改工具
    private string _md5_BuQianCost = "";
    private int _BuQianCost;
    private int _BuQianCostKey;
    public int BuQianCost
    {
        get
        {
            if (!_md5_BuQianCost.Equals(MD5Ex.encrypt(_BuQianCost)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }

            return _BuQianCost ^ _BuQianCostKey;
        }
        set
        {
            // Uses the same masking and hashing as DayIndex.
            _BuQianCostKey = UnityEngine.Random.Range(0, 65535);
            _BuQianCost = value ^ _BuQianCostKey;
            _md5_BuQianCost = MD5Ex.encrypt(_BuQianCost);
        }
    }
    #endregion
}
