/*
 * Sale data that keeps MaxSongTimes masked in memory. The setter XORs the value with a fresh
 * random key and stores an MD5 of the masked value. The getter throws if that hash no longer
 * matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 销售数据基类
/// </summary>
public class JXDGSaleData : SaleDataBase
{
    //增减变量方便随机
    private string _md5_MaxSongTimes = "";//第二部分 变量md5
    private int _MaxSongTimes;//第一部分，变量

    /// <summary>
    /// 最大赠送次数
    /// 防止修改继续，变量不能直接改变
    /// </summary>
    public int MaxSongTimes
    {
        get
        {
            //先判断是否变量被修改
            if (!_md5_MaxSongTimes.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_MaxSongTimes)))
            {
                //被修改了
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            // Unmasks with the same key. For example, value 5 with key 3 is stored as 6, and 6 ^ 3
            // gives back 5.
            return _MaxSongTimes ^ _MaxSongTimesKey;
        }

        set
        {
            //进行一次随机，加大随机
            _MaxSongTimesKey = UnityEngine.Random.Range(0, 65535);
            _MaxSongTimes = value ^ _MaxSongTimesKey;
            //存储md5加入
            _md5_MaxSongTimes = Core.Kernel.Cipher.MD5Ex.encrypt(_MaxSongTimes);
        }
    }

    //增加变量一部分
    int _MaxSongTimesKey = 0;


    //奖励图标
    public List<string> RewardICON;

    public List<JinxReward> ZhengSongRewards;    //正常送奖励
}
