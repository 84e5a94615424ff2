/*
 * Drives the face-editing panel: a row of role items, one per config entry, and three detail lists
 * for mouth, eyeball and eye shadow choices. InitDetail binds items to configs and marks the role
 * passed in. Choosing a role refills the three lists from that role's config and its current
 * DetailPreference. Choosing a detail marks it and reports it together with the current role.
 * Selection state lives in the four curChoose fields, and each click handler deselects the
 * previous entry before marking the new one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// V-修改捏脸角色
/// </summary>
public class NewbieNieLianDetailManager : MonoBehaviour
{
    [SerializeField]
    private List<NewbieNieLianLuFeiItemUIViewModel> luFeiItemVM;

    [SerializeField]
    private List<NewbieNieLianLuFeiDetailItemUIViewModel> mZuiList;

    [SerializeField]
    private List<NewbieNieLianLuFeiDetailItemUIViewModel> mYanQiuList;

    [SerializeField]
    private List<NewbieNieLianLuFeiDetailItemUIViewModel> mYanYingList;

    private NewbieNieLianLuFeiItemUIViewModel curChooseItem;

    private NewbieNieLianLuFeiDetailItemUIViewModel curChooseZui;

    private NewbieNieLianLuFeiDetailItemUIViewModel curChooseYanQiu;

    private NewbieNieLianLuFeiDetailItemUIViewModel curChooseYanYing;

    private RoleService roleService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
        }
    }

    private Action<LuFeiData> mOnClickLuFeiItemCallback;

    private Action<LuFeiData, ILuFeiDetailData> mOnClickLuFeiDetailItemCallback;

    public void InitDetail(LuFeiData curLuFeiData, Action<LuFeiData> onClickLuFeiItemCallback, Action<LuFeiData, ILuFeiDetailData> onClickLuFeiDetailItemCallback)
    {
        mOnClickLuFeiItemCallback = onClickLuFeiItemCallback;

        mOnClickLuFeiDetailItemCallback = onClickLuFeiDetailItemCallback;

        var newbieConfigList = JinxServiceFactory.SharedJinxServiceFactory().GetNewbieNieLianDataManager().GetNewbieNieLianConfigs();

        // Items are paired to configs by index, so luFeiItemVM needs at least as many entries as
        // the config list.
        for (int i = 0; i < newbieConfigList.Count; i++)
        {
            NewbieNieLianLuFeiItemUIViewModel luifeiItem = luFeiItemVM[i];

            NewbieNieLianConfig newbieConfig = newbieConfigList[i];

            var luFeiData = roleService.GetLuFeiData(newbieConfig.SkinId);

            luifeiItem.InitItem(newbieConfig, luFeiData, OnClickLuFeiItem);

            // Only the role matching curLuFeiData is marked and fills the detail lists; if none
            // matches, curChooseItem stays null and the first role click throws on it.
            if (luFeiData == curLuFeiData)
            {
                luifeiItem.SetOnChoose(true);

                curChooseItem = luifeiItem;

                RefreshDetailList(luFeiData, newbieConfig);
            }
        }
    }

    private void OnClickLuFeiItem(NewbieNieLianLuFeiItemUIViewModel item, NewbieNieLianConfig config)
    {
        // Clicking the already chosen role does nothing and fires no callback.
        if (curChooseItem.Equals(item))
        {
            return;
        }

        curChooseItem.SetOnChoose(false);

        curChooseItem = item;

        curChooseItem.SetOnChoose(true);

        RefreshDetailList(item.LuFeiData, config);

        mOnClickLuFeiItemCallback?.Invoke(item.LuFeiData);
    }

    private void RefreshDetailList(LuFeiData data, NewbieNieLianConfig config)
    {
        if (curChooseZui != null)
        {
            curChooseZui.SetOnChoose(false);
        }

        // Each list pairs with its own config column and equipped part: mZuiList with MouthList
        // and Mouth2, mYanQiuList with EyesballList and EyeBalls1, mYanYingList with
        // EyesShadowList and EyeShadow0.
        curChooseZui = SetDetailList(mZuiList, config.MouthList, data.DetailPreference.Mouth2, OnClickLuFeiZuiItem);

        if (curChooseYanQiu != null)
        {
            curChooseYanQiu.SetOnChoose(false);
        }

        curChooseYanQiu = SetDetailList(mYanQiuList, config.EyesballList, data.DetailPreference.EyeBalls1, OnClickLuVelveRenQiuItem);

        if (curChooseYanYing != null)
        {
            curChooseYanYing.SetOnChoose(false);
        }

        curChooseYanYing = SetDetailList(mYanYingList, config.EyesShadowList, data.DetailPreference.EyeShadow0, OnClickLuVelveRenYingItem);
    }

    private NewbieNieLianLuFeiDetailItemUIViewModel SetDetailList(List<NewbieNieLianLuFeiDetailItemUIViewModel> itemList, string[] idList, ILuFeiDetailData curEquipedDetail,
        Action<NewbieNieLianLuFeiDetailItemUIViewModel> callback)
    {
        NewbieNieLianLuFeiDetailItemUIViewModel curChoose = null;

        // idList is read at the same index as itemList, so a list may hold no more items than its
        // config column, which has four.
        for (int i = 0; i < itemList.Count; i++)
        {
            var itemVM = itemList[i];

            var detail = roleService.GetLuFeiDetailDataByGoodsId(idList[i]);

            itemVM.InitItem(detail, callback);

            // Returns the item whose detail equals the equipped one, or null if none does; if
            // several match, all are marked and the last is returned.
            if (curEquipedDetail.Equals(detail))
            {
                itemVM.SetOnChoose(true);

                curChoose = itemVM;
            }
        }

        return curChoose;
    }

    private void OnClickLuFeiZuiItem(NewbieNieLianLuFeiDetailItemUIViewModel item)
    {
        if (item.Equals(curChooseZui))
        {
            return;
        }

        if (curChooseZui != null)
        {
            curChooseZui.SetOnChoose(false);
        }

        item.SetOnChoose(true);

        curChooseZui = item;

        // The callback receives the role chosen in the upper row, so curChooseItem must already be
        // set.
        mOnClickLuFeiDetailItemCallback?.Invoke(curChooseItem.LuFeiData, item.LuFeiDetailData);
    }

    private void OnClickLuVelveRenQiuItem(NewbieNieLianLuFeiDetailItemUIViewModel item)
    {
        if (item.Equals(curChooseYanQiu))
        {
            return;
        }

        if (curChooseYanQiu != null)
        {
            curChooseYanQiu.SetOnChoose(false);
        }

        item.SetOnChoose(true);

        curChooseYanQiu = item;

        mOnClickLuFeiDetailItemCallback?.Invoke(curChooseItem.LuFeiData, item.LuFeiDetailData);
    }

    private void OnClickLuVelveRenYingItem(NewbieNieLianLuFeiDetailItemUIViewModel item)
    {
        if (item.Equals(curChooseYanYing))
        {
            return;
        }

        if (curChooseYanYing != null)
        {
            curChooseYanYing.SetOnChoose(false);
        }

        item.SetOnChoose(true);

        curChooseYanYing = item;

        mOnClickLuFeiDetailItemCallback?.Invoke(curChooseItem.LuFeiData, item.LuFeiDetailData);
    }
}
