/*
 * Fever XunBao state: both abstract hooks go to the fever calls on dataManager, so each round and
 * its reward save use fever data.
 */
using UnityEngine;
using BrireRel;

public class MaoMaoFeverXunBaoZhuangTai : MaoMaoXunBaoZhuangTai
{

    protected override void StartOnceGuaJi(out string YuIdMi, out string YuCount)
    {
         dataManager.StartOnceFeverGuaJi(out YuIdMi,out YuCount);
    }

    protected override void CheckSaveGuaJiReward()
    {
        dataManager.CheckSaveFeverGuaJiReward();
    }
}
