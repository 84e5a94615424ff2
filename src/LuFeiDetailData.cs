/*
 * Runtime wrappers for detail configs and their sort order. LuFeiDetailData<T> forwards fields
 * from any LuFeiDetailConfig subclass and adds a digest-checked IsOwn flag. LuFeiDetailDataCompare
 * puts owned items first and otherwise orders them by SortIndex.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class LuFeiDetailData<T> : ILuFeiDetailData, ILuFeiBaseData
    where T : LuFeiDetailConfig
{
    protected T Config;

    public LuFeiDetailData(T config)
    {
        Config = config;
    }

    private bool _IsOwn;

    public string GoodListID
    {
        get
        {
            return Config.GoodListID;
        }
    }
    public LuFeiDetailType DetailType
    {
        get
        {
            return Config.DetailType;
        }
    }

    public string SpriteIcon
    {
        get
        {
            return Config.SkinIcon;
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
    public int SortIndex
    {
        get
        {
            return Config.SortIndex;
        }
    }


    private string _md5_IsOwn = "";
    public bool IsOwn
    {
        get
        {
            if (!_md5_IsOwn.Equals(MD5Ex.encrypt(_IsOwn)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _IsOwn;
        }

        set
        {
            _IsOwn = value;
            _md5_IsOwn = MD5Ex.encrypt(_IsOwn);
        }
    }
}


public class LuFeiDetailDataCompare : IComparer<ILuFeiDetailData>
{
    /// <summary>
    /// Example: x owned with SortIndex 5 against y not owned with 1 gives -1, so x comes first.
    /// With both owned at 2 and 7, CompareTo returns a negative value. A null on either side counts
    /// as equal.
    /// </summary>
    public int Compare(ILuFeiDetailData x, ILuFeiDetailData y)
    {
        
        if(x == null || y == null)
        {
            return 0;
        }
        if(x.IsOwn && !y.IsOwn)
        {
            return -1;
        }
        else if(!x.IsOwn && y.IsOwn)
        {
            return 1;
        }
        return x.SortIndex.CompareTo(y.SortIndex);
    }
}
