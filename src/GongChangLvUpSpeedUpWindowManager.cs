/*
 * Runs the speed-up window for building level-ups, where each child carries the item for one
 * building type. IniteLvUpWindows activates every item and gives it the shared callbacks.
 * ShowLvUpWindows then shows only the item for the requested type and opens the window.
 * HideLvUpWindows closes the window and calls back whoever opened it.
 */
using UnityEngine;
using System;
using PreviewLabs;
using BrireRel;


public class GongChangLvUpSpeedUpWindowManager : MonoBehaviour
{
    [SerializeField] private GameObject WindowsParent;
    [SerializeField]private Transform _traItemParent;
    private Action mOnCloseWindow;

    public void IniteLvUpWindows(Action NoHuobiDo, Action RefreshTilte)
    {
        _traItemParent.gameObject.SetActiveEx(true);
        for (int i = 0; i < _traItemParent.childCount; i++)
        {
            _traItemParent.GetChild(i).SetActiveEx(true);
            GongChangJianZhuSkipWindowItemViewModel LevelUpViewModel = _traItemParent.GetChild(i).GetComponent<GongChangJianZhuSkipWindowItemViewModel>();
            LevelUpViewModel.SetHuoBiBuZhuDo(NoHuobiDo);
            LevelUpViewModel.SetClickSkipBthRefreshTitle(RefreshTilte);
            // Closing from any item goes through HideLvUpWindows, so the stored close callback
            // still runs.
            LevelUpViewModel.SetCloseWindowsDo(HideLvUpWindows);
        }
    }

    public void SetClickSJJSGuideDo(Action clickSJJSGuideDo,JianZhuType JianZhuTpe)
    {
        for (int i = 0; i < _traItemParent.childCount; i++)
        {
            var viewModel = _traItemParent.GetChild(i).GetComponent<GongChangJianZhuSkipWindowItemViewModel>();
            // Only the first child with a matching type gets the guide callback; later matches are
            // left untouched.
            if(viewModel.GetCurJianZhuType()!=JianZhuTpe)
                continue;
            viewModel.SetOnClickSJJSGuide(clickSJJSGuideDo);
            break;
        }
    }

    public void ShowLvUpWindows(JianZhuType JianZhuTpe,Action onCloseWindow)
    {
        for (int i = 0; i < _traItemParent.childCount; i++)
        {
            var viewModel = _traItemParent.GetChild(i).GetComponent<GongChangJianZhuSkipWindowItemViewModel>();
            // Children of other types are hidden, so a type with no item leaves the window open
            // with nothing shown.
            if(viewModel.GetCurJianZhuType()!=JianZhuTpe)
                viewModel.HideView();
            else
                viewModel.ShowView(true);
        }

        ShowLvUpWindows(onCloseWindow);
    }

    public void ShowGuideBtn(JianZhuType JianZhuTpe, bool show)
    {
        
        for (int i = 0; i < _traItemParent.childCount; i++)
        {
            var viewModel = _traItemParent.GetChild(i).GetComponent<GongChangJianZhuSkipWindowItemViewModel>();
            if(viewModel.GetCurJianZhuType()!=JianZhuTpe)
                continue;
            viewModel.ShowGuideBtn(show);
            break;
        }
    }
    public void ShowLvUpWindows(Action onCloseWindow)
    {
        // Replaces any earlier close callback. It is not cleared on hide, so every later
        // HideLvUpWindows call invokes it again.
        mOnCloseWindow = onCloseWindow;
        WindowsParent.SetActiveEx(true);
        // HideLvUpWindows is also handed to QiXunADManager as its click-and-back action.
        QiXunADManager.SetonClickAndBackBth(HideLvUpWindows);
    }

    public void HideLvUpWindows()
    {
        WindowsParent.SetActiveEx(false);
        mOnCloseWindow?.Invoke();
    }
}
