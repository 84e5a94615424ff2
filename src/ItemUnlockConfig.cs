/*
 * Holds an item's unlock settings and stores UnlockCost alongside a digest of it, so any read can
 * detect a cost changed in memory without going through the setter.
 */
using Core.Kernel.Cipher;

public struct ItemUnlockConfig
{
    public ItemUnlockType UnlockType;
    string _md5_UnlockCost;
    string _UnlockCost;
    public string UnlockCost
    {
        get
        {
            // A mismatch means the backing field changed after the last set; a read before any set
            // also fails, since the stored digest is still null.
            if (!_md5_UnlockCost.Equals(MD5Ex.encrypt(_UnlockCost)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _UnlockCost;
        }
        set
        {
            _UnlockCost = value;
            // The digest must be recomputed on every set, or the next read would throw.
            _md5_UnlockCost = MD5Ex.encrypt(_UnlockCost);
        }
    }
    public string UIUnlockCost;
    public string Desc;

    public string JumpButtonName;
    public string TypeSpriteName;
    public AtlasTypes AtlasType;
    public JumpWay JumpWay;
    public string ToUnlockWayTips()
    {
        // Builds a summary of the unlock type, displayed cost and jump way, each in square
        // brackets.
        return string.Format("[{0}], [{1}], [{2}]", UnlockType, UIUnlockCost, JumpWay);
    }
}
