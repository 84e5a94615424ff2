/*
 * Plays the unlock sequence on the equipment result screen. StartUnlcokItem hides the list,
 * background and buttons and resets the completion count. A coroutine then waits 0.8 seconds,
 * plays a sound, shows the list and starts each unlock item with a completion callback. When every
 * item has reported back, the button freeze lifts and the confirm button appears.
 */
using Core.Kernel;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using YooAsset;

//装备页面的解锁表现Ui
public class ResultNewUnlockEquipUi : JinxHomeUnlockEquipUiManager
{
    [SerializeField]
    private GameObject GobjListParent;
    [SerializeField]
    private GameObject GobjBg;
    [SerializeField]
    GameObject ConfirmButton;
    [SerializeField]
    GameObject SkipButton;
    [SerializeField]
    List<JinxUnlockItem> ItemList;

    /// <summary>
    /// Number of items that have finished; reset at each start.
    /// </summary>
    private int CompeleteItemAdd;

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
    public override void StartUnlcokItem() {
        CompeleteItemAdd = 0;
        ConfirmButton.SetActive(false);
        SkipButton.SetActive(false);
        GobjListParent.SetActiveEx(false);
        GobjBg.SetActiveEx(false);
        RefreshItem();
    }
    protected override void RefreshItem() {
        // The coroutine is started and stopped by name because Unity's StopCoroutine(string) only
        // stops coroutines started with the same string, so a restart first cancels a pending run.
        string method = "DelayShowandRefreshItem";
        StopCoroutine(method);
        StartCoroutine(method);
    }
    IEnumerator DelayShowandRefreshItem()
    {
        // Buttons stay frozen from here until every item has reported completion through
        // SetCompeleteItemAdd.
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(0.8f);
        mAudioService.PlaytAudio("KejiTaskIn", 0.6f, false);
        GobjListParent.SetActiveEx(true);
        GobjBg.SetActiveEx(true);
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].SetCallback(SetCompeleteItemAdd);
            ItemList[i].RefreshUnlockItem();
        }
    }
    /// <summary>
    /// Example: with three items, the third call brings the count to 3, which unfreezes the buttons
    /// and shows confirm. With an empty list no call arrives, so the freeze stays on.
    /// </summary>
    void SetCompeleteItemAdd()
    {
        CompeleteItemAdd++;
        if (CompeleteItemAdd>= ItemList.Count)
        {
            MyButton.isFreeze = false;
            ConfirmButton.SetActive(true);
        }
    }
    /// <summary>
    /// Passes the stop request to each item so its own coroutines stop.
    /// </summary>
    public void StopUnlockItemCoroutine()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].StopUnlockItemALLCoroutine();
        }
    }
    public void ShowView(bool show)
    {
        gameObject.SetActive(show);
    }
}
