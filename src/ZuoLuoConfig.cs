/*
 * Holds the configuration of one ZuoLuo entry, with its two DaoGuang configs, audio settings and
 * display flags, plus the ZuoLuoDaoGuangConfig record. Each guarded value keeps a second field
 * holding MD5Ex.encrypt of the value. The setter stores the value and then its digest. The getter
 * recomputes the digest on every read and throws when the two differ.
 */
using UnityEngine;
using Core.Kernel.Cipher;


public class ZuoLuoConfig : ZBBaseConfig
{

    public int UniqueIdInt { get; set; }



    #region 战斗数值
    /// <summary>
    /// The digest starts empty and matches the value only once the setter has run, so the value
    /// should be assigned before it is first read.
    /// </summary>
    private string _md5_ChuShiMeiLi = "";
    private string _ChuShiMeiLi;
    public string ChuShiMeiLi
    {
        get
        {
            if (!_md5_ChuShiMeiLi.Equals(MD5Ex.encrypt(_ChuShiMeiLi)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _ChuShiMeiLi;
        }
        set
        {
            _ChuShiMeiLi = value;
            _md5_ChuShiMeiLi = MD5Ex.encrypt(_ChuShiMeiLi);
        }
    }
    private string _md5_ZuiDaMeiLi = "";
    private string _ZuiDaMeiLi;
    public string ZuiDaMeiLi
    {
        get
        {
            if (!_md5_ZuiDaMeiLi.Equals(MD5Ex.encrypt(_ZuiDaMeiLi)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _ZuiDaMeiLi;
        }
        set
        {
            _ZuiDaMeiLi = value;
            _md5_ZuiDaMeiLi = MD5Ex.encrypt(_ZuiDaMeiLi);
        }
    }
    private string _md5_FSJCChuShiMeiLi = "";
    private string _FSJCChuShiMeiLi;
    /// <summary>
    /// The FSJC pair repeats the same guard for a second initial and maximum value; ZuoLuoData
    /// reads all four straight from here.
    /// </summary>
    public string FSJCChuShiMeiLi
    {
        get
        {
            if (!_md5_FSJCChuShiMeiLi.Equals(MD5Ex.encrypt(_FSJCChuShiMeiLi)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _FSJCChuShiMeiLi;
        }
        set
        {
            _FSJCChuShiMeiLi = value;
            _md5_FSJCChuShiMeiLi = MD5Ex.encrypt(_FSJCChuShiMeiLi);
        }
    }
    private string _md5_FSJCZuiDaMeiLi = "";
    private string _FSJCZuiDaMeiLi;
    public string FSJCZuiDaMeiLi
    {
        get
        {
            if (!_md5_FSJCZuiDaMeiLi.Equals(MD5Ex.encrypt(_FSJCZuiDaMeiLi)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _FSJCZuiDaMeiLi;
        }
        set
        {
            _FSJCZuiDaMeiLi = value;
            _md5_FSJCZuiDaMeiLi = MD5Ex.encrypt(_FSJCZuiDaMeiLi);
        }
    }


    /// <summary>
    /// Both DaoGuang configs are unguarded; ZuoLuoData passes them through unchanged.
    /// </summary>
    public ZuoLuoDaoGuangConfig DaoGuangConfig { get; set; }
    public ZuoLuoDaoGuangConfig HuoDongDaoGuangConfig { get; set; }

    public string AttackAudio { get; set; }

    public string UIAudio { get; set; }

    public float UIAudioVolume { get; set; }
    #endregion

    #region 战斗效果数值

    public NewBuffType YouQianRenType { get; set; }

    /// <summary>
    /// The effect value is guarded, but its type, description, sort index and the flags below are
    /// plain auto-properties.
    /// </summary>
    private string _md5_YouQianRen = "";
    private string _YouQianRen;
    public string YouQianRen
    {
        get
        {
            if (!_md5_YouQianRen.Equals(MD5Ex.encrypt(_YouQianRen)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _YouQianRen;
        }
        set
        {
            _YouQianRen = value;
            _md5_YouQianRen = MD5Ex.encrypt(_YouQianRen);
        }
    }

    public string YouQianRenDes { get; set; }

    public int SortIndex { get; set; }

    public bool OnlyShowInOwn { get; set; }

    public bool HideInGreen { get; set; }

    #endregion
}



/// <summary>
/// Plain public fields with no guard. DaoGuangId is the key the button view model uses for the
/// goods name, the new flag and the ownership lookup.
/// </summary>
public class ZuoLuoDaoGuangConfig
{
    public string DaoGuangId;

    public string DaoGuangName;

    public string DaoGuangPrefab;

    public string TuoWeiPrefab;

    public bool IsSpecial;
}
