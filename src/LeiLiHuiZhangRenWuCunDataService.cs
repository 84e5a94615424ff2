/*
 * Saves and reads task progress strings and claimed-reward list strings in SunnyPlayerPrefs.
 * Progress is stored per task under a key built from its prefix, the task id and the task type
 * name. Claimed lists are stored once per task type under their own prefix. SaveDataToDic flushes
 * the store.
 */
using PreviewLabs;
using BrireRel;

public class LeiLiHuiZhangRenWuCunDataService : SingleTon<LeiLiHuiZhangRenWuCunDataService>
{
    private string Key_MissionJinDu = GMKeys.K_LL_MJD;        //key+ID+每日或者普通任务
    private string Key_RenWuCompleteList = GMKeys.K_LL_CL;         //key+每日或者普通任务

    
    public override void OnInitService()
    {
      
    }
  
    public void SetRenWuJinDu(int renWuId, LeiLiRenWuType renWuType, string jinDu)
    {
        // The parts are joined with no separator; for renWuId 12 the key is the prefix, then "12",
        // then the enum member name.
        string renWuJinDuKey = Key_MissionJinDu + renWuId.ToString()+ renWuType.ToString();
        SunnyPlayerPrefs.SetString(renWuJinDuKey, jinDu, false);
    }
    public bool GetHasRenWuJinDu(int renWuId, LeiLiRenWuType renWuType)
    {
        string renWuJinDuKey = Key_MissionJinDu + renWuId.ToString() + renWuType.ToString();
        return SunnyPlayerPrefs.HasKey(renWuJinDuKey);
    }
    public string GetRenWuJinDu(int renWuId, LeiLiRenWuType renWuType)
    {
        string renWuJinDuKey = Key_MissionJinDu + renWuId.ToString() + renWuType.ToString();
        // A missing key returns FaLaoHuHang.JiaFaLao(0) instead of reading, so callers can use
        // GetHasRenWuJinDu to tell "never set" apart.
        if (!SunnyPlayerPrefs.HasKey(renWuJinDuKey))
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
        return SunnyPlayerPrefs.GetString(renWuJinDuKey);
    }
    public void DeleteRenWuJinDuKey(int renWuId, LeiLiRenWuType renWuType)
    {
        string renWuJinDuKey = Key_MissionJinDu + renWuId.ToString() + renWuType.ToString();
        SunnyPlayerPrefs.DeleteKey(renWuJinDuKey, true);
    }

    //是否领取奖励
    public string GetisCompleteRenWuGotExpList(LeiLiRenWuType renWuType)
    {
        string completeRenWuKey = Key_RenWuCompleteList + renWuType.ToString() ;

        // An empty string is returned both when nothing is stored and when an empty list was
        // saved.
        if (!SunnyPlayerPrefs.HasKey(completeRenWuKey))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(completeRenWuKey);
    }
    public void SetCompleteRenWuGotExpList(LeiLiRenWuType renWuType, string list)
    {
        string completeRenWuKey = Key_RenWuCompleteList + renWuType.ToString() ;
        SunnyPlayerPrefs.SetString(completeRenWuKey, list, true);
    }
    public void DeleteisCompleteRenWuGotExpList(LeiLiRenWuType renWuType)
    {
        string completeRenWuKey = Key_RenWuCompleteList + renWuType.ToString() ;
        SunnyPlayerPrefs.DeleteKey(completeRenWuKey, true);
    }

    public void SaveDataToDic()
    {
        // Flush takes no key, so it is not limited to this service's entries.
        SunnyPlayerPrefs.Flush();
    }

}
