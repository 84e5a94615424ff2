/*
 * Part config that adds display flags, sort order, store list and a buff to ShanZhiPartConfig.
 * BuffAddCount is stored with an MD5Ex digest and checked on every read.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class QiaoBaConfig : ShanZhiPartConfig
{
    public bool MakeUpNoFace;
    public bool ShowfaceMode;
    public int SortIndex;
    public bool OnlyShowInOwn;
    public bool HideInGreen;
    public NewBuffType BuffType;
    private int _BuffAddCount;
    private string _md5_BuffAddCount = "";
    /// <summary>
    /// The setter stores the value together with its digest. The getter computes the digest again
    /// and throws if the two no longer match, so the field can only be changed through this setter.
    /// </summary>
    public int BuffAddCount
    {
        get
        {
            if (!_md5_BuffAddCount.Equals(MD5Ex.encrypt(_BuffAddCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _BuffAddCount;
        }

        set
        {
            _BuffAddCount = value;
            _md5_BuffAddCount = MD5Ex.encrypt(_BuffAddCount);;
        }
    }
    public string BuffInfo;

    public List<string> StoreList;
}
