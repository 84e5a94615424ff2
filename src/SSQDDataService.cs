/*
 * Stores three daily check-in values as strings in SunnyPlayerPrefs, under keys taken from GMKeys.
 * It also pairs two of those keys with ITimeService to record and test a last date. Each getter
 * returns the stored string when the key exists, and otherwise a default built by JiaFaLao.
 * Setters pass the caller's flush choice through, while deleters always flush. The time methods
 * use the same key as the matching value, so resetting both needs two separate delete calls.
 */
using PreviewLabs;

public class SSQDDataService
{
    /// <summary>
    /// Resolved through the factory on every access rather than held in a field.
    /// </summary>
    private ITimeService mTimeService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService(); }
    }

    private string Key_DQQDTianShu
    {
        get { return GMKeys.K_TDS_SDI; }
    }

    private string Key_JinTianYiQD
    {
        get { return GMKeys.K_TDS_TIS; }
    }

    private string Key_JinTianYiCZ
    {
        get { return GMKeys.K_TDS_TIR; }
    }

    /// <summary>
    /// 当前签到天数（计算需强转为Int后+1）
    /// </summary> 
    public string NaJinTianTS()
    {
        // HasKey is checked first so that a missing key yields the JiaFaLao default instead of
        // reading an absent entry.
        if (SunnyPlayerPrefs.HasKey(Key_DQQDTianShu))
        {
            return SunnyPlayerPrefs.GetString(Key_DQQDTianShu);
        }

        return 0.JiaFaLao();
    }

    /// <summary>
    /// 当前签到天数，按签到天数要求+1输入
    /// </summary>
    public void NongJinTianTS(string ja, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(Key_DQQDTianShu, ja, needFlush);
    }

    public void DeleteCurSignedDayIndex()
    {
        SunnyPlayerPrefs.DeleteKey(Key_DQQDTianShu, true);
    }

    /// <summary>
    /// 获取今天是否已签到-适用于非跨天时间检测，跨天时间检测请调用"SBSDiErTianLe"
    /// </summary>
    public string NaJinTianYiQD()
    {
        if (SunnyPlayerPrefs.HasKey(Key_JinTianYiQD))
        {
            return SunnyPlayerPrefs.GetString(Key_JinTianYiQD);
        }

        // NaJinTianYiCZ uses the same default, so an unset check-in value and an unset recharge
        // value read back the same string.
        return 475.JiaFaLao();
    }

    /// <summary>
    /// 设置今日是否签到值
    /// </summary>
    public void NongJinTianYiQD(string isSigned, bool needFlush)
    {
        SunnyPlayerPrefs.SetString(Key_JinTianYiQD, isSigned, needFlush);
    }

    public void DeleteTodayIsSigned()
    {
        SunnyPlayerPrefs.DeleteKey(Key_JinTianYiQD, true);
    }

    /// <summary>
    /// 上次签到时间是否为上一天
    /// </summary>
    public bool SBSDiErTianLe()
    {
        // Asks the time service about the date recorded under the check-in key, so clearing the
        // check-in value does not clear this date.
        return mTimeService.IsAfterLastTime(Key_JinTianYiQD);
    }

    /// <summary>
    /// 记录上次签到日期
    /// </summary>
    public void NongJinTianQDRiQi(bool needFlush)
    {
        mTimeService.SetLastDateTime(Key_JinTianYiQD, needFlush);
    }

    public void DeleteLastSignedDate()
    {
        mTimeService.DeletLastTimeKEY(Key_JinTianYiQD, true);
    }

    /// <summary>
    /// 购买礼包码
    /// </summary>
    public string NaJinTianYiCZ()
    {
        if (SunnyPlayerPrefs.HasKey(Key_JinTianYiCZ))
        {
            return SunnyPlayerPrefs.GetString(Key_JinTianYiCZ);
        }

        return 475.JiaFaLao();
    }

    public void NongJinTianYiCZ(string CZM, bool canFlush)
    {
        SunnyPlayerPrefs.SetString(Key_JinTianYiCZ, CZM, canFlush);
    }

    public void DeleTodayIsRecharged()
    {
        SunnyPlayerPrefs.DeleteKey(Key_JinTianYiCZ, true);
    }

    /// <summary>
    /// 是否为跨天-充值
    /// </summary>
    public bool NaShangCiCZRiQi()
    {
        return mTimeService.IsAfterLastTime(Key_JinTianYiCZ);
    }

    /// <summary>
    /// 记录上次充值日期
    /// </summary>
    public void NongShangCiCZRiQi()
    {
        // Unlike NongJinTianQDRiQi, this always flushes, and callers get no flush choice.
        mTimeService.SetLastDateTime(Key_JinTianYiCZ, true);
    }

    public void DeleteLastRechargeDate()
    {
        mTimeService.DeletLastTimeKEY(Key_JinTianYiCZ, true);
    }
}
