/*
 * A plain sale record whose PurchaseID keeps an MD5 digest alongside the value and rechecks it on
 * every read.
 */
using System;
using System.Collections.Generic;

public class SaleDataBase
{
    public List<JinxReward> NormalReward;

    public int SaleID;

    private string _purchaseID;

    public int XianShiMiao;

    public string ZheKouKey;

    private string _md5_purchaseID = "";

    public string PurchaseID
    {
        get
        {
            // If the stored field no longer hashes to the recorded digest, reading it throws
            // instead of returning the value.
            if (!_md5_purchaseID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_purchaseID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _purchaseID;
        }
        set
        {
            _purchaseID = value;
            _md5_purchaseID = Core.Kernel.Cipher.MD5Ex.encrypt(_purchaseID);
        }
    }
}
