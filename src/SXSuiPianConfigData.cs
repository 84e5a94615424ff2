/*
 * One fragment-decomposition record whose string properties are guarded against memory edits. Each
 * setter stores an MD5 of the value beside it, and each getter recomputes the hash and throws if
 * the two differ. PinJie is a plain field without this check.
 */
using HmacSha256Generator = Core.Kernel.Cipher.HmacSha256Generator;
using MD5Ex = Core.Kernel.Cipher.MD5Ex;
using System;

/// <summary>
/// 升星碎片分解的信息
/// </summary>
public class SXSuiPianConfigData
{
	#region Model
	private string _SXSuiPianID;
	// 碎片ID
	public string SXSuiPianID
	{
		get
		{
			// Throws rather than return a value that no longer matches the hash recorded by the
			// setter.
			if (!_md5_SXSuiPianID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_SXSuiPianID)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _SXSuiPianID;
		}
		set
		{
			// Value and hash change together; writing the backing field alone would make the next
			// read throw.
			_SXSuiPianID = value;
			_md5_SXSuiPianID = Core.Kernel.Cipher.MD5Ex.encrypt(_SXSuiPianID);
		}
	}
	//材料品阶
	public ItemPinJie PinJie;
	private string _FenJieCJBiCount;
	// 分解获得的币的数量
	public string FenJieGetCJBiCount
	{
		get
		{
			if (!_md5_FenJieCJBiCount.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FenJieCJBiCount)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FenJieCJBiCount;
		}
		set
		{
			_FenJieCJBiCount = value;
			_md5_FenJieCJBiCount = Core.Kernel.Cipher.MD5Ex.encrypt(_FenJieCJBiCount);
		}
	}
	private string _FenJieCostType;
	// 分解需要消耗的币的类型
	public string FenJieCostType
	{
		get
		{
			if (!_md5_FenJieCostType.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FenJieCostType)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FenJieCostType;
		}
		set
		{
			_FenJieCostType = value;
			_md5_FenJieCostType = Core.Kernel.Cipher.MD5Ex.encrypt(_FenJieCostType);
		}
	}
	private string _FenJieCostCount;
	// 分解需要消耗币的数量
	public string FenJieCostCount
	{
		get
		{
			if (!_md5_FenJieCostCount.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FenJieCostCount)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FenJieCostCount;
		}
		set
		{
			_FenJieCostCount = value;
			_md5_FenJieCostCount = Core.Kernel.Cipher.MD5Ex.encrypt(_FenJieCostCount);
		}
	}
	#endregion Model

	#region 内存加密字段

	/// <summary>
	/// Start empty and are filled by the setters.
	/// </summary>
	private string _md5_SXSuiPianID = "";
	private string _md5_FenJieCJBiCount = "";
	private string _md5_FenJieCostType = "";
	private string _md5_FenJieCostCount = "";
	#endregion 内存加密字段
}
