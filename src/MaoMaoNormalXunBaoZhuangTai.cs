/*
 * Normal XunBao state: the two abstract hooks call the standard, non-fever round and reward-save
 * methods on dataManager.
 */
using UnityEngine;
using BrireRel;

public class MaoMaoNormalXunBaoZhuangTai : MaoMaoXunBaoZhuangTai{

	protected override void StartOnceGuaJi(out string YuIdMi, out string YuCount)
	{
		dataManager.StartOnceGuaJi(out YuIdMi,out YuCount);
	}

	protected override void CheckSaveGuaJiReward()
	{
		dataManager.CheckSaveGuaJiReward();
	}
}
