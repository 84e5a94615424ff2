/*
 * Runs a direction sequence task: RefreshRenWuList fills a linked list with eight random
 * directions and points at the first one, then each matching call to AddFangXiangType moves one
 * step forward. After every step the previous, current and next directions are copied into a fresh
 * JinWuTuanCurDatasList for the UI, and CurIndex tracks the 1-based position. Input that does not
 * match the current direction, or that arrives before the first refresh, is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameEventJinWuTuanDataManager
{
    private const int NomalControlFangXiangCount = 4;
    private const int HardControlFangXiangCount = 4;
    LinkedList<ControlFangXiangType> ListControlType;
    LinkedListNode<ControlFangXiangType> CurControlType;//当前的方向
    JinWuTuanCurDatasList CurUIShowJianTouData;//提供给UI显示的方向

    public void AddFangXiangType(ControlFangXiangType _curFangXiang)
    {
        // Null before the first refresh and again once the last direction is matched, so every
        // call does nothing until RefreshRenWuList runs.
        if(CurControlType != null)
        {
            if (_curFangXiang == CurControlType.Value)//和 方向相同
            {
                //判断是否为最后一个 
                if (CurControlType.Next == null)//当前任务完成
                {
                    // Finished: only Last keeps a value, Cur and Next are null, and stepping to
                    // Next sets the pointer to null.
                    CurUIShowJianTouData = new JinWuTuanCurDatasList()
                    {
                        LastJianTouData = CurControlType.Value,
                        CurJianTouData = null,
                        NextJianTouData = null,
                    };
                    CurControlType = CurControlType.Next;

                    Debug.Log("需要增加奖品增加的方法，放入战场的临时货币");
                    Debug.Log("调用展示完成奖励的UI");
                }
                else//增加任务
                {
                    // Example: for Up, Left, Down with Up current, matching Up gives Last Up, Cur
                    // Left, Next Down.
                    CurControlType = CurControlType.Next;
                    CurUIShowJianTouData = new JinWuTuanCurDatasList();
                    CurUIShowJianTouData.CurJianTouData = CurControlType.Value;
                    if (CurControlType.Next != null)
                    {
                        CurUIShowJianTouData.NextJianTouData = CurControlType.Next.Value;
                    }
                    else
                    {
                        CurUIShowJianTouData.NextJianTouData = null;
                    }

                    if (CurControlType.Previous != null)
                    {
                        CurUIShowJianTouData.LastJianTouData = CurControlType.Previous.Value;
                    }
                    else
                    {
                        CurUIShowJianTouData.LastJianTouData = null;
                    }
                }

                //可以计算一下 战场进度
                CurIndex++;
                // CurIndex has just risen in both branches, so eight matches take it from 1 to 9.
                int ListTotalCount = ListControlType.Count;
                int curIndex = CurIndex;

                //计算进度 curIndex/ListTotalCount
            }
        }

    }

    /// <summary>
    /// 1-based position of the current direction; reset to 1 on each refresh.
    /// </summary>
    int CurIndex = 1;
    //刷新任务列表
    public void RefreshRenWuList()
    {
        int LinkedListCount = 8;
        ListControlType = new LinkedList<ControlFangXiangType>();
        for (int i = 0; i < LinkedListCount; i++)
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to the
            // enum's value count minus one and is cast straight to the enum.
            int changdu = System.Enum.GetValues(typeof(ControlFangXiangType)).Length;
            int randomIndex = UnityEngine.Random.Range(0, changdu);
            ListControlType.AddLast((ControlFangXiangType)randomIndex);
        }

        if (ListControlType != null)
        {
            // The first node has no Previous, so the UI data starts with Last null.
            CurControlType = ListControlType.First;//刷新任务当前任务的指向
            if (CurControlType != null)
            {
                CurUIShowJianTouData = new JinWuTuanCurDatasList();
                CurUIShowJianTouData.CurJianTouData = CurControlType.Value;
                if (CurControlType.Next != null)
                {
                    CurUIShowJianTouData.NextJianTouData = CurControlType.Next.Value;
                }
                else
                {
                    CurUIShowJianTouData.NextJianTouData = null;
                }

                if (CurControlType.Previous != null)
                {
                    CurUIShowJianTouData.LastJianTouData = CurControlType.Previous.Value;
                }
                else
                {
                    CurUIShowJianTouData.LastJianTouData = null;
                }
            }
        }

        //可以计算一下 战场进度
        CurIndex = 1;//一开始 肯定是1
        int ListTotalCount = ListControlType.Count;
        int curIndex = CurIndex;
    }
}

public class JinWuTuanCurDatasList
{
    public ControlFangXiangType? LastJianTouData;
    public ControlFangXiangType? CurJianTouData;
    public ControlFangXiangType? NextJianTouData;
}
