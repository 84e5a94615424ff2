/*
 * Keeps a checkpoint's level difficulty and coin count, each with the MD5Ex.encrypt string of its
 * last set value. Reading either one recomputes that string and throws if it differs.
 */
using UnityEngine;
using Core.Kernel.Cipher;

public class CheckPointQianDai
{
    
    private int _LevelDiffcult;
    private int _CoinCount;
    
    private string _md5_LevelDiffcult = "";
    public int LevelDiffcult
    {
        get
        {
            if (!_md5_LevelDiffcult.Equals(MD5Ex.encrypt(_LevelDiffcult))) 
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _LevelDiffcult;
        }
        set
        {
            _LevelDiffcult = value;
            _md5_LevelDiffcult = MD5Ex.encrypt(_LevelDiffcult);
        }
    }
    
    private string _md5_CoinCount = "";
    public int CoinCount
    {
        get
        {
            // Only writes through the setter keep this check passing. The exception propagates to
            // whoever reads the count.
            if (!_md5_CoinCount.Equals(MD5Ex.encrypt(_CoinCount))) 
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _CoinCount;
        }
        set
        {
            _CoinCount = value;
            _md5_CoinCount = MD5Ex.encrypt(_CoinCount);
        }
    }
}
