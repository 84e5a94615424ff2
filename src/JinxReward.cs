/*
 * Holds a reward type and count, each stored beside a check string from MD5Ex.encrypt. Setters
 * refresh the check string and getters recompute and compare it, throwing on mismatch, so the copy
 * constructor also throws for a tampered source.
 */
using System;
using Core.Kernel.Cipher;

public class JinxReward : IRewardConfig
{
	private string _rewardType;

	private int _rewardCount;

	private string _md5_JinxRewardrewardType = "";

	private string _md5_JinxRewardrewardCount = "";

	public JinxReward()
	{
	}

	public JinxReward(JinxReward value)
	{
		this.rewardType = value.rewardType;
		this.rewardCount = value.rewardCount;
	}

	public string rewardType
	{
		get
		{
			// A field written without the setter leaves a stale check string and fails here.
			if (!this._md5_JinxRewardrewardType.Equals(MD5Ex.encrypt(this._rewardType)))
			{
				throw new Exception("== memory is changed,内存被修改了 ==");
			}
			return this._rewardType;
		}
		set
		{
			this._rewardType = value;
			this._md5_JinxRewardrewardType = MD5Ex.encrypt(this._rewardType);
		}
	}

	public int rewardCount
	{
		get
		{
			if (!this._md5_JinxRewardrewardCount.Equals(MD5Ex.encrypt(this._rewardCount)))
			{
				throw new Exception("== memory is changed,内存被修改了 ==");
			}
			return this._rewardCount;
		}
		set
		{
			this._rewardCount = value;
			this._md5_JinxRewardrewardCount = MD5Ex.encrypt(this._rewardCount);
		}
	}
}
