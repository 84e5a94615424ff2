/*
 * Exposes fields of a QiaoBaConfig, held by the PartData base, as read-only properties. Every
 * getter reads PartConfig on each access, so values follow the config instead of being cached at
 * construction.
 */
using System.Collections.Generic;

public class QiaoBaData : PartData<QiaoBaConfig>
{
    public QiaoBaData(QiaoBaConfig config) : base(config)
    {}

    public bool OnlyShowInOwn
    {
        get
        {
            return PartConfig.OnlyShowInOwn;
        }
    }
    
    public bool HideInGreen
    {
        get
        {
            return PartConfig.HideInGreen;
        }
    }

    public bool ShowfaceMode
    {
        get
        {
            return PartConfig.ShowfaceMode;
        }
    }
        
    public NewBuffType BuffType
    {
        get
        {
            return PartConfig.BuffType;
        }
    }
        
    public int BuffAddCount
    {
        get
        {
            return PartConfig.BuffAddCount;
        }
    }
        
    public string BuffInfo
    {
        get
        {
            return PartConfig.BuffInfo;
        }
    }

    public bool MakeUpNoFace
    {
        get
        {
            return PartConfig.MakeUpNoFace;
        }
    }

    /// <summary>
    /// Returns the config's own list reference, so changes made through it alter the config's list.
    /// </summary>
    public List<string> StoreList
    {
        get                  {
            return PartConfig.StoreList;
        }
    }
}
