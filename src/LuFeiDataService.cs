/*
 * Keeps a player's skin ownership, per-skin dress-up detail choices and per-item "new" flags in
 * SunnyPlayerPrefs. Ownership is one comma-terminated id list under a single key. Detail choices
 * are string arrays stored under a prefix plus the skin's GoodListID. "New" flags are booleans
 * keyed per item. Reads return false or null when a key is absent, so nothing has to be written
 * first.
 */
using PreviewLabs;
using BrireRel;
using UnityEngine;

public class LuFeiDataService : SingleTon<LuFeiDataService>
{
    public override void OnInitService()
    {
    }
    /// <summary>
    /// 拥有皮肤prefs备忘录存储key
    /// </summary>
    private string OwnSkinChild_Memory
    {
        // 拥有的路飞装扮列表 
        get { return "K_OM_M"; }
    }

    /// <summary>
    /// 皮肤细节装扮prefs备忘录存储
    /// </summary>
    private string Key_FaceDetail_DressUpPreference
    {
        // FaceDetail_ + skinchild[GoodListID]
        get { return "K_FD_W_"; }
    }

    #region 是否拥有参数
    /// <summary>
    /// 找是否拥有皮肤
    /// </summary>
    public bool GetSkinChildIsOwnInPrefs(string SkinChildId)
    {
        if (!SunnyPlayerPrefs.HasKey(OwnSkinChild_Memory))
        {
            return false;
        }
        string skinchildstring = SunnyPlayerPrefs.GetString(OwnSkinChild_Memory);
        // The leading comma makes every entry, the first included, read as ",id,", so "12" does
        // not match inside "112,"; e.g. "3,12," becomes ",3,12,", which contains ",12,".
        return ("," + skinchildstring).Contains("," + SkinChildId + ",");
    }
    /// <summary>
    /// 设置是否拥有皮肤
    /// </summary>
    public void SetSkinChildIsOwnInPrefs(string SkinChildid, bool IsOwn, bool isFlush = true)
    {
        string skinchildstring = "";
        if (SunnyPlayerPrefs.HasKey(OwnSkinChild_Memory))
        {
            skinchildstring = SunnyPlayerPrefs.GetString(OwnSkinChild_Memory);
        }
        if (IsOwn)
        {
            if (!("," + skinchildstring).Contains("," + SkinChildid + ","))
            {
                // Each id is stored followed by a comma, e.g. "" becomes "7,"; the write only
                // happens for an id not yet listed, so duplicates never build up.
                skinchildstring = skinchildstring + SkinChildid + ",";
                SunnyPlayerPrefs.SetString(OwnSkinChild_Memory, skinchildstring, isFlush);
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(skinchildstring))
            {
                if (("," + skinchildstring).Contains("," + SkinChildid + ","))
                {
                    // Replacing ",id," with "," keeps the neighbours separated, and Substring(1)
                    // drops the added comma: "3,12," becomes ",3,12,", then ",3,", then "3,".
                    skinchildstring = ("," + skinchildstring).Replace("," + SkinChildid + ",", ",").Substring(1);
                    SunnyPlayerPrefs.SetString(OwnSkinChild_Memory, skinchildstring, isFlush);
                }
            }
        }
    }
    #endregion
    #region 皮肤装扮偏好参数
    public string[] GetDetailPreferenceBySkinGoodsId(string SkinGoodListID)
    {
        string key = Key_FaceDetail_DressUpPreference + SkinGoodListID;
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetStringArray(key);
        }
        // Null rather than an empty array means no preference was ever saved for this skin.
        return null;
    }


    public void SetDetailPreferenceBySkinGoodsId(string SkinGoodListID, params string[] details)
    {
        string key = Key_FaceDetail_DressUpPreference + SkinGoodListID;
        SunnyPlayerPrefs.SetStringArray(key, details);
    }

    /// <summary>
    /// 更新细节装扮偏好
    /// </summary>
    public void SetDetailPreference(LuFeiData luFeiDeta)
    {
        LuFeiDetailPreference detialPreference = luFeiDeta.DetailPreference;
        // The argument order EyeShadow0, EyeBalls1, Mouth2, EyeBalls3 sets the array positions
        // that GetDetailPreferenceBySkinGoodsId returns.
        SetDetailPreferenceBySkinGoodsId(luFeiDeta.GoodListID, detialPreference.EyeShadow0.GoodListID, detialPreference.EyeBalls1.GoodListID, detialPreference.Mouth2.GoodListID, detialPreference.EyeBalls3.GoodListID);
    }

    #endregion

    /// <summary>
    /// 获取细节装扮是否是新的
    /// </summary>
    public bool Get_DressUpIsNew(string goodListID)
    {
        string key = "K_FD_RP" + goodListID;
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetBool(key);
        }
        // A missing key counts as not new.
        return false;
    }
    /// <summary>
    /// 设置细节装扮是否是新的
    /// </summary>
    public void Save_DressUpIsNew(string goodListID, bool isNew, bool isFlush = true)
    {
        string key = "K_FD_RP" + goodListID;
        SunnyPlayerPrefs.SetBool(key, isNew, isFlush);
    }
}
