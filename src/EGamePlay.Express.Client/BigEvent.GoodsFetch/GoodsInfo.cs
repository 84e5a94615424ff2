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

    private string _md5_SaveKey = "";

    private string _SaveKey;//道具的存储key
    public string SaveKey
    {
        get
        {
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
