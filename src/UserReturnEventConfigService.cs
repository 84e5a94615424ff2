/*
 * Holds fixed user-return sign-in tables: a reward count for each day index and a list of ShanZhi
 * ids. They are filled on service init, or lazily by either getter while still null.
 */
using System.Collections.Generic;
using BrireRel;

public class UserReturnEventConfigService : SingleTon<UserReturnEventConfigService>
{
	private Dictionary<int, int> _signConfigs;

	private List<int> _signShanZhiConfigs;

	public override void OnInitService()
	{
		InitUserReturnEventSignConfigs();
	}

	private void InitUserReturnEventSignConfigs()
	{
		_signConfigs = new Dictionary<int, int>
		{
			{ 1, 360 },
			{ 2, 360 },
			{ 3, 360 },
			{ 4, 360 },
			{ 5, 360 },
			{ 6, 1800 },
			{ 7, 1800 }
		};
		_signShanZhiConfigs = new List<int> { 82, 67, 72 };
	}

	public int GetSignRewardCount(int dayIndex)
	{
		if (_signConfigs == null)
		{
			InitUserReturnEventSignConfigs();
		}
		// Day indexes outside the table give -1; for example, day 3 gives 360 and day 8 gives -1.
		return _signConfigs.GetValueOrDefault(dayIndex, -1);
	}

	public List<int> GetSignShanZhiIdConfigs()
	{
		if (_signShanZhiConfigs == null)
		{
			InitUserReturnEventSignConfigs();
		}
		return _signShanZhiConfigs;
	}
}
