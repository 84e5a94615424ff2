/*
 * Fills ListBuFa with one LeiLiHuiZhangBuFaRewardUIView per reward, reusing existing children
 * before it clones targetCopy. It keeps the reward list for the button callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeiLiHuiZhangBuFaUIView : MonoBehaviour
{
    [SerializeField]
    private GameObject targetCopy;
    [SerializeField]
    private GameObject ListBuFa;
    private List<JinxReward> WaitGetRewards;
    private Action<List<JinxReward>> mOnClickBtn;
    public void SetJiangLiList(List<JinxReward> jiangliList, Action<List<JinxReward>> onClickBtn)
    {
        WaitGetRewards = jiangliList;
        mOnClickBtn = onClickBtn;
        // jiangliList must not be null, because Count is read directly. With 2 existing children
        // and 4 rewards, children 0 and 1 are reused and two clones are added.
        var count = jiangliList.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject itemObj;
            if (i < ListBuFa.transform.childCount)
            {
                itemObj = ListBuFa.transform.GetChild(i).gameObject;
            }
            else
            {
                itemObj = Instantiate(targetCopy, ListBuFa.transform);
            }
            var item = itemObj.GetComponent<LeiLiHuiZhangBuFaRewardUIView>();
            item.SetRewardInfo(jiangliList[i]);
            itemObj.SetActive(true);
        }

        // Extra children are kept for reuse but hidden. A later call with 1 reward hides children
        // 1 to 3.
        for (int i = count; i < ListBuFa.transform.childCount; i++)
        {
            ListBuFa.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Flags the UIGrid to lay out its children again after the activation changes.
        ListBuFa.GetComponent<UIGrid>().repositionNow = true;

    }

    private void OnClickBtn()
    {
        // Passes the same list object that SetJiangLiList stored, not a copy.
        mOnClickBtn?.Invoke(WaitGetRewards);
    }
}
