/*
 * Tracks TiaoZhan tasks as chains keyed by counting type and target type, and shows only the head
 * of each chain. Init collects every task with no claimed reward from level 0 through the current
 * badge level and appends them in level order. A level-up appends the new level's tasks to the
 * chain tails. Claiming a finished head removes it, so the next task in that chain becomes
 * visible, and CurRenWuList is rebuilt from the heads after each change.
 */
using DG.Tweening;
using PreviewLabs;
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiTiaoZhanRenWuDataManager : LeiLiHuiZhangRenWuDataManagerBase
{
    /// <summary>
    /// Keys are RenWuJiShuType and RenWuTargetType joined by an underscore. A key is removed once
    /// its chain is empty, so every stored chain has a head.
    /// </summary>
    private Dictionary<string, LinkedList<LeiLiRenWuConfigData>> mTiaoZhanLeiLiRenWuConfigList;

    public override void IniteRenWu(bool IsOpenLeiLi, LeiLiHuiZhangInfoDataManager curHuiZhangInfoDM)
    {
        // Loads only when open, while base setup runs in both cases.
        if (IsOpenLeiLi)
        {
            configService.OnInitService();
            curLeiLiHuiZhangInfoData = curHuiZhangInfoDM;
            CurRenWuType = LeiLiRenWuType.TiaoZhan;
            CurRenWuList = new List<LeiLiRenWuConfigData>();
            InitTiaoZhanRenWuList();
            RefreshCurRenWuListBattleType();

        }
        base.IniteRenWu(IsOpenLeiLi, curHuiZhangInfoDM);
    }

    private void InitTiaoZhanRenWuList()
    {
        List<LeiLiRenWuConfigData> tempAllTiaoZhanList = new List<LeiLiRenWuConfigData>();

        mTiaoZhanLeiLiRenWuConfigList = new Dictionary<string, LinkedList<LeiLiRenWuConfigData>>();

        int curHuiZhangLevel = curLeiLiHuiZhangInfoData.GetCurLeiLiData().Level;
        List<LeiLiRenWuConfigData> tempList;

        Dictionary<int, string> tempDic = GetCompletedRenWuGotExpDicByRenWuType();


        // Levels are collected in ascending order, so lower-level tasks come first within each
        // chain. Filtering against claimed rewards happens in the next loop.
        for (int i = 0; i < curHuiZhangLevel + 1; i++)
        {
            tempList = configService.GetTiaoZhanRenWuListByLeiLiId(FaLaoHuHang.JiaFaLao(i));
            if (tempList != null)
            {
                tempAllTiaoZhanList.AddRange(tempList);
            }
        }

        for (int i = 0; i < tempAllTiaoZhanList.Count; i++)
        {
            if (!tempDic.ContainsKey(tempAllTiaoZhanList[i].RenWuId))
            {
                string Key = string.Format("{0}_{1}", tempAllTiaoZhanList[i].RenWuJiShuType, tempAllTiaoZhanList[i].RenWuTargetType);
                if (!mTiaoZhanLeiLiRenWuConfigList.TryGetValue(Key, out LinkedList<LeiLiRenWuConfigData> config))
                {
                    config = new LinkedList<LeiLiRenWuConfigData>();
                    mTiaoZhanLeiLiRenWuConfigList.Add(Key, config);
                }
                config.AddLast(tempAllTiaoZhanList[i]);
            }
        }
        RefreshCurRenWuList();

    }
    private void RefreshCurRenWuList()
    {
        CurRenWuList = new List<LeiLiRenWuConfigData>();
        // Each chain contributes exactly its first task. For example, chains A→B and C give a
        // visible list of A and C.
        foreach (var item in mTiaoZhanLeiLiRenWuConfigList)
        {
            CurRenWuList.Add(item.Value.First.Value);
        }
        RefreshCurRenWuListBattleType();

    }

    public void HuiZhangLevelUpRefreshRenWu()
    {
        int curHuiZhangLevel = curLeiLiHuiZhangInfoData.GetCurLeiLiData().Level;

        // Adds only the current level's tasks, without the claimed filter. A key not seen before
        // starts a new chain and so adds a new visible task. Nothing is rebuilt if the level has
        // no tasks.
        List<LeiLiRenWuConfigData> tempList = configService.GetTiaoZhanRenWuListByLeiLiId(FaLaoHuHang.JiaFaLao(curHuiZhangLevel));
        if (tempList != null)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                string Key = string.Format("{0}_{1}", tempList[i].RenWuJiShuType, tempList[i].RenWuTargetType);
                if (!mTiaoZhanLeiLiRenWuConfigList.TryGetValue(Key, out LinkedList<LeiLiRenWuConfigData> config))
                {
                    config = new LinkedList<LeiLiRenWuConfigData>();
                    mTiaoZhanLeiLiRenWuConfigList.Add(Key, config);
                }
                config.AddLast(tempList[i]);
            }
            RefreshCurRenWuList();
        }
    }

    public LeiLiRenWuConfigData GetTiaoZhanRenWuByRenWuKey(string key)
    {
        // Builds the chains on first use if IniteRenWu has not done so, and returns null for a
        // missing or empty key.
        if (mTiaoZhanLeiLiRenWuConfigList == null)
        {
            InitTiaoZhanRenWuList();
        }
        if (mTiaoZhanLeiLiRenWuConfigList.TryGetValue(key, out LinkedList<LeiLiRenWuConfigData> list) && list.Count > 0)
        {
            return list.First.Value;
        }
        return null;
    }


    public override void RenWuCompletedGetExpDo(LeiLiRenWuConfigData renWuConfig)
    {
        base.RenWuCompletedGetExpDo(renWuConfig);

        //已领取奖励，从任务队列中移除这个任务
        if (FaLaoHuHang.JieFaLaoZheng(GetRenWuJinDu(renWuConfig)) >= FaLaoHuHang.JieFaLaoZheng(renWuConfig.TargetCount))
        {
            string key = string.Format("{0}_{1}", renWuConfig.RenWuJiShuType, renWuConfig.RenWuTargetType);
            if (mTiaoZhanLeiLiRenWuConfigList.TryGetValue(key, out LinkedList<LeiLiRenWuConfigData> list))
            {
                // RemoveFirst drops the chain's head whatever renWuConfig was, so the claimed task
                // is expected to be the visible head. For example, chain A→B becomes B, and
                // claiming B then deletes the key.
                list.RemoveFirst();
                if (list.Count <= 0)
                {
                    mTiaoZhanLeiLiRenWuConfigList.Remove(key);
                }
                RefreshCurRenWuList();
            }

        }
    }
    private LeiLiTiaoZhanRenWuConfigService configService = new LeiLiTiaoZhanRenWuConfigService();
}
