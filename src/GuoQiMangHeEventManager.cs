/*
 * Runs the expired-box event. Each child under BoxParent is paired by index with an entry of the
 * blind box service's chest list and given StartQuickOpen as its open-all callback. StartQuickOpen
 * resets the LianChouList window and starts StartShowLianChouList, which reveals the queued
 * rewards one at a time, five per row, and pauses for the chest UI on flagged entries. The confirm
 * button leads to the fish window only when some reward was converted. CloseEvent runs the
 * caller's close action and destroys this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class GuoQiMangHeEventManager : MonoBehaviour
{
    [SerializeField]
    private Transform BoxParent;

    [SerializeField]
    private JinxBlindBosShopLianChouList LianChouList;

    private Action mOnCloseWindow;

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private JinxBlindBosShopLianChouItemRow tempRow;
    public void ShowBlindBoxGuoQiEvent(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;

        InitBoxList();
    }

    private void CloseEvent()
    {
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
    }

    private void InitBoxList()
    {
        var BoxDataList = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().GetJinxBlindBoxChestData();
        // Expects the chest list to have at least as many entries as BoxParent has children, and
        // each child to carry a GuoQiMangHeBoxItemUIViewModel.
        for (int i = 0; i < BoxParent.childCount; i++)
        {
            BoxParent.GetChild(i).GetComponent<GuoQiMangHeBoxItemUIViewModel>().InitBoxItem(BoxDataList[i], StartQuickOpen);
        }
    }

    private void StartQuickOpen(QuickOpenData openData)
    {
        LianChouList.ShowListWindow(true);
        LianChouList.ShowFishWindow(false);
        LianChouList.SetLabFishCount(openData.ReturnFishCount);
        LianChouList.SetLabBlackACount(openData.ReturnBlackACount);
        LianChouList.ShowConfirmButton(false);
        LianChouList.ResetRow();
        LianChouList.SetConfirmCallBack(() =>
        {
            if (openData.ReturnFishCount > 0 || openData.ReturnBlackACount > 0)
            {
                LianChouList.ShowListWindow(false);
                LianChouList.ShowFishWindow(true);
                LianChouList.SetConfirmCallBack(() =>
                {
                    LianChouList.DoHide();
                });
            }
            else
            {
                LianChouList.DoHide();
            }
        });
        LianChouList.DoShow();
        // Cleared so that the first reward always shows and sorts its row.
        tempRow = null;
        StartCoroutine(StartShowLianChouList(openData.RewardItemQueue, 0));
    }

    private IEnumerator StartShowLianChouList(Queue<JinxBlindBosShopQuickItemData> rewards, int OnUseIndex)
    {
        while (true)
        {
            if (rewards.Count <= 0)
            {
                LianChouList.ShowConfirmButton(true); break;
            }
            var reward = rewards.Peek();
            // A flagged entry stays in the queue. Its flag is cleared and the chest UI plays one
            // copy. The UI's close callback restarts this coroutine with the same index, and the
            // restarted run then dequeues the entry normally.
            if (reward.NeedShowChestUI)
            {
                reward.NeedShowChestUI = false;
                var CurReward = new JinxReward()
                {
                    rewardType = reward.reward.rewardType,
                    rewardCount = 1,
                };
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(CurReward, () =>
                {
                    StartCoroutine(StartShowLianChouList(rewards, OnUseIndex));
                    return;
                }, GetRewardWay.SuperBox);
                break;
            }
            var dequeue = rewards.Dequeue();
            // Indexes 0–4 fill row 0 and 5–9 fill row 1. For example, index 7 goes to row 1, slot
            // 2.
            var row = LianChouList.GetRow(OnUseIndex / 5);
            if (tempRow == null || tempRow != row)
            {
                row.DoShow();
                tempRow = row;
                LianChouList.SortGrid();
            }
            var curItem = row.GetItem((OnUseIndex++) % 5);
            curItem.SetItem(dequeue);
            curItem.ShowView(true);
            row.SortGrid();
            curItem.ZhanShi();
            if (rewards.Count <= 0)
            {
                LianChouList.ShowConfirmButton(true); break;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
