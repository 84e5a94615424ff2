/*
 * Holds one reward row for a level: a big-reward flag, a JinxReward, a reward table id, local
 * position, rotation and scale as Unity Vector3 values, an unlock value, a level index and an area
 * id. Only LevelModeRewardID, UnlockTravel and LevelIndex are guarded: their setters record
 * MD5Ex.encrypt of the stored int, and their getters throw System.Exception when a fresh result
 * differs. The flag, the reward, the vectors and Area are public fields with no check.
 */
using Core.Data;
using Core.Kernel.Cipher;
using System;
using UnityEngine;

/// <summary>
/// 冒险关卡奖励对象
/// </summary>
[Serializable]
public class JinxLevelModeRewardData : TableData
{
    /// <summary>
    /// 是否是大关奖励 b = Yes           s = No
    /// </summary>
    public bool iSBigReward;
    /// <summary>
    /// 关卡奖励
    /// </summary>
    public JinxReward levelRewards;
    private int _LevelModeRewardID;
    /// <summary>
    /// 冒险关卡奖励表ＩＤ
    /// </summary>
    public int LevelModeRewardID
    {
        get
        {
            if (!_md5_LevelModeRewardID.Equals(MD5Ex.encrypt(_LevelModeRewardID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _LevelModeRewardID;
        }
        set
        {
            // The value is stored and then hashed, so the check is taken from the field just
            // written and matches what the getter reads next.
            _LevelModeRewardID = value;
            _md5_LevelModeRewardID = MD5Ex.encrypt(_LevelModeRewardID);
        }
    }
    /// <summary>
    /// 本地坐标
    /// </summary>
    public Vector3 LocalPos;
    /// <summary>
    /// 本地旋转
    /// </summary>
    public Vector3 localRot;
    /// <summary>
    /// 本地缩放
    /// </summary>
    public Vector3 localScale;
    private int _UnlockTravel;
    /// <summary>
    /// 解锁旅行
    /// </summary>
    public int UnlockTravel
    {
        get
        {
            if (!_md5_UnlockTravel.Equals(MD5Ex.encrypt(_UnlockTravel)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _UnlockTravel;
        }
        set
        {
            _UnlockTravel = value;
            _md5_UnlockTravel = MD5Ex.encrypt(_UnlockTravel);
        }
    }
    private int _LevelIndex;
    /// <summary>
    /// 第几关
    /// </summary>
    public int LevelIndex
    {
        get
        {
            if (!_md5_LevelIndex.Equals(MD5Ex.encrypt(_LevelIndex)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _LevelIndex;
        }
        set
        {
            _LevelIndex = value;
            _md5_LevelIndex = MD5Ex.encrypt(_LevelIndex);
        }
    }
    /// <summary>
    /// 曾用地图ID
    /// </summary>
    public int Area;
    private string _md5_LevelModeRewardID = "";
    private string _md5_UnlockTravel = "";
    private string _md5_LevelIndex = "";
}// end class JinxLevelModeRewardData
