/*
 * Holds one mission's slot index, text and completion target, each guarded by an MD5Ex hash that
 * the setter refreshes and the getter checks, throwing when they differ. Counting rules and
 * mission type are plain properties set through their own methods. Target has a private setter, so
 * outside code can change it only through SetMissionTarget, which still goes through the hashing
 * setter.
 */
using BrireRel;
using Core.Kernel.Cipher;
using System;
using UnityEngine;
/// <summary>
/// 任务的基础数据
/// index:任务的第几个位置上
/// target:任务完成要达成的目标
/// </summary>
public class MissionDataBase
{
    string _md5_index = "";
    int _index;
    public int index
    {
        get
        {
            // Rehashes the current value and compares it with the hash saved at set time; equal
            // hashes mean the field was last written through this setter.
            if (!_md5_index.Equals(MD5Ex.encrypt(_index)))
            {
                throw new Exception("Battle Pass === memory is changed,内存被修改了 ===");
            }
            return _index;
        }
        set
        {
            _index = value;
            _md5_index = MD5Ex.encrypt(_index);
        }
    }

    string _md5_neiRong = "";
    string _neiRong;
    public string neiRong
    {
        get
        {
            if (!_md5_neiRong.Equals(MD5Ex.encrypt(_neiRong)))
            {
                throw new Exception("Battle Pass === memory is changed,内存被修改了 ===");
            }
            return _neiRong;
        }
        set
        {
            _neiRong = value;
            _md5_neiRong = MD5Ex.encrypt(_neiRong);
        }
    }


    string _md5_target = "";
    int _target;
    public int target
    {
        get
        {
            if (!_md5_target.Equals(MD5Ex.encrypt(_target)))
            {
                throw new Exception("Battle Pass === memory is changed,内存被修改了 ===");
            }
            return _target;
        }
        private set
        {
            // Writing _target without updating _md5_target would make the next read of target
            // throw.
            _target = value;
            _md5_target = MD5Ex.encrypt(_target);
        }
    }
    /// <summary>
    /// 统计的规则
    /// </summary>
    public MissionCountingRules CountingRules { get; private set; }

    /// <summary>
    /// 任务类型
    /// </summary>
    public MissionType MissionType { get; private set; }

    /// <summary>
    /// 设置任务统计规则
    /// </summary>
    public void SetCountingRules(MissionCountingRules type)
    {
        CountingRules = type;
    }
    
    /// <summary>
    /// 设置任务类型
    /// </summary>
    public void SetMissionType(MissionType type)
    {
        MissionType = type;
    }

    /// <summary>
    /// 设置任务目标
    /// </summary>
    public void SetMissionTarget(int target)
    {
        // Assigning through this.target uses the private setter, so the hash is refreshed along
        // with the value.
        this.target = target;
    }
}
