/*
 * Holds a reward's type, count and diamond cost with a check against in-memory edits. Each setter
 * stores the value, XOR-masked with a fresh random key for the integers, together with an MD5Ex
 * digest of what was stored. Each getter recomputes the digest and throws on a mismatch before
 * unmasking.
 */
using Core.Kernel.Cipher;
using System;
using UnityEngine;

public class UnlockReward
{
    private string _md5_rewardType = "";
    private string _rewardType;
    public string rewardType
    {
        get
        {
            if (!_md5_rewardType.Equals(MD5Ex.encrypt(_rewardType)))
            {
                throw new System.Exception("== memory is changed,内存被篡改 ==");
            }
            return _rewardType;
        }
        set
        {
            _rewardType = value;
            _md5_rewardType = MD5Ex.encrypt(_rewardType);
        }
    }

    private string _md5_upGradeCostDiamondCount = "";
    private int _upGradeCostDiamondCount;
    private int _upGradeCostDiamondCountKey;
    public int upGradeCostDiamondCount
    {
        get
        {
            if (!_md5_upGradeCostDiamondCount.Equals(MD5Ex.encrypt(_upGradeCostDiamondCount)))
            {
                throw new System.Exception("== memory is changed,内存被篡改 ==");
            }
            return _upGradeCostDiamondCount ^ _upGradeCostDiamondCountKey;
        }
        set
        {
            // Range's upper bound is exclusive for ints, so keys run from 0 to 65534, and a key of
            // 0 leaves the value unmasked. For example, value 5 with key 3 stores 6, and 6 ^ 3
            // gives back 5.
            _upGradeCostDiamondCountKey = UnityEngine.Random.Range(0, 65535);
            _upGradeCostDiamondCount = value ^ _upGradeCostDiamondCountKey;
            _md5_upGradeCostDiamondCount = MD5Ex.encrypt(_upGradeCostDiamondCount);
        }
    }

    private string _md5_rewardNum = "";
    private int _rewardNum;
    private int _rewardNumKey;
    public int rewardNum
    {
        get
        {
            if (!_md5_rewardNum.Equals(MD5Ex.encrypt(_rewardNum)))
            {
                throw new System.Exception("== memory is changed,内存被篡改 ==");
            }
            return _rewardNum ^ _rewardNumKey;
        }
        set
        {
            _rewardNumKey = UnityEngine.Random.Range(0, 65535);
            _rewardNum = value ^ _rewardNumKey;
            _md5_rewardNum = MD5Ex.encrypt(_rewardNum);
        }
    }
}
