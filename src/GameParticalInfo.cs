/*
 * Holds five effect-name strings for one table row, each behind the same guarded property pattern.
 * A setter stores the name and then saves MD5Ex.encrypt of the stored field; a getter recomputes
 * that result and throws System.Exception on any mismatch, so a name changed outside its setter is
 * not returned. No code here combines or validates the names; they are only stored and returned.
 */
using Core.Data;
using Core.Kernel.Cipher;
using System;

/// <summary>
/// 游戏特效
/// </summary>
[Serializable]
public class GameParticalInfo : TableData
{
    private string _GameObjecName;
    /// <summary>
    /// GameObj 名字
    /// </summary>
    public string GameObjecName
    {
        get
        {
            // The check runs before returning, so a read right after a direct write to
            // _GameObjecName produces an exception rather than the altered name.
            if (!_md5_GameObjecName.Equals(MD5Ex.encrypt(_GameObjecName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _GameObjecName;
        }
        set
        {
            // The field is written first, then the check string, because the hash call reads the
            // field; this order keeps the pair in step.
            _GameObjecName = value;
            _md5_GameObjecName = MD5Ex.encrypt(_GameObjecName);
        }
    }
    private string _NormalParticaName;
    /// <summary>
    /// 正常特效名字
    /// </summary>
    public string NormalParticaName
    {
        get
        {
            if (!_md5_NormalParticaName.Equals(MD5Ex.encrypt(_NormalParticaName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NormalParticaName;
        }
        set
        {
            _NormalParticaName = value;
            _md5_NormalParticaName = MD5Ex.encrypt(_NormalParticaName);
        }
    }
    private string _FeverParticaName;
    /// <summary>
    /// Fever特效名字
    /// </summary>
    public string FeverParticaName
    {
        get
        {
            if (!_md5_FeverParticaName.Equals(MD5Ex.encrypt(_FeverParticaName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _FeverParticaName;
        }
        set
        {
            _FeverParticaName = value;
            _md5_FeverParticaName = MD5Ex.encrypt(_FeverParticaName);
        }
    }
    private string _SpecialParticaName;
    /// <summary>
    /// 特殊特效名字
    /// </summary>
    public string SpecialParticaName
    {
        get
        {
            if (!_md5_SpecialParticaName.Equals(MD5Ex.encrypt(_SpecialParticaName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SpecialParticaName;
        }
        set
        {
            _SpecialParticaName = value;
            _md5_SpecialParticaName = MD5Ex.encrypt(_SpecialParticaName);
        }
    }
    private string _SpecialFeverName;
    /// <summary>
    /// 特殊Fever特效名字
    /// </summary>
    public string SpecialFeverName
    {
        get
        {
            if (!_md5_SpecialFeverName.Equals(MD5Ex.encrypt(_SpecialFeverName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SpecialFeverName;
        }
        set
        {
            _SpecialFeverName = value;
            _md5_SpecialFeverName = MD5Ex.encrypt(_SpecialFeverName);
        }
    }
    /// <summary>
    /// There is one check string per guarded name; a property's getter and setter must both point
    /// at the same check field, or every read after a set throws.
    /// </summary>
    private string _md5_GameObjecName = "";
    private string _md5_NormalParticaName = "";
    private string _md5_FeverParticaName = "";
    private string _md5_SpecialParticaName = "";
    private string _md5_SpecialFeverName = "";
} // end class GameParticalInfo
