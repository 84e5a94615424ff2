/*
 * Base for the detail row types. It holds the shared table fields plus a GoodListID whose setter
 * stores an MD5Ex.encrypt digest and whose getter throws when the value no longer matches that
 * digest.
 */
using UnityEngine;
using Core.Kernel.Cipher;

//配置文件基础信息
public class LuFeiDetailConfig
{
    #region 配置文件基础信息
    private string _GoodListID;
    public LuFeiDetailType DetailType;
    public string SkinIcon;
    public ItemUnlockConfig UnlockConfig;
    public string AnimatorName;
    /// <summary>
    /// The row's position within its own table, set at load time.
    /// </summary>
    public int SortIndex;//比较排序，不对应枚举类型
    #endregion


    public string GoodListID
    {
        get
        {
            if (!_md5_GoodListID.Equals(MD5Ex.encrypt(_GoodListID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _GoodListID;
        }
        set
        {
            _GoodListID = value;
            _md5_GoodListID = MD5Ex.encrypt(_GoodListID);
        }
    }


    #region memory anticheat code

    private string _md5_GoodListID = "";
    #endregion
}
