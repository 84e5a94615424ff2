/*
 * Config record for one user icon, adding a purchase reward, buff settings and display flags to
 * GoodsBaseConfig.
 */
using BrireRel;

public class UserIcon : GoodsBaseConfig
{
    /// <summary>
    /// 购买奖励
    /// </summary>
    public JinxReward ReturnReward;

    private string _md5_ICON = "";
    string _ICONName;
    public string IconName
    {
        get
        {
            // Every read recomputes the MD5 and throws if it differs from the hash saved by the
            // last set. The backing field must therefore only change through the setter.
            if (!_md5_ICON.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_ICONName)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _ICONName;
        }
        set
        {
            _ICONName = value;
            _md5_ICON = Core.Kernel.Cipher.MD5Ex.encrypt(_ICONName);
        }
    }
    public NewBuffType UseIconBuffType;
    public string BuffAddCount;
    public int SortIndex;
    public bool OnlyShowInOwn;
    public bool HideInGreen;
    public string PrePath;
}
