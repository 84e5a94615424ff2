/*
 * Holds one VIP sale row: a sale id, icon and prefab names, three int increments, a JinxReward
 * list, and cost-type, price and money-type strings. SaleID, costType, price and realmoneytype
 * follow the guarded pattern: the setter stores the string and then records MD5Ex.encrypt of it,
 * and the getter recomputes it and throws System.Exception on mismatch. The names, the increments
 * and the reward list are public fields that can change without any check.
 */
using Core.Data;
using Core.Kernel.Cipher;
using System;
using System.Collections.Generic;

/// <summary>
/// 界面数据
/// </summary>
[Serializable]
public class JinxMarketVipSaleData : TableData
{
    private string _SaleID;
    /// <summary>
    /// 礼包ID
    /// </summary>
    public string SaleID
    {
        get
        {
            // A mismatch here means _SaleID differs from what the last set recorded, for example
            // after a write to the backing field that skipped the setter.
            if (!_md5_JinxMarketVipSaleDataID.Equals(MD5Ex.encrypt(_SaleID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SaleID;
        }
        set
        {
            _SaleID = value;
            _md5_JinxMarketVipSaleDataID = MD5Ex.encrypt(_SaleID);
        }
    }
    /// <summary>
    /// HomeICON
    /// </summary>
    public string HomeICONName;
    /// <summary>
    /// Prefeb
    /// </summary>
    public string PerfeabName;
    /// <summary>
    /// 增加的时间
    /// </summary>
    public int AddEventTicketLimit;
    /// <summary>
    /// 增加环换装次数
    /// </summary>
    public int AddWatchAdHuanHua;
    /// <summary>
    /// 增加免费宝箱次数
    /// </summary>
    public int AddFreeChestTimes;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<JinxReward> SaleRewardlist;

    private string _costType;
    /// <summary>
    /// 消耗类型
    /// </summary>
    public string costType
    {
        get
        {
            if (!_md5_JinxMarketVipSaleDatacostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            // The assignment must come first, since the hash call reads the field rather than
            // value.
            _costType = value;
            _md5_JinxMarketVipSaleDatacostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _price;
    /// <summary>
    /// 价格，如果是RealMoney的话，就是数字Price，如果不是RealMoney，就是Cost货币数量
    /// </summary>
    public string price
    {
        get
        {
            if (!_md5_JinxMarketVipSaleDataprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketVipSaleDataprice = MD5Ex.encrypt(_price);
        }
    }
    private string _realmoneytype;
    /// <summary>
    /// 如果是RealMoney，为Price的字母，如果不是RealMoney，为Cost的英文名
    /// </summary>
    public string realmoneytype
    {
        get
        {
            // realmoneytype pairs with _md5_JinxMarketSaleDatarealmoneytype, whose name breaks the
            // pattern of its neighbours; the getter and setter must keep using that same field.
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

    /// <summary>
    /// These four check fields share their names with those in JinxMarketIosSubscriptionData but
    /// belong to this class, and each instance keeps its own.
    /// </summary>
    private string _md5_JinxMarketVipSaleDataID = "";
    private string _md5_JinxMarketVipSaleDatacostType = "";
    private string _md5_JinxMarketVipSaleDataprice = "";
    private string _md5_JinxMarketSaleDatarealmoneytype = "";
} // end class JinxMarketVipSaleData
