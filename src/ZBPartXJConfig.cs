/*
 * Upgrade settings for one group level: the level, how many same-name parts it consumes, per-grade
 * cost entries, a score multiplier and a max-level flag. Level, SameXinPianCostCount and
 * ScoreMultiple are each stored with an MD5Ex.encrypt digest. Each getter recomputes the digest
 * and throws if it differs.
 */
using System.Collections.Generic;

/// <summary>
/// 外特战升级配置
/// </summary>
public class ZBPartXJConfig
{
		public int GroupId;
		/// <summary>
		/// 星级
		/// </summary>
		private int _StarLevel;
		/// <summary>
		/// Backed by _StarLevel and _md5_StarLevel.
		/// </summary>
		public int Level
		{
			get
			{
				if (!_md5_StarLevel.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_StarLevel)))
				{
					throw new System.Exception("== memory is changed,内存被修改了 ==");
				}
			return _StarLevel;
	}
	set
	{
				_StarLevel = value;
				_md5_StarLevel = Core.Kernel.Cipher.MD5Ex.encrypt(_StarLevel);
		}
	}
private string _md5_StarLevel = "";

/// <summary>
/// 升级消耗的同名配件数量
/// </summary>
private int _SameXinPianCostCount;
public int SameXinPianCostCount
{
	get
	{
		if (!_md5_SameXinPianCostCount.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_SameXinPianCostCount)))
		{
			throw new System.Exception("== memory is changed,内存被修改了 ==");
		}
		return _SameXinPianCostCount;
	}
	set
	{
		_SameXinPianCostCount = value;
		_md5_SameXinPianCostCount = Core.Kernel.Cipher.MD5Ex.encrypt(_SameXinPianCostCount);
	}
}
private string _md5_SameXinPianCostCount = "";

/// <summary>
/// 同名配件数量所提升的分数系数
/// </summary>
public IList<EquipmentPartStarUpgradeCost> CommonSuiPianUpgradeCosts;

/// <summary>
/// 分数倍率
/// </summary>
private float _ScoreMultiple;
public float ScoreMultiple
{
	get
	{
		if (!_md5_ScoreMultiple.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_ScoreMultiple)))
		{
			throw new System.Exception("== memory is changed,内存被修改了 ==");
		}
		return _ScoreMultiple;
	}
	set
	{
		_ScoreMultiple = value;
		_md5_ScoreMultiple = Core.Kernel.Cipher.MD5Ex.encrypt(_ScoreMultiple);
	}
}
private string _md5_ScoreMultiple = "";

/// <summary>
/// Plain field; it has no digest check.
/// </summary>
public bool IsMaxLevel;
}
