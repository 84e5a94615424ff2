/*
 * Holds a level's first and normal reward references plus the cleared difficulty, which is stored
 * alongside an MD5Ex digest of itself.
 */
using System;
using Core.Kernel.Cipher;
using UnityEngine;

/// <summary>
/// 关卡奖励
/// </summary>
public class CheckPointJiangLi
{
    private int _LevelDiffcult;
    private string _md5_LevelDiffcult = "";

    /// <summary>
    /// 【通关】的关卡难度,具体的难度参考 = 【CheckPointDifficult】
    /// </summary>
    public int LevelDiffcult
    {
        get
        {
            // Recomputes the digest on each read, so any change to _LevelDiffcult not made through
            // the setter throws.
            if (!_md5_LevelDiffcult.Equals(MD5Ex.encrypt(_LevelDiffcult)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _LevelDiffcult;
        }
        set
        {
            _LevelDiffcult = value;
            _md5_LevelDiffcult = MD5Ex.encrypt(_LevelDiffcult);
        }
    }

    /// <summary>
    /// 当前关卡首奖励引用
    /// </summary>
    public JinxReward CurLevelFirstReward;
    
    /// <summary>
    /// 当前关卡普通奖励引用
    /// </summary>
    public JinxReward CurLevelNomalReward;
}
