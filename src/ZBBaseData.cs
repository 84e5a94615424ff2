/*
 * Defines an equipment part's configuration record and a generic data wrapper that exposes it
 * read-only. ZBBaseData<T> reads every config-derived property through PartConfig at call time. It
 * adds settable UI numbers, an abstract score-bonus pair, and a ZBLocate holding the icon's
 * position, scale and angles.
 */
using UnityEngine;

public class ZBBaseConfig : GoodsBaseConfig
{
    public string RoleModelEquipPrefabId { get; set; }
    public string PartPrefabPath { get; set; }
    public string PartName { get; set; }
    public string PartIntro { get; set; }
    public ItemPinJie PinJie { get; set; }
    public string HeChengSuiPianCost;
    public string ChuShiXXDJ;
    public string ZuiDaXXDJ;
    public string ReturnXinPian;
}

public abstract class ZBBaseData<T> : GoodsBaseData<T>, IZBBaseData, ISuiPianData where T : ZBBaseConfig
{

    protected ZBBaseData(T config) : base(config)
    {

    }
    public string RoleModelEquipPrefabId
    {
        get { return PartConfig.RoleModelEquipPrefabId; }
    }
    public string PartPrefabPath
    {
        get { return PartConfig.PartPrefabPath; }
    }

    public string PartName
    {
        get { return PartConfig.PartName; }
    }
    public string PartIntro
    {
        get { return PartConfig.PartIntro; }
    }
    public string HeChengSuiPianCost
    {
        get { return PartConfig.HeChengSuiPianCost; }
    }
    /// <summary>
    /// The start and top star levels map to the config's ChuShiXXDJ and ZuiDaXXDJ strings.
    /// </summary>
    public string StartStarLevel
    {
        get { return PartConfig.ChuShiXXDJ; }
    }
    public string TopStarLevel
    {
        get { return PartConfig.ZuiDaXXDJ; }
    }
    public string ReturnXinPian
    {
        get { return PartConfig.ReturnXinPian; }
    }

    public ItemPinJie PinJie
    {
        get { return PartConfig.PinJie; }
    }

    /// <summary>
    /// Set independently; nothing here derives them from the HeChengSuiPianCost or ReturnXinPian
    /// strings.
    /// </summary>
    public int UIHeChengSuiPianCost { get; set; }
    public int UIReturnXinPian { get; set; }

    public abstract string FenShuJiaCheng { get; set; }
    public abstract float UIFenShuJiaCheng { get; set; }

    private string mTry;
    /// <summary>
    /// Computed lazily from a fixed string through JiaFaLao and then cached. The setter discards
    /// whatever is assigned, so outside code cannot change the value.
    /// </summary>
    public string IsTry
    {
        get
        {
            if (string.IsNullOrEmpty(mTry))
            {
                mTry = "BieZuoBi".JiaFaLao();
            }
            return mTry;
        }
        set
        {

        }
    }

    public ZBLocate Locate { get; set; }
}

public class ZBLocate
{
    public Vector3 IconPocation;
    public Vector3 IconScale;
    public Vector3 IconAngles;
}
