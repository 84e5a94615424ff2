/*
 * Carries a per-minute score increase, a perfect flag and a score type, with the increase
 * XOR-masked and MD5Ex-checked.
 */
using System;
using Core.Kernel.Cipher;
using UnityEngine;

public class GameAddScroeData
{
    private int _AddScroeKey;
    private int _AddScroe;
    private string _md5_AddScroe = "";
        
    /// <summary>
    /// 每分钟 分数增加的数量
    /// </summary>
    public int AddScroe
    {
        get
        {
            if (!_md5_AddScroe.Equals(MD5Ex.encrypt(_AddScroe)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _AddScroe ^ _AddScroeKey;
        }
        set
        {
            // A new key, from 0 to 65534, is drawn on each write; for example, 100 with key 7
            // stores 99, and the getter returns 99 ^ 7 = 100.
            _AddScroeKey = UnityEngine.Random.Range(0, 65535);
            _AddScroe = value ^ _AddScroeKey;
            _md5_AddScroe = MD5Ex.encrypt(_AddScroe);
        }
    }

    /// <summary>
    /// 完美分类 true = 完美
    /// </summary>
    public bool IsPerfect;

    /// <summary>
    /// 分数类型
    /// </summary>
    public ScoreType CurScroeType;
}
