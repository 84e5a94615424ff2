/*
 * Drives the reward-target picker window, where the player chooses one reward from a list of
 * preloaded item views. The chosen id is kept in a local copy, and the data manager is only
 * changed once the player confirms. InitDingGuiManager must run first so the item views exist.
 * ShowDingGuiManager then fills the views from the data manager's list and marks the current
 * target. Confirming either closes the window or routes the change through a warning callback
 * supplied by the owner, which then calls back to commit or to reopen this window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeiDongDingGuiManager : MonoBehaviour
{
    [SerializeField] private GameObject RuleWin;
    [SerializeField] private GameObject GiftWin;

    [SerializeField] private Transform listParent;
    private List<HeiDongDingGuiRewardListItemUIViewModel> itemList;
    private Action mOnCloseWindow;
    
    private HeiDongDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
    
    /// <summary>
    /// Loads one list-item prefab under each existing child of listParent. Items are appended to
    /// itemList in the order their load callbacks run, so only items whose callback has already run
    /// are covered by later refreshes.
    /// </summary>
    public void InitDingGuiManager(Action<bool,Action,Action> onShowJingGaoWindow)
    {
        mOnShowJingGaoWindow = onShowJingGaoWindow;
        itemList = new List<HeiDongDingGuiRewardListItemUIViewModel>();
        string itemPath = "PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi-DingGuiListItems";
        for (int i = 0; i < listParent.childCount; i++)
        {
            ResourceManager.LoadPrefab<HeiDongDingGuiRewardListItemUIViewModel>(itemPath,
                (HeiDongDingGuiRewardListItemUIViewModel obj) =>
                {
                    itemList.Add(obj);
                }, listParent.GetChild(i));
        }
    }

    private Action<bool,Action,Action> mOnShowJingGaoWindow;
    /// <summary>
    /// The list is refreshed before the window is activated. The back button is re-registered to
    /// close it, and the gift panel is shown rather than the rules panel.
    /// </summary>
    public void ShowDingGuiManager(Action onCloseWindow)
    {
        mOnCloseWindow = onCloseWindow;
        RefreshList();
        gameObject.SetActive(true);
        SetAndroidBackBtn();
        ChangeToRule(false);
    }

    private void SetAndroidBackBtn()
    {
        QiXunADManager.SetonClickAndBackBth(OnClickClose);
    }

    /// <summary>
    /// Item i shows config i. Items beyond the config count are hidden, and configs beyond the item
    /// count are not shown. The local choice is reset to the stored target's id, or to empty when
    /// there is no target, so an unconfirmed choice from an earlier opening is dropped.
    /// </summary>
    private void RefreshList()
    {
        var configs = dataManager.GetCanDingGuiList();
        HeiDongDingGuiRewardListItemUIViewModel item;
        var curTarget = dataManager.GetCurDingGuiTarget();
        curChooseDingGui = curTarget == null?"":curTarget.UniqueId;
        for (int i = 0; i < itemList.Count; i++)
        {
            item = itemList[i];
            if (i < configs.Count)
            {
                item.InitItem(configs[i],OnChooseRewardItem);
                item.RefreshOnChoose(curChooseDingGui);
                item.ShowView(true);
            }
            else
            {
                item.HideView();
            }
        }
    }

    private string curChooseDingGui;
    /// <summary>
    /// Clicking the selected item clears the choice, and clicking any other item selects it. For
    /// example, with "A" chosen, clicking A gives "" and clicking B gives "B". Every item is then
    /// re-marked against the new id.
    /// </summary>
    private void OnChooseRewardItem(HeiDongRandomRewardConfig chooseTarget)
    {
        if (!string.IsNullOrEmpty(curChooseDingGui) && curChooseDingGui.Equals(chooseTarget.UniqueId))
        {
            curChooseDingGui = "";
        }
        else
        {
            curChooseDingGui = chooseTarget.UniqueId;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].RefreshOnChoose(curChooseDingGui);    
        }
    }

    /// <summary>
    /// With no stored target, an empty choice just closes the window, and a choice commits at once
    /// with no warning. With a stored target, clearing the choice asks for a warning with isChange
    /// false, keeping the same target just closes, and picking another asks with isChange true. The
    /// window is hidden while the warning is up.
    /// </summary>
    private void OnClickComfirm()
    {
        var curTarget = dataManager.GetCurDingGuiTarget();
        if (curTarget == null)//首次选择
        {
            if (string.IsNullOrEmpty(curChooseDingGui))
            {
                OnClickClose();
            }
            else
            {
                ComfirmChangeDingGui();
            }

            return;
        }

        if (string.IsNullOrEmpty(curChooseDingGui))//放弃了
        {
            gameObject.SetActive(false);
            OnShowJingGaoWindow(false);
            return;
        }
        
        //是否选择不变
        if (curTarget.UniqueId.Equals(curChooseDingGui))
        {
            OnClickClose();
            return;
        }
    
        //修改的时候检查是否需要警告
        gameObject.SetActive(false);
        OnShowJingGaoWindow(true);
    }

    /// <summary>
    /// When the remaining count from GetCurDingGuiTimes is zero or less, the change commits without
    /// a warning. Otherwise the owner's callback gets the commit action and a cancel action that
    /// reopens this window.
    /// </summary>
    private void OnShowJingGaoWindow(bool isChange)
    {
        if (dataManager.GetCurDingGuiTimes() <= 0)
        {
            ComfirmChangeDingGui();
        }
        else
        {
            mOnShowJingGaoWindow?.Invoke(isChange,ComfirmChangeDingGui, OnCloseJingGaoWindow);
        }
    }

    /// <summary>
    /// The choice is committed as it stands, including an empty one when the player gave up the
    /// target.
    /// </summary>
    private void ComfirmChangeDingGui()
    {
        dataManager.ChangeHeiDongDingGuiTarget(curChooseDingGui);
        OnClickClose();//完成变更后也要联动关闭这个界面
    }

    private void ChangeToRule(bool isRule)
    {
        RuleWin.SetActive(isRule);
        GiftWin.SetActive(!isRule);
    }

    private void OpenRule()
    {
        ChangeToRule(true);
    }
    
    private void CloseRule()
    {
        ChangeToRule(false);
    }
    
    /// <summary>
    /// Restores the window after the warning is cancelled. The back button is registered again, so
    /// it closes this window.
    /// </summary>
    private void OnCloseJingGaoWindow()
    {
        gameObject.SetActive(true);
        SetAndroidBackBtn();
    }
    
    /// <summary>
    /// The close callback runs before the window is deactivated.
    /// </summary>
    private void OnClickClose()
    {
        mOnCloseWindow?.Invoke();
        gameObject.SetActive(false);
    }
}
