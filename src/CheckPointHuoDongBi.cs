/*
 * Keeps a checkpoint's level difficulty and count, each paired with the MD5Ex.encrypt string of
 * its value. Each getter recomputes that string and throws when it no longer matches.
 */
using UnityEngine;
using Core.Kernel.Cipher;

public class CheckPointHuoDongBi{
    
    private int _LevelDiffcult;
    private int _HuodongBiCount;
    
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
            // The check string is refreshed right after the value. Writing the backing field any
            // other way makes the next read throw.
            _md5_LevelDiffcult = MD5Ex.encrypt(_LevelDiffcult);
        }
    }
    
	private string _md5_HuodongBi = "";
    public int HuodongBiCount
    {
        get
        {
            if (!_md5_HuodongBi.Equals(MD5Ex.encrypt(_HuodongBiCount))) 
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _HuodongBiCount;
        }
        set
        {
            _HuodongBiCount = value;
            _md5_HuodongBi = MD5Ex.encrypt(_HuodongBiCount);
        }
    }

    
}
