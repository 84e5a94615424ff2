/*
 * Wraps one LuFeiConfig as the runtime record of a skin. It forwards the config's read-only fields
 * and adds ownership, preferred detail picks and per-type lists of the detail items the skin
 * accepts. IsOwn keeps a digest and throws on mismatch, like the config's guarded fields.
 */
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class LuFeiData : ILuFeiBaseData
{
    private LuFeiConfig Config;

    private bool _IsGet;

    public LuFeiDetailPreference DetailPreference;
    /// <summary>
    /// Detail items this skin can use, grouped by type. This class never fills it, so it may be
    /// null.
    /// </summary>
    public Dictionary<LuFeiDetailType, List<ILuFeiDetailData>> LuFeiDetailDataList;

    public LuFeiData(LuFeiConfig config)
    {
        Config = config;
    }

    public string GoodListID
    {
        get
        {
            return Config.UniqueId;
        }
    }
    public LuFeiDetailType DetailType
    {
        get
        {
            // A skin is not a detail item, so this always reports Unkown.
            return LuFeiDetailType.Unkown;
        }
    }

    public string CharacterId
    {
        get
        {
            return Config.CharacterId;
        }
    }

    public string SkinIcon
    {
        get
        {
            return Config.SkinIcon;
        }
    }

    public string TextureName
    {
        get
        {
            return Config.SkinTextureName;
        }
    }

    public bool IsMoRen
    {
        get
        {
            return Config.IsMoRen;
        }
    }

    public ItemUnlockConfig UnlockConfig
    {
        get
        {
            return Config.UnlockConfig;
        }
    }

    public string AnimatorName
    {
        get
        {
            return Config.AnimatorName;
        }
    }

    public string MoRenYanQiu
    {
        get
        {
            return Config.MoRenYanQiu;
        }
    }
    public string MoRenYanYing
    {
        get
        {
            return Config.MoRenYanYing;
        }
    }

    public string MoRenZui
    {
        get
        {
            return Config.MoRenZui;
        }
    }



    #region 配置相关
    public List<string> CheckNewList
    {
        get { return Config.CheckNewList; }
    }
    #endregion



    private string _md5_IsGet = "";
    public bool IsOwn
    {
        get
        {
            if (!_md5_IsGet.Equals(MD5Ex.encrypt(_IsGet)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _IsGet;
        }

        set
        {
            _IsGet = value;
            _md5_IsGet = MD5Ex.encrypt(_IsGet);
        }
    }

    /// <summary>
    /// A null child or unset lists give false. Otherwise the child's DetailType must be a key in
    /// LuFeiDetailDataList, or the indexer throws. IndexOf uses default equality, which for
    /// LuFeiDetailData&lt;T&gt; means the same instance.
    /// </summary>
    public bool SkinCanUseThisSkinChild(ILuFeiDetailData skinChild)
    {
        if (skinChild == null)
        {
            return false;
        }
        if (LuFeiDetailDataList == null)
        {
            UnityEngine.Debug.LogWarning(GoodListID + "=====LuFeiDetailDataList为空");
            return false;
        }
        return LuFeiDetailDataList[skinChild.DetailType].IndexOf(skinChild) >= 0;
    }
}

/// <summary>
/// Holds four detail picks, one per named slot, assigned in constructor parameter order.
/// </summary>
public class LuFeiDetailPreference
{
    public ILuFeiDetailData EyeShadow0;     //眼睛对应皮肤
    public ILuFeiDetailData EyeBalls1;
    public ILuFeiDetailData Mouth2;
    public ILuFeiDetailData EyeBalls3;

    public LuFeiDetailPreference(ILuFeiDetailData EyeShadow0, ILuFeiDetailData EyeBalls1, ILuFeiDetailData Mouth2, ILuFeiDetailData EyeBalls3)
    {
        this.EyeShadow0 = EyeShadow0;
        this.EyeBalls1 = EyeBalls1;
        this.Mouth2 = Mouth2;
        this.EyeBalls3 = EyeBalls3;
    }
}
