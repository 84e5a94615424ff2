/*
 * Holds one sale offer: a reward list, three reward name and count pairs, and a real-money type as
 * plain fields. SaleID, costType and price are each stored beside an MD5 of their value. Each
 * getter recomputes that MD5 and throws when it differs from the stored one.
 */
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class JinxYuRenSaleData
{
    private string _SaleID;
    public  string SaleID
    {
        get
        {
            // The hash is recomputed on every read, so a value changed in memory without going
            // through the setter makes this read throw instead of returning it.
            if (!_md5_JinxMarketSaleDataSaleID.Equals(MD5Ex.encrypt(_SaleID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _SaleID;
        }
        set
        {
            _SaleID = value;
            // The value and its hash are updated together here; writing the backing field any
            // other way breaks the check in the getter.
            _md5_JinxMarketSaleDataSaleID = MD5Ex.encrypt(_SaleID);
        }
    }
    private string _md5_JinxMarketSaleDataSaleID = "";

    public List<JinxReward> YuRenSaleRewardlist;

    /// <summary>
    /// Counts are kept as strings. The item view looks up Reward2Name and Reward3Name in the goods
    /// config, but not Reward1Name.
    /// </summary>
    public string Reward1Name;

    public string Reward1count;

    public string Reward2Name;

    public string Reward2count;

    public string Reward3Name;

    public string Reward3count;

    private string _costType;
    public  string costType
    {
        get
        {
            if (!_md5_JinxMarketSaleDatacostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketSaleDatacostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_JinxMarketSaleDatacostType = "";

    private string _price;
    public  string price
    {
        get
        {
            if (!_md5_JinxMarketSaleDataprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketSaleDataprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_JinxMarketSaleDataprice = "";

    

    public string realmoneytype;
 
    
}
