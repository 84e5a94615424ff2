/*
 * Keeps the normal tasks the player can see: every task from level 0 up to the current badge level
 * whose reward has not been claimed. The list grows as the level rises and shrinks as rewards are
 * claimed.
 */
using PreviewLabs;
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiNormalRenWuDataManager : LeiLiHuiZhangRenWuDataManagerBase, IRenWuService
{
    public override void IniteRenWu(bool IsOpenLeiLi, LeiLiHuiZhangInfoDataManager curHuiZhangInfoDM)
    {
        // When closed, nothing is loaded here, but base setup still runs either way.
        if (IsOpenLeiLi)
        {
            configService.OnInitService();
            curLeiLiHuiZhangInfoData = curHuiZhangInfoDM;
            CurRenWuType = LeiLiRenWuType.Normal;
            CurRenWuList = new List<LeiLiRenWuConfigData>();
            IniteNormalRenWuList();
            RefreshCurRenWuListBattleType();

        }
        base.IniteRenWu(IsOpenLeiLi, curHuiZhangInfoDM);
    }

    private void IniteNormalRenWuList()
    {
        CurRenWuList = new List<LeiLiRenWuConfigData>();
        int curHuiZhangLevel = curLeiLiHuiZhangInfoData.GetCurLeiLiData().Level;
        List<LeiLiRenWuConfigData> tempList;

        Dictionary<int, string> tempDic = GetCompletedRenWuGotExpDicByRenWuType();


        // The level bound is inclusive, so at level 2 the keys for 0, 1 and 2 are read. Tasks
        // whose RenWuId already appears in the dictionary from
        // GetCompletedRenWuGotExpDicByRenWuType are skipped.
        for (int i = 0; i < curHuiZhangLevel + 1; i++)
        {
            tempList = configService.GetNormalRenWuListByLeiLiId(FaLaoHuHang.JiaFaLao(i));
            if (tempList != null)
            {
                for (int j = 0; j < tempList.Count; j++)
                {

                    if (!tempDic.ContainsKey(tempList[j].RenWuId))
                    {
                        CurRenWuList.Add(tempList[j]);
                    }

                }
            }

        }
    }

    public void HuiZhangLevelUpRefreshRenWu()
    {
        int curHuiZhangLevel = curLeiLiHuiZhangInfoData.GetCurLeiLiData().Level;
        // Adds only the new level's tasks, without the claimed-task filter used at init.
        List<LeiLiRenWuConfigData> tempList = configService.GetNormalRenWuListByLeiLiId(FaLaoHuHang.JiaFaLao(curHuiZhangLevel));
        if (tempList != null)
        {
            CurRenWuList.AddRange(tempList);
        }
        RefreshCurRenWuListBattleType();
    }

    private LeiLiNormalRenWuConfigService configService = new LeiLiNormalRenWuConfigService();

    public override void RenWuCompletedGetExpDo(LeiLiRenWuConfigData renWuConfig)
    {
        base.RenWuCompletedGetExpDo(renWuConfig);

        //已领取奖励，从任务队列中移除这个任务
        if (FaLaoHuHang.JieFaLaoZheng(GetRenWuJinDu(renWuConfig)) >= FaLaoHuHang.JieFaLaoZheng(renWuConfig.TargetCount))
        {
            // The task is removed only when its progress, read as an integer, reaches TargetCount.
            // For example, progress 5 against a target of 5 removes it, while progress 4 keeps it.
            CurRenWuList.Remove(renWuConfig);
        }
    }
}
