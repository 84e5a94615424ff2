/// <summary>
/// Holds an integer id and five public string fields, with no logic.
/// </summary>
public class GongChangYiChuDuiHuanData
{
	public int DuiHuanId;

	public string DuiHuanCostTypeMi;

	public string DuiHuanCostCountMi;

	public string DuiHuanRewardTypeMi;

	public string DuiHuanRewardCountMi;

	public string DuiHuanLimitTimesMi;
}
