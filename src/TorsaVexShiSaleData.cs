/*
 * Holds one sale's data. The reward list and the five name and count string pairs are plain public
 * fields, while SaleID, costType, price and realmoneytype are each stored alongside an MD5Ex hash
 * of the value. Each setter stores the value and its hash, and each getter rehashes the stored
 * value and throws if the result no longer matches. As a result, a value changed in memory without
 * going through the setter fails on its next read.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class TorsaVexShiSaleData
{
    private string _SaleID;


    private string _md5_JinxMarketSaleDataSaleID = "";


    private string _costType;


    private string _md5_JinxMarketSaleDatacostType = "";


    private string _price;


    private string _md5_JinxMarketSaleDataprice = "";


    private string _realmoneytype;


    private string _md5_JinxMarketSaleDatarealmoneytype = "";

    /// <summary>
    /// The purchase flow grants this list, while the Reward count strings only fill the view's
    /// labels.
    /// </summary>
    public List<JinxReward> HuShiSaleRewardlist;

    public string Reward1Name;

    public string Reward1count;

    public string Reward2Name;

    public string Reward2count;

    public string Reward3Name;

    public string Reward3count;

    public string Reward4Name;

    public string Reward4count;

    public string Reward5Name;

    public string Reward5count;

    public string SaleID
    {
        get
        {
            if (!_md5_JinxMarketSaleDataSaleID.Equals(MD5Ex.encrypt(_SaleID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _SaleID;
        }
        set
        {
            _SaleID = value;
            _md5_JinxMarketSaleDataSaleID = MD5Ex.encrypt(_SaleID);
        }
    }

    public string costType
    {
        get
        {
            if (!_md5_JinxMarketSaleDatacostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketSaleDatacostType = MD5Ex.encrypt(_costType);
        }
    }

    public string price
    {
        get
        {
            if (!_md5_JinxMarketSaleDataprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketSaleDataprice = MD5Ex.encrypt(_price);
        }
    }

    public string realmoneytype
    {
        get
        {
            // ClickButton reads this property first, so a mismatch here throws before any billing
            // call is made.
            if (!_md5_JinxMarketSaleDatarealmoneytype.Equals(MD5Ex.encrypt(_realmoneytype)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _realmoneytype;
        }
        set
        {
            _realmoneytype = value;
            _md5_JinxMarketSaleDatarealmoneytype = MD5Ex.encrypt(_realmoneytype);
        }
    }
}
