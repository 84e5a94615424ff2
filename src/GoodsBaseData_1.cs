/*
 * Holds an item's configuration and wraps it for item data. GoodsBaseConfig stores the unique id
 * together with its MD5Ex.encrypt result and checks the two again on every read. GoodsBaseData<T>
 * exposes the config's values and updates an ownership flag each time IsOwn is set.
 */
using UnityEngine;

/// <summary>
///  其它统一添加一个 道具基础配置(UniqueId 与 ReturnYuBi)
/// </summary>
public class GoodsBaseConfig
{
    string _md5_UniqueId = "";
    string _UniqueId;
    public string ReturnYuBi;
    public string UniqueId
    {
        get
        {
            // If the id field changes without going through the setter, the stored hash no longer
            // matches, so the next read throws instead of returning the id.
            if (!_md5_UniqueId.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_UniqueId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _UniqueId;
        }
        set
        {
            _UniqueId = value;
            _md5_UniqueId = Core.Kernel.Cipher.MD5Ex.encrypt(_UniqueId);
        }
    }
    public ItemUnlockConfig UnlockConfig { get; set; }
}


/// <summary>
/// 物品基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class GoodsBaseData<T> where T : GoodsBaseConfig
{


    protected T PartConfig;

    protected GoodsBaseData(T config)
    {
        this.PartConfig = config;
    }

    public string UniqueId { get { return PartConfig.UniqueId; } }//唯一id

    public string ReturnYuBi { get { return PartConfig.ReturnYuBi; } }//返回 可能为 YUSHI  JINBI

    public ItemUnlockConfig UnlockConfig { get { return PartConfig.UnlockConfig; } }

    string _IsOwn;

    public string IsOwn
    {
        get { return _IsOwn; }
        set
        {
            _IsOwn = value;
            // Reading UniqueId here can throw on a hash mismatch. The flag is true only when
            // FaLaoHuHang.JieFaLaoZi of the value equals the id followed by "_8888".
            isOwnForSort = FaLaoHuHang.JieFaLaoZi(value).Equals(UniqueId + "_8888");
        }
    }//加密串

    public bool IsOwnForSort
    {
        get { return isOwnForSort; }
    }


    bool isOwnForSort = false;
}
