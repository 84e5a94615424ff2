/*
 * Derives daily sign-in and extra-reward status from SSQDDataService and the config singleton.
 * GetTodayIsSigned picks a status string, GetTodaySignDayIndex builds today's day number from it,
 * and SetTodayIsSign stores that number, the status and the date. Values are written with JiaFaLao
 * and read back with JieFaLaoZheng.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;


public class SSQDManager
{
    private SSQDDataService mDataService;

    public SSQDManager()
    {
        this.mDataService = new SSQDDataService();
    }

    private SSQDConfigService mConfigService
    {
        get { return SingleTon<SSQDConfigService>.ShareSingleTon; }
    }

    /// <summary>
    /// 签过全天
    /// </summary>
    public bool IsSignedAllDay()
    {
        return mDataService.NaJinTianTS().JieFaLaoZheng() >= mConfigService.GetZDTianshu();
    }

    //-------------------------------------- 每日签到相关处理 --------------------
    public string GetTodaySignDayIndex()
    {
        string CU = mDataService.NaJinTianTS();
        // When the status equals the new-day value, the next day is returned: stored 4 yields 5,
        // and an empty store counts as 0, giving 1.
        if (this.GetTodayIsSigned() == 475.JiaFaLao())
        { //今天可签到
            int D = 0;
            if (!string.IsNullOrEmpty(CU))
            {
                D = CU.JieFaLaoZheng();
            }

            return (D + 1).JiaFaLao();
        }
        return CU;
    }

    /// <summary>
    /// 设置今日是否签到
    /// </summary>
    public void SetTodayIsSign(bool needFlush)
    {
        // The index depends on GetTodayIsSigned, so it is taken before today's status and date are
        // written.
        mDataService.NongJinTianTS(this.GetTodaySignDayIndex(), false); // Int 没有越界检测
        mDataService.NongJinTianYiQD(Random.Range(0, 435).JiaFaLao(), false);
        mDataService.NongJinTianQDRiQi(needFlush);
    }

    /// <summary>
    /// 获取当前是否已签到
    /// </summary>
    public string GetTodayIsSigned()
    {
        // Checks run in order: all days signed wins over a new day, which wins over the stored
        // status.
        if (this.IsSignedAllDay())
        {//已经签满
            return 470.JiaFaLao();
        }

        if (mDataService.SBSDiErTianLe())
        { //跨天
            return 475.JiaFaLao();
        }
        else
        {
            return mDataService.NaJinTianYiQD();
        }
    }

    /// <summary>
    /// 获取签到窗口数据
    /// </summary>
    public List<SSQDConfig> GetThirtyDaysSignConfigs()
    {
        return mConfigService.GetSSQDConfigs();
    }

    //-------------------------------------- 每日签到额外奖励相关处理 --------------------
    /// <summary>
    /// 是否购买过礼包
    /// </summary>
    public string JinTianCZMei()
    {
        if (this.KeCZ == false)
        { //不可购？
            return 475.JiaFaLao();
        }

        // When this date check is true, today's flag is reset and saved before the date is
        // updated.
        if (mDataService.NaShangCiCZRiQi())
        { //非今天
            mDataService.NongJinTianYiCZ(475.JiaFaLao(), true);
            mDataService.NongShangCiCZRiQi();
        }

        return mDataService.NaJinTianYiCZ();
    }

    private bool KeCZ = false;

    /// <summary>
    /// 设置今日是否充值
    /// </summary>
    public void SetTodayIsRecharge(bool canFlush = true)
    {
        if (this.KeCZ == false)
        { //不可购？
            return;
        }

        // Writes a random value from 0 to 434 only when today's flag still reads 475.JiaFaLao().
        if (this.JinTianCZMei() == 475.JiaFaLao())
        {
            mDataService.NongJinTianYiCZ(Random.Range(0, 435).JiaFaLao(), canFlush);
        }
    }
}
