/*
 * Holds one row of the goods table plus derived values: the popup kind chosen from the item type,
 * the equipment slot read from the last character of the id, and a save key guarded by a stored
 * hash.
 */
using System;
using Core.Kernel.Cipher;
using BrireRel;

/// <summary>
/// 道具的信息
/// </summary>
public class GoodsInfo
{
    public string goodListID;//道具ID
    public string localizedName;//道具名字
    public string spriteName;//图片名
    public string modelResourcePath;//模型资源路径
    public ItemTag itemType; //类型  武器、金币、宝箱、道具.
    public AtlasTypes AtlasType;
    public string GoodsDec;//道具介绍内容

    /// <summary>详情弹窗的种类，由道具类型决定（不在其中的用“其他”弹窗）</summary>
    public PopupType? PopupType
    {
        get
        {
            // Item types not listed here return null.
            switch (itemType)
            {
                case ItemTag.Weapon: return global::PopupType.NPCZuoLuo;
                case ItemTag.Equipment:
                case ItemTag.Hair: return global::PopupType.NPCShanZhi;
                case ItemTag.Avatar: return global::PopupType.NPCTouPic;
                case ItemTag.Skin:
                case ItemTag.FaceDetail: return global::PopupType.NPCImg;
                case ItemTag.Pose: return global::PopupType.NPCEmoji;
                case ItemTag.LeaderboardCard: return global::PopupType.NPCNameCard;
                default: return null;
            }
        }
    }

    /// <summary>闪纸道具的部位：发型，或服装 id 末位的部位序号（与 ZBPartType 同序）</summary>
    public ShanZhiGoodsEquipType ShanZhiGoodsEquipType
    {
        get
        {
            if (itemType == ItemTag.Hair)
            {
                return ShanZhiGoodsEquipType.Fashion;
            }
            // Ids that are not hair end in a digit, which is parsed and converted to the enum;
            // e1012 gives the value 2.
            return EnumGetter<ShanZhiGoodsEquipType>.GetEnum(IntTool.Parse(goodListID.Substring(goodListID.Length - 1)));
        }
    }

    private string _md5_SaveKey = "";

    private string _SaveKey;//道具的存储key
    public string SaveKey
    {
        get
        {
            // The hash is recomputed on each read and compared with the one stored by the setter.
            // Any change to _SaveKey made without the setter makes the read throw.
            if (!_md5_SaveKey.Equals(MD5Ex.encrypt(_SaveKey)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SaveKey;
        }
        set
        {
            _SaveKey = value;
            _md5_SaveKey = MD5Ex.encrypt(_SaveKey);
        }
    }
}
