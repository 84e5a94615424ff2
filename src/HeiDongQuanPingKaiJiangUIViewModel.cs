/*
 * Drives a full-screen prize reveal. StartQuanPingKaiJiang fills in the item name and, for
 * weapons, a min–max range, then hands the data to the shared controller to play its animation. It
 * also routes the click/back handler to ComfirmDaJiang. Confirmation is gated by canComfirmReward,
 * which is set only when the controller calls back after the animation. On confirmation the view
 * hides, the controller hides its effect and the caller's callback runs.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HeiDongQuanPingKaiJiangUIView))]
public class HeiDongQuanPingKaiJiangUIViewModel : ViewModeBase<HeiDongQuanPingKaiJiangUIView>
{
    private Action mOnComfirmDaJiang;

    private bool canComfirmReward;

    public void StartQuanPingKaiJiang(HeiDongKaiJiangRewardData data, Action onComfirmDaJiang)
    {
        // Cleared before the animation starts, so clicks during playback are ignored by
        // ComfirmDaJiang.
        canComfirmReward = false;
        mOnComfirmDaJiang = onComfirmDaJiang;
        SetItemInfo(data.rewardType);
        HeiDongQuanPingKaiJiangController.ShareManager.StartQuanPingKaiJiang(data, FinishDaJiangDongHua);
        AlneNorADManager.SetonClickAndBackBth(ComfirmDaJiang);
    }

    private void SetItemInfo(string rewardType)
    {
        GoodsInfo goodsInfo =
            SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(rewardType);
        string goodsNameByLocalKey = JinxServiceFactory.SharedJinxServiceFactory()
            .GetQuaviRiaDataService().GetLanguage(goodsInfo.localizedName);
        mUIView.SetItemName(goodsNameByLocalKey);
        switch (goodsInfo.itemType)
        {
            case ItemTag.Weapon:
                // The weapon id is the reward type with every "w" removed and then parsed. For
                // example, "w12" becomes 12, which keys the weapon data lookup.
                ZuoLuoData zuoLuoConfig =
                    JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(IntTool
                        .Parse(rewardType.Replace("w", "")));
                int Min = zuoLuoConfig.UIChuShiMeiLi;
                int Max = zuoLuoConfig.UITopMeiLi;
                mUIView.ShowGobjAtk(true);
                mUIView.SetAtk(Min, Max);
                break;
            default:
                // Non-weapon items hide the range object, so a previous weapon's range does not
                // linger.
                mUIView.ShowGobjAtk(false);
                break;
        }
    }

    private void FinishDaJiangDongHua()
    {
        ShowView(true);
        canComfirmReward = true;
    }

    private void ComfirmDaJiang()
    {
        if (!canComfirmReward)
        {
            return;
        }

        HideView();
        HeiDongQuanPingKaiJiangController.ShareManager.HideQuanPingKaiJiang();
        mOnComfirmDaJiang?.Invoke();
    }
}
