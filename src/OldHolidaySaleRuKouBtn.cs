/*
 * Old-sale entry button whose visible picture follows a static index shared by all instances. Each
 * button subscribes to the index in InitBtn and unsubscribes in OnDestroy. On each change it
 * activates only the list entry at that index.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
/// <summary>
/// 旧节日礼包按钮
/// </summary>
public class OldHolidaySaleRuKouBtn : HolidayRuKouBtn
{
    /// <summary>
    /// 当前随机的图片下标
    /// </summary>
    static public BindableProperty<int> RandomIndex = new BindableProperty<int>(true, 0);
    /// <summary>
    /// 随机图片列表
    /// </summary>
    [SerializeField]
    private List<GameObject> oldSaleBtnList;

    public override void InitBtn(Transform relativeTo)
    {
        base.InitBtn(relativeTo);
        // Subscribing here means InitBtn must run before index changes can reach this button.
        RandomIndex.AddEvent(OnChangeRandomIndex, -1, false);
    }

    /// <summary>
    /// 刷新随机按钮
    /// </summary>
    public void RefreshRamdonBtn()
    {
    }

    private void OnChangeRandomIndex(int index)
    {
        if (oldSaleBtnList == null)
        {
            return;
        }
        for (int i = 0; i < oldSaleBtnList.Count; i++)
        {
            // Only the matching entry stays active. An index outside the list, for example 5 with
            // three entries, hides them all.
            oldSaleBtnList[i].SetActive(i == index);
        }
    }

    private void OnDestroy()
    {
        // The static property outlives this object, so the handler is removed here to stop calls
        // into a destroyed button.
        RandomIndex.RemoveEvent(OnChangeRandomIndex);
    }
}
