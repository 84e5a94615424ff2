/*
 * Holds the player's state for one run and reacts when it changes: blood, two kinds of shield,
 * energy, combo, score, attack and reward pickups. It also drives the UI, audio, task KPIs and
 * camera tweens. Most numeric fields are reached only through properties that keep an
 * MD5Ex.encrypt hash next to the raw field, and integer ones also XOR the value with a fresh
 * random key; each getter throws when the hash no longer matches. Awake seeds every value for the
 * current play mode and battle mode. Update advances the combo timer and adds distance score each
 * frame. Hits enter through BeiDaLePe or SubBloodToDeath, which choose between the HuGan shield,
 * the special shield and blood, then open a short invulnerability window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core.Kernel.Cipher;
using DG.Tweening;

public class InGameDataManager : MonoBehaviour {

	
	/// <summary>
	/// Fetched from the event service in Awake before InitePlayerATK runs. In JINXEVENT mode its
	/// limit_atk caps attack, limit_addscroe caps the start score buff, rank_type switches the
	/// round score source and target_id decides whether combos use the player's addition multiple.
	/// </summary>
	private JinxEventInfo _currentEventInfo;
	
	

	/// <summary>
	/// Read only through GetMax2rebirthTimesLimtLevel; nothing else in this class uses it.
	/// </summary>
	public const int Max2rebirthTimesLimtLevel = 4;

	/// <summary>
	/// Read only through GetFirstRebirthFreeLimitLevel.
	/// </summary>
	public const int FirstRebirthFreeLimitLevel = 4;

	/// <summary>
	/// Cleared by setDeath when a hit or SubBloodToDeath takes blood to zero; callers read it
	/// through getIsAlive.
	/// </summary>
	private bool isAlive;

	[HideInInspector]
	public bool onTheLand = true;

	

	private Camera MainCamra;

	/// <summary>
	/// XOR key for blood, redrawn from 0 to 65534 on every write, so the stored field changes even
	/// when the same value is written twice.
	/// </summary>
	private int _InGameDataManagerBloodKey;

	private int _InGameDataManagerBlood; /**<表示角色能坚持几下. */

	private int _BefroeDieBloodKey;

	private int _BefroeDieBlood; /**<表示角色能坚持几下. */

	/// <summary>
	/// Stored XORed with _maxBloodKey. AddMaxBlood is the only runtime path that changes it after
	/// Initeblood.
	/// </summary>
	private int _InGameDataManagerMaxBlood; /**<表示角色血量的上限.*/

	private int _maxBloodKey;

	/// <summary>
	/// Stored in plain form and guarded only by its hash. The add methods keep it at or below
	/// maxEnergy; only addBigEnergy also floors it at zero.
	/// </summary>
	private float _InGameDataManagerEnergy; /**<表示当前角色的能量. */

	private float _InGameDataManagerMaxEnergy;

	private float _InGameDataManagerSingeEnergy; /**<表示每次吃能量块所获取的能量. */

	private float _InGameDataManagerKillMonsterReturnEnegy;

	private float _InGameDataManagerPerfectKillMonsterEnegyMutiple;

	private float _InGameDataManagerDoubleEnergyKillMonsterExtraRatio; /**<如果在双倍经验卷的持续时间中杀死怪物,将会获得额外的翻倍能量奖励. */

	private float _InGameDataManagerDoubleEnergyExtraRatio; /**<翻倍能量时 ，吃能量增加的倍率. */

	private int _InGameDataManagerMaxShield; /**<表示当前角色的护盾值. */

	private int _MaxShieldKey;

	/// <summary>
	/// The special shield points that BeiDaLePe spends before blood. Filled to MaxShield by
	/// DelayCreateAddShieldParticle and emptied by SubSheilToZero or JianHuDZhi.
	/// </summary>
	private int _SpeciShield;

	private int _SpeciShieldKey;
	

	/// <summary>
	/// Holds a FaLaoHuHang-produced string. The HuGan shield counts as active only while it equals
	/// FaLaoHuHang.JiaFaLao(234), and it is reset with JiaFaLao(0).
	/// </summary>
	private string _HuGanShield;



	//combo对应显示的分数
	private bool isStartCombo = false;

	/// <summary>
	/// One of four flags that must all be clear for Update to advance the combo timer. EndCombo
	/// clears this one as well.
	/// </summary>
	private bool isComboEndTimingPaused = false;

	public bool IsUIHide = false;

	public bool IsScreen = false;

	/// <summary>
	/// Window in seconds after the last TriggerCombo before Update ends the combo. Awake sets it to
	/// comboCloseToEndTiming.
	/// </summary>
	private float _InGameDataManagerComboEndTiming; /**<combo结束的时间 */

	/// <summary>
	/// 1.2 seconds. Update also uses it as the score per unit of distance run, and
	/// GetMaxComboDurationTiming returns it.
	/// </summary>
	private const float comboCloseToEndTiming = 1.2f;

	/// <summary>
	/// Seconds since the last combo hit. TriggerCombo and RefreshComboDurationTime zero it, and
	/// AddHalfDurationTime takes 0.6 s off it.
	/// </summary>
	private float comboDurationTiming = 0; //combo距离结束的时间

	/// <summary>
	/// Combo count, stored XORed with _comboAmountKey. It lags templecomboAmount by one trigger's
	/// multiple (see TriggerCombo).
	/// </summary>
	private int _InGameDataManagerComboAmount;

	private int _comboAmountKey; /**< combo连击的次数*/

	/// <summary>
	/// Running total of per-trigger multiples. comboAmount is derived from it as templecomboAmount
	/// minus the latest multiple.
	/// </summary>
	private int _templecomboAmount;
	private int _templecomboAmountKey;

	/// <summary>
	/// Static so GetCurWeaponHitAudioKeyName can be read without an instance. Awake clears it on
	/// each run before choosing the hit sound.
	/// </summary>
	private static string CurWeaponHitAudioKeyName = "";

	/// <summary>
	/// Ranges from 0 to 1. TriggerCombo sets it to 0.02 per combo up to 50 combos, and EndCombo
	/// zeroes it.
	/// </summary>
	private float _comboScoreMultiple; //当前combo的分数倍率.

	private float _basicScoreMultiple; /**< 基本分数倍率. */

	/// <summary>
	/// Base64 text of the four bytes of the int score; currentScore converts between the two.
	/// </summary>
	private string _m_currentScore;

	private string _m_currentFeverScore;

	private int _m_currentRoundKillMonsterCount;

	private int _m_currentPefect;

	private int _m_currentCombo;

	private int _m_currentMaxCombo;

	/// <summary>
	/// Number of revives for this run. Awake picks it per play mode, and in BaZi battles it is
	/// copied into CjTimePlusMaxTimes.
	/// </summary>
	private int _m_MaxRebirthTimes;

	/// <summary>
	/// Awake sets it to 3 and RefreshScoreBeforeEnterFever sets it to 1. Outside callers read it
	/// through GetFeverScoreMultiplier; score math here does not use it.
	/// </summary>
	private int _m_feverScoreMultiplier; //fever的分数倍率

	[HideInInspector]
	public bool enterFever = false; //情绪值是否满了

	[HideInInspector]
	public bool enterResultPage = false; //情绪值是否满了

	private const string QianDaiModelLuJin = "DiaoLuoQianDai";

	private const string QianDaiIconName = "Player_Icon_Coins_Big";

	private const string HuShiBoxModelLuJin = "HushiChestTexiao";

	private const string HuShiICONName = "NURSE_CHEST";

	/// <summary>
	/// Lazily filled cache for HuoDongChestModelLuJin.
	/// </summary>
	private string _HuoDongChestModelLuJin;

	private string _HuoDongChestIconName;

	/// <summary>
	/// Coefficient in AddScoreByClimb; Awake sets it to 0.3.
	/// </summary>
	private float _climbFactor;

	private float _climbMultiple;

	/// <summary>
	/// Combo plus basic multiplier, captured by AddScoreByClimb at the moment the climb is scored.
	/// </summary>
	private float _climbtotalScoreMultiple;

	private string _mclimbScore;

	private long _CJShijian;

	/// <summary>
	/// Count of extra-time grants used. CjBattleCanAddTime compares it with CjTimePlusMaxTimes.
	/// </summary>
	private int _CjTimePlusTimes;

	/// <summary>
	/// Cap on extra-time grants. Awake sets it from the battle mode's config, or from
	/// MaxRebirthTimes in BaZi.
	/// </summary>
	private int _CjTimePlusMaxTimes;

	private int _m_playerATK;

	/// <summary>
	/// Holds FaLaoHuHang.JiaFaLaoByMyMi of the latest attack delta under addAtkCipherKey. RondomATK
	/// reads it back with the same key.
	/// </summary>
	private string _m_playerAddATK;


	/// <summary>
	/// Service properties go through the factory on every access instead of caching a reference.
	/// </summary>
	private GameStatisticsService m_GameStatistics
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService(); }
	}

	private AudioService mAudioService
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
	}

	/// <summary>
	/// Read from the statistics service each time, so a mode change during a run is seen by later
	/// calls.
	/// </summary>
	private GAMEPLAYMODE CurPlayMode
	{
		get { return m_GameStatistics.GetStartGameMode(); }
	}

	JinxEventService m_JinxEventService
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService(); }
	}


	private GameBattleMode CurBattleModel
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel(); }
	}


	/// <summary>
	/// Each config getter asks the factory for the variant chosen by whether the start mode is
	/// CHUNJIE_LAST.
	/// </summary>
	public IDaBaInGameConfig mDaBaInGameConfig
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetDaBaInGameConfig(CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST); }
	}

	public IWenHaoXiangZiInGameConfig mWenHaoXiangZiInGameConfig
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetWenHaoXiangZiInGameConfig(CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST); }
	}

	public IGoodBadBuLangInGameConfig mGoodBadBuLangInGameConfig
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetGoodBadBuLangInGameConfig(CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST); }
	}

	public IBuLangInGameConfig mBuLangInGameConfig
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetBuLangInGameConfig(CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST); }
	}

	private RenWuJianTingManager mRenWuJianTingManager{
		get{return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();}
	}

	public IWuSuoPuInGameConfig mWuSuoPuInGameConfig
	{
		get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuInGameConfig(CurPlayMode == GAMEPLAYMODE.CHUNJIE_LAST); }
	}
	/// <summary>
	/// Integrity-checked XOR property. Each set draws a new key, stores value ^ key and hashes the
	/// stored field; each get checks that hash before undoing the XOR. For example, writing 6 with
	/// key 100 stores 98, and reading returns 98 ^ 100 = 6. Compound forms such as blood += n run
	/// the check and then pick a new key.
	/// </summary>
	public int blood {
		get
		{
			if (!_md5_InGameDataManagerBlood.Equals(MD5Ex.encrypt(_InGameDataManagerBlood))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerBlood ^ _InGameDataManagerBloodKey;
		}
		set
		{
			_InGameDataManagerBloodKey= Random.Range(0, 65535);
			_InGameDataManagerBlood = value ^ _InGameDataManagerBloodKey;
			_md5_InGameDataManagerBlood = MD5Ex.encrypt(_InGameDataManagerBlood);
		}
	}

	/// <summary>
	/// Blood saved by RealSubBloodToDeath just before it zeroes blood. The isShield branch of
	/// DelayCreateAddBloodParticle restores from it, using 1 when it is 0.
	/// </summary>
	public int BefroeDieBlood {
		get
		{
			if (!_md5_BefroeDieBlood.Equals(MD5Ex.encrypt(_BefroeDieBlood))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _BefroeDieBlood ^ _BefroeDieBloodKey;
		}
		set
		{
			_BefroeDieBloodKey= Random.Range(0, 65535);
			_BefroeDieBlood = value ^ _BefroeDieBloodKey;
			_md5_BefroeDieBlood = MD5Ex.encrypt(_BefroeDieBlood);
		}
	}

	/// <summary>
	/// AddMaxBlood refuses to raise it once it is 9 or more, or to lower it once it is 1 or less.
	/// </summary>
	private int  maxBlood {
		get
		{
			if (!_md5_InGameDataManagerMaxBlood.Equals(MD5Ex.encrypt(_InGameDataManagerMaxBlood))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerMaxBlood ^ _maxBloodKey;
		}
		set
		{
			_maxBloodKey= Random.Range(0, 65535);
			_InGameDataManagerMaxBlood = value ^ _maxBloodKey;
			_md5_InGameDataManagerMaxBlood = MD5Ex.encrypt(_InGameDataManagerMaxBlood);
		}
	}
	
	/// <summary>
	/// Float variant of the checked property. There is no XOR key; only the hash of the raw value
	/// is checked.
	/// </summary>
	private float Energy {
		get
		{
			if (!_md5_InGameDataManagerEnergy.Equals(MD5Ex.encrypt(_InGameDataManagerEnergy))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerEnergy;
		}
		set
		{
			_InGameDataManagerEnergy = value;
			_md5_InGameDataManagerEnergy = MD5Ex.encrypt(_InGameDataManagerEnergy);
		}
	}

	/// <summary>
	/// Awake starts it at 135; SetMaxEnergy moves it to 135, 200 or 300 depending on how many
	/// fevers have been entered.
	/// </summary>
	public float maxEnergy {
		get
		{
			if (!_md5_InGameDataManagerMaxEnergy.Equals(MD5Ex.encrypt(_InGameDataManagerMaxEnergy))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerMaxEnergy;
		}
		set
		{
			_InGameDataManagerMaxEnergy = value;
			_md5_InGameDataManagerMaxEnergy = MD5Ex.encrypt(_InGameDataManagerMaxEnergy);
		}
	}

	/// <summary>
	/// Energy per ordinary pickup in addEnergy; Awake sets it to 1.
	/// </summary>
	public float singeEnergy {
		get
		{
			if (!_md5_InGameDataManagerSingeEnergy.Equals(MD5Ex.encrypt(_InGameDataManagerSingeEnergy))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerSingeEnergy;
		}
		set
		{
			_InGameDataManagerSingeEnergy = value;
			_md5_InGameDataManagerSingeEnergy = MD5Ex.encrypt(_InGameDataManagerSingeEnergy);
		}
	}

	/// <summary>
	/// Base energy per kill in the bool overload of addEnergyByKillMonster; Awake sets it to 1.
	/// </summary>
	public float killMonsterReturnEnegy {
		get
		{
			if (!_md5_InGameDataManagerKillMonsterReturnEnegy.Equals(MD5Ex.encrypt(_InGameDataManagerKillMonsterReturnEnegy))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerKillMonsterReturnEnegy;
		}
		set
		{
			_InGameDataManagerKillMonsterReturnEnegy = value;
			_md5_InGameDataManagerKillMonsterReturnEnegy = MD5Ex.encrypt(_InGameDataManagerKillMonsterReturnEnegy);
		}
	}
	
	/// <summary>
	/// Factor applied to kill energy on a perfect attack; Awake sets it to 2.
	/// </summary>
	public float perfectKillMonsterEnegyMutiple {
		get
		{
			if (!_md5_InGameDataManagerPerfectKillMonsterEnegyMutiple.Equals(MD5Ex.encrypt(_InGameDataManagerPerfectKillMonsterEnegyMutiple))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerPerfectKillMonsterEnegyMutiple;
		}
		set
		{
			_InGameDataManagerPerfectKillMonsterEnegyMutiple = value;
			_md5_InGameDataManagerPerfectKillMonsterEnegyMutiple = MD5Ex.encrypt(_InGameDataManagerPerfectKillMonsterEnegyMutiple);
		}
	}

	/// <summary>
	/// Factor applied to kill energy while ToolManager reports double energy; Awake sets it to 2.
	/// </summary>
	public float doubleEnergyKillMonsterExtraRatio {
		get
		{
			if (!_md5_InGameDataManagerDoubleEnergyKillMonsterExtraRatio.Equals(MD5Ex.encrypt(_InGameDataManagerDoubleEnergyKillMonsterExtraRatio))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerDoubleEnergyKillMonsterExtraRatio;
		}
		set
		{
			_InGameDataManagerDoubleEnergyKillMonsterExtraRatio = value;
			_md5_InGameDataManagerDoubleEnergyKillMonsterExtraRatio = MD5Ex.encrypt(_InGameDataManagerDoubleEnergyKillMonsterExtraRatio);
		}
	}

	/// <summary>
	/// Factor applied to pickup energy when a pickup is flagged as double; Awake sets it to 2.
	/// </summary>
	public float doubleEnergyExtraRatio {
		get
		{
			if (!_md5_InGameDataManagerDoubleEnergyExtraRatio.Equals(MD5Ex.encrypt(_InGameDataManagerDoubleEnergyExtraRatio))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerDoubleEnergyExtraRatio;
		}
		set
		{
			_InGameDataManagerDoubleEnergyExtraRatio = value;
			_md5_InGameDataManagerDoubleEnergyExtraRatio = MD5Ex.encrypt(_InGameDataManagerDoubleEnergyExtraRatio);
		}
	}

	/// <summary>
	/// Value the special shield is refilled to. Awake starts it at 4 and AddMaxShield changes it
	/// with no bounds.
	/// </summary>
	private int  MaxShield {
		get
		{
			if (!_md5_InGameDataManagerMaxShield.Equals(MD5Ex.encrypt(_InGameDataManagerMaxShield))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerMaxShield ^ _MaxShieldKey;
		}
		set
		{
			_MaxShieldKey = Random.Range(0, 65535);
			_InGameDataManagerMaxShield = value ^ _MaxShieldKey;
			_md5_InGameDataManagerMaxShield = MD5Ex.encrypt(_InGameDataManagerMaxShield);
		}
	}
	
	/// <summary>
	/// Checked XOR property behind the special shield. BeiDaLePe routes a hit to JianHuDZhi while
	/// this is above zero.
	/// </summary>
	private int  SpeciShield {
		get
		{
			if (!_md5_SpeciShield.Equals(MD5Ex.encrypt(_SpeciShield))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _SpeciShield ^ _SpeciShieldKey;
		}
		set
		{
			_SpeciShieldKey = Random.Range(0, 65535);
			_SpeciShield = value ^ _SpeciShieldKey;
			_md5_SpeciShield = MD5Ex.encrypt(_SpeciShield);
		}
	}

	

	/// <summary>
	/// String-valued checked property. Comparisons with FaLaoHuHang.JiaFaLao(234) decide whether
	/// the HuGan shield absorbs the next hit.
	/// </summary>
	private string HuGanShield {
		get
		{
			if (!_md5_HuGanShield.Equals(MD5Ex.encrypt(_HuGanShield))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _HuGanShield;
		}
		set
		{
			_HuGanShield = value;
			_md5_HuGanShield = MD5Ex.encrypt(_HuGanShield);
		}
	}


	public static string GetCurWeaponHitAudioKeyName()
	{
		return CurWeaponHitAudioKeyName;
	}

	/// <summary>
	/// Guarded like the other float properties. Update compares comboDurationTiming against it
	/// every frame while a combo runs.
	/// </summary>
	private float comboEndTiming {
		get
		{
			if (!_md5_InGameDataManagerComboEndTiming.Equals(MD5Ex.encrypt(_InGameDataManagerComboEndTiming))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerComboEndTiming;
		}
		set
		{
			_InGameDataManagerComboEndTiming = value;
			_md5_InGameDataManagerComboEndTiming = MD5Ex.encrypt(_InGameDataManagerComboEndTiming);
		}
	}

	public int  comboAmount {
		get
		{
			if (!_md5_InGameDataManagerComboAmount.Equals(MD5Ex.encrypt(_InGameDataManagerComboAmount))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _InGameDataManagerComboAmount ^ _comboAmountKey;
		}
		set
		{
			_comboAmountKey= Random.Range(0, 65535);
			_InGameDataManagerComboAmount = value ^ _comboAmountKey;
			_md5_InGameDataManagerComboAmount = MD5Ex.encrypt(_InGameDataManagerComboAmount);
		}
	}

	/// <summary>
	/// Accumulated multiple total, reset to 0 by EndCombo together with comboAmount.
	/// </summary>
	public int templecomboAmount {
		get
		{
			if (!_md5_InGameDataManagertemplecomboAmount.Equals(MD5Ex.encrypt(_templecomboAmount))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _templecomboAmount ^ _templecomboAmountKey;
		}
		set
		{
			_templecomboAmountKey= Random.Range(0, 65535);
			_templecomboAmount = value ^ _templecomboAmountKey;
			_md5_InGameDataManagertemplecomboAmount = MD5Ex.encrypt(_templecomboAmount);
		}
	}

	
	/// <summary>
	/// Set only by TriggerCombo and EndCombo. It is added to basicScoreMultiple wherever a total
	/// multiplier is shown or used.
	/// </summary>
	public float comboScoreMultiple {
		get
		{
			if (!_md5_InGameDataManagercomboScoreMultiple.Equals(MD5Ex.encrypt(_comboScoreMultiple))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _comboScoreMultiple;
		}
		set
		{
			_comboScoreMultiple = value;
			_md5_InGameDataManagercomboScoreMultiple = MD5Ex.encrypt(_comboScoreMultiple);
		}
	}

	/// <summary>
	/// 1 plus the start score buff, set by RefreshBasicScoreMultiple. AddBasicScoreMultiple can
	/// shift it but never below 0.
	/// </summary>
	public float basicScoreMultiple {
		get
		{
			if (!_md5_InGameDataManagerbasicScoreMultiple.Equals(MD5Ex.encrypt(_basicScoreMultiple))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _basicScoreMultiple;
		}
		set
		{
			_basicScoreMultiple = value;
			_md5_InGameDataManagerbasicScoreMultiple = MD5Ex.encrypt(_basicScoreMultiple);
		}
	}


	/// <summary>
	/// Guards the Base64 score text with a hash, so both the string and the int view are covered by
	/// the check.
	/// </summary>
	private string  _currentScore {
		get
		{
			if (!_md5_InGameDataManagercurrentScore.Equals(MD5Ex.encrypt(_m_currentScore))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_currentScore;
		}
		set
		{
			_m_currentScore = value;
			_md5_InGameDataManagercurrentScore = MD5Ex.encrypt(_m_currentScore);
		}
	}

	

	private string  _currentFeverScore {
		get
		{
			if (!_md5_InGameDataManagercurrentFeverScore.Equals(MD5Ex.encrypt(_m_currentFeverScore))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_currentFeverScore;
		}
		set
		{
			_m_currentFeverScore = value;
			_md5_InGameDataManagercurrentFeverScore = MD5Ex.encrypt(_m_currentFeverScore);
		}
	}

	

	/// <summary>
	/// Kills this round, raised by AddKillCount and read-and-reset by
	/// GetCurrentRoundTotalKillMonster.
	/// </summary>
	private int mCurrentRoundKillMonsterCount {
		get
		{
			if (!_md5_mCurrentRoundKillMonsterCount.Equals(MD5Ex.encrypt(_m_currentRoundKillMonsterCount))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_currentRoundKillMonsterCount;
		}
		set
		{
			_m_currentRoundKillMonsterCount = value;
			_md5_mCurrentRoundKillMonsterCount = MD5Ex.encrypt(_m_currentRoundKillMonsterCount);
		}
	}


	/// <summary>
	/// Perfect hits this round, raised in AddScore and read-and-reset by
	/// GetCurrentRoundTotalPerfect.
	/// </summary>
	private int  _currentPefect {
		get
		{
			if (!_md5_InGameDataManagercurrentPefect.Equals(MD5Ex.encrypt(_m_currentPefect))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_currentPefect;
		}
		set
		{
			_m_currentPefect = value;
			_md5_InGameDataManagercurrentPefect = MD5Ex.encrypt(_m_currentPefect);
		}
	}

	/// <summary>
	/// Combo hits counted this round by TriggerCombo, read-and-reset by GetCurrentRoundTotalCombo.
	/// </summary>
	private int  _currentCombo {
		get
		{
			if (!_md5_InGameDataManagercurrentCombo.Equals(MD5Ex.encrypt(_m_currentCombo))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_currentCombo;
		}
		set
		{
			_m_currentCombo = value;
			_md5_InGameDataManagercurrentCombo = MD5Ex.encrypt(_m_currentCombo);
		}
	}


	/// <summary>
	/// Highest comboAmount reached this round, raised by EndCombo and read-and-reset by
	/// GetCurrentRoundTopCombo.
	/// </summary>
	private int  _currentTopCombo {
		get
		{
			if (!_md5_InGameDataManagercurrentMaxCombo.Equals(MD5Ex.encrypt(_m_currentMaxCombo))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_currentMaxCombo;
		}
		set
		{
			_m_currentMaxCombo = value;
			_md5_InGameDataManagercurrentMaxCombo = MD5Ex.encrypt(_m_currentMaxCombo);
		}
	}

	public int MaxRebirthTimes {
		get
		{
			if (!_md5_MaxRebirthTimes.Equals(MD5Ex.encrypt(_m_MaxRebirthTimes))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_MaxRebirthTimes;
		}
		set
		{
			_m_MaxRebirthTimes = value;
			_md5_MaxRebirthTimes = MD5Ex.encrypt(_m_MaxRebirthTimes);
		}
	}

	//当前分数，战斗总得分
	public int currentScore {
		// Awake stores an empty string, which this getter treats as score 0. Otherwise the first
		// four decoded bytes are read back as an int.
		get
		{
			if (_currentScore=="") {
				return 0;
			}

			return System.BitConverter.ToInt32(System.Convert.FromBase64String(_currentScore),0);
		}
		// Only positive values are stored; zero and negative results are kept as 0. For example,
		// currentScore += -50 from a score of 20 leaves 0.
		set
		{
			if (value > 0) {
				_currentScore = System.Convert.ToBase64String(System.BitConverter.GetBytes(value));
			}else{
				_currentScore = System.Convert.ToBase64String(System.BitConverter.GetBytes(0));
			}
		}
	}

	/// <summary>
	/// Same Base64 encoding as currentScore, but the setter does not clamp and the getter has no
	/// empty-string case.
	/// </summary>
	private int currentFeverScore {
		get
		{
			return System.BitConverter.ToInt32(System.Convert.FromBase64String(_currentFeverScore),0);
		}
		set
		{
			_currentFeverScore = System.Convert.ToBase64String(System.BitConverter.GetBytes(value));
		}
	}

	/// <summary>
	/// Checked int without XOR, covering the value handed out by GetFeverScoreMultiplier.
	/// </summary>
	private int feverScoreMultiplier {
		get
		{
			if (!_md5_InGameDataManagerfeverScoreMultiplier.Equals(MD5Ex.encrypt(_m_feverScoreMultiplier))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_feverScoreMultiplier;
		}
		set
		{
			_m_feverScoreMultiplier = value;
			_md5_InGameDataManagerfeverScoreMultiplier = MD5Ex.encrypt(_m_feverScoreMultiplier);
		}
	}

	/// <summary>
	/// Multiplier inputs to AddScoreByClimb, all set once in Awake.
	/// </summary>
	public float climbFactor {
		get
		{
			if (!_md5_InGameDataManagerclimbFactor.Equals(MD5Ex.encrypt(_climbFactor))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _climbFactor;
		}
		set
		{
			_climbFactor = value;
			_md5_InGameDataManagerclimbFactor = MD5Ex.encrypt(_climbFactor);
		}
	}

	public float climbMultiple {
		get
		{
			if (!_md5_InGameDataManagerclimbMultiple.Equals(MD5Ex.encrypt(_climbMultiple))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _climbMultiple;
		}
		set
		{
			_climbMultiple = value;
			_md5_InGameDataManagerclimbMultiple = MD5Ex.encrypt(_climbMultiple);
		}
	}
	
	public float climbtotalScoreMultiple {
		get
		{
			if (!_md5_InGameDataManagerclimbtotalScoreMultiple.Equals(MD5Ex.encrypt(_climbtotalScoreMultiple))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _climbtotalScoreMultiple;
		}
		set
		{
			_climbtotalScoreMultiple = value;
			_md5_InGameDataManagerclimbtotalScoreMultiple = MD5Ex.encrypt(_climbtotalScoreMultiple);
		}
	}

	

	/// <summary>
	/// Hash-checked Base64 text behind climbScore.
	/// </summary>
	private string  _climbScore {
		get
		{
			if (!_md5_InGameDataManagerclimbScore.Equals(MD5Ex.encrypt(_mclimbScore))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _mclimbScore;
		}
		set
		{
			_mclimbScore = value;
			_md5_InGameDataManagerclimbScore = MD5Ex.encrypt(_mclimbScore);
		}
	}
	
	private long CJShijian {
		get
		{
			if (!_md5_CJShijian.Equals(MD5Ex.encrypt(_CJShijian))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _CJShijian;
		}
		set
		{
			_CJShijian = value;
			_md5_CJShijian = MD5Ex.encrypt(_CJShijian);
		}
	}


	/// <summary>
	/// Raised one at a time by AddCjTimePlusTimes and reset to 0 in Awake.
	/// </summary>
	private int CjTimePlusTimes {
		get
		{
			if (!_md5_CjTimePlusTimes.Equals(MD5Ex.encrypt(_CjTimePlusTimes))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _CjTimePlusTimes;
		}
		set
		{
			_CjTimePlusTimes = value;
			_md5_CjTimePlusTimes = MD5Ex.encrypt(_CjTimePlusTimes);
		}
	}
	
	
	

	public int CjTimePlusMaxTimes {
		get
		{
			if (!_md5_CjTimePlusMaxTimes.Equals(MD5Ex.encrypt(_CjTimePlusMaxTimes))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _CjTimePlusMaxTimes;
		}
		set
		{
			_CjTimePlusMaxTimes = value;
			_md5_CjTimePlusMaxTimes = MD5Ex.encrypt(_CjTimePlusMaxTimes);
		}
	}

	/// <summary>
	/// Player attack, hash-checked without XOR. InitePlayerATK sets it, and Addattack and RondomATK
	/// change it later.
	/// </summary>
	private int  _playerATK 
	{
		get
		{
			if (!_md5_playerATK.Equals(MD5Ex.encrypt(_m_playerATK))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _m_playerATK;
		}
		set
		{
			_m_playerATK = value;
			_md5_playerATK = MD5Ex.encrypt(_m_playerATK);
		}
	}

	/// <summary>
	/// 32 random decimal digits built in Awake. It is the key that pairs JiaFaLaoByMyMi with
	/// JieFaLaoZheng for _m_playerAddATK.
	/// </summary>
	string addAtkCipherKey;


	/// <summary>
	/// Int view over _climbScore. AddScoreByClimb writes it and returns it without adding it to
	/// currentScore.
	/// </summary>
	private int climbScore {
		get
		{
			return System.BitConverter.ToInt32(System.Convert.FromBase64String(_climbScore),0);
		}
		set
		{
			_climbScore = System.Convert.ToBase64String(System.BitConverter.GetBytes(value));
		}
	}

	/// <summary>
	/// Set by AddScoreByClimb to climb time times road speed.
	/// </summary>
	public float climbDistence = 0; //爬墙距离

	/// <summary>
	/// Resolved through Player.sharedPlayer on every access.
	/// </summary>
	private Player playerScript {
		get {
			return Player.sharedPlayer();
		}
	}

	/// <summary>
	/// Raised by SetCurrentCheckPointIndex. GetCurrentCheckPointIndex offsets it by the level's
	/// start group.
	/// </summary>
	private int currentCheckPointIndex = 0; //当前检查点index

	
	private float currentCheckPointZ = 0; //当前检查点z

	public bool isFormGuide = false; //是否完成新手引导

	/// <summary>
	/// Creates and initialises the reward service on first use. Awake does the same, so later calls
	/// normally return the instance built there.
	/// </summary>
	public CheckPointDataService GetCurCheckPointRewardInfo()
	{
		if (CurCheckPointRewardInfo == null) {
			CurCheckPointRewardInfo = new CheckPointDataService();
			CurCheckPointRewardInfo.IniteCheckPointDicRewards();
		}
		return CurCheckPointRewardInfo;
	}

	/// <summary>
	/// Count of speed-ups used, raised by AddUseSpeedUpTimes.
	/// </summary>
	private int UseSpeedUpTimes = 0;

	/// <summary>
	/// Counter raised by AddAttackBeerTimes and read by GetAttackBeerTimes; it is zeroed in Awake.
	/// </summary>
	private int BeerBeHurtTime = 0;

	public TemporarySavePointDataManager temporarySavePointDataManager;

	public int CurSmallLevelModeNumb = 0;

	//最后一次减怪物的血
	public float lastLeth{
		// Holds the parent local z position that Update last credited with distance score, not a
		// damage value.
		get
		{
			if (!_md5_lastLeth.Equals(MD5Ex.encrypt(_lastLeth))) 
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _lastLeth;
		}
		set
		{
			_lastLeth = value;
			_md5_lastLeth = MD5Ex.encrypt(_lastLeth);
		} 
	}

	private float _lastLeth = 0f;
	
	/// <summary>
	/// Always returns false, so InitePlayerATK, GetCurPlayerShowATK and RondomATK all take their
	/// non-random path.
	/// </summary>
	private bool isRandomATKBuff 
	{
		get {
			return false;
		}
	}

	public float waitToCureTime = 5.0f;

	/// <summary>
	/// Set through SetisFeverPuaseCombTime; while true, Update does not advance the combo timer.
	/// </summary>
	private bool isFeverPauseCombTime = false;

	/// <summary>
	/// Set through SetisXiaoXiongDuiHuaPuaseCombTime; while true, Update does not advance the combo
	/// timer.
	/// </summary>
	private bool isXiaoXiongDuiHuaPauseCombTime = false;

	/// <summary>
	/// Seeds all run state, and the order matters. The event info must exist before InitePlayerATK
	/// reads limit_atk. addAtkCipherKey must be built before _m_playerAddATK is encoded with it.
	/// MaxRebirthTimes must be set before the BaZi branch copies it. The hit sound is cleared first
	/// so the default is chosen only when no try weapon supplied one.
	/// </summary>
	void Awake()
	{
		MainCamra = Camera.main;
		temporarySavePointDataManager = gameObject.AddComponent<TemporarySavePointDataManager>();
		_currentEventInfo = m_JinxEventService.GetNewStartEventInfo();

		if (CurCheckPointRewardInfo == null) {
			CurCheckPointRewardInfo = new CheckPointDataService();
			CurCheckPointRewardInfo.IniteCheckPointDicRewards();
		}
		
		addAtkCipherKey = "";
		// Builds the 32-digit key one random digit from 0 to 9 at a time.
		for (int i = 0; i < 32; i++)
		{
			addAtkCipherKey+=Random.Range(0,10).ToString();
		}

		_m_playerAddATK = FaLaoHuHang.JiaFaLaoByMyMi(0,addAtkCipherKey);
		Initeblood();
		InitePlayerATK();

		Energy = 0;
		MaxShield = 4;
		SpeciShield = 0;
		BeerBeHurtTime = 0;
		CurWeaponHitAudioKeyName = "";
		// DARK and LIGHT read revive counts from level data; every other mode uses 3.
		switch(CurPlayMode)
		{
		case GAMEPLAYMODE.DARK:
			MaxRebirthTimes = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurJinxLevelModeData().ReliveTimes;
			break;
		case GAMEPLAYMODE.LIGHT:
			MaxRebirthTimes = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCurGoldCityJinxLevelModeData().ReliveTimes;
			break;
			case GAMEPLAYMODE.EASYTTRAVEL:
			MaxRebirthTimes = 3;
			break;
		default:
			MaxRebirthTimes = 3;
			break;
		}


		CjTimePlusMaxTimes = 0;
		// When the battle is in try mode, each activity mode takes its try weapon's attack audio,
		// and it also caps extra-time grants from that mode's config. JinWuTuan reads the
		// GoodBadBuLang config.
		if(CurBattleModel == GameBattleMode.WenHaoXiangZi)
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
				int id = mWenHaoXiangZiInGameConfig.GetTryWeapon();
				CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).AttackAudio;			
			}
			CjTimePlusMaxTimes = mWenHaoXiangZiInGameConfig.GetHuoWenCanAddShijianCishu();
		}else if(CurBattleModel == GameBattleMode.BuLang)
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
				int id = mBuLangInGameConfig.GetTryWeapon();
				CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).AttackAudio;			
			}
			CjTimePlusMaxTimes =  mBuLangInGameConfig.GetHuoWenCanAddShijianCishu();
		}else if(CurBattleModel == GameBattleMode.BaZi)
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
				int id = mDaBaInGameConfig.GetTryWeapon();
				CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).AttackAudio;			
			}
			CjTimePlusMaxTimes = MaxRebirthTimes;
		}else if(CurBattleModel == GameBattleMode.GoodBadBuLang)
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
				int id = mGoodBadBuLangInGameConfig.GetTryWeapon();
				CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).AttackAudio;			
			}
			CjTimePlusMaxTimes = mGoodBadBuLangInGameConfig.GetHuoWenCanAddShijianCishu();
		}else if(CurBattleModel == GameBattleMode.JinWuTuan)
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
				int id = mGoodBadBuLangInGameConfig.GetTryWeapon();
				CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).AttackAudio;			
			}
			CjTimePlusMaxTimes = mGoodBadBuLangInGameConfig.GetHuoWenCanAddShijianCishu();
		}

		// This check is separate from the chain above. Its else branch fills the default weapon's
		// attack audio for every non-WuSuoPu mode that left the name empty.
		if(CurBattleModel == GameBattleMode.WuSuoPu)
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().CurHuoDongBattleIsOnTry()) {
				int id = mWuSuoPuInGameConfig.GetTryWeapon();
				CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(id).AttackAudio;			
			}
			CjTimePlusMaxTimes =  mWuSuoPuInGameConfig.GetHuoWenCanAddShijianCishu();
		}else if(string.IsNullOrEmpty(CurWeaponHitAudioKeyName))
		{
			CurWeaponHitAudioKeyName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().AttackAudio;			
		}

		// Energy tuning values are fixed here and are not read from config.
		maxEnergy = 135f;

		singeEnergy = 1f;
		
		
		killMonsterReturnEnegy = 1f;
		
		perfectKillMonsterEnegyMutiple = 2f;
		
		doubleEnergyKillMonsterExtraRatio = 2f;
		
		doubleEnergyExtraRatio = 2f;


		// Resets all combo and score state, so nothing carries over from an earlier run on a
		// reused object.
		comboEndTiming = comboCloseToEndTiming;
		templecomboAmount = 0; 
		comboScoreMultiple = 0;
		comboAmount = 0;
		_currentScore = "";
		_currentFeverScore = "";
		_currentPefect = 0;
		_currentCombo = 0;
		_currentTopCombo = 0;

		feverScoreMultiplier = 3;
		
		climbMultiple = 2;
		climbFactor = 0.3f;
		basicScoreMultiple = 1f;
		climbtotalScoreMultiple = 0;
		_climbScore = "";
		
		lastLeth = 0;

		mCurrentRoundKillMonsterCount = 0;

		UseSpeedUpTimes = 0;

		CJShijian = 0;
		CjTimePlusTimes = 0;

		// Puts the HuGan shield into its inactive state; CheckAddHuGanBuff may activate it later.
		HuGanShield = FaLaoHuHang.JiaFaLao(0);
	}
	
	// Update is called once per frame
	void Update () {
		// The combo timer runs only when a combo is active and none of the three pause flags is
		// set. On expiry it calls EndCombo, then clears isStartCombo and the timer.
		if (isStartCombo&&!isComboEndTimingPaused && !isFeverPauseCombTime && !isXiaoXiongDuiHuaPauseCombTime) {
			
			//在开始计时combo
			comboDurationTiming += Time.deltaTime;
			
			//判定如果 连击达到连击结束的时间
			if (comboDurationTiming >= comboEndTiming) {
				//结束combo
				comboDurationTiming = comboEndTiming;
				EndCombo ();
				isStartCombo = false;
				comboDurationTiming = 0;
			}
		}
		
		// Distance score accrues only outside fever while the player is really alive. It fires
		// once at least 2 whole units have passed. For example, with parent z at 12.4 and lastLeth
		// at 10, the gap truncates to 2, which is more than 1, so the score gains (int)(2.4 × 1.2)
		// = 2 and lastLeth becomes 12.4.
		if (!playerScript.isFever && playerScript.isRealLive ()) {

						//增加跑酷总分
			if((int)(playerScript.gameObject.transform.parent.localPosition.z - lastLeth )>1)
			{
				currentScore += (int)((playerScript.gameObject.transform.parent.localPosition.z - lastLeth) * comboCloseToEndTiming);
				lastLeth = playerScript.gameObject.transform.parent.localPosition.z;
				GameBattleManager.instance.SetTotalScroe(currentScore,false);
			}
		}
	}

	public bool getIsAlive(){
		return isAlive;
	}

	//玩家死亡.
	public void setDeath(){
		isAlive = false;
	}

	public void AddSmallLevelNumb()
	{
		CurSmallLevelModeNumb ++;
	}

	/// <summary>
	/// 
	/// 返回玩家当前血值
	/// </summary>
	/// <returns>玩家血量.</returns>
	public int getBlood(){
		return blood;
	}

	public int GetDarkShield()
	{
		return SpeciShield;
	}

	/// <summary>
	/// Rises are refused once maxBlood is 9 or more, and drops once it is 1 or less. The step
	/// itself is not clamped, so 8 + 3 gives 11. addBlood(false, 99) then refills blood to the new
	/// maximum.
	/// </summary>
	public void AddMaxBlood(int num)
	{
		if (maxBlood >= 9 && num > 0) {
			return;
		}
		if(maxBlood<=1 && num < 0)
		{
			return;
		}
		maxBlood += num;
		addBlood(false,99);
	}

	public int GetMaxBlood()
	{
		return maxBlood;
	}

	/// <summary>
	/// Changes MaxShield with no bounds. The special shield reaches the new value only on the next
	/// DelayCreateAddShieldParticle, while the addBlood call refills blood.
	/// </summary>
	public void AddMaxShield(int num)
	{
		MaxShield += num;
		addBlood(false,99);
	}
	
	public int GetMaxShield()
	{
		return MaxShield;
	}

	/// <summary>
	/// A 0.1-second lockout after each accepted hit stops one collision from being counted more
	/// than once; ChangeCanAttack lifts it.
	/// </summary>
	private const float canAttackPlayerTime = 0.1f;
	private bool canAttackPlayer = true;
	
	private IEnumerator ChangeCanAttack()
	{
		yield return new WaitForSeconds(canAttackPlayerTime);
		canAttackPlayer = true;
	}

	//受到怪物攻击，血量减少.
	//增加一个参数：特定怪物 用特定方式让一个方向的障碍都撞死
	void ZhenKouXue(bool isGuaiDaN,string JiMXuestr)
	{
		if (playerScript.feverModeManager.isInFever||playerScript.isInResult) {
			return;
		}
		bool isAOTNiuBi =  FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399;
		bool isInTianShengXiaFang =  FaLaoHuHang.JieFaLaoZheng(Player.sharedPlayer().GetIsTianShengXiaFang()) == 1121;
		bool isHuge = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
		if (!canAttackPlayer|| isAOTNiuBi  || isInTianShengXiaFang || isHuge) {
			return;
		}
		// The lockout starts with the string overload, so it can be found and stopped by name.
		canAttackPlayer = false;
		StartCoroutine("ChangeCanAttack");
		blood += FaLaoHuHang.JieFaLaoZheng(JiMXuestr);
		EndCombo ();
		playerScript.jinxSpeedManager.OnRollAcceleratorEnd();

		//播放粒子
		playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
		GameBattleManager.instance.ShowHurtCover();

		mAudioService.StopAudio("SFX_Beat");
		mAudioService.PlaytAudio("SFX_Beat", 1, false);

		int index = UnityEngine.Random.Range(1, 3);
		mAudioService.PlayYuYin("c000_VO_Injured"+index.ToString(),1f);
		TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_HURT, 1);
		// Blood is clamped to 0. The death way depends on isGuaiDaN: monster kill, which also
		// raises the killed-by-monster KPI, or crash.
		if (blood<=0) {
			blood = 0; 
			mAudioService.StopAudio("SFX_Run");
			setDeath();
			
			if (isGuaiDaN) {

				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_BEKILL_BY_MOSTER, 1);

				playerScript.Die(null, false,DIEWAY.MonsterKill);
			}else{
				playerScript.Die(null, false,DIEWAY.CrashDie);
			}
			
		}else{
			// When a monster hit sent the player into a climb, the flag is consumed instead of
			// posting the be-attacked notification.
			if(!playerScript.beMonsterAttackToClimb)
			{
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_BEATTACK);
			}else{
				playerScript.beMonsterAttackToClimb = false;
			}
			
			playerScript.particleActiveManager.ReCycleXiaoHuDunParticle();

			// Stopping by name before restarting keeps a single one-second invulnerability window
			// running from the latest hit.
			StopCoroutine("startWuDiPlayer");
			StartCoroutine("startWuDiPlayer");
		}

		RefreshBoold ();
	}

	/// <summary>
	/// Decides which store a hit comes out of, in priority order: an active HuGan shield first,
	/// then special shield points, then blood.
	/// </summary>
	public void BeiDaLePe(bool isGuaiDaN,string JiMXuestr)
	{

		if (HuGanShield == FaLaoHuHang.JiaFaLao(234)) {
			HaveHuGanHurt();
			return;
		}

		if (SpeciShield > 0) {
			JianHuDZhi(isGuaiDaN,JiMXuestr);
		}else {
			ZhenKouXue(isGuaiDaN,JiMXuestr);
		}
	}

	/// <summary>
	/// Empties the special shield with the hurt effects and death knock sound. ToolManager's
	/// pre-shield is killed only when no rebirth is requested. The pending shield-refill coroutine
	/// is stopped so its delayed effect does not follow.
	/// </summary>
	public void SubSheilToZero(bool isNeedRebirth = false)
	{
		if (!isNeedRebirth) {
			ToolManager.sharedToolManager.KillPreShield();
		}

		StopCoroutine("DelayCreateAddShieldParticle");

		playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
		GameBattleManager.instance.ShowHurtCover();
		mAudioService.StopAudio("SFX_Run");
		mAudioService.PlaytAudio("KnockToDeath", 1, false);

		SpeciShield = 0;
		RefreshSheild ();

		playerScript.particleActiveManager.ReCyclePreGameToolShieldBeHurtParticle();
		playerScript.particleActiveManager.ReCyclePreGameToolShieldParticle();
	}
	
	/// <summary>
	/// Applies a hit to the special shield under the same gating as ZhenKouXue: fever, result page,
	/// the 0.1 s lockout and the three player markers.
	/// </summary>
	public void JianHuDZhi(bool isGuaiDaN,string JiMXuestr)
	{
		if (playerScript.feverModeManager.isInFever||playerScript.isInResult) {
			return;
		}

		bool isAOTNiuBi =  FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399;
		bool isInTianShengXiaFang =  FaLaoHuHang.JieFaLaoZheng(playerScript.GetIsTianShengXiaFang()) == 1121;
		bool isHuge = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
		if (!canAttackPlayer|| isAOTNiuBi  || isInTianShengXiaFang || isHuge) {
			return;
		}
		
		canAttackPlayer = false;
		
		StartCoroutine("ChangeCanAttack");

		EndCombo ();
		playerScript.jinxSpeedManager.OnRollAcceleratorEnd();
		GameBattleManager.instance.ShowHurtCover();
		//播放粒子
		playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
		mAudioService.StopAudio("SFX_Beat");
		mAudioService.PlaytAudio("SFX_Beat", 1, false);

		int index = UnityEngine.Random.Range(1, 3);
		mAudioService.PlayYuYin("c000_VO_Injured"+index.ToString(),1f);

		// The decoded amount d is added as is at difficulty 14 or below, and as d - 1 above it.
		// For example, with 3 shield points and d = -1, difficulty 10 leaves 2 and difficulty 15
		// leaves 1.
		if (temporarySavePointDataManager.GetDifficultLevel() <= 14) {
			SpeciShield += FaLaoHuHang.JieFaLaoZheng(JiMXuestr);
		}else{
			SpeciShield += FaLaoHuHang.JieFaLaoZheng(JiMXuestr)-1;
		}

		// At zero the damaged-shield effect is recycled; at exactly one point the full-shield
		// effect is swapped for the damaged one on child 4 of the player.
		if (SpeciShield <= 0) {
			playerScript.particleActiveManager.ReCyclePreGameToolShieldBeHurtParticle();
		}else if(SpeciShield == 1){
			playerScript.particleActiveManager.ReCyclePreGameToolShieldParticle();
			playerScript.particleActiveManager.PlayPreGameToolGetShieldBeHurtParticle(playerScript.transform.GetChild(4).transform);
		}
		
		// Shield points never stay negative, and running out also kills ToolManager's pre-shield.
		if (SpeciShield <= 0) {
			SpeciShield = 0; 
			ToolManager.sharedToolManager.KillPreShield();
		}

		
		
		if (!playerScript.beMonsterAttackToClimb) {
			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_BEATTACK);
		} else {
			playerScript.beMonsterAttackToClimb = false;
		}
		
		playerScript.particleActiveManager.ReCycleXiaoHuDunParticle();
		StopCoroutine("startWuDiPlayer");
		StartCoroutine("startWuDiPlayer");

		RefreshSheild ();
	}

	public void RefreshBoold()
	{
		GameBattleManager.instance.RefreshBloodUI();
	}

	public void RefreshSheild()
	{
		GameBattleManager.instance.RefreshDarkHunDun();
	}

	//游戏初始化的时候恢复玩家的血
	public void JustaddBloodd()
	{
		// Sets blood straight to maxBlood with no delay, effect or UI refresh.
		blood = maxBlood;
	}

	public void addBlood(int bloodCount)
	{
		addBlood(false,bloodCount);
	}


	//1是加过一次血，99是满血
	public void addBlood(bool isShield = false, int bloodCount = 99){

		// bloodCount 99 means refill to full. A single-point heal is skipped when blood is already
		// full, so its sound and particle do not play.
		if (bloodCount == 1 && blood == maxBlood) {
			return;
		}
		
		StopCoroutine("DelayCreateAddBloodParticle");

		StartCoroutine(DelayCreateAddBloodParticle(bloodCount, isShield));
	}

	/// <summary>
	/// Restarts the shield coroutine by name so only the latest request completes.
	/// </summary>
	public void CreateaddShield(bool isShield = false)
	{
		StopCoroutine("DelayCreateAddShieldParticle");
		StartCoroutine("DelayCreateAddShieldParticle",isShield);
	}
	
	/// <summary>
	/// SpeciShield is filled at once. Only the particle and UI refresh wait one second, so stopping
	/// this coroutine cancels the visuals but not the points.
	/// </summary>
	IEnumerator DelayCreateAddShieldParticle(bool isShield = false){
		SpeciShield = MaxShield;
		yield return new WaitForSeconds (1f);

		playerScript.particleActiveManager.PlayPreGameToolGetShieldParticle(playerScript.transform.GetChild(4).transform);

		RefreshSheild ();
	}

	/// <summary>
	/// Blood changes before the wait. isShield restores the pre-death blood, 99 fills to max, and
	/// any other amount is added and capped. For example, blood 5 plus 3 with max 6 becomes 6.
	/// </summary>
	IEnumerator DelayCreateAddBloodParticle(int bloodCount, bool isShield = false){
			if (!isShield) {
			if (bloodCount == 99) {
				blood = maxBlood;
			}else{
				blood += bloodCount;
				if (blood > maxBlood) {
					blood = maxBlood;
				}
			}
		}else{
			if (BefroeDieBlood == 0) {
				BefroeDieBlood = 1;
			}
			blood = BefroeDieBlood;
		}



		yield return new WaitForSeconds (1f);
		// The heal voice plays only for partial heals, not for full refills or revives.
		if (bloodCount != 99 && !isShield) {
			mAudioService.PlayYuYin("SFX_ADDblood", 1f);
		}
		playerScript.particleActiveManager.CreateAddBloodParticle(2.5f);
		
		RefreshBoold ();
	}
	
	
	/// <summary>
	/// Saves the remaining blood into BefroeDieBlood before zeroing it, so a later addBlood(true)
	/// can restore that amount.
	/// </summary>
	private void RealSubBloodToDeath(DIEWAY PdieWay)
	{
		playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
		GameBattleManager.instance.ShowHurtCover();
		mAudioService.StopAudio("SFX_Run");
		mAudioService.PlaytAudio("KnockToDeath", 1, false);
		
		BefroeDieBlood = blood;
		blood = 0;
		setDeath();
		playerScript.Die(null, false,PdieWay);
		
		GameBattleManager.instance.RefreshBloodUI ();
		GameBattleManager.instance.RefreshEnergySlider ();
	}
	
	
	/// <summary>
	/// Instant-kill path. Unless isTimeUp, the special shield absorbs it first and then the HuGan
	/// shield; this order is the reverse of BeiDaLePe. Only when neither absorbs does the player
	/// die.
	/// </summary>
	public void SubBloodToDeath(bool isTimeUp = false,DIEWAY PdieWay = DIEWAY.MonsterKill)
	{
		// Logs the decoded HuGan shield value on every call.
		Debug.Log("HuGanShield==="+FaLaoHuHang.JieFaLaoZi(HuGanShield));
		
		if (SpeciShield > 0 && !isTimeUp) {
			
			SubSheilToZero(false);
			
		}else if(HuGanShield == FaLaoHuHang.JiaFaLao(234) && !isTimeUp)
		{
			
			ClearHuGanBuff(true);

		}else {

			RealSubBloodToDeath(PdieWay);

		}
	}
	

	/// <summary>
	/// Snaps the camera to its original angles, then tweens rotation over 0.2 s with a z offset of
	/// 5 for a right climb, -5.5 for a left climb and 0 otherwise.
	/// </summary>
	public void ClimbCamera(ClimbCameraType _type)
	{
		Vector3 temOriginAng = playerScript.cameraManager.followCamera.maiCameraOriginAngle;
		MainCamra.transform.localEulerAngles = temOriginAng;

		float tempAng = 0f;

		float MaxAng = 0.2f;

		switch(_type)
		{
			case ClimbCameraType.RightClimb:
				tempAng = 5f;
				break;
			case ClimbCameraType.LeftClimb:
				tempAng = -5.5f;
				break;
			default:
				break;
		}

			DOTween.To(() => MainCamra.transform.localRotation,
				x => MainCamra.transform.localRotation = x,
				new Vector3(MainCamra.transform.localRotation.x,MainCamra.transform.localRotation.y,MainCamra.transform.localRotation.z+ tempAng),
				MaxAng);

	}

	/// <summary>
	/// Tweens the camera's local rotation back toward zero over 0.2 s.
	/// </summary>
	public void ClimbTurnBack()
	{
		float maxAng = 0.2f;

		Vector3 temOriginAng = playerScript.cameraManager.followCamera.maiCameraOriginAngle;
		
		DOTween.To(() => MainCamra.transform.localRotation,
		           x => MainCamra.transform.localRotation = x,
		           Vector3.zero,
		           maxAng);
	}


	/// <summary>
	/// Starts the position and angle sequences together, so they play in parallel.
	/// </summary>
	public void SuperJumpCamChange()
	{
		SuperJumpCamChangePos();
		SuperJumpCamChangeAngle();
	}

	/// <summary>
	/// Resets the camera to its origin first. The dip target is therefore computed from the origin:
	/// 1 down and 2 back over 0.5 s, then back to the origin over 0.5 s.
	/// </summary>
	private void SuperJumpCamChangePos()
	{
		float maxAng = 0.5f;
		
		float moveTime = 0.5f;

		float changeValueY = -1;
		float changeValueZ = -2;

		Vector3 moveOriginPostion = playerScript.cameraManager.followCamera.maiCameraOriginPostion;

		MainCamra.transform.localPosition = moveOriginPostion;
		
		Sequence ScreenShake = DOTween.Sequence();
		
		ScreenShake.Append(DOTween.To(() => MainCamra.transform.localPosition,
		           x => MainCamra.transform.localPosition = x,
		           new Vector3(MainCamra.transform.localPosition.x,MainCamra.transform.localPosition.y+changeValueY,MainCamra.transform.localPosition.z+changeValueZ),
		           maxAng).SetEase(Ease.Linear));

			ScreenShake.Append(DOTween.To(() => MainCamra.transform.localPosition,
		           x => MainCamra.transform.localPosition = x,
		            moveOriginPostion,
		           moveTime).SetEase(Ease.Linear));


		ScreenShake.Play();
	}

	/// <summary>
	/// Resets to the origin angles, tilts by -0.5 on x over 0.5 s, then returns to zero over 0.5 s.
	/// </summary>
	private void SuperJumpCamChangeAngle()
	{
		float maxAng = 0.5f;
		
		float moveTime = 0.5f;

		float changeValueX = -0.5f;

		Vector3 moveOriginAngle = playerScript.cameraManager.followCamera.maiCameraOriginAngle;

		MainCamra.transform.localEulerAngles = moveOriginAngle;
		
		Sequence ScreenShake = DOTween.Sequence();
		
		ScreenShake.Append(DOTween.To(() => MainCamra.transform.localRotation,
		           x => MainCamra.transform.localRotation = x,
		           new Vector3(MainCamra.transform.localRotation.x+changeValueX,MainCamra.transform.localRotation.y,MainCamra.transform.localRotation.z),
		           maxAng));
			ScreenShake.Append(DOTween.To(() => MainCamra.transform.localRotation,
		           x => MainCamra.transform.localRotation = x,
		            Vector3.zero,
		           moveTime).SetEase(Ease.Linear));


		ScreenShake.Play();
	}

	/// <summary>
	/// End points are computed when each tween is appended, just after the reset to origin, so they
	/// are origin + d, origin - 0.8d, origin + 0.5d, then origin. Durations are 0.04, 0.064, 0.04
	/// and 0.016 s. For LeftAttact, d = (-1, 0), so x moves to -1, then 0.8, then -0.5, then 0.
	/// </summary>
	public void ScreenShakeEffect(ScreeShakeType _type)
	{
		Vector3 shakeOriginPostion = playerScript.cameraManager.followCamera.maiCameraOriginPostion;

		MainCamra.transform.localPosition = shakeOriginPostion;
		
		Sequence ScreenShake = DOTween.Sequence();
		
		ScreenShake.SetLoops(1);

		float changeValueX = 0f;
		float changeValueY = 0f;

		float maxAng = 0.08f;
		
		switch(_type)
		{
			case ScreeShakeType.AOE:
				changeValueX = 0f;
				changeValueY = 2.5f;
				break;
			case ScreeShakeType.LeftAttact:
				changeValueX = -1f;
				changeValueY = 0f;
				break;
			case ScreeShakeType.RightAttact:
				changeValueX = 1f;
				changeValueY = 0f;
				break;
			case ScreeShakeType.UpAttact:
				changeValueX = 0f;
				changeValueY = -1f;
				break;
			case ScreeShakeType.DownAttact:
				changeValueX = 0f;
				changeValueY = 1f;
				break;
			case ScreeShakeType.Caitou:
				changeValueX = 0f;
				changeValueY = 1f;
				break;
			case ScreeShakeType.UpAttactFlyMonster:
				changeValueX = 0f;
				changeValueY = -1f;
				break;
			default:
				changeValueX = 0f;
				changeValueY = -2f;
				break;
		}

		ScreenShake.Append(DOTween.To(() => MainCamra.transform.localPosition,
		           x => MainCamra.transform.localPosition = x,
		          new Vector3(MainCamra.transform.localPosition.x+changeValueX,MainCamra.transform.localPosition.y+changeValueY,MainCamra.transform.localPosition.z),
		           maxAng*0.5f).SetEase(Ease.Linear));
		ScreenShake.Append(DOTween.To(() => MainCamra.transform.localPosition,
		           x => MainCamra.transform.localPosition = x,
		          new Vector3(MainCamra.transform.localPosition.x-changeValueX*0.8f,MainCamra.transform.localPosition.y-changeValueY*0.8f,MainCamra.transform.localPosition.z),
		           maxAng*0.8f).SetEase(Ease.Linear));
		
		ScreenShake.Append(DOTween.To(() => MainCamra.transform.localPosition,
		           x => MainCamra.transform.localPosition = x,
		          new Vector3(MainCamra.transform.localPosition.x+changeValueX*0.5f,MainCamra.transform.localPosition.y+changeValueY*0.5f,MainCamra.transform.localPosition.z),
		           maxAng*0.5f).SetEase(Ease.Linear));

			ScreenShake.Append(DOTween.To(() => MainCamra.transform.localPosition,
		           x => MainCamra.transform.localPosition = x,
		            shakeOriginPostion,
		            maxAng*0.2f).SetEase(Ease.Linear));
			

		ScreenShake.Play();
	}
	

	//吃能量增加能量条.
	public void addEnergy(bool isDoubleEngery = false){
		
		// Pickups do nothing during fever. Anything above maxEnergy - 1 snaps to the maximum. For
		// example, with max 135, 133 + 1 stays 134, while 134 + 1 becomes 135.
		if (playerScript.feverModeManager.isInFever) {return;}
		
		if(isDoubleEngery){
			Energy += doubleEnergyExtraRatio*singeEnergy;//能量值为2.
			mAudioService.StopAudio("GetEnergy_Doubule");
			mAudioService.PlaytAudio("GetEnergy_Doubule", 1, false);
		}else{
			mAudioService.StopAudio("GetEnergy");
			mAudioService.PlaytAudio("GetEnergy", 1, false);
			Energy += singeEnergy;;//能量值为1.
		}
		
		if (Energy > maxEnergy - 1) {
			Energy = maxEnergy;
		} 

		GameBattleManager.instance.RefreshEnergySlider ();
		playerScript.particleActiveManager.CreatePlayerPickEnergy(0.08f);
	}

	/// <summary>
	/// count may be negative, which is why this overload also floors Energy at 0. A double pickup
	/// multiplies count by doubleEnergyExtraRatio, so 10 becomes 20.
	/// </summary>
	public void addBigEnergy(bool isDoubleEngery = false,int count = 10){
		
		if (playerScript.feverModeManager.isInFever) {return;}
		
		if(isDoubleEngery){
			Energy += doubleEnergyExtraRatio*count;
			mAudioService.StopAudio("GetEnergy_Doubule");
			mAudioService.PlaytAudio("GetEnergy_Doubule", 1, false);
		}else{
			mAudioService.StopAudio("GetEnergy");
			mAudioService.PlaytAudio("GetEnergy", 1, false);
			Energy += count;
		}
		
		if (Energy > maxEnergy - 1) {
			Energy = maxEnergy;
		}
		if (Energy <= 0) {
			Energy = 0;
		}
		
		GameBattleManager.instance.RefreshEnergySlider ();
		playerScript.particleActiveManager.CreatePlayerPickEnergy(0.08f);
	}


	/// <summary>
	/// Adds the given amount directly with the same top clamp. The energy bar updates after a
	/// one-second debounce, restarted by name on each kill.
	/// </summary>
	public void addEnergyByKillMonster(int e){
		//增加能量条.

		if (playerScript.feverModeManager.isInFever) { return;}

		Energy += e;
		
		if (Energy > maxEnergy - 1) {
			Energy = maxEnergy;
		}

		StopCoroutine( "DelayUIRefresh" );
		StartCoroutine( "DelayUIRefresh" );
	}
	//杀死怪物的时候增加能量条
	public void addEnergyByKillMonster(bool isPerfectAttack = false)
	{
		//增加能量条.
		if (playerScript.feverModeManager.isInFever) {return;}

		// With the Awake defaults, a kill gives 1, a perfect kill 2, a kill under double energy 2
		// and a perfect kill under double energy 4.
		if(ToolManager.sharedToolManager.inDoubleEnergy)
		{
			if (isPerfectAttack) {
				Energy += doubleEnergyKillMonsterExtraRatio*killMonsterReturnEnegy*perfectKillMonsterEnegyMutiple;
			}else{
				Energy += doubleEnergyKillMonsterExtraRatio*killMonsterReturnEnegy;
			}
		}else{
			if (isPerfectAttack) {
				Energy += killMonsterReturnEnegy*perfectKillMonsterEnegyMutiple;//完美击打
			}else{
				Energy += killMonsterReturnEnegy;//能量值为1.
			}
		}

		if (Energy > maxEnergy - 1) {
			Energy = maxEnergy;
		}
		
		StopCoroutine( "DelayUIRefresh" );
		StartCoroutine( "DelayUIRefresh" );
	}
	
	/// <summary>
	/// Delays the energy bar refresh by one second; restarting by name keeps only the newest
	/// pending refresh.
	/// </summary>
	IEnumerator DelayUIRefresh()
	{
		yield return new WaitForSeconds(1f);

		GameBattleManager.instance.RefreshEnergySlider ();
	}
	
	public float getEnergy(){
		return Energy;
	}

	/// <summary>
	/// Sets Energy directly with no clamping against maxEnergy or zero.
	/// </summary>
	public void SetEnergy(int num)
	{
		Energy = num;
		GameBattleManager.instance.RefreshEnergySlider ();
	}
	
	//使用能量.
	public void useEnergy(int tempenergy){
		// Energy drops only when there is enough. Otherwise an error is logged and Energy is
		// unchanged; the bar refreshes in both cases.
		if (tempenergy <= Energy) {
			Energy -= tempenergy;
		}else if(tempenergy > Energy){
			Debug.LogError("out of enerfy");
		}
		
		GameBattleManager.instance.RefreshEnergySlider ();
	}
	
	//初始化玩家血量
	void Initeblood()
	{
		// RouGe starts at 300 and every other mode at 6. BefroeDieBlood is set at the same time,
		// so a revive has a value to restore even before any death.
		if(CurPlayMode == GAMEPLAYMODE.RouGe)
		{
			maxBlood = 300;
			blood = 300;
			
			BefroeDieBlood = 300;
		}else {
			maxBlood = 6;
			blood = 6;
			
			BefroeDieBlood = 6;
		}
	}

	/// <summary>
	/// Base attack is the default weapon's decoded MeiLi. It is capped at limit_atk in JINXEVENT
	/// and multiplied by 10 in RouGe. When guide step 0 has not occurred, ChuShiMeiLi replaces all
	/// of this. For example, MeiLi 50 gives 30 under an event limit of 30, and 500 in RouGe.
	/// </summary>
	void InitePlayerATK()
	{
		_playerATK = 0;

		ZuoLuoData defaultZuoLuoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo();
		int defaultZuoLuoAtk = FaLaoHuHang.JieFaLaoZheng(defaultZuoLuoData.MeiLi);
		
		if(CurPlayMode == GAMEPLAYMODE.JINXEVENT && defaultZuoLuoAtk > _currentEventInfo.limit_atk)
		{
			//活动模式，做一下拦截
			defaultZuoLuoAtk = _currentEventInfo.limit_atk;
		}
		
		if(CurPlayMode == GAMEPLAYMODE.RouGe)
		{
			_playerATK = defaultZuoLuoAtk*10;
		}else 
		{
			_playerATK = defaultZuoLuoAtk;
		}

		if(isRandomATKBuff)
		{
			_playerATK = UnityEngine.Random.Range(1, defaultZuoLuoAtk+1);
		}

		if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0)) {
			_playerATK = FaLaoHuHang.JieFaLaoZheng(defaultZuoLuoData.ChuShiMeiLi);
		}
	}

	/// <summary>
	/// Refreshes the basic multiplier before resetting the score, because ResetCurrentScore pushes
	/// basicScoreMultiple to the score UI.
	/// </summary>
	public void StartGame()
	{
		//进入第一关所以设置为false
		temporarySavePointDataManager.NotGoToResultPage();
		RefreshBasicScoreMultiple();
		ResetCurrentScore();
		onTheLand =true;
		RefreshBoold ();
		RefreshSheild ();
	}

	/// <summary>
	/// Adds coins to the temporary save data and plays the bag sound. The reward tip appears only
	/// when isNeedShowGetReward is set.
	/// </summary>
	public void GetQiandai(int addCount, bool isNeedShowGetReward)
	{
		//添加到savedata那边
		temporarySavePointDataManager.GainCoin(addCount);
		
		mAudioService.PlayYinXiao("SFX_GetBag", 1f);
		if (isNeedShowGetReward) { //这里需要调用钱袋模型出现的地方，由于给的太快了，UI上显示一会，一次性得到insgamemanager传过来的一个delaytime参数
			GameBattleManager.instance.ShowGetRewardTips(addCount,QianDaiIconName,AtlasTypes.Jinx_UI_Player0824);
		}

	}

	/// <summary>
	/// Picks the activity coin icon from the current battle mode's config, falling back to the coin
	/// bag. The tip shows the count returned by GainHuoDongCoin and appears on every call, whatever
	/// isNeedShowGetReward is.
	/// </summary>
	public void GetHuodongBi(int addCount, bool isNeedShowGetReward = false)
	{
		int temIntCont = temporarySavePointDataManager.GainHuoDongCoin(addCount);
		
		mAudioService.PlayYinXiao("SFX_GetBag", 1f);
		//闯魂斗罗里边换成钱袋
		string HuodongBiiConName;
		AtlasTypes MyAtlasTypes;

		switch (CurBattleModel) {
		case GameBattleMode.BuLang:
			GoodsInfo curHuoBiGoodsInfo = mBuLangInGameConfig.GetHuoBiGoodsInfo();

			 HuodongBiiConName = curHuoBiGoodsInfo.spriteName;
			 MyAtlasTypes = curHuoBiGoodsInfo.AtlasType;
			break;
		case GameBattleMode.WenHaoXiangZi:
			
			GoodsInfo WENHAOcurHuoBiGoodsInfo = mWenHaoXiangZiInGameConfig.GetHuoBiGoodsInfo();

			 HuodongBiiConName = WENHAOcurHuoBiGoodsInfo.spriteName;
			 MyAtlasTypes = WENHAOcurHuoBiGoodsInfo.AtlasType;
			break;
		case GameBattleMode.BaZi:
			GoodsInfo BAZIcurHuoBiGoodsInfo = mDaBaInGameConfig.GetHuoBiGoodsInfo();

			 HuodongBiiConName = BAZIcurHuoBiGoodsInfo.spriteName;
			 MyAtlasTypes = BAZIcurHuoBiGoodsInfo.AtlasType;
			break;
		case GameBattleMode.GoodBadBuLang:
			GoodsInfo GOODBADBULANGcurHuoBiGoodsInfo = mGoodBadBuLangInGameConfig.GetHuoBiGoodsInfo();

			 HuodongBiiConName = GOODBADBULANGcurHuoBiGoodsInfo.spriteName;
			 MyAtlasTypes = GOODBADBULANGcurHuoBiGoodsInfo.AtlasType;
			break;
		case GameBattleMode.WuSuoPu:
			GoodsInfo WUSUOPUcurHuoBiGoodsInfo = mWuSuoPuInGameConfig.GetHuoBiGoodsInfo();

			 HuodongBiiConName = WUSUOPUcurHuoBiGoodsInfo.spriteName;
			 MyAtlasTypes = WUSUOPUcurHuoBiGoodsInfo.AtlasType;
			break;
		default:
			HuodongBiiConName = QianDaiIconName;
        	MyAtlasTypes = AtlasTypes.Jinx_UI_Player0824;
			break;
		}
		

		//这里需要调用钱袋模型出现的地方，由于给的太快了，UI上显示一会，一次性得到insgamemanager传过来的一个delaytime参数
		GameBattleManager.instance.ShowGetRewardTips(temIntCont,HuodongBiiConName,MyAtlasTypes);
	}

	/// <summary>
	/// Only BaZi has a second activity coin icon; the others fall back to the coin bag. The tip
	/// shows addCount as passed.
	/// </summary>
	public void GetHuodongBi2(int addCount,bool isNeedShowGetReward = false){
		temporarySavePointDataManager.GainHuoDongCoin2(addCount);
		mAudioService.PlayYinXiao("SFX_GetBag", 1f);
		//闯魂斗罗里边换成钱袋
		string HuodongBiiConName;
		AtlasTypes MyAtlasTypes;
		
		switch (CurBattleModel) {
			case GameBattleMode.BaZi:
			GoodsInfo HuoBi2GoodsInfo = mDaBaInGameConfig.GetHuoBi2GoodsInfo();
			
			HuodongBiiConName= HuoBi2GoodsInfo.spriteName;
			MyAtlasTypes = HuoBi2GoodsInfo.AtlasType;
			break;
			default:
			HuodongBiiConName = QianDaiIconName;
			MyAtlasTypes = AtlasTypes.Jinx_UI_Player0824;
			break;
		}
		
		//这里需要调用钱袋模型出现的地方，由于给的太快了，UI上显示一会，一次性得到insgamemanager传过来的一个delaytime参数
		GameBattleManager.instance.ShowGetRewardTips(addCount,HuodongBiiConName,MyAtlasTypes);
	}

	/// <summary>
	/// Credits the coins, then reports them through the buff popup as a YRCoin buff instead of the
	/// reward tip.
	/// </summary>
	public void GetYuRenBi(int addCount,bool isNeedShowGetReward)
	{
		temporarySavePointDataManager.GainYuRenbi(addCount);
		
		mAudioService.PlayYinXiao("SFX_GetBag", 1f);

		SuijiBuffTool myToolBuff = new SuijiBuffTool();
		myToolBuff.BuffType = SuijiBuff.YRCoin;
		myToolBuff.AddCount = addCount;


		JinxGetBuffPopup.JinxGetBuffPopupInstance.ShowGetSuiJiToolGetUi(myToolBuff);
		// 这里换成渔人币出现
	

	}


	#region Score

	public void SetFeverScoreMultiplier(int _feverScoreMultiplier)
	{
		feverScoreMultiplier = _feverScoreMultiplier;
	}

	public int GetFeverScoreMultiplier()
	{
		return feverScoreMultiplier;
	}



	/// <summary>
	/// Puts the combo plus basic multiplier back on the UI after fever.
	/// </summary>
	public void RefreshScoremultiplierAfterFever()
	{
		GameBattleManager.instance.SetFenShuJiaChengValue (comboScoreMultiple + basicScoreMultiple);
		
	}

	/// <summary>
	/// Puts the normal run score back on the UI after fever replaced it with the fever score.
	/// </summary>
	public void ResumeCurrectScoreAfterFever()
	{
		
		GameBattleManager.instance.SetTotalScroe (currentScore,true);
		
	}

	/// <summary>
	/// Switches the UI to a fever score that starts at 0 and sets the fever multiplier to 1.
	/// </summary>
	public void RefreshScoreBeforeEnterFever()
	{

		SetFeverScoreMultiplier (1);
		currentFeverScore = 0;
		
		GameBattleManager.instance.SetTotalScroe (currentFeverScore,true);

		GameBattleManager.instance.SetFenShuJiaChengValue (comboScoreMultiple + basicScoreMultiple);
	}

	/// <summary>
	/// Shows only basicScoreMultiple, leaving the combo part out of the displayed multiplier.
	/// </summary>
	public void ResetCurrentScore()
	{
		currentScore = 0;

		GameBattleManager.instance.SetTotalScroe (currentScore, true);
		GameBattleManager.instance.SetFenShuJiaChengValue (basicScoreMultiple);
	}



	/// <summary>
	/// Kill score is (combo + basic + event bonus) × monsterScore, with the event bonus taken as a
	/// percentage. For example, 0.2 + 1.5 + 0.1 on a 50-point monster gives 90, and Convert.ToInt32
	/// rounds halves to even. Kills before guide step 0 and kills during fever always count as
	/// perfect.
	/// </summary>
	public void AddScoreByKillMonster(float monsterScore,bool isperfect = false,int perfectCombo = 1)
	{
		if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0)) {
			isperfect = true;
		}
		float TemFloat = 0;
		if (CurPlayMode == GAMEPLAYMODE.JINXEVENT) {
			TemFloat = JinxEventServiceImpl.SharedJinxEventService.GetAddtionSum() / 100f;
		}
		int oneMonsterScore = System.Convert.ToInt32((comboScoreMultiple + basicScoreMultiple+TemFloat) * monsterScore);

		if (playerScript.isFever)
		{
			isperfect = true;
		}
		
		AddScore(oneMonsterScore,isperfect);
		AddKillCount();
	}

	//当玩家杀死怪物，获取怪物对应分数的时候调用.
	// add score by attact monster
	public void AddScore(int Score,bool isPefect = false)
	{
		// Nothing is added to currentScore here. The data goes to GameBattleManager; currentScore
		// changes only in RealAddScore and Update.
		GameAddScroeData myScoreData = new GameAddScroeData();
		myScoreData.AddScroe = Score;
		myScoreData.IsPerfect = isPefect;
		myScoreData.CurScroeType = ScoreType.Score;


		// Each perfect raises the round's perfect count and, outside the guide, reports one
		// perfect and the new running total to the task listener.
		if (isPefect) {
			
			_currentPefect++;
			
			
			if (!Player.sharedPlayer().isGuide) {
				mRenWuJianTingManager.AddPerfect(FaLaoHuHang.JiaFaLao(1));
				mRenWuJianTingManager.RefreshMaxPerfect(FaLaoHuHang.JiaFaLao(_currentPefect));
			}
		}


		GameBattleManager.instance.GameAddScroe (myScoreData);
	}

	public void AddKillCount()
	{
		mCurrentRoundKillMonsterCount++;
	}


	/// <summary>
	/// Returns a score without adding it. For example, 2 s of climbing at speed 10 gives distance
	/// 20, and with a multiplier of 1.2 that is 0.3 × 1.2 × 20 × 2 = 14.4, so 14. A distance of
	/// zero or less returns 0.
	/// </summary>
	public int AddScoreByClimb(){
		climbDistence = playerScript.basicMovement.GetCurrentClimbTime() * playerScript.roadFollower.speed;
		
		if (climbDistence <= 0) {
			return 0;
		}
		
		climbtotalScoreMultiple = (comboScoreMultiple + basicScoreMultiple);
		climbScore = System.Convert.ToInt32(climbFactor * climbtotalScoreMultiple * climbDistence*climbMultiple);
		
		return climbScore;
	}

	/// <summary>
	/// JINXEVENT rounds with a rank type other than "0" report the task service's rank total
	/// instead of the score.
	/// </summary>
	public int GetCurrentRoundScore()
	{
		int tempScore = currentScore;
		
		if(CurPlayMode == GAMEPLAYMODE.JINXEVENT && _currentEventInfo.rank_type!="0")
		{
			return  TaskService.SharedTaskService.GetCurrentGameRankTypeTotalCount();
		}
		return tempScore;
	}

	

	public int GetCurrentFeverScore()
	{
		return currentFeverScore;
	}

	/// <summary>
	/// Read-and-reset: a second call in the same round returns 0. The three getters below work the
	/// same way.
	/// </summary>
	public int GetCurrentRoundTotalCombo()
	{
		int tempCombo = _currentCombo;
		_currentCombo = 0;
		return tempCombo;
	}

	public int GetCurrentRoundTopCombo()
	{
		int tempTopCombo = _currentTopCombo;
		_currentTopCombo = 0;
		return tempTopCombo;
	}

	public int GetCurrentRoundTotalKillMonster()
	{
		int tempKillMonster = mCurrentRoundKillMonsterCount;
		mCurrentRoundKillMonsterCount = 0;
		return tempKillMonster;
	}
	
	public int GetCurrentRoundTotalPerfect()
	{
		int tempPerfect = _currentPefect;
		_currentPefect = 0;
		return tempPerfect;
	}
	#endregion

	#region speed up

	public int GetUseSpeedUpTimes()
	{
		return UseSpeedUpTimes;
	}

	/// <summary>
	/// Outside the guide, reports one use and the running total to the task listener.
	/// </summary>
	public void AddUseSpeedUpTimes(int times)
	{
		UseSpeedUpTimes+=times;
		if (!Player.sharedPlayer().isGuide) {
			mRenWuJianTingManager.AddUseSpeedUpCiShu(FaLaoHuHang.JiaFaLao(1));
			mRenWuJianTingManager.RefreshMaxUseSpeedUpCiShu(FaLaoHuHang.JiaFaLao(UseSpeedUpTimes));
		}
	}

	#endregion
	#region Combo

	public void PauseComboEndTiming()
	{
		isComboEndTimingPaused = true;
	}

	public void UnPauseComboEndTiming()
	{
		isComboEndTimingPaused = false;
	}
	
	public void RefreshComboDurationTime()
	{
		comboDurationTiming = 0f;
	}

	/// <summary>
	/// Takes 0.6 s off the elapsed combo time, never going below zero. For example, 1.0 becomes 0.4
	/// and 0.5 becomes 0.
	/// </summary>
	public void AddHalfDurationTime()
	{
		//这里算上经过吃转速环的0.6秒
		float halfTime = comboDurationTiming - 0.6f;
		if (halfTime < 0) {
			halfTime = 0;
		}
		comboDurationTiming = halfTime;
	}
	
	public void SetisFeverPuaseCombTime(bool isPause)
	{
		isFeverPauseCombTime = isPause;
	}

	public void SetisXiaoXiongDuiHuaPuaseCombTime(bool isPause)
	{
		isXiaoXiongDuiHuaPauseCombTime = isPause;
	}

	//得到combo持续的总时间.
	public float GetCurcomboDurationTiming(){
		return comboDurationTiming;
	}

	public float GetMaxComboDurationTiming()
	{
		return comboCloseToEndTiming;
	}
	
	//得到连击的次数.
	public int GetCurrentCombo()
	{
		return comboAmount;
	}

	/// <summary>
	/// Does nothing until guide step 0 has occurred. With multiple m, comboAmount always trails the
	/// running total by m. For m = 1, the first hit gives 0 and the second gives 1, which is the
	/// first hit counted toward round combos and KPIs. For m = 3, the values are 0, 3, 6 and the
	/// highest-combo KPI gets 0, 1, 2.
	/// </summary>
	public void TriggerCombo(){

		if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured(0)) {
			return;
		}

		if (!isStartCombo) {

			isStartCombo = true;
		}
		
		int tempMutiple = 1;
		if (CurPlayMode == GAMEPLAYMODE.JINXEVENT) {
			if(_currentEventInfo.target_id == TaskService.TARGET_TYPE_TOTAL_COMBO ||  _currentEventInfo.target_id == TaskService.TARGET_TYPE_HIGHEST_COMBO)
			{
				tempMutiple = playerScript.GetAddtionMutiple();	
			}
		}		
		
		templecomboAmount+=tempMutiple;
		comboAmount = templecomboAmount-tempMutiple;

		if (comboAmount >=1) {
			_currentCombo++;
			TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOTAL_COMBO, 1);

			if (!Player.sharedPlayer().isGuide) {
				mRenWuJianTingManager.AddCombo(FaLaoHuHang.JiaFaLao(1));
				mRenWuJianTingManager.RefreshMaxCombo(FaLaoHuHang.JiaFaLao(_currentCombo));
			}

		}

		// Each hit restarts the combo window.
		if (comboDurationTiming > 0) {
			comboDurationTiming = 0;
		}

		// The multiplier rises by 0.02 per combo up to 50 and is fixed at 1 beyond that. For
		// example, 25 combos give 0.5.
		if(comboAmount<=50)
		{
			comboScoreMultiple = comboAmount * 0.02f;
		}else{
			comboScoreMultiple = 1f;
		}
		float totalScoreMultiple = comboScoreMultiple + basicScoreMultiple;
		
		GameBattleManager.instance.SetFenShuJiaChengValue (totalScoreMultiple);

		if (!IsUIHide) {
			GameBattleManager.instance.GameComboInfoUIShow(comboAmount);
		}
		
		TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_HIGHEST_COMBO, comboAmount/tempMutiple);


	}

	//结束一次连击
	public void EndCombo()
	{

		// Both flags are cleared before the early return, so even an empty combo stops the timer.
		// When there is something to end, the top combo is updated and the multiplier falls back
		// to basic.
		isStartCombo = false;
		isComboEndTimingPaused = false;


		if (comboDurationTiming == 0 && comboAmount == 0) {
			return;
		}
		
		GameBattleManager.instance.GameComboInfoUIHide();
		if (_currentTopCombo<comboAmount) {
			_currentTopCombo = comboAmount;
			mRenWuJianTingManager.RefreshMaxCombo(FaLaoHuHang.JiaFaLao(_currentTopCombo));
		}

		comboAmount = 0;
		templecomboAmount = 0;

		comboScoreMultiple = 0;
		GameBattleManager.instance.SetFenShuJiaChengValue (basicScoreMultiple);
	}

	#endregion

	#region basicScoreMultiple

	/// <summary>
	/// The basic multiplier is 1 plus the start buff. In JINXEVENT the buff is capped at
	/// limit_addscroe percent: a buff of 0.5 with a limit of 30 gives 1.3.
	/// </summary>
	public void RefreshBasicScoreMultiple()
	{
		basicScoreMultiple = 1f + m_GameStatistics.GetScoreMultiplierWithGameStart();
		if(CurPlayMode == GAMEPLAYMODE.JINXEVENT && m_GameStatistics.GetScoreMultiplierWithGameStart()*100 > _currentEventInfo.limit_addscroe)
		{
			//活动模式限制一下buff
			float limitBuffNum = _currentEventInfo.limit_addscroe/100f;
			basicScoreMultiple =  1f + limitBuffNum;
		}
	}
	
	
	public void RefreshTotalScoreMultiple()
	{
		
		float totalScoreMultiple = comboScoreMultiple + basicScoreMultiple;
		
		GameBattleManager.instance.SetFenShuJiaChengValue (totalScoreMultiple);
	}

	/// <summary>
	/// Changes nothing while the multiplier is already negative, and floors the result at 0.
	/// </summary>
	public void AddBasicScoreMultiple(float extraNum)
	{
		if (basicScoreMultiple < 0) {
			return;
		}
		basicScoreMultiple += extraNum;
		if (basicScoreMultiple <= 0) {
			basicScoreMultiple = 0;
		}
	}

	public void AddMultiple(float extraNum)
	{
		AddBasicScoreMultiple(extraNum);
		RefreshTotalScoreMultiple();
	}

	public float GetBasicScoreMultiple()
	{
		return basicScoreMultiple;
	}

	#endregion


	/// <summary>
	/// A fixed 405 points, granted through AddScore by AddNowEnergyTransformToScoreCount.
	/// </summary>
	private int GetNowEnergyTransformToScoreCount()
	{
		return 45*9;
	}

	public void AddNowEnergyTransformToScoreCount()
	{
		AddScore(GetNowEnergyTransformToScoreCount());
	}

	//怪物死亡后 执行KPI计分数
	public void KillMonsterKPIChange(string monsterType,int killType,bool isperfect,int combooCount)
	{
		// Maps a kill onto task KPIs. killType is read as 0 left, 1 right, 2 up, 3 down, 4 AOE, 5
		// shield and 6 flash. Fever monsters skip the generic block. SpecialMonster counts only a
		// box kill, and types 5 and 6 count tool kills and return before the per-monster block.
		// Left and right kills also count as side kills.
		AttactMonsterType TemAttactMonsterType = GetAttactMonsterType(killType);

		if (monsterType != "FerverMonster"  && monsterType != "FerverFlyMonster") {
			if(monsterType == "SpecialMonster"){
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_BOX,1);
				return;
			}

			if (killType == 0) {
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_ANY,1);
			}else if (killType == 1) {
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_ANY,1);
			}else if(killType == 3){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_ANY,1);
			}else if(killType == 4){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_AOE_KILL_ANY,1);
			}else if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_ANY,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_ANY,1);
				return ;
			}else if(killType == 6){
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_ANY,1);
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_ANY,1);
				return ;
			}

			if (killType == 1 || killType == 0) {
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_ANY,1);
			}	

				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_ANY,1);
		}


		//气泡怪
		if (monsterType == "Monster") {

			// Shield and flash kills of this monster count only as tool kills of it and end the
			// method; the other blocks below start the same way.
			if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_N,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_N,1);

				return ;
			}else if(killType == 6){
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_N,1);
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_N,1);
				return ;
			}

				
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_N,1);
				
				// Any kill made during a combo also raises both the generic and the per-type combo
				// KPI.
				if (combooCount >=1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_ANY,1);
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_N,1);

				}

				if (killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_N,1);
				}else if (killType == 1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_N,1);
				}else if(killType == 3){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_N,1);
				}else if(killType == 4){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_AOE_KILL_N,1);
				}

				if (killType == 1 || killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_N,1);
				}

			mRenWuJianTingManager.OnKillNormalMonster(TemAttactMonsterType,FaLaoHuHang.JiaFaLao(1));
			
		}else if (monsterType == "FlyMonster") {


			// Flying monsters are the only type that also count up kills (killType 2).
			if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_F,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_F,1);
				return ;
			}else if(killType == 6){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_F,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_F,1);
				return ;
			}


				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_F,1);

				
				if (combooCount >=1) {
					//kpi这块修改为且关系
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_ANY,1);
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_F,1);

				}

				if (killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_F,1);
				}else if (killType == 1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_F,1);
				}else if(killType == 2){	
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_UP_KILL_F,1);
				}else if(killType == 3){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_F,1);
				}else if(killType == 4){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_F,1);
				}

				


				if (killType == 1 || killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_F,1);
				}

				
			mRenWuJianTingManager.OnKillFlyMonster(TemAttactMonsterType,FaLaoHuHang.JiaFaLao(1));
		}else if(monsterType =="ShieldMonster")
		{

			if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_G,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_G,1);
				return ;
			}else if(killType == 6){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_G,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_G,1);
				return ;
			}

				
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_G,1);
				
				if (combooCount >=1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_ANY,1);
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_G,1);

				}

				if (killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_G,1);
				}else if (killType == 1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_G,1);
				}else if(killType == 3){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_G,1);
				}else if(killType == 4){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_AOE_KILL_G,1);
				}

			
				if (killType == 1 || killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_G,1);
				}

			mRenWuJianTingManager.OnKillHuDunMonster(TemAttactMonsterType,FaLaoHuHang.JiaFaLao(1));
			
		}else if(monsterType == "ThiefMonster")
		{
			
			if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_T,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_T,1);
				return ;
			}else if(killType == 6){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_T,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_T,1);
				return ;
			}

				
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_T,1);
				
				if (combooCount >=1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_ANY,1);
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_T,1);

				}
				
				if (killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_T,1);
				}else if (killType == 1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_T,1);
				}else if(killType == 3){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_T,1);
				}else if(killType == 4){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_AOE_KILL_T,1);
				}

				if (killType == 1 || killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_T,1);
				}

			mRenWuJianTingManager.OnKillThiefMonster(TemAttactMonsterType,FaLaoHuHang.JiaFaLao(1));
			
		}else if (monsterType == "MagicMonster") {
		
			if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_S,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_S,1);
				return ;
			}else if(killType == 6){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_S,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_S,1);
				return ;
			}

				
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_S,1);
				
				if (combooCount >=1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_ANY,1);
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_S,1);

				}
				
				if (killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_S,1);
				}else if (killType == 1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_S,1);
				}else if(killType == 3){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_S,1);
				}else if(killType == 4){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_AOE_KILL_S,1);
				}

				if (killType == 1 || killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_S,1);
				}

				mRenWuJianTingManager.OnKillMagicMonster(TemAttactMonsterType,FaLaoHuHang.JiaFaLao(1));
			
		}else if(monsterType == "HugeMonster")
		{
			if(killType == 5){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SHIELD_KILL_H,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_H,1);
				return ;
			}else if(killType == 6){
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_FLASH_KILL_H,1);
					TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOOL_KILL_H,1);
				return ;
			}

				
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_KILL_H,1);
				
				if (combooCount >=1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_ANY,1);
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_COMBO_KILL_H,1);
				}
				
				if (killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_LEFT_KILL_H,1);
				}else if (killType == 1) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_RIGHT_KILL_H,1);
				}else if(killType == 3){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_DOWN_KILL_H,1);
				}else if(killType == 4){
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_AOE_KILL_H,1);
				}

				if (killType == 1 || killType == 0) {
						TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_SIDE_KILL_H,1);
				}


				mRenWuJianTingManager.OnKillHugeMonster(TemAttactMonsterType,FaLaoHuHang.JiaFaLao(1));
		}

	}

	//获得当前关卡ID
	public int GetCurrentCheckPointIndex(){

		// The level's start group is turned into a 0-based offset, floored at 0. For example,
		// start group 3 with index 1 gives 3.
		int CurrentGroup = playerScript.levelManager.GetStartGroupindex() - 1;
		if (CurrentGroup < 0) {
			CurrentGroup = 0;
		}
		return currentCheckPointIndex + CurrentGroup;
	}

	//记录当前关卡ID
	public void SetCurrentCheckPointIndex(){
		currentCheckPointIndex++;

	}

	public float GetCurrentCheckPointZ(){
		return currentCheckPointZ;
		
	}
	
	public void SetCurrentCheckPointZ(float z){
		 currentCheckPointZ = z;
		
	}

	/// <summary>
	/// Marks the player with JiaFaLao(824) on GuaiDBSi for one second with the small shield effect,
	/// then clears it with JiaFaLao(0). It then rolls for a free shield.
	/// </summary>
	IEnumerator startWuDiPlayer()
	{
		playerScript.particleActiveManager.PlayXiaoHuDunParticle(playerScript.transform.GetChild(4).transform);
		playerScript.GuaiDBSi = FaLaoHuHang.JiaFaLao(824);
		
		yield return new WaitForSeconds(1f);

		playerScript.particleActiveManager.ReCycleXiaoHuDunParticle();
		playerScript.GuaiDBSi = FaLaoHuHang.JiaFaLao(0);
		
		CheckNeedAddHuDunBuff();
	}

	private void CheckNeedAddHuDunBuff()
	{
		// No shield roll while reviving or on the result page.
		if (playerScript.rebirthManager.isRebirthing||playerScript.isInResult) {
			return;
		}
		
		if (playerScript.isRealLive()) {
			
			int TemIntRate = 100 ;
			// InjuredGetShield is a percentage. With 30, the roll draws 0 to 99 and grants a
			// three-second shield for 1 to 30, which is 30 of the 100 values; 0 never grants.
			int SheildGetRate = (int)(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().InjuredGetShield/ 100f * TemIntRate);
			
			int TemRandom = UnityEngine.Random.Range(0,TemIntRate);

			if (TemRandom <=SheildGetRate && TemRandom>0) {
				mAudioService.PlaytAudio("SFX_IngameTool_Get", 1, false);
				ToolManager.sharedToolManager.jinxShield.OnShield (3f,true);
				playerScript.particleActiveManager.PickUpTool(playerScript.transform.GetChild(4).transform);
				
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_TOOL_ANY, 1);
				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_SHAIED_TOOL, 1);
			}
		}
	}

	/// <summary>
	/// Converts a kill code for the task listener: 0 left, 1 right, 2 up, 7 down, 4 AOE, 10 CaiTou.
	/// Any other code maps to All.
	/// </summary>
	private AttactMonsterType GetAttactMonsterType(int Type)
	{


		AttactMonsterType CurMyMonsterType = AttactMonsterType.All;

		switch(Type)
		{
			case 0:
				CurMyMonsterType = AttactMonsterType.Left;
				break;
			case 1:
				CurMyMonsterType = AttactMonsterType.Right;
				break;
			case 2:
				CurMyMonsterType = AttactMonsterType.Up;
				break;
			case 7:
				CurMyMonsterType = AttactMonsterType.Down;
				break;
			case 4:
				CurMyMonsterType = AttactMonsterType.AOE;
				break;
			case 10:
				CurMyMonsterType = AttactMonsterType.CaiTou;
				break;
		}
			
		return CurMyMonsterType;
	}

	/// <summary>
	/// True while fewer extra-time grants have been used than CjTimePlusMaxTimes allows.
	/// </summary>
	public bool CjBattleCanAddTime
	{
		get { return CjTimePlusTimes < CjTimePlusMaxTimes; }
	}
	
	public void AddCjTimePlusTimes()
	{
		CjTimePlusTimes ++;
	}

	public void AddAttackBeerTimes()
	{
		BeerBeHurtTime++;
	}

	public int GetAttackBeerTimes()
	{
		return BeerBeHurtTime;
	}

	public int GetMax2rebirthTimesLimtLevel()
	{
		return Max2rebirthTimesLimtLevel;
	}

	public int GetFirstRebirthFreeLimitLevel()
	{
		return FirstRebirthFreeLimitLevel;
	}

	public int GetCurPlayerATK()
	{
		return _playerATK;
	}

	public string GetCurPlayerShowATK()
	{
		if(isRandomATKBuff)
		{
			return "???";
		}else{
			return _playerATK.ToString();
		}
	}

	/// <summary>
	/// If the change would take attack below zero, attack is set to 0 and the stored delta stays as
	/// it was. Otherwise the delta is added and _m_playerAddATK keeps only this latest delta, not a
	/// running total. For example, attack 10 with -15 gives 0.
	/// </summary>
	public void Addattack(int _addATK)
	{
		if (_playerATK + _addATK>=0) {

			_playerATK +=_addATK;

			_m_playerAddATK = FaLaoHuHang.JiaFaLaoByMyMi(_addATK,addAtkCipherKey);
		}else{
			_playerATK = 0;
		}		

		GameBattleManager.instance.RefreshATKUIInfo();
	}

	/// <summary>
	/// Rolls a base attack from 1 to the default weapon's decoded MeiLi. It adds the last stored
	/// delta and shows the roll as a particle.
	/// </summary>
	public void RondomATK(){
		if(isRandomATKBuff)
		{
			int maxAtk = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuo().MeiLi);
			int randATk = UnityEngine.Random.Range(1, maxAtk+1);
			int tempPAAA = FaLaoHuHang.JieFaLaoZheng(_m_playerAddATK,addAtkCipherKey);
			_playerATK = randATk + tempPAAA;
			playerScript.particleActiveManager.CreatRandomNumbPartical(randATk);
			
			
		}
	}


	/// <summary>
	/// Filled and cleared by its own methods; GetListYiJinRandoNumber returns this list itself.
	/// </summary>
	private List<int> _listYiJinRandoNumber =new List<int>();

	/// <summary>
	/// Written only by the blood setter; Initeblood in Awake assigns it before blood is read.
	/// </summary>
	private string _md5_InGameDataManagerBlood = "";
	public void AddListYiJinRandoNumber(int Number)
	{
		_listYiJinRandoNumber.Add(Number);
	}

	public void ClearListYiJinRandoNumber()
	{
		_listYiJinRandoNumber.Clear();
	}

	public List<int> GetListYiJinRandoNumber()
	{
		return _listYiJinRandoNumber;
	}

	/// <summary>
	/// Each _md5_ field below is written only by the setter of its paired property, and Awake
	/// assigns every one before its getter is read.
	/// </summary>
	private string _md5_BefroeDieBlood = "";

	private string _md5_InGameDataManagerMaxBlood = "";

	private string _md5_InGameDataManagerEnergy = "";

	private string _md5_InGameDataManagerMaxEnergy = "";

	private string _md5_InGameDataManagerSingeEnergy = "";

	private string _md5_InGameDataManagerKillMonsterReturnEnegy = "";

	private string _md5_InGameDataManagerPerfectKillMonsterEnegyMutiple = "";

	private string _md5_InGameDataManagerDoubleEnergyKillMonsterExtraRatio = "";

	private string _md5_InGameDataManagerDoubleEnergyExtraRatio = "";

	private string _md5_InGameDataManagerMaxShield = "";

	private string _md5_SpeciShield = "";

	private string _md5_HuGanShield = "";

	private string _md5_InGameDataManagerComboEndTiming = "";

	private string _md5_InGameDataManagerComboAmount = "";

	private string _md5_InGameDataManagertemplecomboAmount = "";

	private string _md5_InGameDataManagercomboScoreMultiple = "";

	private string _md5_InGameDataManagerbasicScoreMultiple = "";


	private string _md5_InGameDataManagercurrentScore = "";

	private string _md5_InGameDataManagercurrentFeverScore = "";

	private string _md5_mCurrentRoundKillMonsterCount = "";

	private string _md5_InGameDataManagercurrentPefect = "";

	private string _md5_InGameDataManagercurrentCombo = "";

	private string _md5_InGameDataManagercurrentMaxCombo = "";

	private string _md5_MaxRebirthTimes = "";

	private string _md5_InGameDataManagerfeverScoreMultiplier = "";

	private string _md5_InGameDataManagerclimbFactor = "";

	private string _md5_InGameDataManagerclimbMultiple = "";

	private string _md5_InGameDataManagerclimbtotalScoreMultiple = "";

	private string _md5_InGameDataManagerclimbScore = "";

	private string _md5_CJShijian = "";

	private string _md5_CjTimePlusTimes = "";

	private string _md5_CjTimePlusMaxTimes = "";

	private string _md5_playerATK = "";

	private string _md5_lastLeth = "";

	/// <summary>
	/// Pool key and icon used by GetBoomDiamond.
	/// </summary>
	private string ZuanShiModelLuJin = "DiamondTexiao";

	private string ZuanShiIconName = "Player_Icon_Gems_Big";

	public void GetFeverJiangli()
	{
		temporarySavePointDataManager.GetFeverJiangli();
	}

	/// <summary>
	/// Perfect hits score double, so 90 becomes 180. Fever points go only to the fever score, with
	/// no task reports. Outside the guide, normal points also feed the total-score KPI and the task
	/// listener.
	/// </summary>
	public void RealAddScore(int AddScor,bool isPefect = false)
	{
		if (isPefect) {
			AddScor*=2;
		}
		
		if (playerScript.isFever) {
			currentFeverScore += AddScor;
		}else{
			currentScore += AddScor;


			if (!Player.sharedPlayer().isGuide) { 


				TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_TOTAL_SCORE, AddScor);
				mRenWuJianTingManager.AddScore(FaLaoHuHang.JiaFaLao(AddScor));
				mRenWuJianTingManager.RefreshMaxScore(FaLaoHuHang.JiaFaLao(currentScore));
			}


		}
	}

	/// <summary>
	/// Returns whichever score the UI is showing: the fever score during fever, otherwise the run
	/// score.
	/// </summary>
	public int GetCurNeedShowScore()
	{
		if (playerScript.isFever) {
			return currentFeverScore;
		}else{
			return currentScore;
		}
	}

	public float GetCurMaxEnergy()
	{
		return maxEnergy;
	}

	/// <summary>
	/// No fevers yet gives 135, one gives 200 and two or more give 300. Current Energy is not
	/// clamped to the new limit.
	/// </summary>
	public void SetMaxEnergy() {
		//游戏开始状态
		if (playerScript.feverModeManager.GetJinRuFeverTimes() == 0) {
			maxEnergy = 135;
		}else if (playerScript.feverModeManager.GetJinRuFeverTimes() == 1) {
			maxEnergy = 200;
		}else {
			maxEnergy = 300;
		}
	}

	
	/// <summary>
	/// 获得怪物死亡时的的爆炸物和掉落的对象
	/// </summary>
	/// <returns></returns>
	private GameObject gobjRootMonster {
		get
		{
			// Finds the shared container by name, creates it if missing and caches it. A destroyed
			// container is looked up again on the next access.
			if(_gobjRootMonster == null)
			{
				_gobjRootMonster = GameObject.Find("Root_Monster");
			}
			
			if(_gobjRootMonster == null)
			{
				_gobjRootMonster = new GameObject("Root_Monster");
			} 
			return _gobjRootMonster;
		}
	}

	private GameObject _gobjRootMonster;

	private CheckPointDataService CurCheckPointRewardInfo = null;


	/// <summary>
	/// Credits the coins at once, then spawns the coin bag model at the monster and shows the tip.
	/// </summary>
	public void GetMonsterBoomQianDai(int coinCount,Vector3 Postion)
	{
		temporarySavePointDataManager.GainCoin(coinCount);
		
		MonsterDieShowRewardModel (coinCount,Postion,QianDaiModelLuJin,true,QianDaiIconName,AtlasTypes.Jinx_UI_Player0824);
	}

	/// <summary>
	/// Credits the chests at once, then spawns the chest model at the monster and shows the tip.
	/// </summary>
	public void GetMonsterBoomHuShiChest(int Count,Vector3 Postion)
	{
		
		temporarySavePointDataManager.GainHushiChest(Count);
		MonsterDieShowRewardModel(Count,Postion,HuShiBoxModelLuJin,true,HuShiICONName,AtlasTypes.Jinx_UI_Player0824);
	}

	public void GetMonsterBoomDuiHuanEventChest(int Count,Vector3 Postion)
	{

	}

	private string HuoDongChestModelLuJin{
		// Resolved once per instance from the battle mode's config. Modes with no config give an
		// empty path, which is looked up again on every access.
		get
		{
			if( string.IsNullOrEmpty(_HuoDongChestModelLuJin))
			{
				string TemLuJin;
				switch(CurBattleModel)
				{
					case GameBattleMode.BaZi:
						TemLuJin = mDaBaInGameConfig.GetChestGetParticalLuJin();
						 break;
					case GameBattleMode.WenHaoXiangZi:
						TemLuJin = mWenHaoXiangZiInGameConfig.GetChestGetParticalLuJin();
						 break;
					case GameBattleMode.BuLang:
						TemLuJin = mBuLangInGameConfig.GetChestGetParticalLuJin();
						 break;
					case GameBattleMode.GoodBadBuLang:
						TemLuJin = mGoodBadBuLangInGameConfig.GetChestGetParticalLuJin();
						 break;
					case GameBattleMode.WuSuoPu:
						TemLuJin = mWuSuoPuInGameConfig.GetChestGetParticalLuJin();
						 break;
					default:
						 TemLuJin = "";
					break;
				}
				_HuoDongChestModelLuJin = TemLuJin;
			}
			
			return _HuoDongChestModelLuJin;
		}
	}
	
	/// <summary>
	/// Not cached: each access asks the config again, and it returns null outside the listed battle
	/// modes. GetHuoDongChest reads it twice per call.
	/// </summary>
	private GoodsInfo HuoDongChestIconName{
		get
		{
						switch(CurBattleModel)
						{
							case GameBattleMode.BaZi:
								return mDaBaInGameConfig.GetHuoBiGoodsInfo();
							case GameBattleMode.WenHaoXiangZi:
								 return mWenHaoXiangZiInGameConfig.GetHuoBiGoodsInfo();
							case GameBattleMode.BuLang:
								 return mBuLangInGameConfig.GetHuoBiGoodsInfo();
							case GameBattleMode.GoodBadBuLang:
								 return mGoodBadBuLangInGameConfig.GetHuoBiGoodsInfo();
							case GameBattleMode.WuSuoPu:
								 return mWuSuoPuInGameConfig.GetHuoBiGoodsInfo();
							default:
							 return null;
						}
		}
	}

	/// <summary>
	/// Credits the diamonds, then spawns the diamond model at the monster and shows the tip.
	/// </summary>
	public void GetBoomDiamond(int Count,Vector3 Postion){
		temporarySavePointDataManager.GainDiamond(Count);
		MonsterDieShowRewardModel(Count,Postion,ZuanShiModelLuJin,true,ZuanShiIconName,AtlasTypes.Jinx_UI_Player0824);
	}

	/// <summary>
	/// Credits the chests, then spawns the model and shows the tip using this battle mode's coin
	/// sprite and atlas.
	/// </summary>
	public void GetHuoDongChest(int Count,Vector3 Postion)
	{
		temporarySavePointDataManager.GainHuoDongChest (Count);
		MonsterDieShowRewardModel (Count,Postion,HuoDongChestModelLuJin,true,HuoDongChestIconName.spriteName,HuoDongChestIconName.AtlasType);
	}


	/// <summary>
	/// The pooled model stays visible for 0.65 s, then is hidden and returned to the pool.
	/// </summary>
	IEnumerator WaitToMoveTreasureFromPlayer(GameObject RetrunGobj)
	{
		float waitTime = 0.65f;

		yield return new WaitForSeconds(waitTime);
		RetrunGobj.SetActive(false);
		ObjectPool.DefaultObjectPool.returnObjectToPool(RetrunGobj);
	}


	/// <summary>
	/// Plays the pickup sound and schedules the model's return to the pool.
	/// </summary>
	private void MoveDiaoluoWuPinFromMonster(GameObject RetrunGobj)
	{
		//第二个出现的模型，这样可以保证物品能拿到
		mAudioService.PlaytAudio("SFX_GetDiamond",1f,false);
				StartCoroutine(WaitToMoveTreasureFromPlayer(RetrunGobj));
	}

	/// 显示并飞向UI
	/// 
	private void ShowGetRewardUI(int addCount,string RewardIconName,AtlasTypes atlasTypes)
	{
		// The bag sound plays with every reward tip shown by this helper.
		mAudioService.PlayYinXiao("SFX_GetBag", 1f);
		GameBattleManager.instance.ShowGetRewardTips(addCount,RewardIconName,atlasTypes);
	}


	/// <summary>
	/// Everything happens inside the pool callback, so the sound, model and tip appear together
	/// once the object is ready. The model is parented under Root_Monster at the given position
	/// with zero rotation, and its return to the pool is scheduled.
	/// </summary>
	private void MonsterDieShowRewardModel(int addCount,Vector3 Postion,string RewardModelLuJin,bool isNeedShowGetReward,string RewardIconName,AtlasTypes atlasTypes)
	{
		// 这样可以保证声音和钱袋的一至
		ObjectPool.DefaultObjectPool.GetObjectFromPool(RewardModelLuJin,(Model =>
		           {
			           mAudioService.PlaytAudio("lucky",1f,false);
			           Model.transform.parent = gobjRootMonster.transform;
			           Model.transform.position = Postion;
			           Model.transform.localEulerAngles = new Vector3(0,0,0);

			           MoveDiaoluoWuPinFromMonster(Model);

			           if(isNeedShowGetReward)
			           {
				           ShowGetRewardUI(addCount,RewardIconName,atlasTypes);
			           }
			           
		           })
			      );
	}

	/// <summary>
	/// Same as the overload above, but takes the tip icon and atlas from a GoodsInfo.
	/// </summary>
	private void MonsterDieShowRewardModel(int addCount,Vector3 Postion,string RewardModelLuJin,bool isNeedShowGetReward,GoodsInfo chestGoods)
	{
		// 这样可以保证声音和钱袋的一至
		ObjectPool.DefaultObjectPool.GetObjectFromPool(RewardModelLuJin,(Model =>
		           {
			           mAudioService.PlaytAudio("lucky",1f,false);
			           Model.transform.parent = gobjRootMonster.transform;
			           Model.transform.position = Postion;
			           Model.transform.localEulerAngles = new Vector3(0,0,0);

			           MoveDiaoluoWuPinFromMonster(Model);

			           if(isNeedShowGetReward)
			           {
				           ShowGetRewardUI(addCount,chestGoods.spriteName,chestGoods.AtlasType);
			           }
			           
		           })
			      );
	}

	#region 护甲

	public string GetHaveHuGanDun()
	{
		return HuGanShield;
	}

	/// <summary>
	/// Copies the default character's HuGanAddBlood into the shield. The particle and field UI
	/// appear only when the value equals FaLaoHuHang.JiaFaLao(234).
	/// </summary>
	public void CheckAddHuGanBuff()
	{
		HuGanShield = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().HuGanAddBlood;

		if(HuGanShield == FaLaoHuHang.JiaFaLao(234))
		{
			playerScript.particleActiveManager.ShowHuGanDaoParticle();
			GameBattleManager.instance.ShowLiChangHuDun(true);
		}
	}

	/// <summary>
	/// Turns the HuGan shield off and hides its effects. With isNeedYinXiao, it also plays the hurt
	/// effects and starts a fresh invulnerability window, which SubBloodToDeath relies on when this
	/// shield absorbs a lethal hit.
	/// </summary>
	public void ClearHuGanBuff(bool isNeedYinXiao)
	{
		HuGanShield = FaLaoHuHang.JiaFaLao (0);

		StopCoroutine("DelayCreateAddShieldParticle");

		mAudioService.StopAudio("SFX_Run");

		if (isNeedYinXiao) {
			GameBattleManager.instance.ShowHurtCover();
			playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
			mAudioService.PlaytAudio("KnockToDeath", 1f, false);

			StopCoroutine("startWuDiPlayer");
			StartCoroutine("startWuDiPlayer");
		}


		playerScript.particleActiveManager.KillHuGanDaoPartical();
		GameBattleManager.instance.ShowLiChangHuDun(false);
	}

	/// <summary>
	/// Lets the HuGan shield absorb a hit under the same gating as ZhenKouXue. Blood is untouched;
	/// the shield turns off, the combo ends, the hurt effects play and a one-second invulnerability
	/// window starts.
	/// </summary>
	public void HaveHuGanHurt()
	{
		if (playerScript.feverModeManager.isInFever||playerScript.isInResult) {
			return;
		}
		bool isAOTNiuBi =  FaLaoHuHang.JieFaLaoZheng(playerScript.AOTNiuBi) == 4399;
		bool isInTianShengXiaFang =  FaLaoHuHang.JieFaLaoZheng(playerScript.GetIsTianShengXiaFang()) == 1121;
		bool isHuge = FaLaoHuHang.JieFaLaoZheng(playerScript.GetPlayisHugeState()) == 8686;
		if (!canAttackPlayer|| isAOTNiuBi  || isInTianShengXiaFang || isHuge) {
			return;
		}
		canAttackPlayer = false;
		StartCoroutine("ChangeCanAttack");

		HuGanShield = FaLaoHuHang.JiaFaLao (0);
		//播放粒子
		playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
		playerScript.particleActiveManager.KillHuGanDaoPartical();
		GameBattleManager.instance.ShowLiChangHuDun(false);

		EndCombo ();
		playerScript.jinxSpeedManager.OnRollAcceleratorEnd();
		GameBattleManager.instance.ShowHurtCover();

		//播放粒子
		playerScript.particleActiveManager.CreateGetHurtParticle(0.32f);
		mAudioService.StopAudio("SFX_Beat");
		mAudioService.PlaytAudio("SFX_Beat", 1, false);
		
		int index = UnityEngine.Random.Range(1, 3);
		mAudioService.PlayYuYin("c000_VO_Injured"+index.ToString(),1f);
		
		
		if (!playerScript.beMonsterAttackToClimb) {
			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_BEATTACK);
		} else {
			playerScript.beMonsterAttackToClimb = false;
		}
		StopCoroutine("startWuDiPlayer");
		StartCoroutine("startWuDiPlayer");
	}

	#endregion
}
