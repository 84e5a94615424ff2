/*
 * Holds one weapon's configuration and player state: levels, score bonuses, refund amounts,
 * ownership flags, and effect and audio asset names. Most numeric, flag and effect-name values sit
 * in a private backing field paired with a check string. Each setter writes the value and then
 * stores MD5Ex.encrypt of it. Each getter recomputes that string from the current field and throws
 * System.Exception when the two differ, before returning anything. Names, descriptions, quality,
 * sort index, UI audio, buff type and display flags are plain public fields with no such check.
 */
using Core.Kernel.Cipher;

public class Weapon
{
	public string localID;
	public int locUniqueId;
	/// <summary>
	/// Check string for _startlevel, and only the startlevel setter refreshes it. A write to the
	/// backing field that skips the setter makes the next get throw, unless the new value encrypts
	/// to the same string.
	/// </summary>
	private string _md5_startlevel = "";
	private int _startlevel;
	/// <summary>
	/// Every read recomputes the check string, so each get costs one MD5Ex.encrypt call. Reading
	/// these properties in a loop multiplies that cost.
	/// </summary>
	public int startlevel
	{
		get
		{
			if (!_md5_startlevel.Equals(MD5Ex.encrypt(_startlevel))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _startlevel;
		}
		set
		{
			// The field is written first and the check string is then derived from it, so the pair
			// matches once the setter returns.
			_startlevel = value;
			_md5_startlevel = MD5Ex.encrypt(_startlevel);
		}
	}
	private string _md5_topLevel = "";
	private int _topLevel;
	public int topLevel
	{
		get
		{
			if (!_md5_topLevel.Equals(MD5Ex.encrypt(_topLevel))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _topLevel;
		}
		set
		{
			_topLevel = value;
			_md5_topLevel = MD5Ex.encrypt(_topLevel);
		}
	}
	private string _md5_scoreAdditionStartLevel = "";
	private int _scoreAdditionStartLevel;
	public int scoreAdditionStartLevel
	{
		get
		{
			if (!_md5_scoreAdditionStartLevel.Equals(MD5Ex.encrypt(_scoreAdditionStartLevel))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _scoreAdditionStartLevel;
		}
		set
		{
			_scoreAdditionStartLevel = value;
			_md5_scoreAdditionStartLevel = MD5Ex.encrypt(_scoreAdditionStartLevel);
		}
	}
	private string _md5_scoreAdditionAtTopLevel = "";
	private float _scoreAdditionAtTopLevel;
	/// <summary>
	/// Floats go through the same check. The comparison is between MD5Ex.encrypt results of the
	/// float, not between the numbers themselves.
	/// </summary>
	public float scoreAdditionAtTopLevel
	{
		get
		{
			if (!_md5_scoreAdditionAtTopLevel.Equals(MD5Ex.encrypt(_scoreAdditionAtTopLevel))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _scoreAdditionAtTopLevel;
		}
		set
		{
			_scoreAdditionAtTopLevel = value;
			_md5_scoreAdditionAtTopLevel = MD5Ex.encrypt(_scoreAdditionAtTopLevel);
		}
	}
	private string _md5_scoreAdditionAtMaxLevel = "";
	private float _scoreAdditionAtMaxLevel;
	public float scoreAdditionAtMaxLevel
	{
		get
		{
			if (!_md5_scoreAdditionAtMaxLevel.Equals(MD5Ex.encrypt(_scoreAdditionAtMaxLevel))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _scoreAdditionAtMaxLevel;
		}
		set
		{
			_scoreAdditionAtMaxLevel = value;
			_md5_scoreAdditionAtMaxLevel = MD5Ex.encrypt(_scoreAdditionAtMaxLevel);
		}
	}
	/// <summary>
	/// weaponName, isSuperWeapon and attackEffectType carry no check string, and reads of them
	/// never throw.
	/// </summary>
	public string weaponName;
	public bool isSuperWeapon;
	public string attackEffectType;
	private string _md5_returnMoney = "";
	private int _returnMoney;
	public int returnMoney
	{
		get
		{
			if (!_md5_returnMoney.Equals(MD5Ex.encrypt(_returnMoney))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _returnMoney;
		}
		set
		{
			_returnMoney = value;
			_md5_returnMoney = MD5Ex.encrypt(_returnMoney);
		}
	}
	/// <summary>
	/// quality and sortIndex are unchecked ints, unlike the level and returnMoney properties on
	/// either side of them.
	/// </summary>
	public int quality;
	public int sortIndex;
	private string _md5_level = "";
	private int _level;
	public int level
	{
		get
		{
			if (!_md5_level.Equals(MD5Ex.encrypt(_level))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _level;
		}
		set
		{
			_level = value;
			_md5_level = MD5Ex.encrypt(_level);
		}
	}
	private string _md5_isOwned = "";
	private bool _isOwned;
	/// <summary>
	/// Bool flags get the same value and check-string pair, and the getter throws on a mismatch
	/// just as the int properties do.
	/// </summary>
	public bool isOwned
	{
		get
		{
			if (!_md5_isOwned.Equals(MD5Ex.encrypt(_isOwned))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _isOwned;
		}
		set
		{
			_isOwned = value;
			_md5_isOwned = MD5Ex.encrypt(_isOwned);
		}
	}
	private string _md5_isTry = "";
	private bool _isTry;
	public bool isTry
	{
		get
		{
			if (!_md5_isTry.Equals(MD5Ex.encrypt(_isTry))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _isTry;
		}
		set
		{
			_isTry = value;
			_md5_isTry = MD5Ex.encrypt(_isTry);
		}
	}
	private string _md5_isHuanHua = "";
	private bool _isHuanHua;
	public bool isHuanHua
	{
		get
		{
			if (!_md5_isHuanHua.Equals(MD5Ex.encrypt(_isHuanHua))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _isHuanHua;
		}
		set
		{
			_isHuanHua = value;
			_md5_isHuanHua = MD5Ex.encrypt(_isHuanHua);
		}
	}
	private string _md5_Daoguang = "";
	private string _Daoguang;
	/// <summary>
	/// String effect names are also guarded. The setter hands whatever string it receives straight
	/// to MD5Ex.encrypt.
	/// </summary>
	public string Daoguang
	{
		get
		{
			if (!_md5_Daoguang.Equals(MD5Ex.encrypt(_Daoguang))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _Daoguang;
		}
		set
		{
			_Daoguang = value;
			_md5_Daoguang = MD5Ex.encrypt(_Daoguang);
		}
	}
	private string _md5_huodongDaoGuang = "";
	private string _huodongDaoGuang;
	public string huodongDaoGuang
	{
		get
		{
			if (!_md5_huodongDaoGuang.Equals(MD5Ex.encrypt(_huodongDaoGuang))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _huodongDaoGuang;
		}
		set
		{
			_huodongDaoGuang = value;
			_md5_huodongDaoGuang = MD5Ex.encrypt(_huodongDaoGuang);
		}
	}
	private string _md5_TuoWei = "";
	private string _TuoWei;
	public string TuoWei
	{
		get
		{
			if (!_md5_TuoWei.Equals(MD5Ex.encrypt(_TuoWei))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _TuoWei;
		}
		set
		{
			_TuoWei = value;
			_md5_TuoWei = MD5Ex.encrypt(_TuoWei);
		}
	}
	private string _md5_Audio = "";
	private string _Audio;
	public string Audio
	{
		get
		{
			if (!_md5_Audio.Equals(MD5Ex.encrypt(_Audio))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _Audio;
		}
		set
		{
			_Audio = value;
			_md5_Audio = MD5Ex.encrypt(_Audio);
		}
	}
	/// <summary>
	/// UIAudio and UIAudioVolume stay plain fields, whereas Audio above is checked.
	/// </summary>
	public string UIAudio;
	public float UIAudioVolume;
	/// <summary>
	/// WeaponBuffType is unchecked, while the BuffAddCount that follows it is guarded.
	/// </summary>
	public NewBuffType WeaponBuffType;
	private string _md5_BuffAddCount = "";
	private int _BuffAddCount;
	public int BuffAddCount
	{
		get
		{
			if (!_md5_BuffAddCount.Equals(MD5Ex.encrypt(_BuffAddCount))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _BuffAddCount;
		}
		set
		{
			_BuffAddCount = value;
			_md5_BuffAddCount = MD5Ex.encrypt(_BuffAddCount);
		}
	}
	public string JiNengDes;
	public string IntroDetail;
	private string _md5_returnGoldFish = "";
	private int _returnGoldFish;
	public int returnGoldFish
	{
		get
		{
			if (!_md5_returnGoldFish.Equals(MD5Ex.encrypt(_returnGoldFish))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
			return _returnGoldFish;
		}
		set
		{
			_returnGoldFish = value;
			_md5_returnGoldFish = MD5Ex.encrypt(_returnGoldFish);
		}
	}
	/// <summary>
	/// The trailing channel ID and display flags are plain fields without a check.
	/// </summary>
	public string curentweaponChannelID;
	public bool OnlyShowIsOwn;
	public bool HideInGreen;
};
