/*
 * Task entity whose id, targetCount and isRewardType, along with both fields of Reward, are
 * guarded against in-memory edits. Each setter stores the value together with the string
 * MD5Ex.encrypt returns for it. Each getter recomputes that string and throws if the two differ.
 * The other fields are plain public data, and disc is passed through the language service on every
 * read.
 */
using Core.Kernel.Cipher;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Policy;

/// <summary>
/// 任务数据结构，表示一个任务。
/// 作用：此类定义了任务的各个属性，每个任务包括一个ID、任务类型、目标模式、目标类型、目标数量、奖励和描述。
/// 信息流向类型：实体数据结构，仅用于数据表达，并通过序列化和反序列化在系统中传输任务数据。
/// </summary>
public class JinxTask
{

    /// <summary>
    /// Backing value for id. Read it only through the property so that it is checked against
    /// _md5_id.
    /// </summary>
    private int _id;

    /// <summary>
    /// 任务识别? id
    /// </summary>
    public int id
    {
        get
        {
            // Recomputes the check string from the current backing value and compares it with the
            // one saved at the last set. A write to _id that bypasses the setter leaves _md5_id
            // stale, and the read throws instead of returning the altered value.
            if (!_md5_id.Equals(MD5Ex.encrypt(_id)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            // _id must be assigned first, because the check string is computed from it.
            _id = value;
            _md5_id = MD5Ex.encrypt(_id);
        }
    }

    /// <summary>
    /// 任务类型:效率任务 等
    /// </summary>
    public JinxTaskType JinxTaskType;
    
    /// <summary>
    /// 目标模式
    /// </summary>
    public int targetMode;

    /// <summary>
    /// 角色
    /// </summary>
    public HashSet<int> characters;

    /// <summary>
    /// 是否一次性任务
    /// </summary>
    public bool isDisposable;

    /// <summary>
    /// 行为类型
    /// add_coin	金币增加类型
    /// target_distance	冲刺类
    /// target_coin	金币获得数量类
    /// shanxia_skill_using	使用闪侠技能类
    /// equipment_using_[N]	佩戴装备(任意部位)类
    /// equipment_using_[N]	佩戴宠物类
    /// equipment_using_8	装备皮肤的fa类
    /// target_game_action	游戏动作类
    /// target_game_attribute	游戏属性类
    /// settlement_game_score	单次游戏达到一定分数类
    /// target_game_mode	 游戏模式类
    /// target_junqi_action	军棋行为
    /// target_junqi_attribute	军棋属性
    /// target_junqi_mode	军棋模式
    /// </summary>
    public string targetType;
        
    private int _targetCount;

    public int targetCount
    {
        get
        {
            // Same guard as id, keyed to _md5_targetCount.
            if (!_md5_targetCount.Equals(MD5Ex.encrypt(_targetCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _targetCount;
        }
        set
        {
            _targetCount = value;
            _md5_targetCount = MD5Ex.encrypt(_targetCount);
        }
    }

    /// <summary>
    /// 奖励品（可选）
    /// </summary>
    public IList<Reward> rewards;
    private string _disc;
    public string disc {
        get
        {
            // Returns the result of GetLanguage on the stored value rather than the stored value
            // itself, so reading disc back need not give what was written.
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(_disc);
        }
        set
        {
            _disc = value;
        }
    }

    public int levelType;
    
    private int _isRewardType;

    public string taskName;

    public int pushMapRewardExp;

    public int taskTypeForDaliy;
    
    /// <summary>
    /// Only the matching setter replaces each check string.
    /// </summary>
    private string _md5_id = "";
    private string _md5_targetCount = "";
    private string _md5_isRewardType = "";

    public int isRewardType
    {
        get
        {
            if (!_md5_isRewardType.Equals(MD5Ex.encrypt(_isRewardType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _isRewardType;
        }
        set
        {
            _isRewardType = value;
            _md5_isRewardType = MD5Ex.encrypt(_isRewardType);
        }
    }
}

/// <summary>
/// Guards both its string type and its int count with the same check-string scheme. The string
/// itself is passed to MD5Ex.encrypt.
/// </summary>
public class Reward
{
    private string _rewardType;
    private int _rewardCount;

    public string rewardType
    {
        get
        {
            if (!_md5_rewardType.Equals(MD5Ex.encrypt(_rewardType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _rewardType;
        }
        set
        {
            _rewardType = value;
            _md5_rewardType = MD5Ex.encrypt(_rewardType);
        }
    }
    public int rewardCount
    {
        get
        {
            if (!_md5_rewardCount.Equals(MD5Ex.encrypt(_rewardCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _rewardCount;
        }
        set
        {
            _rewardCount = value;
            _md5_rewardCount = MD5Ex.encrypt(_rewardCount);
        }
    }

    private string _md5_rewardType = "";
    private string _md5_rewardCount = "";
}
