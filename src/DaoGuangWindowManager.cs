/*
 * Drives the slash-effect selection window: it builds one button per configured effect, previews
 * choices on a role model and stores the confirmed choice. InitDaoGuangWindow passes
 * InitDaoGuangBtnList to the model controller as a callback and hides the window, so the list is
 * built when the controller calls back. ShowDaoGuangWindow stores the close callback and replays
 * the preview. A button click previews the effect through ChangeDaoGuang and records the pending
 * pick through ChangeCurEquipConfig. ComfirmDaoGuang saves that pick, tied to the user id, while
 * CloseDaoGuangWindow restores the saved one; both then finish in CloseWindow.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 刀光界面管控脚本
/// </summary>
public class DaoGuangWindowManager : MonoBehaviour
{
    /// <summary>
    /// Both properties are looked up again through the service factory on every access instead of
    /// being cached.
    /// </summary>
    private ZuoLuoManager zuoLuoDataService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    private List<ZuoLuoDaoGuangConfig> DaoGuangConfigList => zuoLuoDataService.GetDaoGuangConfigList();

    /// <summary>
    /// 刀光镜头
    /// </summary>
    [SerializeField]
    private GameObject gobjWindow;

    /// <summary>
    /// 刀光按钮父级
    /// </summary>
    [SerializeField]
    private Transform btnListParent;

    /// <summary>
    /// 刀光窗口角色模型控制器
    /// </summary>
    [SerializeField]
    private DaoGuangWindowRoleModelController modelController;

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private Action mOnCloseWindow;

    //当前选择的刀光
    private ZuoLuoDaoGuangConfig curEquipDaoGuang;
    // 当前选中的刀光
    private ZuoLuoDaoGuangConfig curChooseDaoGuang;

    // 刀光按钮
    private Dictionary<string, DaoGuangButtonUIViewModel> mZiTaiBtns;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitDaoGuangWindow(XinZBManager manager)
    {
        // The button list is built in the callback rather than here, so mZiTaiBtns stays null
        // until the controller invokes it.
        modelController.InitRoleModelController(InitDaoGuangBtnList);

        gobjWindow.SetActive(false);
    }

    /// <summary>
    /// 显示刀光窗口
    /// </summary>
    public void ShowDaoGuangWindow(Action onCloseWindow)
    {
        // Replaces any earlier callback; CloseWindow invokes this one before hiding the window.
        mOnCloseWindow = onCloseWindow;
        modelController.RefreshRoleEquip();
        gobjWindow.SetActive(true);

        ClickRetryWeaponTryAnima();
    }

    /// <summary>
    /// 隐藏刀光窗口
    /// </summary>
    public void HideDaoGuangWindow()
    {
        modelController.HideWeaponTryAnima();
        gobjWindow.SetActive(false);
    }

    /// <summary>
    /// 初始化刀光列表
    /// </summary>
    private void InitDaoGuangBtnList()
    {
        // Created anew on each build, so a repeated callback drops earlier button references.
        mZiTaiBtns = new Dictionary<string, DaoGuangButtonUIViewModel>();
        // 装备的刀光ID
        var curConfigId = zuoLuoDataService.GetCurEquipDaoGuang();

        string perChangeId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Falls back to the default id when nothing is saved, or when the user id is empty or the
        // value "-1". Otherwise the saved value goes through FaLaoHuHang.JieFaLaoZi and every
        // occurrence of the user id is removed; ComfirmDaoGuang puts the user id in front of the
        // effect id before calling JiaFaLao.
        if (string.IsNullOrEmpty(curConfigId) || string.IsNullOrEmpty(perChangeId) || "-1".Equals(perChangeId))
        {
            curConfigId = "DaoGuang_Default";
        }
        else
        {
            curConfigId = FaLaoHuHang.JieFaLaoZi(curConfigId).Replace(perChangeId, "");
        }

        var _DaoGuangConfigList = zuoLuoDataService.GetDaoGuangConfigList();
        for (int i = 0; i < _DaoGuangConfigList.Count; i++)
        {
            // 当前按钮
            DaoGuangButtonUIViewModel _current;
            // Existing children are reused by index, and extra buttons are cloned from child 0, so
            // the parent needs at least one template child; children beyond the config count are
            // left as they are.
            if (i < btnListParent.childCount)
            {
                _current = btnListParent.GetChild(i).GetComponent<DaoGuangButtonUIViewModel>();
            }
            else
            {
                _current = Instantiate(btnListParent.GetChild(0).gameObject, btnListParent).GetComponent<DaoGuangButtonUIViewModel>();
            }
            var temp = _DaoGuangConfigList[i];
            // A null config entry is stored under the default id.
            string curId = "DaoGuang_Default";

            if (temp != null)
            {
                curId = temp.DaoGuangId;
            }

            // 如果这个是当前装备的
            bool isOnChoose = curConfigId.Equals(curId);

            _current.InitChooseButton(temp, isOnChoose, ChangeDaoGuang, ChangeCurEquipConfig);
            // TryAdd keeps the first button for a duplicate id, so later duplicates cannot be
            // reached through mZiTaiBtns.
            mZiTaiBtns.TryAdd(curId, _current);

            // The equipped entry is previewed and also recorded as the pending pick, so confirming
            // without any click keeps the current effect.
            if (isOnChoose)
            {
                modelController.ChangeDaoGuang(temp);
                ChangeCurEquipConfig(temp);
            }
        }

        // Asks the grid to lay the buttons out again, since some may have been cloned.
        btnListParent.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 点击了刀光按钮_切换
    /// </summary>
    private void ChangeDaoGuang(ZuoLuoDaoGuangConfig config)
    {
        modelController.ChangeDaoGuang(config);
        ClickRetryWeaponTryAnima();
    }

    /// <summary>
    /// 由点击记录当前选择装备的
    /// </summary>
    private void ChangeCurEquipConfig(ZuoLuoDaoGuangConfig config)
    {
        curEquipDaoGuang = config;
    }

    /// <summary>
    /// 点击了确定刀光
    /// </summary>
    private void ComfirmDaoGuang()
    {
        string perChangeId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // A null pending pick or an invalid user id clears the saved value with an empty string;
        // otherwise the user id followed by the effect id is passed through JiaFaLao and saved.
        if (curEquipDaoGuang == null || string.IsNullOrEmpty(perChangeId) || "-1".Equals(perChangeId))
        {
            zuoLuoDataService.SetCurEquipDaoGuang("", 0);
        }
        else
        {
            zuoLuoDataService.SetCurEquipDaoGuang(FaLaoHuHang.JiaFaLao(perChangeId + curEquipDaoGuang.DaoGuangId));
        }

        CloseWindow();
    }

    /// <summary>
    /// 点击了关闭刀光
    /// </summary>
    private void CloseDaoGuangWindow()
    {
        ZuoLuoDaoGuangConfig curDaoGuangConfig = null;

        var curConfigId = zuoLuoDataService.GetCurEquipDaoGuang();
        string perChangeId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (!string.IsNullOrEmpty(curConfigId) && !string.IsNullOrEmpty(perChangeId) && !"-1".Equals(perChangeId))
        {
            curConfigId = FaLaoHuHang.JieFaLaoZi(curConfigId).Replace(perChangeId, "");
            curDaoGuangConfig = zuoLuoDataService.GetDaoGuangConfig(curConfigId);
        }
        // The indexer requires this id to have been added in InitDaoGuangBtnList, either the saved
        // id or the default id when nothing valid is saved; a missing key throws
        // KeyNotFoundException.
        mZiTaiBtns[curDaoGuangConfig == null ? "DaoGuang_Default" : curDaoGuangConfig.DaoGuangId].ResetOnChoose();
        // Sets both the preview and the pending pick back to the saved effect, which discards any
        // clicks that were not confirmed.
        ChangeDaoGuang(curDaoGuangConfig);
        ChangeCurEquipConfig(curDaoGuangConfig);
        CloseWindow();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void CloseWindow()
    {
        // The caller's callback runs before the window is hidden.
        mOnCloseWindow?.Invoke();
        HideDaoGuangWindow();
    }

    /// <summary>
    /// 点击刀光试玩按钮
    /// </summary>
    private void ClickRetryWeaponTryAnima()
    {
        modelController.ClickRetryWeaponTryAnima();
    }
}
