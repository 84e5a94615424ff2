/*
 * Shows a tip window with a model of the current target reward and, on confirm, grants that reward
 * when a decoded count allows it. ShowGuiGuoQiTipsWindow picks a data service by the first letter
 * of rewardType, loads the model from the object pool under trfModelPoint, then activates the
 * window. Confirm reads the current target from the data manager, checks the user id and count,
 * collects the reward and shows it. CloseWindow clears the target, runs the caller's callback and
 * hides the window.
 */
using BrireRel;
using System;
using UnityEngine;

public class DingGuiGuoQiTipsWindow : MonoBehaviour
{
    [SerializeField]
    Transform trfModelPoint;

    GameObject partModel;

    Action mOnCloseWindow;

    HeiDongDataManager dataManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager(); } }

    ShanZhiManager mShanZhiManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); } }

    ZuoLuoManager mZuoLuoManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService(); } }

    public void ShowGuiGuoQiTipsWindow(HeiDongRandomRewardConfig curDingGui, Action onCloseWindow)
    {
        this.mOnCloseWindow = onCloseWindow;

        // Prefix h or e loads part data, and w loads ZuoLuo data. Any other prefix loads nothing
        // and leaves any earlier model in place.
        if (curDingGui.rewardType.StartsWith("h") || curDingGui.rewardType.StartsWith("e"))
        {
            SetShanZhiItemModel(mShanZhiManager.GetPartDataByPartId(curDingGui.rewardType));
        }
        else if (curDingGui.rewardType.StartsWith("w"))
        {
            SetZuoLuoItemModel(mZuoLuoManager.GetZuoLuoData(curDingGui.rewardType));
        }


        gameObject.SetActive(true);
    }

    private void OnClickComfirm()
    {
        HeiDongRandomRewardConfig curDingGui = dataManager.GetCurDingGuiTarget();
        if (curDingGui != null)
        {
            string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
            // The stored times value is decoded, the user id is stripped from the result, and the
            // remainder is parsed as an integer. For example, a decoded string of the id followed
            // by 2 leaves 2, which passes. An empty uid or "-1" skips the grant.
            if (!string.IsNullOrEmpty(uid) && !"-1".Equals(uid) && IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetHeiDongDingGuiTimes()).Replace(uid, "")) > 0)
            {
                JinxReward reward, realReward;
                dataManager.CollectRewardPure(curDingGui.RewardTypeMi, curDingGui.RewardCountMi, curDingGui.PinJie, true, true, nameof(HeiDongDataManager), "RandomReward", out reward, out realReward);
                // realReward is preferred and reward is used when it is null. CloseWindow is
                // passed as the reward page's callback, so this path does not close the window
                // itself.
                chestPlayingUIManager.chestPlayingUIManagerInstance.ShowChestUIPageNotSaveReward(realReward ?? reward, CloseWindow, GetRewardWay.Normal);
                //领取成功才关闭窗口
                return;
            }
        }
        // Reached with no target, no usable user id, or a count of zero or less, and closes
        // without granting anything.
        CloseWindow();
    }

    private void CloseWindow()
    {
        // The target is cleared before the callback runs, so the caller sees the cleared state.
        dataManager.ClearDingGui();
        mOnCloseWindow?.Invoke();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the previously loaded model to the pool, then destroys any children still under the
    /// model point so the next model shows alone.
    /// </summary>
    void CheckModel()
    {
        if (partModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(partModel);
            partModel = null;
        }
        if (trfModelPoint.childCount > 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed
            // during the loop and every index is visited.
            for (int i = 0; i < trfModelPoint.childCount; i++)
            {
                GameObject.Destroy(trfModelPoint.GetChild(i).gameObject);
            }
        }
    }

    private void SetShanZhiItemModel(IPartData partData)
    {
        CheckModel();
        // The pool hands the object over through a callback, so partModel is set and placed only
        // once it arrives.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(partData.PartPrefabPath, (GameObject gobj) =>
        {
            partModel = gobj;
            partModel.transform.parent = trfModelPoint;
            // FaXing parts use a fixed pose. Other parts use their Locate data with z fixed at
            // -30, or a default pose at scale 300 when Locate is null.
            if (partData.PartType == ZBPartType.FaXing)
            {
                partModel.transform.localPosition = new Vector3(-4.8f, -8.2f, -3.7f);
                partModel.transform.localEulerAngles = new Vector3(0, 30, 0);
                partModel.transform.localScale = Vector3.one * 3.2f;
            }
            else if (partData.Locate != null)
            {
                partModel.transform.localPosition = new Vector3(partData.Locate.IconPocation.x, partData.Locate.IconPocation.y, -30);
                partModel.transform.localEulerAngles = partData.Locate.IconAngles;
                partModel.transform.localScale = partData.Locate.IconScale;
            }
            else
            {
                partModel.transform.localPosition = new Vector3(0, 0, -30);
                partModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
                partModel.transform.localScale = Vector3.one * 300;
            }
            // NGUITools.SetLayer applies the layer to the model and all of its children.
            NGUITools.SetLayer(partModel, 8);
        });
    }

    private void SetZuoLuoItemModel(ZuoLuoData data)
    {
        CheckModel();
        // Loaded through the pool's weapon loader, and placed like the part branch but without the
        // FaXing case.
        ObjectPool.DefaultObjectPool.GetWeaponFromPool(data.PartPrefabPath, (GameObject gobj) =>
        {
            partModel = gobj;
            partModel.transform.parent = trfModelPoint;
            if (data.Locate != null)
            {
                partModel.transform.localPosition = new Vector3(data.Locate.IconPocation.x, data.Locate.IconPocation.y, -30);
                partModel.transform.localEulerAngles = data.Locate.IconAngles;
                partModel.transform.localScale = data.Locate.IconScale;
            }
            else
            {
                partModel.transform.localPosition = new Vector3(0, 0, -30);
                partModel.transform.localEulerAngles = new Vector3(-73, -180, 33);
                partModel.transform.localScale = Vector3.one * 300;
            }
            NGUITools.SetLayer(partModel, 8);
        });
    }
}
