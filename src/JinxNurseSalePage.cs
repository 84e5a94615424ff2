/*
 * Builds the nurse sale tab once, in InitPage, by binding config sale entries to the existing
 * child items of GobjSaleList. It also wires an ad button. Both the items and the ad button use
 * GetRewardCallBack to refresh the manager's pill counts and sale red point after a reward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using BrireRel;

public class JinxNurseSalePage : JinxNursePageBase
{
    [SerializeField] GameObject GobjSaleList;

    [SerializeField] JinxNurseWatchADGetJinYaoBth mJinxNurseWatchADGetJinYaoBth;

    public override async Task InitPage(JinxNursePageManager pageManager)
    {
        await base.InitPage(pageManager);
        SetSaleList();
        mJinxNurseWatchADGetJinYaoBth.SetSuccessCB(GetRewardCallBack);
        mJinxNurseWatchADGetJinYaoBth.RefreshGetJinYaoBth();
    }

    /// <summary>
    /// Child i receives entry i. Children without an entry are hidden, entries beyond the child
    /// count are not shown, and a null list hides every child.
    /// </summary>
    void SetSaleList()
    {
        IList<TorsaVexShiSaleData> DataList = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetAllHuShiSaleData();

        if (DataList != null)
        {
            var Count = GobjSaleList.transform.childCount;
            for (int i = 0; i < Count; i++)
            {
                if (i < DataList.Count)
                {
                    GobjSaleList.transform.GetChild(i).GetComponent<JinxMarketHSSaleItemModel>().SetItemInfo(DataList[i], GetRewardCallBack, mJinxNursePageManager.CloseNursePage_FanhuiButton);
                }
                else
                {
                    GobjSaleList.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            var Count = GobjSaleList.transform.childCount;
            for (int i = 0; i < Count; i++)
            {
                GobjSaleList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void GetRewardCallBack()
    {
        mJinxNursePageManager.RefreshPillCount();
        mJinxNursePageManager.RefreshSaleRedPoint();
    }
}
