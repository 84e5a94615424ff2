/*
 * Coordinates the idle-screen buttons: a list of attribute level-up view models plus the
 * boss-challenge, reset-attribute and check-attribute button view models. IniteGuaJiUIManager must
 * run first. It activates these objects and wires each view model's callbacks, sending level-up
 * success through SuccessLevelup so every level-up row refreshes after the outer callback. Show
 * and hide calls then toggle the views, and further methods toggle guide highlight circles on
 * single buttons.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;
using System;

public class JXDGGuaJiMianBanUIManager : MonoBehaviour
{
    /// <summary>
    /// A null list is tolerated by the show, hide, init and refresh loops.
    /// </summary>
    [SerializeField] private List<JXDGShuXingLevelUpViewModel> _ShengJiViewModel;
    [SerializeField] private JXDGBossBthViewModel _bossBthVM;
    [SerializeField] private JXDGRestShuXingBthViewModel _restShuXingBthVM;
    [SerializeField] private JXDGCheckShuXingBthViewModel _checkShuXingBthVM;
    /// <summary>
    /// Stored so SuccessLevelup can forward to it before refreshing the rows.
    /// </summary>
    private Action<ShuXingType> curlevelUpSuccDo;

    #region 外部调用

    /// <summary>
    /// 显示挂机界面UI
    /// </summary>
    public void ShowGuaJiPage(bool isTiaoZhanShiBai)
    {
        if (_ShengJiViewModel != null)
        {
            for (int i = 0; i < _ShengJiViewModel.Count; i++)
            {
                _ShengJiViewModel[i].ShowView();
            }
        }
        _bossBthVM.ShowView();
        _checkShuXingBthVM.ShowView();
        // Only after a failed challenge does the boss button start its countdown and refresh its
        // data right away.
        if (isTiaoZhanShiBai)
        {
            _bossBthVM.StartDaoJiShi();
            _bossBthVM.AutoRefreshData();
        }
        // HideGuaJiPage does not hide the check-attribute button, which ShowGuaJiPage shows.
        _restShuXingBthVM.ShowView();
    }

    /// <summary>
    /// 隐藏挂机界面UI
    /// </summary>
    public void HideGuaJiPage()
    {
        if (_ShengJiViewModel != null)
        {
            for (int i = 0; i < _ShengJiViewModel.Count; i++)
            {
                _ShengJiViewModel[i].HideView();
            }
        }
        _bossBthVM.HideView();
        _restShuXingBthVM.HideView();
    }

    public void IniteGuaJiUIManager(
        Action<ShuXingType> levelUpSuccDo,
        Action huoBiBuZhu,
        Action startBthDO,
        Action restCallBack,
        Action checkShuXingWin
        )
    {
        _bossBthVM.gameObject.SetActive(true);
        _restShuXingBthVM.gameObject.SetActive(true);
        _checkShuXingBthVM.gameObject.SetActive(true);

        curlevelUpSuccDo = levelUpSuccDo;
        // Passes SuccessLevelup instead of levelUpSuccDo, so a level-up in any row refreshes all
        // rows.
        IniteShengJiVm(SuccessLevelup, huoBiBuZhu);
        IniteStartBossBth(startBthDO);
        IniteRestBthCB(restCallBack);
        IniteClickBthAction(checkShuXingWin);
        if (_ShengJiViewModel != null)
        {
            for (int i = 0; i < _ShengJiViewModel.Count; i++)
            {
                _ShengJiViewModel[i].gameObject.SetActive(true);
            }
        }
    }

    #endregion

    #region 初始化

    /// <summary>
    /// 初始化ViewModel—升级按钮
    /// </summary>
    private void IniteShengJiVm(Action<ShuXingType> levelUpSuccDo, Action huoBiBuZhu)
    {
        if (_ShengJiViewModel != null)
        {
            for (int i = 0; i < _ShengJiViewModel.Count; i++)
            {
                _ShengJiViewModel[i].IniteCallBack(levelUpSuccDo, huoBiBuZhu);
            }
        }
    }

    /// <summary>
    /// 初始化ViewModel—Boss挑战按钮
    /// </summary>
    /// <param name="startBthDO"></param>
    private void IniteStartBossBth(Action startBthDO)
    {
        _bossBthVM.IniteBossBthViewModel(startBthDO);
    }

    /// <summary>
    /// 初始化ViewModel—重置属性按钮
    /// </summary>
    /// <param name="restCallBack"></param>
    private void IniteRestBthCB(Action restCallBack)
    {
        _restShuXingBthVM.IniteCallBack(restCallBack);
    }

    /// <summary>
    /// 初始化ViewModel—查看属性按钮
    /// </summary>
    /// <param name="clickBthCB"></param>
    private void IniteClickBthAction(Action clickBthCB)
    {
        _checkShuXingBthVM.SetClickCheckBthCB(clickBthCB);
    }
    #endregion

    #region 自动更新界面

    /// <summary>
    /// 显示属性升级引导圈圈
    /// </summary>
    /// <param name="shuXingType"></param>
    public void ShowShuXingGuideQuanQuan(ShuXingType shuXingType, bool show)
    {
        // The type is forwarded to every row instead of being used here to pick one.
        for (int i = 0; i < _ShengJiViewModel.Count; i++)
        {
            _ShengJiViewModel[i].ShowGobjGuideQuanQuan(shuXingType, show);
        }
    }
    /// <summary>
    /// 设置属性升级按钮引导圈圈点击回调
    /// </summary>
    public void SetClickGuideQuanQuanCallback(Action<JXDGGuideManager.GuideStepType> callBack)
    {
        // Every row receives the same guide callback.
        for (int i = 0; i < _ShengJiViewModel.Count; i++)
        {
            _ShengJiViewModel[i].SetClickGuideQuanQuanCallback(callBack);
        }
    }
    /// <summary>
    /// 显示查看属性界面按钮引导圈圈
    /// </summary>
    /// <param name="show"></param>
    public void ShowBossShuXingBtnGuideQuanQuan(bool show)
    {
        _checkShuXingBthVM.ShowGobjGuideQuanQuan(show);
    }
    /// <summary>
    /// 显示重置属性按钮引导圈圈
    /// </summary>
    /// <param name="show"></param>
    public void ShowResetShuXingBtnGuideQuanQuan(bool show)
    {
        _restShuXingBthVM.ShowGobjGuideQuanQuan(show);
    }
    /// <summary>
    /// 显示挑战Boss按钮引导圈圈
    /// </summary>
    /// <param name="show"></param>
    public void ShowTiaoZhanBossBtnGuideQuanQuan(bool show)
    {
        _bossBthVM.ShowGobjGuideQuanQuan(show);
    }

    /// <summary>
    /// 刷新属性升级界面
    /// </summary>
    public void RefreshShuXingShengjiUI()
    {
        if (_ShengJiViewModel != null)
        {
            for (int i = 0; i < _ShengJiViewModel.Count; i++)
            {
                _ShengJiViewModel[i].AutoRefreshData();
            }
        }
    }


    /// <summary>
    /// 属性升级成功回调
    /// </summary>
    /// <param name="curShuXingType"></param>
    private void SuccessLevelup(ShuXingType curShuXingType)
    {
        // The null-conditional call lets the refresh run even when no outer callback was given.
        curlevelUpSuccDo?.Invoke(curShuXingType);
        RefreshShuXingShengjiUI();
    }
    #endregion
}
