/*
 * Holds an investment offer's cost, base return and extra return, each as a string guarded by a
 * stored MD5Ex.encrypt value that the setter refreshes and the getter recomputes, throwing if they
 * differ.
 */
using UnityEngine;

using Core.Kernel.Cipher;

public class BrownTouZiConfig
{
    private string _TouZiCost;
    /// <summary>
    /// The public UI int fields sit beside the guarded strings, but no getter checks them and no
    /// setter updates them.
    /// </summary>
    public int UITouZiCost;
    private string _TouZiReturnBase;
    public int UITouZiReturnBase;
    private string _TouZiReturnExtra;
    public int UITouZiReturnExtra;

    public string TouZiCost
    {
        set
        {
            _TouZiCost = value;
            _md5_TouZiCost = MD5Ex.encrypt(_TouZiCost);
        }
        get
        {
            // Recomputing on every read catches any change to _TouZiCost made without going
            // through the setter.
            if (!_md5_TouZiCost.Equals(MD5Ex.encrypt(_TouZiCost)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _TouZiCost;
        }
    }

    public string TouZiReturnBase
    {
        set
        {
            _TouZiReturnBase = value;
            _md5_TouZiReturnBase = MD5Ex.encrypt(_TouZiReturnBase);
        }
        get
        {
            if (!_md5_TouZiReturnBase.Equals(MD5Ex.encrypt(_TouZiReturnBase)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _TouZiReturnBase;
        }
    }

    public string TouZiReturnExtra
    {
        set
        {
            _TouZiReturnExtra = value;
            _md5_TouZiReturnExtra = MD5Ex.encrypt(_TouZiReturnExtra);
        }
        get
        {
            if (!_md5_TouZiReturnExtra.Equals(MD5Ex.encrypt(_TouZiReturnExtra)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _TouZiReturnExtra;
        }
    }


    //*********以下代码是为防止内存被修改而进行的加密处理*********

    private string _md5_TouZiCost = "";

    /// <summary>
    /// Each digest field is written only by its matching property setter.
    /// </summary>
    private string _md5_TouZiReturnBase = "";

    private string _md5_TouZiReturnExtra = "";
}
