/*
 * Holds one lucky-chest purchase entry: a config id, its reward and a purchase id whose setter
 * stores MD5Ex.encrypt of the value, while the getter recomputes it and throws when the two no
 * longer match.
 */
using Core.Kernel.Cipher;
using System;

public class BrownLuckyConfig
{
    private string luckyChestType;
    private int luckyChestCount;
    private string _purchaseID;
    public int ConfigId;
    public JinxReward ChestReward;

    public BrownLuckyConfig()
    {
    }

    public string PurchaseID
    {
        set
        {
            _purchaseID = value;
            _md5_PurchaseID = MD5Ex.encrypt(_purchaseID);
        }
        get
        {
            if (!_md5_PurchaseID.Equals(MD5Ex.encrypt(_purchaseID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _purchaseID;
        }
    }


    //*********以下代码是为防止内存被修改而进行的加密处理*********

    private string _md5_LuckyChestType = "";

    private string _md5_LuckyChestCount = "";

    /// <summary>
    /// Written only by the PurchaseID setter.
    /// </summary>
    private string _md5_PurchaseID = "";
}
