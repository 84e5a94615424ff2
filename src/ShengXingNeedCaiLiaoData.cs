/*
 * Holds one upgrade material entry, a fragment id and an amount, both kept as strings guarded by
 * an MD5 copy: each setter stores the value and its hash, and each getter rehashes the value and
 * throws if the two no longer agree.
 */
using HmacSha256Generator = Core.Kernel.Cipher.HmacSha256Generator;
using MD5Ex = Core.Kernel.Cipher.MD5Ex;
using System;

/// <summary>
/// 神兵升星材料数据
/// </summary>
public class ShengXingNeedCaiLiaoData
{
	#region Model
	private string _SXSuiPianGoodListID;
	// 碎片id
	public string SXSuiPianGoodListID
	{
		get
		{
			// Because the value is rehashed on every read, a change made in memory without going
			// through the setter is caught here.
			if (!_md5_SXSuiPianGoodListID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_SXSuiPianGoodListID)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _SXSuiPianGoodListID;
		}
		set
		{
			_SXSuiPianGoodListID = value;
			_md5_SXSuiPianGoodListID = Core.Kernel.Cipher.MD5Ex.encrypt(_SXSuiPianGoodListID);
		}
	}
	private string _Count;
	// 数量
	public string Count
	{
		get
		{
			if (!_md5_Count.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_Count)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _Count;
		}
		set
		{
			_Count = value;
			_md5_Count = Core.Kernel.Cipher.MD5Ex.encrypt(_Count);
		}
	}
	#endregion Model

	#region 内存加密字段

	private string _md5_SXSuiPianGoodListID = "";
	private string _md5_Count = "";
	#endregion 内存加密字段
}
