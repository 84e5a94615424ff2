/*
 * Holds one role's progress, cosmetic selections, purchase deadlines, buffs and test switches, and
 * guards almost every value against being changed behind the class's back. Each guarded property
 * keeps a plain backing field and a second string field with the digest that MD5Ex.encrypt
 * produced for it. The setter refreshes both. The getter recomputes the digest and throws if it no
 * longer matches. Derived flags such as isInfinitePower and IsFreePower have no storage: they
 * combine a stored deadline, a stored test flag and the current time from UnbiasedTime each time
 * they are read.
 */
using System;
using UnityEngine;
using Core.Kernel.Cipher;

public class RoleDetailData
{
    /// <summary>
    /// characterId is a plain public field with no digest beside it, so reading or writing it never
    /// runs the integrity check that the other stored values go through.
    /// </summary>
    public string characterId;
    private int _RoleDetailDatalevel;
    /// <summary>
    /// Template for every checked property below: callers must always go through the property,
    /// because a direct write to the backing field leaves the old digest in place and the next read
    /// throws.
    /// </summary>
    public int level
    {
        get
        {
            // The digest is recomputed on every read, so each access to a checked property costs
            // one MD5Ex.encrypt call plus a string comparison.
            if (!_md5_RoleDetailDatalevel.Equals(MD5Ex.encrypt(_RoleDetailDatalevel)))
            {
                // A mismatch raises a plain System.Exception and leaves the stored value as it is,
                // so any code that reads a checked property can get this exception instead of a
                // value.
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDatalevel;
        }
        set
        {
            _RoleDetailDatalevel = value;
            // The backing field is written first so the digest is computed from the new value;
            // swapping these two lines would store the digest of the previous value and make the
            // next read throw.
            _md5_RoleDetailDatalevel = MD5Ex.encrypt(_RoleDetailDatalevel);
        }
    }

    private int _RoleDetailDataexp;
    /// <summary>
    /// Starts at 0 from the constructor; the setter accepts any int, including negatives, with no
    /// range check.
    /// </summary>
    public int exp
    {
        get
        {
            if (!_md5_RoleDetailDataexp.Equals(MD5Ex.encrypt(_RoleDetailDataexp)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDataexp;
        }
        set
        {
            _RoleDetailDataexp = value;
            _md5_RoleDetailDataexp = MD5Ex.encrypt(_RoleDetailDataexp);
        }
    }

    private string _RoleDetailDataskinIds;
    /// <summary>
    /// Neither this nor the cur* id strings below are assigned in the constructor, so their digest
    /// fields keep their initializer until the first assignment; assign them before the first read.
    /// </summary>
    public string skinIds
    {
        get
        {
            if (!_md5_RoleDetailDataskinIds.Equals(MD5Ex.encrypt(_RoleDetailDataskinIds)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDataskinIds;
        }
        set
        {
            _RoleDetailDataskinIds = value;
            _md5_RoleDetailDataskinIds = MD5Ex.encrypt(_RoleDetailDataskinIds);
        }
    }

    private string _RoleDetailDatacurSkinId;
    /// <summary>
    /// Same checked-string pattern as skinIds; nothing here checks that the id appears inside
    /// skinIds.
    /// </summary>
    public string curSkinId
    {
        get
        {
            if (!_md5_RoleDetailDatacurSkinId.Equals(MD5Ex.encrypt(_RoleDetailDatacurSkinId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDatacurSkinId;
        }
        set
        {
            _RoleDetailDatacurSkinId = value;
            _md5_RoleDetailDatacurSkinId = MD5Ex.encrypt(_RoleDetailDatacurSkinId);
        }
    }

    private string _RoleDetailDatacurEyeGoodsListId;
    /// <summary>
    /// Not set by the constructor; a caller must assign it before reading so that the stored digest
    /// matches the value.
    /// </summary>
    public string curEyeGoodsListId
    {
        get
        {
            if (!_md5_RoleDetailDatacurEyeGoodsListId.Equals(MD5Ex.encrypt(_RoleDetailDatacurEyeGoodsListId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDatacurEyeGoodsListId;
        }
        set
        {
            _RoleDetailDatacurEyeGoodsListId = value;
            _md5_RoleDetailDatacurEyeGoodsListId = MD5Ex.encrypt(_RoleDetailDatacurEyeGoodsListId);
        }
    }

    private string _RoleDetailDatacurEye2GoodsListId;
    /// <summary>
    /// Independent of curEyeGoodsListId; the two are stored and checked separately.
    /// </summary>
    public string curEye2GoodsListId
    {
        get
        {
            if (!_md5_RoleDetailDatacurEye2GoodsListId.Equals(MD5Ex.encrypt(_RoleDetailDatacurEye2GoodsListId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDatacurEye2GoodsListId;
        }
        set
        {
            _RoleDetailDatacurEye2GoodsListId = value;
            _md5_RoleDetailDatacurEye2GoodsListId = MD5Ex.encrypt(_RoleDetailDatacurEye2GoodsListId);
        }
    }

    private string _RoleDetailDatacurMouthGoodsListId;
    /// <summary>
    /// Another checked string id with no default; it follows the same assign-before-read rule as
    /// the other cur* ids.
    /// </summary>
    public string curMouthGoodsListId
    {
        get
        {
            if (!_md5_RoleDetailDatacurMouthGoodsListId.Equals(MD5Ex.encrypt(_RoleDetailDatacurMouthGoodsListId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDatacurMouthGoodsListId;
        }
        set
        {
            _RoleDetailDatacurMouthGoodsListId = value;
            _md5_RoleDetailDatacurMouthGoodsListId = MD5Ex.encrypt(_RoleDetailDatacurMouthGoodsListId);
        }
    }

    private string _RoleDetailDatacurEyeShadowGoodsListId;
    /// <summary>
    /// Last of the cosmetic ids, with the same checked-string behaviour and no default from the
    /// constructor.
    /// </summary>
    public string curEyeShadowGoodsListId
    {
        get
        {
            if (!_md5_RoleDetailDatacurEyeShadowGoodsListId.Equals(MD5Ex.encrypt(_RoleDetailDatacurEyeShadowGoodsListId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _RoleDetailDatacurEyeShadowGoodsListId;
        }
        set
        {
            _RoleDetailDatacurEyeShadowGoodsListId = value;
            _md5_RoleDetailDatacurEyeShadowGoodsListId = MD5Ex.encrypt(_RoleDetailDatacurEyeShadowGoodsListId);
        }
    }

    /// <summary>
    /// Assigns each checked property except the string ids, so every digest field it touches
    /// matches its backing value before any getter runs; every assignment goes through the setters
    /// for this reason.
    /// </summary>
    public RoleDetailData()
    {
        // Zero deadlines make each derived flag skip its time comparison and fall back to the
        // matching ForTest flag.
        IsFreePowerDeletTime = 0;
        IsINNoADsRebirthDeletTime = 0;
        IsINNoADsInFreecoinDeletTime = 0;
        IsTripleInFreecoinDeletTime = 0;
        subscription_type0DeletTime = 0;
        // With every ForTest flag false and every deadline zero, isInfinitePower,
        // IsINNoADsInFreecoin, IsINTripleInFreecoin, IsSubscription_Type0 and IsINNoADsRebirth all
        // read false for a new object.
        isInfinitePowerForTest = false;
        IsINNoADsInFreecoinForTest = false;
        IsINTripleInFreecoinForTest = false;
        IsINNoADsRebirthForTest = false;
        IsSubscription_typeForTest = false;
        lastLvfGift = 0;
        AddFreeCoinBuff = 0;
        AddGetNurseBoxGailvBuff = 0;
        SummerBoxGailvMultiplier = 0;
        ChristmasBoxGailvMultiplier = 0;
        PreBuffAddATKNoADS = false;
        XiXueOneBloodGailv = 0;
        IsGameOver3timeRewardNoAD = false;
        // These two strings take whatever FaLaoHuHang.JiaFaLao returns for the arguments 2 and 0,
        // and are stored through the checked setters like the other values.
        FeverAddATKBuff = FaLaoHuHang.JiaFaLao(2);
        HuGanAddBlood = FaLaoHuHang.JiaFaLao(0);
        IsNoINSTLlADs = false;
        AddZhanChangCoinBuff = 0;
        AddZhanChangGemBuff = 0;
        AddMaxEventTicks = 0;
        InjuredGetShield = 0;
        AddElectricKniefTimes = 0;
        AddShieldTimes = 0;
        IsSpecialLevelModel = false;
        // A new role starts at level 1, which is at or below 51, so IsFreePower is true for it
        // whatever the statistics service reports.
        level = 1;
        exp = 0;
        // TaskTreeCurOpenLevel also starts at 1 rather than 0.
        TaskTreeCurOpenLevel = 1;
    }

    private bool _IsNoINSTLlADs;
    /// <summary>
    /// A stored flag with no deadline: it stays as set until assigned again, unlike the
    /// time-limited flags below.
    /// </summary>
    public bool IsNoINSTLlADs
    {
        get
        {
            if (!_md5_IsNoINSTLlADs.Equals(MD5Ex.encrypt(_IsNoINSTLlADs)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _IsNoINSTLlADs;
        }
        set
        {
            _IsNoINSTLlADs = value;
            _md5_IsNoINSTLlADs = MD5Ex.encrypt(_IsNoINSTLlADs);
        }
    }

    /// <summary>
    /// Derived on each read and never stored, so it carries no digest of its own; its inputs,
    /// IsFreePowerDeletTime and isInfinitePowerForTest, are checked when they are read.
    /// </summary>
    public bool isInfinitePower
    {
        get
        {
            // Any positive deadline takes priority, so the test flag is consulted only when the
            // deadline is zero or negative; an expired deadline gives false even when
            // isInfinitePowerForTest is true.
            if (IsFreePowerDeletTime > 0)
            {
                // Inclusive comparison: with a deadline of 1000 ticks, a current value of 1000
                // still gives true and 1001 gives false. The deadline must be stored in the same
                // units as UnbiasedTime.Instance.Now().Ticks.
                return UnbiasedTime.Instance.Now().Ticks <= IsFreePowerDeletTime;
            }
            else if (isInfinitePowerForTest)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 补充金币无广告
    /// </summary>
    public bool IsINNoADsInFreecoin
    {
        // Same order as isInfinitePower: a positive IsINNoADsInFreecoinDeletTime decides alone by
        // comparing against the current ticks, and IsINNoADsInFreecoinForTest matters only when
        // that deadline is not positive.
        get
        {
            if (IsINNoADsInFreecoinDeletTime > 0)
            {
                return UnbiasedTime.Instance.Now().Ticks <= IsINNoADsInFreecoinDeletTime;
            }
            else if (IsINNoADsInFreecoinForTest)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 补充3倍金币无广告
    /// </summary>
    public bool IsINTripleInFreecoin
    {
        // Reads IsTripleInFreecoinDeletTime first and IsINTripleInFreecoinForTest only when that
        // deadline is zero or negative.
        get
        {
            if (IsTripleInFreecoinDeletTime > 0)
            {
                return UnbiasedTime.Instance.Now().Ticks <= IsTripleInFreecoinDeletTime;
            }
            else if (IsINTripleInFreecoinForTest)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 月卡
    /// </summary>
    public bool IsSubscription_Type0
    {
        // Valid while the current ticks are at or before subscription_type0DeletTime; once that
        // deadline is positive, IsSubscription_typeForTest cannot extend it.
        get
        {
            if (subscription_type0DeletTime > 0)
            {
                return UnbiasedTime.Instance.Now().Ticks <= subscription_type0DeletTime;
            }
            else if (IsSubscription_typeForTest)
            {
                return true;
            }
            return false;
        }
    }

    private bool _IsINNoADsInFreecoinForTest;
    /// <summary>
    /// Consulted only by IsINNoADsInFreecoin and only while IsINNoADsInFreecoinDeletTime is not
    /// positive.
    /// </summary>
    public bool IsINNoADsInFreecoinForTest
    {
        get
        {
            if (!_md5_IsINNoADsInFreecoinForTest.Equals(MD5Ex.encrypt(_IsINNoADsInFreecoinForTest)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _IsINNoADsInFreecoinForTest;
        }
        set
        {
            _IsINNoADsInFreecoinForTest = value;
            _md5_IsINNoADsInFreecoinForTest = MD5Ex.encrypt(_IsINNoADsInFreecoinForTest);
        }
    }

    private bool _IsINTripleInFreecoinForTest;
    /// <summary>
    /// Consulted only by IsINTripleInFreecoin, and only while IsTripleInFreecoinDeletTime is not
    /// positive.
    /// </summary>
    public bool IsINTripleInFreecoinForTest
    {
        get
        {
            if (!_md5_IsINTripleInFreecoinForTest.Equals(MD5Ex.encrypt(_IsINTripleInFreecoinForTest)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _IsINTripleInFreecoinForTest;
        }
        set
        {
            _IsINTripleInFreecoinForTest = value;
            _md5_IsINTripleInFreecoinForTest = MD5Ex.encrypt(_IsINTripleInFreecoinForTest);
        }
    }

    private bool _IsINNoADsRebirthForTest;
    /// <summary>
    /// Consulted only by IsINNoADsRebirth when IsINNoADsRebirthDeletTime is not positive.
    /// </summary>
    public bool IsINNoADsRebirthForTest
    {
            get
            {
                if (!_md5_IsINNoADsRebirthForTest.Equals(MD5Ex.encrypt(_IsINNoADsRebirthForTest)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsINNoADsRebirthForTest;
            }
            set
            {
                _IsINNoADsRebirthForTest = value;
                _md5_IsINNoADsRebirthForTest = MD5Ex.encrypt(_IsINNoADsRebirthForTest);
            }
        }

    private bool _isInfinitePowerForTest;
    /// <summary>
    /// Consulted only by isInfinitePower, when IsFreePowerDeletTime is not positive; through that
    /// property it also feeds IsFreePower.
    /// </summary>
    public bool isInfinitePowerForTest
    {
            get
            {
                if (!_md5_isInfinitePowerForTest.Equals(MD5Ex.encrypt(_isInfinitePowerForTest)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _isInfinitePowerForTest;
            }
            set
            {
                _isInfinitePowerForTest = value;
                _md5_isInfinitePowerForTest = MD5Ex.encrypt(_isInfinitePowerForTest);
            }
        }


    /// <summary>
    /// 补充1血无CD
    /// </summary>
    public bool IsINNoADsRebirth
    {
        // Same order as the other time-limited flags: a positive IsINNoADsRebirthDeletTime is
        // compared with the current ticks, otherwise IsINNoADsRebirthForTest decides.
        get
        {
            if (IsINNoADsRebirthDeletTime > 0)
            {
                return UnbiasedTime.Instance.Now().Ticks <= IsINNoADsRebirthDeletTime;
            }
            else if (IsINNoADsRebirthForTest)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// True when any one of three conditions holds: a low level, active infinite power, or a small
    /// recorded maximum for the "NORMALTRAVEL" key.
    /// </summary>
    public bool IsFreePower
    {
        get
        {
            // Evaluated left to right with short-circuiting, so the statistics service is queried
            // only when level is above 51 and isInfinitePower is false. For example, level 60 with
            // no infinite power and a maximum of 3 gives true, and a maximum of 4 gives false.
            // Reading level here can throw if its digest fails.
            return level <= 51 || this.isInfinitePower || JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL") < 4;
        }
    }

    private long _IsFreePowerDeletTime;
    /// <summary>
    /// Deadline in UnbiasedTime ticks for isInfinitePower; zero or any negative value means no
    /// deadline, and then the test flag applies.
    /// </summary>
    public long IsFreePowerDeletTime
    {
            get
            {
                if (!_md5_IsFreePowerDeletTime.Equals(MD5Ex.encrypt(_IsFreePowerDeletTime)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsFreePowerDeletTime;
            }
            set
            {
                _IsFreePowerDeletTime = value;
                _md5_IsFreePowerDeletTime = MD5Ex.encrypt(_IsFreePowerDeletTime);
            }
        }

    private long _IsINNoADsRebirthDeletTime;
    /// <summary>
    /// Deadline for IsINNoADsRebirth, compared inclusively with UnbiasedTime ticks; a non-positive
    /// value hands the decision to IsINNoADsRebirthForTest.
    /// </summary>
    public long IsINNoADsRebirthDeletTime
    {
            get
            {
                if (!_md5_IsINNoADsRebirthDeletTime.Equals(MD5Ex.encrypt(_IsINNoADsRebirthDeletTime)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsINNoADsRebirthDeletTime;
            }
            set
            {
                _IsINNoADsRebirthDeletTime = value;
                _md5_IsINNoADsRebirthDeletTime = MD5Ex.encrypt(_IsINNoADsRebirthDeletTime);
            }
        }

    private long _IsINNoADsInFreecoinDeletTime;
    /// <summary>
    /// Deadline for IsINNoADsInFreecoin; the constructor sets it to 0, so that flag starts out
    /// governed by its test switch.
    /// </summary>
    public long IsINNoADsInFreecoinDeletTime
    {
            get
            {
                if (!_md5_IsINNoADsInFreecoinDeletTime.Equals(MD5Ex.encrypt(_IsINNoADsInFreecoinDeletTime)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsINNoADsInFreecoinDeletTime;
            }
            set
            {
                _IsINNoADsInFreecoinDeletTime = value;
                _md5_IsINNoADsInFreecoinDeletTime = MD5Ex.encrypt(_IsINNoADsInFreecoinDeletTime);
            }
        }

    private long _IsTripleInFreecoinDeletTime;
    /// <summary>
    /// Deadline for IsINTripleInFreecoin; once it is set positive and the time passes, the flag
    /// stays false until the deadline is moved again.
    /// </summary>
    public long IsTripleInFreecoinDeletTime
    {
            get
            {
                if (!_md5_IsTripleInFreecoinDeletTime.Equals(MD5Ex.encrypt(_IsTripleInFreecoinDeletTime)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsTripleInFreecoinDeletTime;
            }
            set
            {
                _IsTripleInFreecoinDeletTime = value;
                _md5_IsTripleInFreecoinDeletTime = MD5Ex.encrypt(_IsTripleInFreecoinDeletTime);
            }
        }

    private long _subscription_type0DeletTime;
    /// <summary>
    /// Deadline for IsSubscription_Type0; stored as long so that full tick values fit without
    /// truncation.
    /// </summary>
    public long subscription_type0DeletTime
    {
            get
            {
                if (!_md5_subscription_type0DeletTime.Equals(MD5Ex.encrypt(_subscription_type0DeletTime)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _subscription_type0DeletTime;
            }
            set
            {
                _subscription_type0DeletTime = value;
                _md5_subscription_type0DeletTime = MD5Ex.encrypt(_subscription_type0DeletTime);
            }
        }

    private bool _IsSubscription_typeForTest;
    /// <summary>
    /// Consulted only by IsSubscription_Type0 while subscription_type0DeletTime is not positive.
    /// </summary>
    public bool IsSubscription_typeForTest
    {
            get
            {
                if (!_md5_IsSubscription_typeForTest.Equals(MD5Ex.encrypt(_IsSubscription_typeForTest)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsSubscription_typeForTest;
            }
            set
            {
                _IsSubscription_typeForTest = value;
                _md5_IsSubscription_typeForTest = MD5Ex.encrypt(_IsSubscription_typeForTest);
            }
        }

    private int _lastLvfGift;
    /// <summary>
    /// Checked int starting at 0; this class only stores and verifies it and never compares it with
    /// level.
    /// </summary>
    public int lastLvfGift
    {
            get
            {
                if (!_md5_lastLvfGift.Equals(MD5Ex.encrypt(_lastLvfGift)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _lastLvfGift;
            }
            set
            {
                _lastLvfGift = value;
                _md5_lastLvfGift = MD5Ex.encrypt(_lastLvfGift);
            }
        }

    private int _AddFreeCoinBuff;
    /// <summary>
    /// Checked int buff starting at 0; no code here reads it, so its meaning is up to its callers.
    /// </summary>
    public int AddFreeCoinBuff
    {
            get
            {
                if (!_md5_AddFreeCoinBuff.Equals(MD5Ex.encrypt(_AddFreeCoinBuff)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddFreeCoinBuff;
            }
            set
            {
                _AddFreeCoinBuff = value;
                _md5_AddFreeCoinBuff = MD5Ex.encrypt(_AddFreeCoinBuff);
            }
        }

    private int _AddGetNurseBoxGailvBuff;
    /// <summary>
    /// Checked int starting at 0; any int is accepted, with no clamping to a probability range.
    /// </summary>
    public int AddGetNurseBoxGailvBuff
        {
            get
            {
                if (!_md5_AddGetNurseBoxGailvBuff.Equals(MD5Ex.encrypt(_AddGetNurseBoxGailvBuff)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddGetNurseBoxGailvBuff;
            }
            set
            {
                _AddGetNurseBoxGailvBuff = value;
                _md5_AddGetNurseBoxGailvBuff = MD5Ex.encrypt(_AddGetNurseBoxGailvBuff);
            }
        }

    private int _SummerBoxGailvMultiplier;
    /// <summary>
    /// Stored independently of ChristmasBoxGailvMultiplier; both start at 0, and no code here
    /// combines them.
    /// </summary>
    public int SummerBoxGailvMultiplier
        {
            get
            {
                if (!_md5_SummerBoxGailvMultiplier.Equals(MD5Ex.encrypt(_SummerBoxGailvMultiplier)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _SummerBoxGailvMultiplier;
            }
            set
            {
                _SummerBoxGailvMultiplier = value;
                _md5_SummerBoxGailvMultiplier = MD5Ex.encrypt(_SummerBoxGailvMultiplier);
            }
        }

    private int _ChristmasBoxGailvMultiplier;
    /// <summary>
    /// Checked int multiplier starting at 0, with no bounds enforced by the setter.
    /// </summary>
    public int ChristmasBoxGailvMultiplier
        {
            get
            {
                if (!_md5_ChristmasBoxGailvMultiplier.Equals(MD5Ex.encrypt(_ChristmasBoxGailvMultiplier)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _ChristmasBoxGailvMultiplier;
            }
            set
            {
                _ChristmasBoxGailvMultiplier = value;
                _md5_ChristmasBoxGailvMultiplier = MD5Ex.encrypt(_ChristmasBoxGailvMultiplier);
            }
        }

    private int _AddZhanChangCoinBuff;
    /// <summary>
    /// Checked int starting at 0; separate from AddZhanChangGemBuff, which has its own digest.
    /// </summary>
    public int AddZhanChangCoinBuff
    {
            get
            {
                if (!_md5_AddZhanChangCoinBuff.Equals(MD5Ex.encrypt(_AddZhanChangCoinBuff)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddZhanChangCoinBuff;
            }
            set
            {
                _AddZhanChangCoinBuff = value;
                _md5_AddZhanChangCoinBuff = MD5Ex.encrypt(_AddZhanChangCoinBuff);
            }
        }

    private int _AddZhanChangGemBuff;
    /// <summary>
    /// Checked int starting at 0, verified on every read like the others.
    /// </summary>
    public int AddZhanChangGemBuff
    {
            get
            {
                if (!_md5_AddZhanChangGemBuff.Equals(MD5Ex.encrypt(_AddZhanChangGemBuff)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddZhanChangGemBuff;
            }
            set
            {
                _AddZhanChangGemBuff = value;
                _md5_AddZhanChangGemBuff = MD5Ex.encrypt(_AddZhanChangGemBuff);
            }
        }

    private bool _PreBuffAddATKNoADS;
    /// <summary>
    /// Stored flag starting false; unlike the time-limited flags it has no deadline or test
    /// counterpart.
    /// </summary>
    public bool PreBuffAddATKNoADS
    {
            get
            {
                if (!_md5_PreBuffAddATKNoADS.Equals(MD5Ex.encrypt(_PreBuffAddATKNoADS)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _PreBuffAddATKNoADS;
            }
            set
            {
                _PreBuffAddATKNoADS = value;
                _md5_PreBuffAddATKNoADS = MD5Ex.encrypt(_PreBuffAddATKNoADS);
            }
        }

    private int _XiXueOneBloodGailv;
    /// <summary>
    /// Checked int starting at 0; the setter accepts any value.
    /// </summary>
    public int XiXueOneBloodGailv
        {
        get
        {
                if (!_md5_XiXueOneBloodGailv.Equals(MD5Ex.encrypt(_XiXueOneBloodGailv)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _XiXueOneBloodGailv;
            }
        set
        {
                _XiXueOneBloodGailv = value;
                _md5_XiXueOneBloodGailv = MD5Ex.encrypt(_XiXueOneBloodGailv);
            }
        }

    private bool _IsGameOver3timeRewardNoAD;
    /// <summary>
    /// Stored flag starting false, with no expiry.
    /// </summary>
    public bool IsGameOver3timeRewardNoAD
        {
        get
        {
                if (!_md5_IsGameOver3timeRewardNoAD.Equals(MD5Ex.encrypt(_IsGameOver3timeRewardNoAD)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsGameOver3timeRewardNoAD;
            }
        set
        {
                _IsGameOver3timeRewardNoAD = value;
                _md5_IsGameOver3timeRewardNoAD = MD5Ex.encrypt(_IsGameOver3timeRewardNoAD);
            }
        }

    private bool _IsSpecialLevelModel;
    /// <summary>
    /// Stored flag starting false; nothing in this class reads it.
    /// </summary>
    public bool IsSpecialLevelModel
    {
            get
            {
                if (!_md5_IsSpecialLevelModel.Equals(MD5Ex.encrypt(_IsSpecialLevelModel)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _IsSpecialLevelModel;
            }
            set
            {
                _IsSpecialLevelModel = value;
                _md5_IsSpecialLevelModel = MD5Ex.encrypt(_IsSpecialLevelModel);
            }
        }

    private int _AddMaxEventTicks;
    /// <summary>
    /// Checked int starting at 0; this class does not apply it to any tick value.
    /// </summary>
    public int AddMaxEventTicks
    {
            get
            {
                if (!_md5_AddMaxEventTicks.Equals(MD5Ex.encrypt(_AddMaxEventTicks)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddMaxEventTicks;
            }
            set
            {
                _AddMaxEventTicks = value;
                _md5_AddMaxEventTicks = MD5Ex.encrypt(_AddMaxEventTicks);
            }
        }

    private int _InjuredGetShield;
    /// <summary>
    /// Checked int starting at 0.
    /// </summary>
    public int InjuredGetShield
    {
            get
            {
                if (!_md5_InjuredGetShield.Equals(MD5Ex.encrypt(_InjuredGetShield)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _InjuredGetShield;
            }
            set
            {
                _InjuredGetShield = value;
                _md5_InjuredGetShield = MD5Ex.encrypt(_InjuredGetShield);
            }
        }

    private int _AddElectricKniefTimes;
    /// <summary>
    /// Checked int starting at 0; negatives are accepted.
    /// </summary>
    public int AddElectricKniefTimes
    {
            get
            {
                if (!_md5_AddElectricKniefTimes.Equals(MD5Ex.encrypt(_AddElectricKniefTimes)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddElectricKniefTimes;
            }
            set
            {
                _AddElectricKniefTimes = value;
                _md5_AddElectricKniefTimes = MD5Ex.encrypt(_AddElectricKniefTimes);
            }
        }

    private int _AddShieldTimes;
    /// <summary>
    /// Checked int starting at 0, independent of InjuredGetShield.
    /// </summary>
    public int AddShieldTimes
    {
            get
            {
                if (!_md5_AddShieldTimes.Equals(MD5Ex.encrypt(_AddShieldTimes)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _AddShieldTimes;
            }
            set
            {
                _AddShieldTimes = value;
                _md5_AddShieldTimes = MD5Ex.encrypt(_AddShieldTimes);
            }
        }

    private int _TaskTreeCurOpenLevel;
    /// <summary>
    /// Starts at 1 from the constructor; the setter does not enforce a minimum.
    /// </summary>
    public int TaskTreeCurOpenLevel
    {
            get
            {
                if (!_md5_TaskTreeCurOpenLevel.Equals(MD5Ex.encrypt(_TaskTreeCurOpenLevel)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _TaskTreeCurOpenLevel;
            }
            set
            {
                _TaskTreeCurOpenLevel = value;
                _md5_TaskTreeCurOpenLevel = MD5Ex.encrypt(_TaskTreeCurOpenLevel);
            }
        }

    private string _FeverAddATKBuff;
    /// <summary>
    /// A string rather than a number, filled by the constructor from FaLaoHuHang.JiaFaLao(2);
    /// whatever it is assigned later is checked the same way.
    /// </summary>
    public string FeverAddATKBuff
        {
            get
            {
                if (!_md5_FeverAddATKBuff.Equals(MD5Ex.encrypt(_FeverAddATKBuff)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _FeverAddATKBuff;
            }
            set
            {
                _FeverAddATKBuff = value;
                _md5_FeverAddATKBuff = MD5Ex.encrypt(_FeverAddATKBuff);
            }
        }


    private string _HuGanAddBlood;
    /// <summary>
    /// String filled by the constructor from FaLaoHuHang.JiaFaLao(0), with the same checked-setter
    /// behaviour as FeverAddATKBuff.
    /// </summary>
    public string HuGanAddBlood
        {
            get
            {
                if (!_md5_HuGanAddBlood.Equals(MD5Ex.encrypt(_HuGanAddBlood)))
                {
                    throw new System.Exception("== memory is changed,内存被修改了 ==");
                }
                return _HuGanAddBlood;
            }
            set
            {
                _HuGanAddBlood = value;
                _md5_HuGanAddBlood = MD5Ex.encrypt(_HuGanAddBlood);
            }
        }

    /// <summary>
    /// One digest field per checked property, each holding the last MD5Ex.encrypt result that the
    /// setter stored. Their initializers run before the constructor body, which then overwrites
    /// every one it assigns; the skinIds and cur* digests keep the initializer until those ids are
    /// first set.
    /// </summary>
    private string _md5_RoleDetailDatalevel = "";
    private string _md5_RoleDetailDataexp = "";
    private string _md5_RoleDetailDataskinIds = "";
    private string _md5_RoleDetailDatacurSkinId = "";
    private string _md5_RoleDetailDatacurEyeGoodsListId = "";
    private string _md5_RoleDetailDatacurEye2GoodsListId = "";
    private string _md5_RoleDetailDatacurMouthGoodsListId = "";
    private string _md5_RoleDetailDatacurEyeShadowGoodsListId = "";
    private string _md5_IsNoINSTLlADs = "";
    private string _md5_IsINNoADsInFreecoinForTest = "";
    private string _md5_IsINTripleInFreecoinForTest = "";
    private string _md5_IsINNoADsRebirthForTest = "";
    private string _md5_isInfinitePowerForTest = "";
    private string _md5_IsFreePowerDeletTime = "";
    private string _md5_IsINNoADsRebirthDeletTime = "";
    private string _md5_IsINNoADsInFreecoinDeletTime = "";
    private string _md5_IsTripleInFreecoinDeletTime = "";
    private string _md5_subscription_type0DeletTime = "";
    private string _md5_IsSubscription_typeForTest = "";
    private string _md5_lastLvfGift = "";
    private string _md5_AddFreeCoinBuff = "";
    private string _md5_AddGetNurseBoxGailvBuff = "";
    private string _md5_SummerBoxGailvMultiplier = "";
    private string _md5_ChristmasBoxGailvMultiplier = "";
    private string _md5_AddZhanChangCoinBuff = "";
    private string _md5_AddZhanChangGemBuff = "";
    private string _md5_PreBuffAddATKNoADS = "";
    private string _md5_XiXueOneBloodGailv = "";
    private string _md5_IsGameOver3timeRewardNoAD = "";
    private string _md5_IsSpecialLevelModel = "";
    private string _md5_AddMaxEventTicks = "";
    private string _md5_InjuredGetShield = "";
    private string _md5_AddElectricKniefTimes = "";
    private string _md5_AddShieldTimes = "";
    private string _md5_TaskTreeCurOpenLevel = "";
    private string _md5_FeverAddATKBuff = "";
    private string _md5_HuGanAddBlood = "";

}
