/*
 * Pairs a PerfebName string and an IsPefect flag with a display score that is XOR-masked by a
 * per-write random key.
 */
using System;
using Core.Kernel.Cipher;
using UnityEngine;

public class GameShowAddSroeConfig
{
    public string PerfebName;
    private int _ShowScore;
    private int _ShowScoreKey;
    private string _md5_ShowScore = "";
        
    /// <summary>
    /// 显示分数
    /// </summary>
    public int ShowScore
    {
        get
        {
            // The digest covers the masked value, so it is checked before the key is applied.
            if (!_md5_ShowScore.Equals(MD5Ex.encrypt(_ShowScore)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _ShowScore ^ _ShowScoreKey;
        }
        set
        {
            _ShowScoreKey = UnityEngine.Random.Range(0, 65535);
            _ShowScore = value ^ _ShowScoreKey;
            _md5_ShowScore = MD5Ex.encrypt(_ShowScore);
        }
    }

    public bool IsPefect;
}
