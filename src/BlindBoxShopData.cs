/*
 * Holds blind-box shop configuration: chest and reward entries, sale offers, open-box settings and
 * role model entries, plus a small window shown when game coins run short. Many string and int
 * fields sit behind properties that store an MD5Ex hash beside the value on each set, then
 * recompute it on each get and throw if the two differ. The two probability ints are also XORed
 * with a fresh random key on each set. Reward and role model entries implement IComparable so
 * lists of them can be sorted. The tips window takes its callbacks once, through InitTipsWindow,
 * and runs them on close or confirm.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using UnityEngine;
using BrireRel;
using DG.Tweening;

/// <summary>
/// Chest entry whose id and two probabilities are tamper-checked on read.
/// </summary>
public class BlindBoxChestData
{
    private string _ChestId;
    public string ChestId
    {
        // The hash is recomputed from the current field on each read. A mismatch with the hash
        // stored by the setter throws instead of returning a changed value.
        get
        {
            if (!_md5_ChestId.Equals(MD5Ex.encrypt(_ChestId)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ChestId;
        }
        set
        {
            _ChestId = value;
            // The hash is taken after assignment, so it matches the value just stored.
            _md5_ChestId = MD5Ex.encrypt(_ChestId);
        }
    }
    public BlindBoxLevel Level;
    private int _Probability;

    public int Probability
    {
        get
        {
            if (!_md5_Probability.Equals(MD5Ex.encrypt(_Probability)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Probability ^ _ProbabilityKey;
        }
        set
        {
            // The int overload of Range excludes its upper bound, so the key falls in 0 to 65534.
            // A new key on each set means the same value is stored differently each time.
            _ProbabilityKey = UnityEngine.Random.Range(0, UInt16.MaxValue);
            // Example: value 100 with key 5 stores 97, and the getter returns 97 ^ 5 = 100.
            _Probability = value ^ _ProbabilityKey;
            // The hash covers the masked value, which is what the getter checks before unmasking.
            _md5_Probability = MD5Ex.encrypt(_Probability);
        }
    }
    private int _ProbabilityKey;

    private int _Probability2;

    public int Probability2
    {
        get
        {
            if (!_md5_Probability2.Equals(MD5Ex.encrypt(_Probability2)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _Probability2 ^ _ProbabilityKey2;
        }
        set
        {
            // Same masking scheme as Probability, but with its own key.
            _ProbabilityKey2 = UnityEngine.Random.Range(0, UInt16.MaxValue);
            _Probability2 = value ^ _ProbabilityKey2;
            _md5_Probability2 = MD5Ex.encrypt(_Probability2);
        }
    }
    private int _ProbabilityKey2;

    public List<BlindBoxRewardData> BlindBoxRewardList;
    public string RewardListTittle;
    public string BaoDiChest;
    public string BaoDiCost;

    /// <summary>
    /// Field initializers run before any setter, so these empty hashes are replaced on the first
    /// assignment of each property.
    /// </summary>
    private string _md5_ChestId = "";
    private string _md5_Probability = "";
    private string _md5_Probability2 = "";
}

public class BlindBoxRewardData : IComparable<BlindBoxRewardData>
{
    public int Index;
    public BlindBoxLevel RewardLevel;
    public JinxReward reward;

    public string DuiHuanProbability;//概率兑换---品级的总概率
    public string DuiHuanCostIntegral;//兑换消耗积分

    public string RewardModelName;//模型预制文件名
    public RewardModelType rewardModelType;
    public bool CanExchange;//是否能兑换

    public UnityEngine.Vector3 ModelPosition;
    public UnityEngine.Vector3 ModelScale;
    public UnityEngine.Vector3 ModelAngles;
    public bool isSpecialDuiHuanGaiLv;

    public int SortIndex;

    public BlindBoxRewardData()
    {
        Index = 0;
        RewardLevel = BlindBoxLevel.C;
        reward = new JinxReward();
        RewardModelName = "";
    }

    /// <summary>
    /// Orders by RewardLevel, then by SortIndex within one level. Example: for equal levels with
    /// SortIndex 3 and 7, the result is negative and this entry sorts first.
    /// </summary>
    public int CompareTo(BlindBoxRewardData y)
    {
        // Returning 1 makes any entry greater than null.
        if (y == null)
        {
            return 1;
        }
        if (RewardLevel != y.RewardLevel)
        {
            return RewardLevel.CompareTo(y.RewardLevel);
        }
        else
        {
            return SortIndex.CompareTo(y.SortIndex);
        }
    }
}

public struct OpenCanGetCost
{
    public string RoleLevel;
    public string ChongZhi;
    public string OpenCount;
    public OpenCanGetCost(string RoleLevel, string ChongZhi, string OpenCount)
    {
        this.RoleLevel = RoleLevel;
        this.ChongZhi = ChongZhi;
        this.OpenCount = OpenCount;
    }
}

public class BoxDuihuanRewardData
{
    public int Index;
    public JinxReward reward;
    public string DuiHuanCostIntegral;
    public BlindBoxLevel BoxLevel;

    public string ToCheckString()
    {
        // Comma-joins reward type, reward count, exchange cost and box level, in that order.
        return string.Format("{0},{1},{2},{3}", reward.rewardType, reward.rewardCount, DuiHuanCostIntegral, BoxLevel);
    }

    /// <summary>
    /// Takes a new JinxReward object built from the source's reward rather than sharing its
    /// reference. Index is copied only when needCopyIndex is true, and BoxLevel is left as it was.
    /// </summary>
    public void CopyData(BoxDuihuanRewardData data, bool needCopyIndex = false)
    {
        if (needCopyIndex)
        {
            Index = data.Index;
        }
        reward = new JinxReward(data.reward);
        DuiHuanCostIntegral = data.DuiHuanCostIntegral;
    }
}

/// <summary>
/// Shared base for sale offers: ID, NormalReward and RealMoneyID are hash-checked on read, as in
/// BlindBoxChestData, and each subclass decides how Price is produced.
/// </summary>
public abstract class BlindBoxSaleDataBase
{
    private string _ID;

    public string ID
    {
        get
        {
            if (!_md5_ID.Equals(MD5Ex.encrypt(_ID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _ID;
        }
        set
        {
            _ID = value;
            _md5_ID = MD5Ex.encrypt(_ID);
        }
    }

    private string _NormalReward;

    public string NormalReward
    {
        get
        {
            if (!_md5_NormalReward.Equals(MD5Ex.encrypt(_NormalReward)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NormalReward;
        }
        set
        {
            _NormalReward = value;
            _md5_NormalReward = MD5Ex.encrypt(_NormalReward);
        }
    }
    public string NormalRewardCount;
    public BlindBoxSaleType BuyType;
    private string _RealMoneyID;

    public string RealMoneyID
    {
        get
        {
            if (!_md5_RealMoneyID.Equals(MD5Ex.encrypt(_RealMoneyID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _RealMoneyID;
        }
        set
        {
            _RealMoneyID = value;
            _md5_RealMoneyID = MD5Ex.encrypt(_RealMoneyID);
        }
    }
    public abstract string Price { get; }

    private string _md5_ID = "";
    private string _md5_NormalReward = "";
    private string _md5_RealMoneyID = "";
}

public class BlindBoxNormalSaleData : BlindBoxSaleDataBase
{
    public override string Price
    {
        get
        {
            // Price is the billing service's localised string for RealMoneyID, with "0" passed as
            // the second argument.
            return JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(this.RealMoneyID, "0");
        }
    }
}

public class BlindBoxLimitSaleData : BlindBoxSaleDataBase
{
    private string _BoxReward;

    /// <summary>
    /// Hash-checked on read like the base class properties, with its own stored hash.
    /// </summary>
    public string BoxReward
    {
        get
        {
            if (!_md5_BoxReward.Equals(MD5Ex.encrypt(_BoxReward)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _BoxReward;
        }
        set
        {
            _BoxReward = value;
            _md5_BoxReward = MD5Ex.encrypt(_BoxReward);
        }
    }
    public string BoxRewardCount;
    public override string Price
    {
        get
        {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(this.RealMoneyID, "0");
        }
    }

    private string _md5_BoxReward = "";
}

/// <summary>
/// Daily offer built entirely in the constructor from its index.
/// </summary>
public class BlindBoxDailySaleData : BlindBoxSaleDataBase
{
    public BlindBoxDailySaleData(int index)
    {
        // Index 2 gives the ID "DailySale2".
        this.ID = string.Format("DailySale{0}", index);
        this.NormalReward = "BlindBox6";
        this.NormalRewardCount = FaLaoHuHang.JiaFaLao(3);
        this.BuyType = BlindBoxSaleType.Daily;
        // Stored through FaLaoHuHang.JiaFaLao, so Price reads it back with JieFaLaoZi instead of
        // asking the billing service.
        this.RealMoneyID = FaLaoHuHang.JiaFaLao(260);
    }
    public override string Price
    {
        get
        {
            return FaLaoHuHang.JieFaLaoZi(this.RealMoneyID);
        }
    }
}

public class JinxMarketBlindBoxSaleData : BlindBoxSaleDataBase
{
    private string _BoxReward;

    public string BoxReward
    {
        get
        {
            if (!_md5_BoxReward.Equals(MD5Ex.encrypt(_BoxReward)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _BoxReward;
        }
        set
        {
            _BoxReward = value;
            _md5_BoxReward = MD5Ex.encrypt(_BoxReward);
        }
    }
    public string BoxRewardCount;
    public override string Price
    {
        get
        {
            return JinxBillingService.SharedJinxBillingService.GetLocalizedPriceString(this.RealMoneyID, "0");
        }
    }
    public string FirstPayDec;

    private string _md5_BoxReward = "";
}

/// <summary>
/// Settings for one open-box option, in which every string property is hash-checked on read.
/// </summary>
public class BlindBoxShopOpenBoxData
{
    public OpenBoxType OpenType;

    private string _NormalBox;

    public string NormalBoxName
    {
        get
        {
            if (!_md5_NormalBox.Equals(MD5Ex.encrypt(_NormalBox)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _NormalBox;
        }
        set
        {
            _NormalBox = value;
            _md5_NormalBox = MD5Ex.encrypt(_NormalBox);
        }
    }

    private string _BoxCount;

    public string BoxCount
    {
        get
        {
            if (!_md5_BoxCount.Equals(MD5Ex.encrypt(_BoxCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _BoxCount;
        }
        set
        {
            _BoxCount = value;
            _md5_BoxCount = MD5Ex.encrypt(_BoxCount);
        }
    }

    private string _SpecialBoxName;

    public string SpecialBoxName
    {
        get
        {
            if (!_md5_SpecialBoxName.Equals(MD5Ex.encrypt(_SpecialBoxName)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SpecialBoxName;
        }
        set
        {
            _SpecialBoxName = value;
            _md5_SpecialBoxName = MD5Ex.encrypt(_SpecialBoxName);
        }
    }

    private string _SpecialBoxCount;

    public string SpecialBoxCount
    {
        get
        {
            if (!_md5_SpecialBoxCount.Equals(MD5Ex.encrypt(_SpecialBoxCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _SpecialBoxCount;
        }
        set
        {
            _SpecialBoxCount = value;
            _md5_SpecialBoxCount = MD5Ex.encrypt(_SpecialBoxCount);
        }
    }

    private string _OpenCost;

    public string OpenCost
    {
        get
        {
            if (!_md5_OpenCost.Equals(MD5Ex.encrypt(_OpenCost)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _OpenCost;
        }
        set
        {
            _OpenCost = value;
            _md5_OpenCost = MD5Ex.encrypt(_OpenCost);
        }
    }

    private string _FishCount;

    public string FishCount
    {
        get
        {
            if (!_md5_FishCount.Equals(MD5Ex.encrypt(_FishCount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _FishCount;
        }
        set
        {
            _FishCount = value;
            _md5_FishCount = MD5Ex.encrypt(_FishCount);
        }
    }

    /// <summary>
    /// Starts as OpenBoxType.Big, with the name, count and cost strings set to empty through their
    /// setters, which also store matching hashes. FishCount is not set here.
    /// </summary>
    public BlindBoxShopOpenBoxData()
    {
        OpenType = OpenBoxType.Big;
        NormalBoxName = "";
        BoxCount = "";
        SpecialBoxName = "";
        SpecialBoxCount = "";
        OpenCost = "";
    }


    private string _md5_NormalBox = "";
    private string _md5_BoxCount = "";
    private string _md5_SpecialBoxName = "";
    private string _md5_SpecialBoxCount = "";
    private string _md5_OpenCost = "";
    private string _md5_FishCount = "";
}

public class BlindBoxShopRoleModelData : IComparable<BlindBoxShopRoleModelData>
{
    public int Index;
    public string coat;
    public string pants;
    public string hands;
    public string shoes;
    public string hair;
    public string weapon;
    public string icon;
    public string EquipmentName;
    public bool JustWeapon;
    public bool BanBenXianDing;

    public string BgmName;

    /// <summary>
    /// Sorts by Index alone, ascending.
    /// </summary>
    public int CompareTo(BlindBoxShopRoleModelData y)
    {
        return Index.CompareTo(y.Index);
    }
}

/// <summary>
/// Window that shows two localised warning lines and reports close and confirm through callbacks.
/// </summary>
public class GameCoinNotEnoughTipsWindow : MonoBehaviour
{
    [SerializeField]
    UILabel labWarningTips;
    [SerializeField]
    UILabel labWarningTips2;
    System.Action mOnClickComfirm;
    System.Action mOnCloseWindow;
    bool isInit;
    AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    public void InitTipsWindow(System.Action onClickComfirm, System.Action onCloseWindow)
    {
        // Later calls return here, so the callbacks from the first call are kept.
        if (isInit)
        {
            return;
        }

        isInit = true;
        mOnClickComfirm = onClickComfirm;
        mOnCloseWindow = onCloseWindow;
    }

    /// <summary>
    /// Plays a sound, fills both labels from language keys, then activates the window's GameObject.
    /// </summary>
    public void ShowGameCoinNotEnoughWindow()
    {
        mAudioService.PlayYinXiao("SFX_Buy_Succeed");
        string langId = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_Tips_MangheCoin_NotEnough");
        string langId2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_Tips_MangheCoin_GoSalePage");

        labWarningTips.SetTextEx(langId);
        labWarningTips2.SetTextEx(langId2);
        this.gameObject.SetActive(true);
    }

    void CloseWarnningWindow()
    {
        this.gameObject.SetActive(false);
        // The null-conditional call lets closing work even when InitTipsWindow was never called.
        mOnCloseWindow?.Invoke();
    }

    /// <summary>
    /// Closes first, so the close callback runs before the confirm callback.
    /// </summary>
    void ClickComfirm()
    {
        CloseWarnningWindow();
        mOnClickComfirm?.Invoke();
    }
}
