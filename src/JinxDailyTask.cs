/*
 * Holds one daily task's settings and guards six of them with a check value. Each guarded
 * property's setter stores the value along with its encrypt() result. Each getter recomputes
 * encrypt() on the current value and throws if the result differs from the stored one. So any
 * change to a backing field that bypasses its setter makes the next read fail. The three public
 * fields have no such check.
 */
using System;
using Core.Kernel.Cipher;

public class JinxDailyTask
{
    /// <summary>
    /// Backing fields for the guarded properties below; write them only through their setters, or
    /// the paired check field goes stale and the next get throws.
    /// </summary>
    private string _TaskID;
    public RenWuTargetType DailyTaskType;
    public int DailyTaskShuxing;
    private string _StartTiaoJian;
    private int _TargetCount;
    private string _TaskIntro;
    private int _TaskLevel;
    private int _RewardCoffCount;
    public RenWuCollectType JiShuType;
    
    /// <summary>
    /// Check value for _TaskID, refreshed only by the TaskID setter.
    /// </summary>
    private string _md5_TaskID = "";
    public string TaskID 
    {
        get 
        {
            // Recomputed on every read, so each get costs one encrypt() call plus a string
            // comparison.
            if (!_md5_TaskID.Equals(_TaskID.encrypt()))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _TaskID; 
        }
        set 
        {
            _TaskID = value;
            // Must follow the assignment; computing it first would record the previous value and
            // make the next get throw.
            _md5_TaskID = _TaskID.encrypt();
        }
    }
    
    private string _md5_StartTiaoJian = "";
    public string StartTiaoJian 
    { 
        get 
        {
            if (!_md5_StartTiaoJian.Equals(_StartTiaoJian.encrypt()))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _StartTiaoJian; 
        }
        set 
        {
            _StartTiaoJian = value;
            _md5_StartTiaoJian = _StartTiaoJian.encrypt();
        }
    }

    private string _md5_TargetCount = "";
    public int TargetCount
    {
        get
        {
            // encrypt() is called on the int itself, and its result is compared as a string with
            // the stored check.
            if (!_md5_TargetCount.Equals(_TargetCount.encrypt()))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _TargetCount;
        }
        set
        {
            _TargetCount= value;
            _md5_TargetCount = _TargetCount.encrypt();
        }
    }

    private string _md5_TaskIntro = "";
    public string TaskIntro
    {
        get
        {
            if (!_md5_TaskIntro.Equals(_TaskIntro.encrypt()))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _TaskIntro;
        }
        set
        {
            _TaskIntro = value;
            _md5_TaskIntro = _TaskIntro.encrypt();
        }
    }

    private string _md5_TaskLevel = "";
    public int TaskLevel
    {
        get
        {
            if (!_md5_TaskLevel.Equals(_TaskLevel.encrypt()))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _TaskLevel;
        }
        set
        {
            _TaskLevel = value;
            _md5_TaskLevel = _TaskLevel.encrypt();
        }
    }

    private string _md5_RewardCoffCount = "";
    public int RewardCoffCount
    {
        get
        {
            if (!_md5_RewardCoffCount.Equals(_RewardCoffCount.encrypt()))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _RewardCoffCount;
        }
        set
        {
            _RewardCoffCount = value;
            _md5_RewardCoffCount = _RewardCoffCount.encrypt();
        }
    }
}
