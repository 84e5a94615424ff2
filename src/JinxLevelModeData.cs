/*
 * Describes one level row: guarded properties for an index, a list of level names, a speed,
 * monster health, a relive count and a coin amount, plus three plain public fields. Guarded
 * properties save MD5Ex.encrypt of their value in a private check string on set and compare it
 * with a fresh result on get, throwing System.Exception on mismatch. MainTexcureColorNum,
 * FudaoNames and isBigLevel have no check string, so writes to them are never detected.
 */
using Core.Data;
using Core.Kernel.Cipher;
using System;
using System.Collections.Generic;

/// <summary>
/// 冒险关卡数据
/// </summary>
[Serializable]
public class JinxLevelModeData : TableData
{
    private int _Index;
    /// <summary>
    /// 关卡
    /// </summary>
    public int Index
    {
        get
        {
            if (!_md5_Index.Equals(MD5Ex.encrypt(_Index)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Index;
        }
        set
        {
            // Setting Index stores the int and records its check. For example, Index = 3 leaves
            // _md5_Index equal to MD5Ex.encrypt(3), and only that pairing lets the getter return
            // 3.
            _Index = value;
            _md5_Index = MD5Ex.encrypt(_Index);
        }
    }
    private List<string> _LevelName;
    /// <summary>
    /// 关卡
    /// </summary>
    public List<string> LevelName
    {
        get
        {
            // The getter hands out the list object itself, so items can be added or removed
            // without the setter; whether the next check notices depends on what MD5Ex.encrypt
            // computes from a List<string>.
            if (!_md5_LevelName.Equals(MD5Ex.encrypt(_LevelName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _LevelName;
        }
        set
        {
            // Assigning a new list replaces the reference and refreshes the check from it; the
            // list is not copied here.
            _LevelName = value;
            _md5_LevelName = MD5Ex.encrypt(_LevelName);
        }
    }
    private float _LevelSpeed;
    /// <summary>
    /// 速度
    /// </summary>
    public float LevelSpeed
    {
        get
        {
            if (!_md5_LevelSpeed.Equals(MD5Ex.encrypt(_LevelSpeed)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _LevelSpeed;
        }
        set
        {
            _LevelSpeed = value;
            _md5_LevelSpeed = MD5Ex.encrypt(_LevelSpeed);
        }
    }
    private int _MonsterBlood;
    /// <summary>
    /// 怪物血量
    /// </summary>
    public int MonsterBlood
    {
        get
        {
            if (!_md5_MonsterBlood.Equals(MD5Ex.encrypt(_MonsterBlood)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _MonsterBlood;
        }
        set
        {
            _MonsterBlood = value;
            _md5_MonsterBlood = MD5Ex.encrypt(_MonsterBlood);
        }
    }
    /// <summary>
    /// 地图材质颜色
    /// </summary>
    public int MainTexcureColorNum;
    private int _ReliveTimes;
    /// <summary>
    /// 复活次数
    /// </summary>
    public int ReliveTimes
    {
        get
        {
            if (!_md5_ReliveTimes.Equals(MD5Ex.encrypt(_ReliveTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ReliveTimes;
        }
        set
        {
            _ReliveTimes = value;
            _md5_ReliveTimes = MD5Ex.encrypt(_ReliveTimes);
        }
    }
    private int _CheckPointCoin;
    /// <summary>
    /// 货币
    /// </summary>
    public int CheckPointCoin
    {
        get
        {
            if (!_md5_CheckPointCoin.Equals(MD5Ex.encrypt(_CheckPointCoin)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _CheckPointCoin;
        }
        set
        {
            _CheckPointCoin = value;
            _md5_CheckPointCoin = MD5Ex.encrypt(_CheckPointCoin);
        }
    }
    /// <summary>
    /// 副道关卡名字
    /// </summary>
    public List<string> FudaoNames;
    /// <summary>
    /// 是否是大关
    /// </summary>
    public bool isBigLevel;
    /// <summary>
    /// There are six check strings, one per guarded property; the three public fields have none.
    /// </summary>
    private string _md5_Index = "";
    private string _md5_LevelName = "";
    private string _md5_LevelSpeed = "";
    private string _md5_MonsterBlood = "";
    private string _md5_ReliveTimes = "";
    private string _md5_CheckPointCoin = "";
}// end class JinxLevelModeData
