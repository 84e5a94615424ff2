/*
 * Defines configuration records for shop entries, chests, counters, prices and localized text, and
 * guards most of their values against changes made in memory. Each guarded setter stores the value
 * and then stores the string that MD5Ex.encrypt returns for that stored value. Each guarded getter
 * recomputes that string from the backing field and compares it with the stored one. When they
 * differ, the getter throws System.Exception and returns nothing. JinxMarketSaleCoin also
 * XOR-masks two ints with a random key that is redrawn on every set. The classes never call one
 * another; their only shared dependency is MD5Ex, and each guarded property must be set before its
 * first read.
 */
using System;
using UnityEngine;
using Core.Kernel.Cipher;

/// <summary>
/// Six int counters, each guarded the same way. Every read costs one MD5Ex.encrypt call, so reading
/// a property inside a tight loop repeats that work each time.
/// </summary>
public class JinxStrengthData
{

    /// <summary>
    /// Write _maxCount only through maxCount. Assigning the backing field directly leaves its check
    /// string out of step, and the next read throws.
    /// </summary>
    private int _maxCount;
    public int maxCount
    {
        get
        {
            // Recomputes the check from the current backing value on every read. A mismatch means
            // the field or its check string changed without going through the setter, so the value
            // is not handed out.
            if (!_md5_JinxStrengthDatamaxCount.Equals(MD5Ex.encrypt(_maxCount)))
            {
                // The error surfaces as a plain System.Exception. Only a handler for that base
                // type, or a broader one, will catch it.
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _maxCount;
        }
        set
        {
            _maxCount = value;
            // Runs after the assignment so the check string comes from exactly what the getter
            // will later read. Swapping these two lines would hash the old value, and the next
            // read would throw.
            _md5_JinxStrengthDatamaxCount = MD5Ex.encrypt(_maxCount);
        }
    }
    /// <summary>
    /// Check string for _maxCount. It matches only once the setter has run, so set maxCount before
    /// the first read.
    /// </summary>
    private string _md5_JinxStrengthDatamaxCount = "";

    private int _useCount;
    /// <summary>
    /// useCount follows the same pattern. Its check field is declared after the property, which
    /// does not matter because field initializers run before any accessor can be called.
    /// </summary>
    public int useCount
    {
        get
        {
            if (!_md5_JinxStrengthDatauseCount.Equals(MD5Ex.encrypt(_useCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _useCount;
        }
        set
        {
            // Every assignment, including one that repeats the same value, recomputes the check
            // string. There is no range check, so negative or oversized counts are stored as
            // given.
            _useCount = value;
            _md5_JinxStrengthDatauseCount = MD5Ex.encrypt(_useCount);
        }
    }
    private string _md5_JinxStrengthDatauseCount = "";

    private int _recoverCount;
    public int recoverCount
    {
        get
        {
            // Nothing in this class catches the exception or resets the pair. This property stays
            // unreadable until its setter runs again and rewrites both halves.
            if (!_md5_JinxStrengthDatarecoverCount.Equals(MD5Ex.encrypt(_recoverCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _recoverCount;
        }
        set
        {
            _recoverCount = value;
            _md5_JinxStrengthDatarecoverCount = MD5Ex.encrypt(_recoverCount);
        }
    }
    private string _md5_JinxStrengthDatarecoverCount = "";

    private int _recoverTime;
    /// <summary>
    /// recoverCount and the properties after it differ only in which backing field and check field
    /// they pair. Renaming one half of a pair without the other makes every read throw.
    /// </summary>
    public int recoverTime
    {
        get
        {
            if (!_md5_JinxStrengthDatarecoverTime.Equals(MD5Ex.encrypt(_recoverTime)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _recoverTime;
        }
        set
        {
            _recoverTime = value;
            _md5_JinxStrengthDatarecoverTime = MD5Ex.encrypt(_recoverTime);
        }
    }
    private string _md5_JinxStrengthDatarecoverTime = "";

    private int _buyCount;
    /// <summary>
    /// buyCount and buyCost are independent. Setting one never refreshes the other's check string.
    /// </summary>
    public int buyCount
    {
        get
        {
            if (!_md5_JinxStrengthDatabuyCount.Equals(MD5Ex.encrypt(_buyCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _buyCount;
        }
        set
        {
            _buyCount = value;
            _md5_JinxStrengthDatabuyCount = MD5Ex.encrypt(_buyCount);
        }
    }
    private string _md5_JinxStrengthDatabuyCount = "";

    private int _buyCost;
    public int buyCost
    {
        get
        {
            if (!_md5_JinxStrengthDatabuyCost.Equals(MD5Ex.encrypt(_buyCost)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _buyCost;
        }
        set
        {
            _buyCost = value;
            // buyCost is an int here, while the shop classes below keep price as text.
            _md5_JinxStrengthDatabuyCost = MD5Ex.encrypt(_buyCost);
        }
    }
    private string _md5_JinxStrengthDatabuyCost = "";
}

/// <summary>
/// Mixes an int and a string under the same guard, so MD5Ex.encrypt is called with both kinds of
/// value.
/// </summary>
public class JinxFreeChestData//活动宝箱
{
    private int _WeaponATK;

    public int WeaponATK
    {
        get
        {
            if (!_md5_JinxFreeChestDataWeaponATK.Equals(MD5Ex.encrypt(_WeaponATK)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _WeaponATK;
        }
        set
        {
            _WeaponATK = value;
            // Computed from _WeaponATK after the assignment, which keeps the value and its check
            // in step.
            _md5_JinxFreeChestDataWeaponATK = MD5Ex.encrypt(_WeaponATK);
        }
    }
    private string _md5_JinxFreeChestDataWeaponATK = "";

    private string _ChestID;

    public string ChestID
    {
        get
        {
            if (!_md5_JinxFreeChestDataChestID.Equals(MD5Ex.encrypt(_ChestID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _ChestID;
        }
        set
        {
            // A null ChestID is passed to MD5Ex.encrypt unchanged in both the setter and the
            // getter, so both sides hand it the same input.
            _ChestID = value;
            _md5_JinxFreeChestDataChestID = MD5Ex.encrypt(_ChestID);
        }
    }
    private string _md5_JinxFreeChestDataChestID = "";
}

/// <summary>
/// Only id, costType and price are guarded. The descriptive fields are plain public fields with no
/// check.
/// </summary>
public class JinxMarketToolData
{
    private string _id;
    public string id
    {
        get
        {
            if (!_md5_JinxMarketToolDataid.Equals(MD5Ex.encrypt(_id)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            _id = value;
            _md5_JinxMarketToolDataid = MD5Ex.encrypt(_id);
        }
    }
    private string _md5_JinxMarketToolDataid = "";

    /// <summary>
    /// Plain fields: writes here go around any check, and reads never throw.
    /// </summary>
    public string name;
    public string icon;
    public string model;
    public string desc;


    private string _costType;
    public string costType
    {
        get
        {
            if (!_md5_JinxMarketToolDatacostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketToolDatacostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_JinxMarketToolDatacostType = "";

    /// <summary>
    /// price is held as text, so the guard compares exactly the string that was set. Any arithmetic
    /// on it needs a parse first.
    /// </summary>
    private string _price;
    public string price
    {
        get
        {
            if (!_md5_JinxMarketToolDataprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketToolDataprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_JinxMarketToolDataprice = "";
}

/// <summary>
/// Same shape as JinxMarketToolData: guarded id, costType and price, plus unguarded text fields.
/// </summary>
public class JinxMarketChestData
{
    private string _id;
    public string id
    {
        get
        {
            if (!_md5_JinxMarketChestDataid.Equals(MD5Ex.encrypt(_id)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _id;
        }
        set
        {
            _id = value;
            _md5_JinxMarketChestDataid = MD5Ex.encrypt(_id);
        }
    }
    private string _md5_JinxMarketChestDataid = "";

    public string name;
    public string icon;
    public string model;
    public string desc;

    private string _costType;
    public string costType
    {
        get
        {
            if (!_md5_JinxMarketChestDatacostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketChestDatacostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_JinxMarketChestDatacostType = "";

    private string _price;
    public string price
    {
        get
        {
            if (!_md5_JinxMarketChestDataprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketChestDataprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_JinxMarketChestDataprice = "";
}
/// <summary>
/// Holds one purchasable entry. count, costType, price and realmoneytype are guarded strings,
/// characterBuyCostCount is a guarded int, and the display text sits in plain fields.
/// </summary>
public class JinxMarketFunctionData
{
    private string _count;
    public string count
    {
        get
        {
            if (!_md5_JinxMarketCoinDataCount.Equals(MD5Ex.encrypt(_count)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _count;
        }
        set
        {
            _count = value;
            _md5_JinxMarketCoinDataCount = MD5Ex.encrypt(_count);
        }
    }
    /// <summary>
    /// Its check fields reuse the JinxMarketCoinData prefix. This causes no clash, because private
    /// fields belong only to the class that declares them.
    /// </summary>
    private string _md5_JinxMarketCoinDataCount = "";

    private int _characterBuyCostCount;
    public int characterBuyCostCount
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharacterBuyCostCount.Equals(MD5Ex.encrypt(_characterBuyCostCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _characterBuyCostCount;
        }
        set
        {
            _characterBuyCostCount = value;
            _md5_JinxMarketCoinDatacharacterBuyCostCount = MD5Ex.encrypt(_characterBuyCostCount);
        }
    }
    private string _md5_JinxMarketCoinDatacharacterBuyCostCount = "";

    public string icon;
    public string model;
    private string _costType;
    public string costType
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharactercostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketCoinDatacharactercostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_JinxMarketCoinDatacharactercostType = "";

    private string _price;
    public string price
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharacterprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketCoinDatacharacterprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_JinxMarketCoinDatacharacterprice = "";


    /// <summary>
    /// realmoneytype is guarded like price but is a separate string. Changing one never touches the
    /// other's check.
    /// </summary>
    private string _realmoneytype;

    public string realmoneytype
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharacterrealmoneytype.Equals(MD5Ex.encrypt(_realmoneytype)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _realmoneytype;
        }
        set
        {
            _realmoneytype = value;
            _md5_JinxMarketCoinDatacharacterrealmoneytype = MD5Ex.encrypt(_realmoneytype);
        }
    }
    private string _md5_JinxMarketCoinDatacharacterrealmoneytype = "";

    /// <summary>
    /// Two description slots, each with Chinese and English size text, plus ItemName, InfoDetail
    /// and index, all unguarded.
    /// </summary>
    public string Describe1;
    public string ChineseSize1;
    public string EnglishSize1;

    public string Describe2;
    public string ChineseSize2;
    public string EnglishSize2;

    public string ItemName;
    public string InfoDetail;
    public int index;
}
/// <summary>
/// Has the same guarded members as JinxMarketFunctionData. Only the plain fields differ: one Size
/// per description slot and an extra RewarkType.
/// </summary>
public class JinxMarketCoinData
{
    private string _count;
    public string count
    {
        get
        {
            if (!_md5_JinxMarketCoinDataCount.Equals(MD5Ex.encrypt(_count)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _count;
        }
        set
        {
            _count = value;
            _md5_JinxMarketCoinDataCount = MD5Ex.encrypt(_count);
        }
    }
    private string _md5_JinxMarketCoinDataCount = "";

    private int _characterBuyCostCount;
    public int characterBuyCostCount
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharacterBuyCostCount.Equals(MD5Ex.encrypt(_characterBuyCostCount)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _characterBuyCostCount;
        }
        set
        {
            _characterBuyCostCount = value;
            _md5_JinxMarketCoinDatacharacterBuyCostCount = MD5Ex.encrypt(_characterBuyCostCount);
        }
    }
    private string _md5_JinxMarketCoinDatacharacterBuyCostCount = "";

    public string icon;
    public string model;
    private string _costType;
    public string costType
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharactercostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketCoinDatacharactercostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_JinxMarketCoinDatacharactercostType = "";

    private string _price;
    public string price
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharacterprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketCoinDatacharacterprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_JinxMarketCoinDatacharacterprice = "";


    private string _realmoneytype;

    public string realmoneytype
    {
        get
        {
            if (!_md5_JinxMarketCoinDatacharacterrealmoneytype.Equals(MD5Ex.encrypt(_realmoneytype)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _realmoneytype;
        }
        set
        {
            _realmoneytype = value;
            _md5_JinxMarketCoinDatacharacterrealmoneytype = MD5Ex.encrypt(_realmoneytype);
        }
    }
    private string _md5_JinxMarketCoinDatacharacterrealmoneytype = "";

    public string Describe1;
    public string Size1;

    public string Describe2;
    public string Size2;

    public string ItemName;
    public string InfoDetail;
    /// <summary>
    /// RewarkType and index are plain fields, so reads of them are never checked.
    /// </summary>
    public string RewarkType;
    public int index;
}

/// <summary>
/// Guards GemID, price, realmoneytype and two int reward counts. Here the check fields are named
/// after the property rather than the class.
/// </summary>
public class JinxMarketSaleGemData
{
    private string _GemID;


    public string GemID
    {
        get
        {
            if (!_md5_GemID.Equals(MD5Ex.encrypt(_GemID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _GemID;
        }
        set
        {
            _GemID = value;
            // Setting GemID replaces both the value and its check. No other property's check is
            // touched.
            _md5_GemID = MD5Ex.encrypt(_GemID);
        }
    }
    private string _md5_GemID = "";

    private string _price;
    public string price
    {
        get
        {
            if (!_md5_price.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_price = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_price = "";


    private string _realmoneytype;
    public string realmoneytype
    {
        get
        {
            if (!_md5_realmoneytype.Equals(MD5Ex.encrypt(_realmoneytype)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _realmoneytype;
        }
        set
        {
            _realmoneytype = value;
            _md5_realmoneytype = MD5Ex.encrypt(_realmoneytype);
        }
    }
    private string _md5_realmoneytype = "";

    /// <summary>
    /// The backing field _RewardCounte pairs with _md5_RewardCount. The getter and setter must both
    /// use this same pair.
    /// </summary>
    private int _RewardCounte;

    public int RewardCount
    {
        get
        {
            if (!_md5_RewardCount.Equals(MD5Ex.encrypt(_RewardCounte)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RewardCounte;
        }
        set
        {
            _RewardCounte = value;
            // Nothing is masked here, unlike in JinxMarketSaleCoin, so the backing int equals
            // RewardCount.
            _md5_RewardCount = MD5Ex.encrypt(_RewardCounte);
        }

    }
    private string _md5_RewardCount = "";

    private int _SongRewardCounte;

    public int SongRewardCount
    {
        get
        {
            if (!_md5_SongRewardCount.Equals(MD5Ex.encrypt(_SongRewardCounte)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _SongRewardCounte;
        }
        set
        {
            _SongRewardCounte = value;
            _md5_SongRewardCount = MD5Ex.encrypt(_SongRewardCounte);
        }

    }
    private string _md5_SongRewardCount = "";
    /// <summary>
    /// Zhekou is a plain float and is not guarded.
    /// </summary>
    public float Zhekou;
}

/// <summary>
/// Like JinxMarketSaleGemData, except that the two reward counts are also XOR-masked. The raw
/// backing int therefore differs from the value callers see.
/// </summary>
public class JinxMarketSaleCoin
{

    private string _CoinID;
    public string CoinID
    {
        get
        {
            if (!_md5_CoinID.Equals(MD5Ex.encrypt(_CoinID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _CoinID;
        }
        set
        {
            _CoinID = value;
            // CoinID, price and realmoneytype are guarded without masking. Only the two counts
            // below are masked.
            _md5_CoinID = MD5Ex.encrypt(_CoinID);
        }
    }
    private string _md5_CoinID = "";


    private string _price;
    public string price
    {
        get
        {
            if (!_md5_price.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_price = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_price = "";


    private string _realmoneytype;
    public string realmoneytype
    {
        get
        {
            if (!_md5_realmoneytype.Equals(MD5Ex.encrypt(_realmoneytype)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _realmoneytype;
        }
        set
        {
            _realmoneytype = value;
            _md5_realmoneytype = MD5Ex.encrypt(_realmoneytype);
        }
    }
    private string _md5_realmoneytype = "";

    private int _RewardCounte;
    /// <summary>
    /// Random key drawn on each set. The getter needs it to undo the mask.
    /// </summary>
    private int _RewardCounteKey;
    public int RewardCount
    {
        get
        {
            if (!_md5_RewardCount.Equals(MD5Ex.encrypt(_RewardCounte)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            // XOR with the same key restores the value. For example, with value 100 and key 5 the
            // setter stores 97, and this line returns 97 ^ 5 = 100.
            return _RewardCounte ^ _RewardCounteKey;
        }
        set
        {
            // The int overload of Random.Range excludes its upper bound, so the key runs from 0 to
            // 65534 and only the low 16 bits of the value are flipped. Each set draws a new key,
            // so setting the same number twice usually stores different backing ints.
            _RewardCounteKey = UnityEngine.Random.Range(0, 65535);
            _RewardCounte = value ^ _RewardCounteKey;
            // The check covers the masked value, not the real one. The getter must therefore
            // verify before unmasking, which it does.
            _md5_RewardCount = MD5Ex.encrypt(_RewardCounte);
        }

    }
    private string _md5_RewardCount = "";

    private int _SongRewardCounte;
    private int _SongRewardCounteKey;
    public int SongRewardCount
    {
        get
        {
            if (!_md5_SongRewardCount.Equals(MD5Ex.encrypt(_SongRewardCounte)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _SongRewardCounte ^ _SongRewardCounteKey;
        }
        set
        {
            // SongRewardCount draws its own key, independent of RewardCount's key.
            _SongRewardCounteKey = UnityEngine.Random.Range(0, 65535);
            _SongRewardCounte = value ^ _SongRewardCounteKey;
            _md5_SongRewardCount = MD5Ex.encrypt(_SongRewardCounte);
        }

    }
    private string _md5_SongRewardCount = "";

    public float Zhekou;
}

/// <summary>
/// Guards count, costType and price as strings. icon and model are plain.
/// </summary>
public class JinxMarketDiamondData
{
    private string _count;
    public string count
    {
        get
        {
            if (!_md5_JinxMarketDiamondDatacount.Equals(MD5Ex.encrypt(_count)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _count;
        }
        set
        {
            _count = value;
            _md5_JinxMarketDiamondDatacount = MD5Ex.encrypt(_count);
        }
    }
    private string _md5_JinxMarketDiamondDatacount = "";

    public string icon;
    public string model;
    private string _costType;
    public string costType
    {
        get
        {
            if (!_md5_JinxMarketDiamondDatacostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_JinxMarketDiamondDatacostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_JinxMarketDiamondDatacostType = "";

    private string _price;
    public string price
    {
        get
        {
            if (!_md5_JinxMarketDiamondDataprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_JinxMarketDiamondDataprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_JinxMarketDiamondDataprice = "";
}
/// <summary>
/// Daily entry with background and description text in plain fields, and with Type, Count, costType
/// and price guarded as strings.
/// </summary>
public class jinxmarketDaimondDaily
{
    public string BG1;
    public string BG2;
    public string Describe1;
    public string Describe2;

    private string _Type;
    public string Type
    {
        get
        {
            if (!_md5_jinxmarketDaimondDailyType.Equals(MD5Ex.encrypt(_Type)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _Type;
        }
        set
        {
            _Type = value;
            _md5_jinxmarketDaimondDailyType = MD5Ex.encrypt(_Type);
        }
    }
    private string _md5_jinxmarketDaimondDailyType = "";

    private string _Count;
    public string Count
    {
        get
        {
            if (!_md5_jinxmarketDaimondDailyCount.Equals(MD5Ex.encrypt(_Count)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _Count;
        }
        set
        {
            _Count = value;
            _md5_jinxmarketDaimondDailyCount = MD5Ex.encrypt(_Count);
        }
    }
    private string _md5_jinxmarketDaimondDailyCount = "";

    private string _costType;
    public string costType
    {
        get
        {
            if (!_md5_jinxmarketDaimondDailycostType.Equals(MD5Ex.encrypt(_costType)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _costType;
        }
        set
        {
            _costType = value;
            _md5_jinxmarketDaimondDailycostType = MD5Ex.encrypt(_costType);
        }
    }
    private string _md5_jinxmarketDaimondDailycostType = "";
    private string _price;
    public string price
    {
        get
        {
            // The check field for price carries a costprice suffix, but it still pairs only with
            // _price.
            if (!_md5_jinxmarketDaimondDailycostprice.Equals(MD5Ex.encrypt(_price)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _price;
        }
        set
        {
            _price = value;
            _md5_jinxmarketDaimondDailycostprice = MD5Ex.encrypt(_price);
        }
    }
    private string _md5_jinxmarketDaimondDailycostprice = "";
    /// <summary>
    /// ZheKou is a plain float outside the guard.
    /// </summary>
    public float ZheKou;

}
/// <summary>
/// Plain pair of strings with no integrity check.
/// </summary>
public class FunctionLevel
{
    //谦数_ID
    public string functionId;
    //谦数_等级
    public string levelName;
}

/// <summary>
/// Adds an IconLocation to what ZBLocate holds.
/// </summary>
public class WeaponLocate : ZBLocate
{
    /// <summary>
    /// Because it is internal readonly, it can be assigned only in this class's field initializer
    /// or constructor, and it is visible only within the same assembly.
    /// </summary>
    internal readonly Vector3 IconLocation;
}

/// <summary>
/// Declares no members of its own. It behaves as ZBLocate but remains a distinct type that code can
/// tell apart.
/// </summary>
public class EquipmentLocate : ZBLocate
{
}


/// <summary>
/// One row of localized text. KEY identifies the row, and each other field holds that row's text in
/// one language. None of the fields are guarded.
/// </summary>
public class JinxLocalization
{
    public string KEY;
    public string ChineseSimplified;
    public string English;
    public string ChineseTraditional;
    public string Korean;
    public string Japanese;
    public string German;
    public string French;
    public string Portuguese;
    public string Spanish;
    public string Arabic;
    public string Russian;
    public string Vietnamese;
}

///商城价格
public class FreeCoinTypePriceInfo
{
    /// <summary>
    /// Int prices guarded the same way as elsewhere in this file. Each getter is written on one
    /// line but does the same compare-then-throw.
    /// </summary>
    private int _Baseequipcoin;
    public int Baseequipcoin
    {
        get { if (!_md5_BaseequipcoinPrice.Equals(MD5Ex.encrypt(_Baseequipcoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _Baseequipcoin; }
        set
        {
            _Baseequipcoin = value;
            _md5_BaseequipcoinPrice = MD5Ex.encrypt(_Baseequipcoin);
        }
    }

    /// <summary>
    /// Check field names vary here: some carry a Price suffix and the hair one has a doubled Base.
    /// Each still pairs with exactly one property.
    /// </summary>
    private string _md5_BaseequipcoinPrice = "";

    private int _BasewhiteWeaponcoin;
    public int BasewhiteWeaponcoin
    {
        get { if (!_md5_BasewhiteWeaponcoinPrice.Equals(MD5Ex.encrypt(_BasewhiteWeaponcoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _BasewhiteWeaponcoin; }
        set
        {
            _BasewhiteWeaponcoin = value;
            _md5_BasewhiteWeaponcoinPrice = MD5Ex.encrypt(_BasewhiteWeaponcoin);
        }
    }

    private string _md5_BasewhiteWeaponcoinPrice = "";



    private int _BasegreenWeaponcoin;
    /// <summary>
    /// The green, blue, purple and gold weapon prices follow the white one with the same guard.
    /// </summary>
    public int BasegreenWeaponcoin
    {
        get { if (!_md5_BasegreenWeaponcoin.Equals(MD5Ex.encrypt(_BasegreenWeaponcoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _BasegreenWeaponcoin; }
        set
        {
            _BasegreenWeaponcoin = value;
            _md5_BasegreenWeaponcoin = MD5Ex.encrypt(_BasegreenWeaponcoin);
        }
    }
    private string _md5_BasegreenWeaponcoin = "";

    private int _BaseblueWeaponcoin;
    public int BaseblueWeaponcoin
    {
        get { if (!_md5_BaseblueWeaponcoin.Equals(MD5Ex.encrypt(_BaseblueWeaponcoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _BaseblueWeaponcoin; }
        set
        {
            _BaseblueWeaponcoin = value;
            _md5_BaseblueWeaponcoin = MD5Ex.encrypt(_BaseblueWeaponcoin);
        }
    }
    private string _md5_BaseblueWeaponcoin = "";

    private int _BasepurpleWeaponcoin;
    public int BasepurpleWeaponcoin
    {
        get { if (!_md5_BasepurpleWeaponcoin.Equals(MD5Ex.encrypt(_BasepurpleWeaponcoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _BasepurpleWeaponcoin; }
        set
        {
            _BasepurpleWeaponcoin = value;
            _md5_BasepurpleWeaponcoin = MD5Ex.encrypt(_BasepurpleWeaponcoin);
        }
    }
    private string _md5_BasepurpleWeaponcoin = "";

    private int _BaseglodWeaponcoin;
    public int BaseglodWeaponcoin
    {
        get { if (!_md5_BaseglodWeaponcoin.Equals(MD5Ex.encrypt(_BaseglodWeaponcoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _BaseglodWeaponcoin; }
        set
        {
            _BaseglodWeaponcoin = value;
            _md5_BaseglodWeaponcoin = MD5Ex.encrypt(_BaseglodWeaponcoin);
        }
    }
    private string _md5_BaseglodWeaponcoin = "";

    private int _BaseHaircoin;
    public int BaseHaircoin
    {
        // Reads _md5_BaseBaseHaircoin, the same check field that its own setter writes.
        get { if (!_md5_BaseBaseHaircoin.Equals(MD5Ex.encrypt(_BaseHaircoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _BaseHaircoin; }
        set
        {
            _BaseHaircoin = value;
            _md5_BaseBaseHaircoin = MD5Ex.encrypt(_BaseHaircoin);
        }
    }
    private string _md5_BaseBaseHaircoin = "";

    /// <summary>
    /// Basefreecoin is the last of the guarded prices. A new price needs a backing int, a check
    /// string and both accessors added together.
    /// </summary>
    private int _Basefreecoin;
    public int Basefreecoin
    {
        get { if (!_md5_Basefreecoin.Equals(MD5Ex.encrypt(_Basefreecoin))) { throw new System.Exception("== memory is changed,内存被修改了 =="); } return _Basefreecoin; }
        set
        {
            _Basefreecoin = value;
            _md5_Basefreecoin = MD5Ex.encrypt(_Basefreecoin);
        }
    }
    private string _md5_Basefreecoin = "";
}
