/// <summary>
/// 同名配件升级消耗
/// </summary>
public struct EquipmentPartStarUpgradeCost
{
		public ItemPinJie XinPianPinJie;
/// <summary>
/// Holds MD5Ex.encrypt of CostXinPianCount, written by the setter; the getter recomputes it and
/// throws on mismatch. A default struct leaves it unset, so assign before reading.
/// </summary>
private string _md5_CostXinPianCount;
private int _CostXinPianCount;
public int CostXinPianCount
{
	get
	{
		if (!_md5_CostXinPianCount.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_CostXinPianCount)))
		{
			throw new System.Exception("== memory is changed,内存被修改了 ==");
		}
		return _CostXinPianCount;
	}
	set
	{
		_CostXinPianCount = value;
		_md5_CostXinPianCount = Core.Kernel.Cipher.MD5Ex.encrypt(_CostXinPianCount);
	}
}
}
