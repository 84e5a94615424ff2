/*
 * Holds an old and a new string key, each guarded by a private check string. The setter records
 * MD5Ex.encrypt of the stored string, and the getter throws System.Exception if recomputing it
 * from the backing field gives a different result.
 */
using Core.Data;
using Core.Kernel.Cipher;
using System;

[Serializable]
public class GMKEYDATA : TableData
{
    private string _OldKey;
	/// <summary>
    /// 老的key值
    /// </summary>
    public string OldKey
    {
        get
        {
            if (!_md5_OldKey.Equals(MD5Ex.encrypt(_OldKey)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _OldKey;
		}
        set
        {
			_OldKey = value;
			_md5_OldKey = MD5Ex.encrypt(_OldKey );
		}
	}
	private string _NewKey;
	/// <summary>
    /// 新的key值
    /// </summary>
    public string NewKey
    {
        get
        {
            if (!_md5_NewKey.Equals(MD5Ex.encrypt(_NewKey)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
			return _NewKey;
		}
        set
        {
			_NewKey = value;
			_md5_NewKey = MD5Ex.encrypt(_NewKey );
		}
	}
	
	private string _md5_OldKey	= "";
	private string _md5_NewKey	= "";
}// end class GMKEYDATA
