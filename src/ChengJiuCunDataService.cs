/*
 * Keeps achievement and task counters in SunnyPlayerPrefs, one string value per key named in
 * GMKeys. AddLeiJiCount maps a RenWuTargetType to its cumulative key and adds to the stored count.
 * RefreshMaxValue maps a type to a best-record key and stores the new value only when it is
 * larger. GetChengJiuJiShuCount reads a stored value back. Values are always strings:
 * JieFaLaoZheng turns a string into an int for comparing and adding, and JiaFaLao turns an int
 * back into the string that gets stored, so callers pass and receive strings in that form.
 */
using PreviewLabs;

/// <summary>
/// Holds only key names. Every count lives in SunnyPlayerPrefs, so separate instances of this class
/// read and write the same counts.
/// </summary>
public class ChengJiuCunDataService
{

    /// <summary>
    /// 累计统计型
    /// </summary>
    string TotlePerfect = GMKeys.K_CJLJP;
    /// <summary>
    /// Each field names one prefs key. AddLeiJiCount and GetChengJiuJiShuCount must map a target
    /// type to the same field, or writes and reads will use different keys.
    /// </summary>
    string TotleCombo = GMKeys.K_CJLJC;
    string TotleScore = GMKeys.K_CJLJS;
    string TotleKillAnyMonster = GMKeys.K_CJLJKAM;
    string TotleKillNormalMonster = GMKeys.K_CJLJKNM;
    string TotleKillSheildMonster = GMKeys.K_CJLJKSM;
    string TotleKillFlyMonster = GMKeys.K_CJLJKFM;
    string TotleKillThiefMonster = GMKeys.K_CJLJKTM;
    string TotleKillFaShiMonster = GMKeys.K_CJLJKMM;
    string TotleKillHugeMonster = GMKeys.K_CJLJKHM;
    string TotleJoinEvent = GMKeys.K_CJLJJE;
    string LeiJiVelveRenZouBi = GMKeys.K_CJLJFZ;
    string LeiJiUseSpeedUpCiShu = GMKeys.K_CJLJSU;
    string LeiJiReliveTimes = GMKeys.K_CJLJRT;
    string LeiJiGetSaiQianGameTool = GMKeys.K_CJLJGST;
    string LeiJiUseSaiQianGameTool = GMKeys.K_CJLJUST;
    string LeiJiFullBloodPassLevel = GMKeys.K_CJLJFBPL;
    string LeiJiEnterFeverTimes = GMKeys.K_CJLJEF;
    string LeiJiEasyTravelLevel = GMKeys.K_CJLJPET;
    string LeiJiNormalTravelLevel = GMKeys.K_CJLJPNT;
    string LeiJiHardTravelLevel = GMKeys.K_CJLJPHT;
    string LeiJiEventTravelLevel = GMKeys.K_CJLJPEVT;
	string TotleLogIn = GMKeys.K_CJLJLOG;
    string LeiJiJoinDark=GMKeys.K_CJLJJD;
    string LeiJiHeiDongChongCi =GMKeys.K_CJLJHDCC;




	/// <summary>
	/// 最高纪录型
	/// </summary>
	string MaxCombo = "";
    /// <summary>
    /// The best-record keys are used only by RefreshMaxValue and GetChengJiuJiShuCount;
    /// AddLeiJiCount never adds to them.
    /// </summary>
    string MaxScore = "";



    public void AddLeiJiCount(RenWuTargetType targetType, string AddValue)
    {
        // AddValue must be in the JiaFaLao string form. Target types not listed here, including
        // MaxScore and MaxCombo, are ignored without any message.
        switch(targetType)
        {
            case RenWuTargetType.Login:
                AddValueByKeyInt(TotleLogIn, AddValue);
                break;
            case RenWuTargetType.LeiJiPerfect:
                AddValueByKeyInt(TotlePerfect, AddValue);
                break;
            case RenWuTargetType.leiJiCombo:
                AddValueByKeyInt(TotleCombo, AddValue);
                break;
            case RenWuTargetType.LeiJiScore:
                AddValueByKeyInt(TotleScore, AddValue);
                break;
            case RenWuTargetType.LeiJiVelveRenZouBi:
                AddValueByKeyInt(LeiJiVelveRenZouBi, AddValue);
                break;
            case RenWuTargetType.LeiJiReliveTimes:
                AddValueByKeyInt(LeiJiReliveTimes, AddValue);
                break;
            case RenWuTargetType.LeiJiGetSaiQianGameTool:
                AddValueByKeyInt(LeiJiGetSaiQianGameTool, AddValue);
                break;
            case RenWuTargetType.LeiJiUseSaiQianGameTool:
                AddValueByKeyInt(LeiJiUseSaiQianGameTool, AddValue);
                break;
            case RenWuTargetType.LeiJiFullBloodPassLevel:
                AddValueByKeyInt(LeiJiFullBloodPassLevel, AddValue);
                break;
            case RenWuTargetType.LeiJiEnterFeverTimes:
                AddValueByKeyInt(LeiJiEnterFeverTimes, AddValue);
                break;
            case RenWuTargetType.LeiJiUseSpeedUpCiShu:
                AddValueByKeyInt(LeiJiUseSpeedUpCiShu, AddValue);
                break;
            case RenWuTargetType.LeiJiEasyTravelLevel:
                AddValueByKeyInt(LeiJiEasyTravelLevel, AddValue);
                break;
            case RenWuTargetType.LeiJiNormalTravelLevel:
                AddValueByKeyInt(LeiJiNormalTravelLevel, AddValue);
                break;
            case RenWuTargetType.LeiJiHardTravelLevel:
                AddValueByKeyInt(LeiJiHardTravelLevel, AddValue);
                break;
            case RenWuTargetType.LeiJiEventTravelLevel:
                AddValueByKeyInt(LeiJiEventTravelLevel, AddValue);
                break;
            case RenWuTargetType.KillAnyMonster:
                AddValueByKeyInt(TotleKillAnyMonster, AddValue);
                break;
            case RenWuTargetType.AllKillNormalMonster:
		AddValueByKeyInt(TotleKillNormalMonster, AddValue);
                break;
            case RenWuTargetType.AllKillHuDunMonster:
                AddValueByKeyInt(TotleKillSheildMonster, AddValue);
                break;
            case RenWuTargetType.AllKillFlyMonster:
                AddValueByKeyInt(TotleKillFlyMonster, AddValue);
                break;
            case RenWuTargetType.AllKillThiefMonster:
                AddValueByKeyInt(TotleKillThiefMonster, AddValue);
                break;
            case RenWuTargetType.AllKillMagicMonster:
                AddValueByKeyInt(TotleKillFaShiMonster, AddValue);
                break;
            case RenWuTargetType.AllKillHugeMonster:
                AddValueByKeyInt(TotleKillHugeMonster, AddValue);
                break;
            case RenWuTargetType.JoinEvent:
                AddValueByKeyInt(TotleJoinEvent, AddValue);
                break;
                
            case RenWuTargetType.JoinDark:
                AddValueByKeyInt(LeiJiJoinDark, AddValue);
                break;
            case RenWuTargetType.HeiDongChongCi:
                AddValueByKeyInt(LeiJiHeiDongChongCi, AddValue);
                break;
        }
    }

    public void RefreshMaxValue(RenWuTargetType targetType, string maxValue)
    {
        // Only MaxCombo and MaxScore are handled here. The bool returned by
        // RefreshMaxValueByKeyInt is discarded, and any other type does nothing.
        switch (targetType)
        {
            case RenWuTargetType.MaxCombo:
                RefreshMaxValueByKeyInt(MaxCombo, maxValue);
                break;
            case RenWuTargetType.MaxScore:
                RefreshMaxValueByKeyInt(MaxScore, maxValue);
                break;
        }
    }
    /// <summary>
    /// 获得获得任务记数
    /// </summary>
    /// <param name="targetType"></param>
    /// <returns></returns>
    public string GetChengJiuJiShuCount(RenWuTargetType targetType)
    {
        // The result for a key that has never been written is the JiaFaLao form of 0, so callers
        // get a zero count rather than an empty value.
        string tempValue = FaLaoHuHang.JiaFaLao(0);

        string value;
        // Covers every type that AddLeiJiCount writes, plus MaxScore and MaxCombo, each reading
        // the same key that is written for it.
        switch (targetType)
        {
            case RenWuTargetType.LeiJiPerfect:
                if (CheckHasKeyGetValue(TotlePerfect,out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.leiJiCombo:
                if (CheckHasKeyGetValue(TotleCombo, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiScore:
                if (CheckHasKeyGetValue(TotleScore, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.KillAnyMonster:
                if (CheckHasKeyGetValue(TotleKillAnyMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.AllKillNormalMonster:
                if (CheckHasKeyGetValue(TotleKillNormalMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.AllKillHuDunMonster:
                if (CheckHasKeyGetValue(TotleKillSheildMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.AllKillFlyMonster:
                if (CheckHasKeyGetValue(TotleKillFlyMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.AllKillThiefMonster:
                if (CheckHasKeyGetValue(TotleKillThiefMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.AllKillMagicMonster:
                if (CheckHasKeyGetValue(TotleKillFaShiMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.AllKillHugeMonster:
                if (CheckHasKeyGetValue(TotleKillHugeMonster, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.JoinEvent:
                if (CheckHasKeyGetValue(TotleJoinEvent, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiVelveRenZouBi:
                if (CheckHasKeyGetValue(LeiJiVelveRenZouBi, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiUseSpeedUpCiShu:
                if (CheckHasKeyGetValue(LeiJiUseSpeedUpCiShu, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiReliveTimes:
                if (CheckHasKeyGetValue(LeiJiReliveTimes, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiGetSaiQianGameTool:
                if (CheckHasKeyGetValue(LeiJiGetSaiQianGameTool, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiUseSaiQianGameTool:
                if (CheckHasKeyGetValue(LeiJiUseSaiQianGameTool, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiFullBloodPassLevel:
                if (CheckHasKeyGetValue(LeiJiFullBloodPassLevel, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiEnterFeverTimes:
                if (CheckHasKeyGetValue(LeiJiEnterFeverTimes, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiEasyTravelLevel:
                if (CheckHasKeyGetValue(LeiJiEasyTravelLevel, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiNormalTravelLevel:
                if (CheckHasKeyGetValue(LeiJiNormalTravelLevel, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiHardTravelLevel:
                if (CheckHasKeyGetValue(LeiJiHardTravelLevel, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.LeiJiEventTravelLevel:
                if (CheckHasKeyGetValue(LeiJiEventTravelLevel, out value))
                {
					tempValue = value;
                }
                break;
			case RenWuTargetType.Login:
                if (CheckHasKeyGetValue(TotleLogIn, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.MaxScore:
                if (CheckHasKeyGetValue(MaxScore, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.MaxCombo:
                if (CheckHasKeyGetValue(MaxCombo, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.JoinDark:
                if (CheckHasKeyGetValue(LeiJiJoinDark, out value))
                {
					tempValue = value;
                }
                break;
            case RenWuTargetType.HeiDongChongCi:
                if (CheckHasKeyGetValue(LeiJiHeiDongChongCi, out value))
                {
					tempValue = (value);
                }
                break;
            // Any other type logs an error and still returns the zero value, so callers cannot
            // tell it apart from a real count of 0.
            default:
				tempValue = (FaLaoHuHang.JiaFaLao(0));
                UnityEngine.Debug.LogError(string.Format("该任务类型{0}没有全服累计统计的值;", targetType));
                break;
        }
        // The stored string is returned unchanged; callers need JieFaLaoZheng to use it as a
        // number.
        return tempValue;

    }

    /// <summary>
    /// 如果新值大于已存的值则更新，如果不存在对应的KEY，那么创建
    /// </summary>
    /// <param name="key"></param>
    /// <param name="maxValue"></param>
    /// <returns></returns>
    public bool RefreshMaxValueByKeyInt(string key,string maxValue)
    {
        string value;
        // The comparison uses the ints from JieFaLaoZheng. With 120 stored, a new 150 is saved and
        // returns true, while a new 120 or less returns false and writes nothing.
        if (CheckHasKeyGetValue(key, out value))
        {
            int valueCache = FaLaoHuHang.JieFaLaoZheng(value);
            if (FaLaoHuHang.JieFaLaoZheng(maxValue) > valueCache)
            {
                SaveKeyValue(key, maxValue);
                return true;
            }
        }
        else
        {
			// A missing key always takes the new value and returns true, so the first record is
			// kept even if it is 0.
			SaveKeyValue(key, maxValue);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 将对应的值增加，如果不存在对应的KEY，那么创建
    /// </summary>
    /// <param name="key"></param>
    /// <param name="addValue"></param>
    void AddValueByKeyInt(string key, string addValue)
    {
        string value;
        if (CheckHasKeyGetValue(key,out value))
        {
            int valueCache = FaLaoHuHang.JieFaLaoZheng(value);
            int valueToAdd = FaLaoHuHang.JieFaLaoZheng(addValue);
            // With 7 stored and 3 added, both are converted with JieFaLaoZheng, summed to 10 and
            // stored through JiaFaLao. C# int addition is unchecked by default, so a sum above
            // int.MaxValue wraps to a negative number.
            value = FaLaoHuHang.JiaFaLao((valueCache + valueToAdd));
            SaveKeyValue(key, value);
        }
        else
        {
            // The first write stores addValue exactly as passed, without sending it through
            // JieFaLaoZheng and JiaFaLao.
            SaveKeyValue(key, addValue);
        }
    }

    void SaveKeyValue(string key, string value)
    {
		// Every write in this class goes through this call, so changing the storage only touches
		// this method and CheckHasKeyGetValue.
		PreviewLabs.SunnyPlayerPrefs.SetString(key, value, false);
    }

    /// <summary>
    ///检测是否有指定的Key，有的话获取对应值
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    bool CheckHasKeyGetValue(string key, out string value)
    {
        // HasKey is checked first, so a missing key returns false with an empty value instead of
        // calling GetString. Callers ignore value when the result is false.
        bool checkResult = PreviewLabs.SunnyPlayerPrefs.HasKey(key);
        if (checkResult)
        {
            value = PreviewLabs.SunnyPlayerPrefs.GetString(key);
            return checkResult;
        }
        else
        {
            value = "";
            return checkResult;
        }

    }
}
