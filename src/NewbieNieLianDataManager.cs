/*
 * Gives access to the newbie NieLian configs held by a singleton config service. It also reads and
 * writes a completion flag kept in SunnyPlayerPrefs under a fixed key.
 */
using PreviewLabs;
using BrireRel;
using System.Collections.Generic;

public class NewbieNieLianDataManager
{
    string IsCompleteNewbieNieLian = GMKeys.K_NG_NLC;

    NewbieNieLianConfigService configService
    {
        get
        {
            return SingleTon<NewbieNieLianConfigService>.ShareSingleTon;
        }
    }

    public List<NewbieNieLianConfig> GetNewbieNieLianConfigs()
    {
        return configService.GetNewbieNieLianConfigs();
    }

    public bool GetIsCompleteNewbieNieLian()
    {
        // A key that was never written reads as not complete.
        return SunnyPlayerPrefs.HasKey(IsCompleteNewbieNieLian) && SunnyPlayerPrefs.GetBool(IsCompleteNewbieNieLian);
    }

    public void SetIsCompleteNewbieNieLian(bool isComplete)
    {
        SunnyPlayerPrefs.SetBool(IsCompleteNewbieNieLian, isComplete, true);
    }
}
