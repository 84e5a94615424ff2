/*
 * Holds one star-upgrade config row: an item id, its star tier, a score bonus, the list of
 * required fragments, a cost type, a cost amount and one more amount. The string properties all
 * work the same way: the setter saves the value together with its MD5, and the getter recomputes
 * the hash and throws on a mismatch. XingJi and the fragment list are plain fields with no such
 * check.
 */
using HmacSha256Generator = Core.Kernel.Cipher.HmacSha256Generator;
using MD5Ex = Core.Kernel.Cipher.MD5Ex;
using System;
using System.Collections.Generic;

/// <summary>
/// 神兵升星消耗，神兵升星的模型和材料的对应关系 包含消耗的材料
/// </summary>
public class ShengXingPeiZhiData
{
	#region Model
	private string _ZBPartID;
	// 材料ID（神兵ID）
	public string ZBPartID
	{
		get
		{
			// The read is compared with the hash the setter stored, so a value written straight
			// into the backing field fails here.
			if (!_md5_ZBPartID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_ZBPartID)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _ZBPartID;
		}
		set
		{
			_ZBPartID = value;
			_md5_ZBPartID = Core.Kernel.Cipher.MD5Ex.encrypt(_ZBPartID);
		}
	}
	//材料星级（神兵品阶）
	public int XingJi;
	
	private string _FenShuJiaCheng;
	// 分数加成
	public string FenShuJiaCheng
	{
		get
		{
			if (!_md5_FenShuJiaCheng.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FenShuJiaCheng)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FenShuJiaCheng;
		}
		set
		{
			_FenShuJiaCheng = value;
			_md5_FenShuJiaCheng = Core.Kernel.Cipher.MD5Ex.encrypt(_FenShuJiaCheng);
		}
	}

	//升星需要的碎片及数量
	public List<ShengXingNeedCaiLiaoData> ShengXingNeedCL;
	private string _FeiYongType;
	// 费用类型
	public string FeiYongType
	{
		get
		{
			if (!_md5_FeiYongType.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FeiYongType)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FeiYongType;
		}
		set
		{
			_FeiYongType = value;
			_md5_FeiYongType = Core.Kernel.Cipher.MD5Ex.encrypt(_FeiYongType);
		}
	}
	private string _FeiYongShuLiang;
	// 费用数量
	public string FeiYongShuLiang
	{
		get
		{
			if (!_md5_FeiYongShuLiang.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FeiYongShuLiang)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FeiYongShuLiang;
		}
		set
		{
			_FeiYongShuLiang = value;
			_md5_FeiYongShuLiang = Core.Kernel.Cipher.MD5Ex.encrypt(_FeiYongShuLiang);
		}
	}
	/// <summary>
	/// This is the backing field for FenjieShuL; like the other guarded fields, it must only be
	/// written through its property so its hash stays current.
	/// </summary>
	private string _FenjieShuL;
	public string FenjieShuL
	{
		get
		{
			if (!_md5_FenjieShuL.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_FenjieShuL)))
			{
				throw new System.Exception("== memory is changed,内存被修改了 ==");
			}
			return _FenjieShuL;
		}
		set
		{
			_FenjieShuL = value;
			_md5_FenjieShuL = Core.Kernel.Cipher.MD5Ex.encrypt(_FenjieShuL);
		}
	}
	#endregion Model

	#region 内存加密字段

	/// <summary>
	/// The hash fields start as empty strings and are only updated by the setters.
	/// </summary>
	private string _md5_ZBPartID = "";
	private string _md5_FenShuJiaCheng = "";
	private string _md5_FeiYongType = "";
	private string _md5_FeiYongShuLiang = "";
	private string _md5_FenjieShuL = "";
	#endregion 内存加密字段
}
