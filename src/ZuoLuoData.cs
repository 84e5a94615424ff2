/*
 * Wraps a ZuoLuoConfig as runtime data. Most properties read straight through to PartConfig, so
 * guarded config values still run their digest check on each read here. A few values are held on
 * the data object itself: MeiLi, GuiChe and their UI forms, MeiLiConfig, SuoLong and PinJieColor.
 * OnlyShowInOwn weighs the unlock type and the activity service before falling back to the config.
 * ZuoLuoUpgradeConfig describes one upgrade step with the same value-plus-digest guard and a Next
 * link between steps.
 */
using UnityEngine;
using Core.Kernel.Cipher;


public class ZuoLuoData : ZBBaseData<ZuoLuoConfig>
{
    /// <summary>
    /// Hands config to ZBBaseData; every pass-through getter below reads it back as PartConfig.
    /// </summary>
    public ZuoLuoData(ZuoLuoConfig config) : base(config) { }

    public int UniqueIdInt
    {
        get
        {
            return PartConfig.UniqueIdInt;
        }
    }


    /// <summary>
    /// Plain public fields with no digest guard, unlike the config-backed values; nothing in this
    /// class assigns them.
    /// </summary>
    public string MeiLi;
    public int UIMeiLi;
    public int UITopMeiLi;
    public int UIChuShiMeiLi;

    #region 战斗数值


    /// <summary>
    /// Each read goes through ZuoLuoConfig's guarded getter, so a mismatched digest throws here as
    /// well.
    /// </summary>
    public string ChuShiMeiLi
    {
        get
        {
            return PartConfig.ChuShiMeiLi;
        }
    }
    public string ZuiDaMeiLi
    {
        get
        {
            return PartConfig.ZuiDaMeiLi;
        }
    }
    public string FSJCChuShiMeiLi
    {
        get
        {
            return PartConfig.FSJCChuShiMeiLi;
        }
    }
    public string FSJCZuiDaMeiLi
    {
        get
        {
            return PartConfig.FSJCZuiDaMeiLi;
        }
    }

    /// <summary>
    /// The upgrade step currently attached; its Next field leads on to another step.
    /// </summary>
    public ZuoLuoUpgradeConfig MeiLiConfig;

    public string GuiChe;
    public int UIGuiChe;

    public ZuoLuoDaoGuangConfig DaoGuangConfig
    {
        get
        {
            return PartConfig.DaoGuangConfig;
        }
    }

    public ZuoLuoDaoGuangConfig HuoDongDaoGuangConfig
    {
        get
        {
            return PartConfig.HuoDongDaoGuangConfig;
        }
    }

    public string AttackAudio
    {
        get
        {
            return PartConfig.AttackAudio;
        }
    }

    public string UIAudio
    {
        get
        {
            return PartConfig.UIAudio;
        }
    }

    public float UIAudioVolume
    {
        get
        {
            return PartConfig.UIAudioVolume;
        }
    }

    #endregion

    #region 战斗效果数值

    public NewBuffType YouQianRenType
    {
        get
        {
            return PartConfig.YouQianRenType;
        }
    }
    public string YouQianRen
    {
        get
        {
            return PartConfig.YouQianRen;
        }
    }

    public string YouQianRenDes
    {
        get
        {
            return PartConfig.YouQianRenDes;
        }
    }

    public int SortIndex
    {
        get
        {
            return PartConfig.SortIndex;
        }
    }
    /// <summary>
    /// 仅在自己场景内显示
    /// </summary>
    public bool OnlyShowInOwn
    {
        get
        {
            // Checked in order: ObsoleteHoliday always returns true, and LastHoliday defers to the
            // activity service's IsRealEnd(true). Any other unlock type uses the config flag.
            if (UnlockConfig.UnlockType == ItemUnlockType.ObsoleteHoliday)
                return true;
            if (UnlockConfig.UnlockType == ItemUnlockType.LastHoliday)
                return JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd(true);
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

    /// <summary>
    /// The same guard applied to a bool, so MD5Ex.encrypt is called with a bool argument here.
    /// </summary>
    private string _md5_SuoLong = "";
    private bool _SuoLong;
    public bool SuoLong
    {
        get
        {
            if (!_md5_SuoLong.Equals(MD5Ex.encrypt(_SuoLong)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _SuoLong;
        }
        set
        {
            _SuoLong = value;
            _md5_SuoLong = MD5Ex.encrypt(_SuoLong);
        }
    }

    /// <summary>
    /// Base-class overrides kept as plain auto-properties, with no digest guard.
    /// </summary>
    public override string FenShuJiaCheng { get; set; }

    public override float UIFenShuJiaCheng { get; set; }

    public float UITopFenShuJiaCheng { get; set; }

    /// <summary>
    /// Only code in the same assembly can assign it.
    /// </summary>
    public ItemPinJie PinJieColor { get; internal set; }
    #endregion
}

public class ZuoLuoUpgradeConfig
{

    public ItemPinJie PinJie;

    /// <summary>
    /// Same guard as in ZuoLuoConfig: each setter stores the value and then its digest, and each
    /// getter recomputes it and throws on a mismatch.
    /// </summary>
    private string _md5_MeiLi = "";
    string _MeiLi;
    public string MeiLi
    {
        get
        {
            if (!_md5_MeiLi.Equals(MD5Ex.encrypt(_MeiLi)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _MeiLi;
        }
        set
        {
            _MeiLi = value;
            _md5_MeiLi = MD5Ex.encrypt(_MeiLi);
        }
    }
    /// <summary>
    /// Plain public field, not guarded.
    /// </summary>
    public ItemUnlockType MeiLiUpXHType;

    private string _md5_MeiLiUpXH = "";
    string _MeiLiUpXH;
    public string MeiLiUpXH
    {
        get
        {
            if (!_md5_MeiLiUpXH.Equals(MD5Ex.encrypt(_MeiLiUpXH)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _MeiLiUpXH;
        }
        set
        {
            _MeiLiUpXH = value;
            _md5_MeiLiUpXH = MD5Ex.encrypt(_MeiLiUpXH);
        }
    }


    private string _md5_UIMeiLiUpXH = "";
    /// <summary>
    /// Integer and float values are guarded too, with the digest still held as a string.
    /// </summary>
    int _UIMeiLiUpXH;
    public int UIMeiLiUpXH
    {
        get
        {
            if (!_md5_UIMeiLiUpXH.Equals(MD5Ex.encrypt(_UIMeiLiUpXH)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _UIMeiLiUpXH;
        }
        set
        {
            _UIMeiLiUpXH = value;
            _md5_UIMeiLiUpXH = MD5Ex.encrypt(_UIMeiLiUpXH);
        }
    }

    private string _md5_FSJC = "";
    string _FSJC;
    public string FSJC
    {
        get
        {
            if (!_md5_FSJC.Equals(MD5Ex.encrypt(_FSJC)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _FSJC;
        }
        set
        {
            _FSJC = value;
            _md5_FSJC = MD5Ex.encrypt(_FSJC);
        }
    }
    /// <summary>
    /// The check compares digests rather than float values, so it holds as long as MD5Ex.encrypt
    /// gives the same output for the same float.
    /// </summary>
    private string _md5_UIFSJC = "";
    float _UIFSJC;
    public float UIFSJC
    {
        get
        {
            if (!_md5_UIFSJC.Equals(MD5Ex.encrypt(_UIFSJC)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _UIFSJC;
        }
        set
        {
            _UIFSJC = value;
            _md5_UIFSJC = MD5Ex.encrypt(_UIFSJC);
        }
    }

    private string _md5_GuiChe = "";
    string _GuiChe;
    public string GuiChe
    {
        get
        {
            if (!_md5_GuiChe.Equals(MD5Ex.encrypt(_GuiChe)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _GuiChe;
        }
        set
        {
            _GuiChe = value;
            _md5_GuiChe = MD5Ex.encrypt(_GuiChe);
        }
    }

    private string _md5_UIGuiChe = "";
    int _UIGuiChe;
    public int UIGuiChe
    {
        get
        {
            if (!_md5_UIGuiChe.Equals(MD5Ex.encrypt(_UIGuiChe)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _UIGuiChe;
        }
        set
        {
            _UIGuiChe = value;
            _md5_UIGuiChe = MD5Ex.encrypt(_UIGuiChe);
        }
    }

    /// <summary>
    /// Links this step to another ZuoLuoUpgradeConfig, so steps can be walked one after another.
    /// </summary>
    public ZuoLuoUpgradeConfig Next;
}
