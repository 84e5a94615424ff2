/*
 * Loads the CfgFeeCharging table into two lookups, one by billing-point type and one by goods
 * code, behind a single lazily created instance; the getters find nothing until init runs, and
 * calling init again rebuilds both from scratch.
 */
using System.Collections.Generic;

/// <summary>
/// 本地计费点表：init 读入 CfgFeeCharging，按计费点类型或商品编号取一行
/// </summary>
public class LocDBFeeChargingOpt
{
    private static LocDBFeeChargingOpt _instance;
    /// <summary>
    /// Created on first access; the private constructor leaves this as the only way to get an
    /// instance.
    /// </summary>
    public static LocDBFeeChargingOpt instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocDBFeeChargingOpt();
            }
            return _instance;
        }
    }

    Dictionary<string, LocDBFeeCharging> dicByType = new Dictionary<string, LocDBFeeCharging>();
    Dictionary<string, LocDBFeeCharging> dicByGoodsCode = new Dictionary<string, LocDBFeeCharging>();

    private LocDBFeeChargingOpt()
    {
    }

    public void init()
    {
        dicByType.Clear();
        dicByGoodsCode.Clear();
        var rows = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CfgFeeCharging", true).Split('\n');
        // Row 0 is skipped as the header, and the first blank row ends reading, so rows after a
        // blank line are ignored.
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Trim().Length == 0)
            {
                break;
            }
            // Columns are taken in order: type, ID, goods code, name, price.
            var columns = DeleteStringBlank.DeleteBlank(rows[i].Split('\t'));
            int index = 0;
            var fee = new LocDBFeeCharging();
            fee.goodsType = columns[index++];
            fee.ID = columns[index++];
            fee.goodsCode = columns[index++];
            fee.goodsName = columns[index++];
            // The price is parsed with JinxServerTimeServiceImpl.cultureInfo rather than the
            // device's own culture.
            fee.price = float.Parse(columns[index++], JinxServerTimeServiceImpl.cultureInfo);
            // Indexer assignment lets a later row with the same type or goods code replace an
            // earlier one instead of throwing.
            dicByType[fee.goodsType] = fee;
            dicByGoodsCode[fee.goodsCode] = fee;
        }
    }

    public LocDBFeeCharging getFee(string goodsType)
    {
        LocDBFeeCharging fee;
        // The null check is needed because Dictionary.TryGetValue throws on a null key; a null or
        // unknown key returns null.
        if (goodsType != null && dicByType.TryGetValue(goodsType, out fee))
        {
            return fee;
        }
        return null;
    }

    public LocDBFeeCharging getFeeByGoodsCode(string goodsCode)
    {
        LocDBFeeCharging fee;
        if (goodsCode != null && dicByGoodsCode.TryGetValue(goodsCode, out fee))
        {
            return fee;
        }
        return null;
    }
}
