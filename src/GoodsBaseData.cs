/*
 * Stores a goods ID and count as strings, each paired with an MD5Ex hash that the setter
 * recomputes. Every get rehashes the stored value and throws if it no longer matches, so a backing
 * field changed without going through its setter is caught on the next read.
 */
using Core.Kernel.Cipher;
using UnityEngine;

public class GoodsBaseData
{
    string _md5_GoodsID = "";
    string _GoodsID;
    public string GoodsID {
        get
        {
            if (!_md5_GoodsID.Equals(MD5Ex.encrypt(_GoodsID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _GoodsID;
        }
        set {
            // Value and hash must change together; assigning _GoodsID alone would make the next
            // get throw.
            _GoodsID = value;
            _md5_GoodsID = MD5Ex.encrypt(_GoodsID);
        }
    }


    string _md5_GoodsCount = "";
    string _GoodsCount;
    public string GoodsCount {
        get
        {
            if (!_md5_GoodsCount.Equals(MD5Ex.encrypt(_GoodsCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _GoodsCount;
        }
        set
        {
            _GoodsCount = value;
            _md5_GoodsCount = MD5Ex.encrypt(_GoodsCount);
        }
    }
    
}
