/*
 * Holds the holiday boss event's configuration records and two pooled view components, one for a
 * bomb attack and one for a reward drop. Several numeric config values and one string sit behind
 * properties that keep an XOR-masked copy plus an MD5Ex.encrypt digest, and each read rechecks the
 * digest and throws if it no longer matches. HolidayBossBombToolData wraps one bomb config and
 * picks which of its three damage values applies from the KeZhiStatus that
 * HolidayBossServiceManager.KeZhiGuanXiLian returns for a boss property.
 * HolidayBossAttackAnimation is set up, then started, fires a one-shot boom callback during its
 * clip and returns its bomb and itself to ObjectPool. HolidayBossDiaoLuoItemAnimation rotates
 * through drop clips and reports stored before/after values when one finishes.
 */
using Core.Kernel.Cipher;
using Newtonsoft.Json;
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

#region bossConfig
public class HolidayBossBombToolConfig
{
    public string ID;//   炸弹ID
    public string ToolGoodsID;//   道具GoodsID
    public BossProperty Property;//   属性倾向
    /// <summary>
    /// A random mask, redrawn on every set; _Atk_Low stores value XOR mask and _md5_Atk_Low a
    /// digest of that masked field, so no field holds the plain number.
    /// </summary>
    private int _addr_Atk_Low;
    private int _Atk_Low;
    private string _md5_Atk_Low = "";
    public int Atk_Low//   不可以被克制时造成的伤害
    {
        get
        {
            // Recomputes the digest of the masked field and compares it with the one saved by the
            // setter, so writing _Atk_Low without going through the setter makes the next read
            // throw.
            if (!_md5_Atk_Low.Equals(MD5Ex.encrypt(_Atk_Low))) { throw new Exception("== memory is changed,内存被修改了 =="); }
            return _Atk_Low ^ _addr_Atk_Low;
        }
        set
        {
            // Range with int arguments excludes the upper bound, so the mask is 0 to 65534.
            // Example: setting 100 with mask 7 stores 99, and the getter returns 99 ^ 7 = 100.
            _addr_Atk_Low = UnityEngine.Random.Range(0, 65535);
            _Atk_Low = value ^ _addr_Atk_Low;
            // The digest must be taken after the masked value is written, because the getter
            // checks the masked field, not the plain value.
            _md5_Atk_Low = MD5Ex.encrypt(_Atk_Low);
        }
    }
    private int _addr_Atk_Normal;
    private int _Atk_Normal;
    private string _md5_Atk_Normal = "";
    /// <summary>
    /// Same masked-and-digested storage as Atk_Low; Atk_Hight, AttackProbability and
    /// AttackRandomMax below repeat it field for field.
    /// </summary>
    public int Atk_Normal//   不克制不受克制状态下的伤害
    {
        get
        {
            if (!_md5_Atk_Normal.Equals(MD5Ex.encrypt(_Atk_Normal))) { throw new Exception("== memory is changed,内存被修改了 =="); }
            return _Atk_Normal ^ _addr_Atk_Normal;
        }
        set
        {
            _addr_Atk_Normal = UnityEngine.Random.Range(0, 65535);
            _Atk_Normal = value ^ _addr_Atk_Normal;
            _md5_Atk_Normal = MD5Ex.encrypt(_Atk_Normal);
        }
    }
    private int _addr_Atk_Hight;
    private int _Atk_Hight;
    private string _md5_Atk_Hight = "";
    public int Atk_Hight//   克制时造成的伤害
    {
        get
        {
            if (!_md5_Atk_Hight.Equals(MD5Ex.encrypt(_Atk_Hight))) { throw new Exception("== memory is changed,内存被修改了 =="); }
            return _Atk_Hight ^ _addr_Atk_Hight;
        }
        set
        {
            _addr_Atk_Hight = UnityEngine.Random.Range(0, 65535);
            _Atk_Hight = value ^ _addr_Atk_Hight;
            _md5_Atk_Hight = MD5Ex.encrypt(_Atk_Hight);
        }
    }
    public string AttackPrefabPath;//   爆炸时的工具动画路径
    private int _addr_AttackProbability;
    private int _AttackProbability;
    private string _md5_AttackProbability = "";
    public int AttackProbability//    攻击到boss后的 掉落的道具概率
    {
        get
        {
            if (!_md5_AttackProbability.Equals(MD5Ex.encrypt(_AttackProbability))) { throw new Exception("== memory is changed,内存被修改了 =="); }
            return _AttackProbability ^ _addr_AttackProbability;
        }
        set
        {
            _addr_AttackProbability = UnityEngine.Random.Range(0, 65535);
            _AttackProbability = value ^ _addr_AttackProbability;
            _md5_AttackProbability = MD5Ex.encrypt(_AttackProbability);
        }
    }
    private int _addr_AttackRandomMax;
    private int _AttackRandomMax;
    private string _md5_AttackRandomMax = "";
    public int AttackRandomMax//    攻击到boss后的 掉落的道具数量最大组
    {
        get
        {
            if (!_md5_AttackRandomMax.Equals(MD5Ex.encrypt(_AttackRandomMax))) { throw new Exception("== memory is changed,内存被修改了 =="); }
            return _AttackRandomMax ^ _addr_AttackRandomMax;
        }
        set
        {
            _addr_AttackRandomMax = UnityEngine.Random.Range(0, 65535);
            _AttackRandomMax = value ^ _addr_AttackRandomMax;
            _md5_AttackRandomMax = MD5Ex.encrypt(_AttackRandomMax);
        }
    }
    public string AttackChestName;//  攻击到boss后 掉落的道具使用的掉落奖池
    public ZhaDanLevel AttackBombType;//  掉落的道具A B C 类型 动画特效不一样
    public string AttackBombPath;
}
/// <summary>
/// Runtime view of one bomb config: forwards its fields read-only and adds the KeZhiStatus against
/// the current boss, which decides Damage.
/// </summary>
public class HolidayBossBombToolData
{
    HolidayBossBombToolConfig config;
    public HolidayBossBombToolData(HolidayBossBombToolConfig config)
    {
        this.config = config;
    }
    public int Damage
    {
        get
        {
            // KeZhi selects Atk_Hight, BeiKeZhi selects Atk_Low and any other status falls to
            // Atk_Normal. Each branch reads a guarded property, so a tampered value throws here
            // rather than returning a number.
            return curKeZhiStatus switch
            {
                KeZhiStatus.KeZhi => config.Atk_Hight,
                KeZhiStatus.BeiKeZhi => config.Atk_Low,
                _ => config.Atk_Normal,
            };
        }
    }
    public string ID => config.ID;
    public BossProperty Property => config.Property;
    public string AttackPrefabPath => config.AttackPrefabPath;
    public int AttackProbability => config.AttackProbability;
    public int AttackRandomMax => config.AttackRandomMax;
    public string AttackChestName => config.AttackChestName;
    public ZhaDanLevel AttackBombType => config.AttackBombType;
    public string AttackBombPath => config.AttackBombPath;

    /// <summary>
    /// Holds the enum's default value until RefreshKeZhiStatus is first called, so Damage taken
    /// before that uses whichever branch that default matches.
    /// </summary>
    KeZhiStatus curKeZhiStatus;
    /// <summary>
    /// Call whenever the boss property changes; the result depends on both the boss property and
    /// this bomb's own config.Property.
    /// </summary>
    public void RefreshKeZhiStatus(BossProperty bossProperty)
    {
        curKeZhiStatus = HolidayBossServiceManager.KeZhiGuanXiLian(bossProperty, config.Property);
    }
    public KeZhiStatus GetCurKeZhiStatus() { return curKeZhiStatus; }
}
public class HolidayBossConfig
{
    public int Index;
    public string BossMaxHp;                //  boss的血量
    public string GuDingProperty;           //  boss 决定属性
    public float LowRewardProbability;//  boss掉落道具的概率 1倍
    public float HightRewardProbability;
}
public class HolidayBossEventBaseConfig
{
    public string EventName;
    public string PrefabPath;
    public DateTime StartTime;
    public DateTime EndTime;
    public int BattleKeepDays;
    public GoodsInfo HuoBiGoodsId;
    public GoodsInfo ChestName;
    public string LuckyChestName;
    public string BoomToolTagName;
    public string ShuiBossPrefabName;
    public string HuoBossPrefabName;
    public string MuBossPrefabName;
    public string XuanBossPrefabName;
    public string GuideChestName;
    public Dictionary<string, JinxReward> GuideChestReward;
    public JinxReward LowHair;
    public JinxReward HightHair;

    //  重刺期开始时间开启时间 loginTime+rongCiQiStartDays*1day
    public int ChongCiQiStartDays;
}
public class HolidayBossRewardConfig
{
    public int ID;
    public int Cost;//  倍数对应战斗等材料
    public JinxReward Reward;  //  掉落奖励
    public bool IsBig;//  是否是大奖励（播放大奖励动画）
    public int LuckyGaiLv;//  掉落的特殊奖励概率，以万分比为单位
}
public class HolidayBossSaleConfig
{
    public int SaleID;
    public List<JinxReward> SaleRewards;
    public int HuoBiCount;
    public int Mu_ToolCount;
    public int Shui_ToolCount;
    public int Huo_ToolCount;
    public int Xuan_ToolCount;
    /// <summary>
    /// Unlike the int fields, the string is stored as is; only a digest of it is kept alongside,
    /// and every read recomputes it and throws on mismatch.
    /// </summary>
    private string _md5_RealMoneyID = "";
    private string _RealMoneyID;
    public string RealMoneyId
    {
        get
        {
            if (!_md5_RealMoneyID.Equals(MD5Ex.encrypt(_RealMoneyID))) { throw new Exception("== memory is changed,内存被修改了 =="); }
            return _RealMoneyID;
        }
        set
        {
            _RealMoneyID = value;
            _md5_RealMoneyID = MD5Ex.encrypt(_RealMoneyID);
        }
    }
    public int BuyLimintTimes;
    public int LimitTime;
}

#endregion
#region AnimationControll
/// <summary>
/// Plays one bomb flight: the caller sets angle, position, effect tier, damage text and the boom
/// callback, builds the bomb from the pool, then calls StartAttackAnimation.
/// </summary>
public class HolidayBossAttackAnimation : ViewBase
{
    [SerializeField] private AnimationEventControl attackAnima;
    [SerializeField] private GameObject GobjKouXueN;
    [SerializeField] private GameObject GobjKouXueBeiKe;
    [SerializeField] private GameObject GobjKouXueKeZhi;
    [SerializeField] private UILabel LabKouXueN;
    [SerializeField] private UILabel LabKouXueBeiKe;
    [SerializeField] private UILabel LabKouXueKeZhi;
    [SerializeField] private Transform gobjBombPaPa;

    [SerializeField] private GameObject HightEffect;
    [SerializeField] private GameObject MidEffect;
    [SerializeField] private GameObject LowEffect;

    [Header("需要控制颜色的Particle")]
    [SerializeField, CustomLabel("A级Particle")] private List<ParticleSystem> A_particles;
    [SerializeField, CustomLabel("B级Particle")] private List<ParticleSystem> B_particles;
    [SerializeField, CustomLabel("C级Particle")] private List<ParticleSystem> C_particles;
    [Header("需要控制颜色的烟雾")]
    [SerializeField, CustomLabel("A级烟雾")] private ParticleSystem A_YanWu;
    [SerializeField, CustomLabel("B级烟雾")] private ParticleSystem B_YanWu;
    [SerializeField, CustomLabel("C级烟雾")] private ParticleSystem C_YanWu;

    /// <summary>
    /// Each boss property has one particle colour and one smoke colour; SetNeedShowBombEffect picks
    /// a pair from these.
    /// </summary>
    Color32 Mu_Color = new Color32(255, 223, 0, 255);
    Color32 Shui_Color = new Color32(0, 126, 255, 255);
    Color32 Huo_Color = new Color32(255, 29, 98, 255);
    Color32 Xuan_Color = new Color32(202, 198, 146, 255);
    Color32 Mu_YanWuColor = new Color32(35, 221, 0, 255);
    Color32 Shui_YanWuColor = new Color32(0, 176, 255, 255);
    Color32 Huo_YanWuColor = new Color32(255, 35, 0, 255);
    Color32 Xuan_YanWuColor = new Color32(255, 249, 177, 255);

    Action<HolidayBossViewMode.AttackPrefabConfig> mOnToolBoom;
    GameObject mBomb;
    const string mClipName = "NianShouZhaDanFlay";

    ZhaDanLevel CurPaoZhuPinJie;
    HolidayBossViewMode.AttackPrefabConfig queue_apc;

    AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    protected override void DoInitialize()
    {
        // Binds two events to the same clip: OnToolBoom with 0.3f and OnFinishAnima with -1, so
        // the boom callback and the self-return are both driven by playback of mClipName.
        attackAnima.IniteAnimaitonEvent(OnToolBoom, mClipName, 0.3f);
        attackAnima.IniteAnimaitonEvent(OnFinishAnima, mClipName, -1);
    }
    /// <summary>
    /// 设置小球的角度
    /// </summary>
    /// <param name="vector"></param>
    public void SetJiaoDu(Vector3 vector)
    {
        attackAnima.transform.localEulerAngles = vector;
    }
    public void Setpos(Vector3 vector)
    {
        attackAnima.transform.localPosition = vector;
    }
    /// <summary>
    /// The level is stored in CurPaoZhuPinJie as well, because OnToolBoom later uses it to choose
    /// how the boom sound is played.
    /// </summary>
    public void SetNeedShowBombEffect(ZhaDanLevel level, BossProperty property)
    {
        Color32 particleColor;
        Color32 YanWuColor;
        CurPaoZhuPinJie = level;
        switch (property)
        {
            case BossProperty.Wood:
                particleColor = Mu_Color;
                YanWuColor = Mu_YanWuColor;
                break;
            case BossProperty.Water:
                particleColor = Shui_Color;
                YanWuColor = Shui_YanWuColor;
                break;
            case BossProperty.Fire:
                particleColor = Huo_Color;
                YanWuColor = Huo_YanWuColor;
                break;
            case BossProperty.Xuan:
                particleColor = Xuan_Color;
                YanWuColor = Xuan_YanWuColor;
                break;
            // Any property other than the four listed gets the Wood colour pair.
            default:
                particleColor = Mu_Color;
                YanWuColor = Mu_YanWuColor;
                break;
        }
        // Only the chosen tier's effect object is shown and only its particle list and smoke are
        // tinted; a level other than A, B or C changes neither visibility nor colour.
        switch (level)
        {
            case ZhaDanLevel.A:
                HightEffect.SetActiveEx(true);
                MidEffect.SetActiveEx(false);
                LowEffect.SetActiveEx(false);
                for (int i = 0, count = A_particles.Count; i < count; i++)
                {
                    A_particles[i].SetStartColorEx(particleColor);
                }
                A_YanWu.SetStartColorEx(YanWuColor);
                break;
            case ZhaDanLevel.B:
                HightEffect.SetActiveEx(false);
                MidEffect.SetActiveEx(true);
                LowEffect.SetActiveEx(false);
                for (int i = 0, count = B_particles.Count; i < count; i++)
                {
                    B_particles[i].SetStartColorEx(particleColor);
                }
                B_YanWu.SetStartColorEx(YanWuColor);
                break;
            case ZhaDanLevel.C:
                HightEffect.SetActiveEx(false);
                MidEffect.SetActiveEx(false);
                LowEffect.SetActiveEx(true);
                for (int i = 0, count = C_particles.Count; i < count; i++)
                {
                    C_particles[i].SetStartColorEx(particleColor);
                }
                C_YanWu.SetStartColorEx(YanWuColor);
                break;
        }
    }
    /// <summary>
    /// The config is stored here and passed to the callback when the boom event fires, not when
    /// this is called.
    /// </summary>
    public void SetOnToolBoomCallBack(Action<HolidayBossViewMode.AttackPrefabConfig> onToolBoom, HolidayBossViewMode.AttackPrefabConfig queue_apc)
    {
        this.queue_apc = queue_apc;
        mOnToolBoom = onToolBoom;
    }
    public void SetDamage(int damage, KeZhiStatus KeZhiType)
    {
        // Shows exactly one damage object for None, BeiKeZhi or KeZhi; for any other status all
        // three are hidden and no label text is set.
        GobjKouXueN.SetActive(KeZhiType == KeZhiStatus.None);
        GobjKouXueBeiKe.SetActive(KeZhiType == KeZhiStatus.BeiKeZhi);
        GobjKouXueKeZhi.SetActive(KeZhiType == KeZhiStatus.KeZhi);
        switch (KeZhiType)
        {
            case KeZhiStatus.None:
                // Damage is shown with a leading minus, e.g. 120 becomes "-120".
                LabKouXueN.text = "-" + damage.ToString();
                break;
            case KeZhiStatus.KeZhi:
                LabKouXueKeZhi.text = "-" + damage.ToString();
                break;
            case KeZhiStatus.BeiKeZhi:
                LabKouXueBeiKe.text = "-" + damage.ToString();
                break;
            default:
                break;
        }
    }
    public void StartAttackAnimation()
    {
        attackAnima.Play(mClipName);
        mAudioService.PlayYinXiao("BombFly");
    }
    public void OnToolBoom()
    {
        // The callback is cleared after its first call, so each SetOnToolBoomCallBack yields at
        // most one invocation even if the event fires again.
        if (mOnToolBoom != null)
        {
            mOnToolBoom.Invoke(queue_apc);
            mOnToolBoom = null;
        }
        // Tier A plays the sound with one argument; B and C pass 0.75f and 0.5f as the second
        // argument. Other levels play no sound.
        switch (CurPaoZhuPinJie)
        {
            case ZhaDanLevel.A:
                mAudioService.PlayYinXiao("JokerBomb");
                break;
            case ZhaDanLevel.B:
                mAudioService.PlayYinXiao("JokerBomb", 0.75f);
                break;
            case ZhaDanLevel.C:
                mAudioService.PlayYinXiao("JokerBomb", 0.5f);
                break;
        }
        // Returns the bomb object to the pool at boom time, while this component itself stays
        // until OnFinishAnima.
        ResetSelf();
    }
    public void BuildBomb(string path)
    {
        // The pool hands the object over through a callback; mBomb is set and parented under
        // gobjBombPaPa, with position, rotation and scale reset and its layer matched to this
        // view, only when that callback runs.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(path, (gobj) =>
        {
            mBomb = gobj;
            mBomb.transform.parent = gobjBombPaPa;
            mBomb.transform.localPosition = Vector3.zero;
            mBomb.transform.localEulerAngles = Vector3.zero;
            mBomb.transform.localScale = Vector3.one;
            mBomb.SetLayerEx(gameObject.layer);
        });
    }
    void ResetSelf()
    {
        ObjectPool.DefaultObjectPool.returnObjectToPool(mBomb);
    }
    public void OnFinishAnima()
    {
        // Returns this whole attack view to the pool, using the delayed variant, once the clip's
        // final event fires.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(gameObject);
    }
}
/// <summary>
/// Plays one reward pop-up: SetAttackRewardUI fills icon and count, SetOnFinishDongHua stores a
/// callback with two values, and PlayDiaoLuoDongHua starts a clip whose end returns the view to the
/// pool.
/// </summary>
public class HolidayBossDiaoLuoItemAnimation : ViewBase
{
    [SerializeField] private AnimationEventControl RewardDiaoLuoEventContral;
    [SerializeField] private JinxRewardUIBase rewardUI; // 道具UI
    [SerializeField] private UILabel rewardCount; // 道具数量
    [SerializeField] private List<string> DiaoLuoDongHua;//  道具的动画名称
    /// <summary>
    /// Static, so the clip index is shared by every instance: the first play picks it at random and
    /// each later play moves on by one.
    /// </summary>
    static int mLastDiaoLuoDongHua = -1;
    Action<int ,int> mOnFinishDongHua;

    int BeforeDiaoLuo;
    int AfterDiaoLuo;
    protected override void DoInitialize()
    {
        // Every clip name gets OnFinishAnima bound, so whichever clip is chosen ends by recycling
        // this view.
        for (int i = 0; i < DiaoLuoDongHua.Count; i++)
        {
            RewardDiaoLuoEventContral.IniteAnimaitonEvent(OnFinishAnima, DiaoLuoDongHua[i]);
        }
    }
    public void SetAttackRewardUI(JinxReward reward)
    {
        rewardUI.SetRewardItem(reward, true);
        rewardCount.text = "+" + reward.rewardCount.ToString();
    }
    /// <summary>
    /// DiaoLuoDongHua must hold at least one name, since the chosen index is used to read it
    /// directly.
    /// </summary>
    public void PlayDiaoLuoDongHua()
    {
        if (mLastDiaoLuoDongHua < 0)
        {
            mLastDiaoLuoDongHua = UnityEngine.Random.Range(0, DiaoLuoDongHua.Count);
        }
        else
        {
            mLastDiaoLuoDongHua++;
            // Wraps past the end. Example: with 3 clips and last index 2, the index becomes 3 and
            // then 0.
            if (mLastDiaoLuoDongHua >= DiaoLuoDongHua.Count)
            {
                mLastDiaoLuoDongHua -= DiaoLuoDongHua.Count;
            }
        }
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYinXiao("SFX_pick_up_coin");
        RewardDiaoLuoEventContral.Play(DiaoLuoDongHua[mLastDiaoLuoDongHua]);
    }
    public void OnFinishAnima()
    {
        // The delayed pool return is requested before the callback runs, and the callback gets the
        // before/after values stored by SetOnFinishDongHua.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(gameObject);
        mOnFinishDongHua?.Invoke(BeforeDiaoLuo, AfterDiaoLuo);
    }
    public void RecycleSelf()
    {
        // Immediate return, with no callback, unlike OnFinishAnima.
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
    public void SetOnFinishDongHua(Action<int, int> onFinishDongHua, int before, int after)
    {
        mOnFinishDongHua = onFinishDongHua;
        BeforeDiaoLuo = before;
        AfterDiaoLuo = after;
    }
}
#endregion
