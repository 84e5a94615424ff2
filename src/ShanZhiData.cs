/*
 * Read-only view over one ShanZhiConfig with some runtime state added. Most properties pass
 * straight through to the config. IsObsolete, IsGetALL, PartDataList and UIFenShuJiaCheng belong
 * to this object only and are filled in by its users.
 */
using System.Collections.Generic;

public class ShanZhiData
{
    /// <summary>
    /// Held for the life of this object; every getter reads it, so a null config makes each access
    /// throw.
    /// </summary>
    private ShanZhiConfig Config;
    public ShanZhiData(ShanZhiConfig config)
    {
        Config = config;

    }

    /// <summary>
    /// Goes through the config's checked getter, so it can throw the same way that getter does.
    /// </summary>
    public int ShanZhiId
    {
        get
        {
            return Config.EquipmentId;
        }
    }

    public string EquipmentName
    {
        get
        {
            return Config.EquipmentName;
        }
    }

    public string EquipmentIntro
    {
        get
        {
            return Config.EquipmentIntro;
        }
    }

    public NewBuffType ShanZhiBuffType
    {
        get
        {
            return Config.EquipmentBuffType;
        }
    }

    public int BuffAddCount
    {
        get
        {
            return Config.BuffAddCount;
        }
    }

    public string BuffInfo
    {
        get
        {
            return Config.BuffInfo;
        }
    }

    /// <summary>
    /// Runtime flag not taken from the config, so it starts false for every new instance.
    /// </summary>
    public bool IsObsolete { get; set; }

    public bool OnlyShowInOwn
    {
        get
        {
            return Config.OnlyShowInOwn;
        }
    }

    public bool HideInGreen
    {
        get {
            return Config.HideInGreen;
        }
    }

    public int CiTiaoGroupId
    {
        get
        {
            return Config.CiTiaoGroupId;
        }
    }

    public bool IsGetALL;

    public int SortIndex
    {
        get
        {
            return Config.SortIndex;
        }
    }

    public List<string> StoreList
    {
        get
        {
            return Config.StoreList;
        }
    }

    /// <summary>
    /// 分数加成(10086_0.2) + (10086_5.6)
    /// </summary>
    public string FenShuJiaCheng
    {
        get
        {
            return Config.FenShuJiaCheng;
        }
    }


    /// <summary>
    /// Runtime list, null until a user assigns it.
    /// </summary>
    public List<IPartData> PartDataList;

    /// <summary>
    /// Numeric bonus value for the UI. It is kept apart from the FenShuJiaCheng string and stays 0
    /// until set.
    /// </summary>
    public float UIFenShuJiaCheng;
}
