/*
 * Popup that lets the player collect leftover tiers from a previous time-limited top-up event.
 * ShowLingQuWindow stores the caller's close callback, shows the panel and wires the embedded
 * DianQuanXianShiLeiChongManager with three callbacks. The claimable-state callback becomes
 * SetHaveXianShiLeiChongCanGet, while the chest show and close callbacks hide and re-show the
 * panel. When told nothing remains, it records the current event, clears the stored data, invokes
 * the close callback and destroys itself. YiJianLingQu gathers every reached, unclaimed tier into
 * one reward list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DianQuanXianShiLeiChongLingQuWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject window;

    [SerializeField]
    protected DianQuanXianShiLeiChongManager XianShiLeiChongManager;

    private Action mOnCloseWindow;

    private QiaoYeBiManager mManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); }
    }

    public void ShowLingQuWindow(Action onCloseWindow)
    {
        // This is stored before Init because Init's final claimable check can already call
        // SetHaveXianShiLeiChongCanGet(false), which invokes it.
        mOnCloseWindow = onCloseWindow;
        ShowWindow(true);
        // If no item is claimable, Init reports false at once, which closes and destroys this
        // window during this call.
        XianShiLeiChongManager.InitXianShiLeiChongManager(SetHaveXianShiLeiChongCanGet, OnShowChestUi, OnCloseChestUi);
    }

    /// <summary>
    /// 显示领取界面
    /// </summary>
    private void OnShowChestUi()
    {
        // The panel stays hidden while the chest reward UI plays, and OnCloseChestUi shows it
        // again.
        ShowWindow(false);
        JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("SFX_Buy_Succeed", 1f, false);
    }

    /// <summary>
    /// 关闭领取界面
    /// </summary>
    private void OnCloseChestUi()
    {
        ShowWindow(true);
    }

    /// <summary>
    /// 一键领取所有奖励
    /// </summary>
    private void YiJianLingQu()
    {
        string id = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // The method returns before anything is collected when the user id is empty or "-1".
        if (string.IsNullOrEmpty(id) || "-1".Equals(id))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        List<QiaoYeLeiChongData> dianQuanLeiChongDatas = mManager.GetXianShiLeiChongDatas();
        List<JinxReward> xianShiLeiChongRewards = new List<JinxReward>();
        // This uses the same tier scan as DianQuanXianShiLeiChongLingQuManager, but it does not
        // stop at the first unclaimed tier. Every reached tier whose claimed value differs from
        // its target adds one reward.
        for (int i = 0; i < dianQuanLeiChongDatas.Count; i++)
        {
            string miyao = mManager.GetXianShiLeiChongJinDuMiYao();
            int p1 = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongJinDu()).Replace(miyao, ""));
            string tmp1 = QiaoGeNiuBi.LianHuaQingWenstr(dianQuanLeiChongDatas[i].TargetJinDu);
            string interval = mManager.GetDianQuanLeiChongConfigMiYao();
            int p2 = IntTool.Parse(tmp1.Replace(interval, ""));
            //大于充值金额无需判断后续
            if (p1 < p2)
            {
                break;
            }
            string key = mManager.GetXianShiLeiChongIsGotMiYao(dianQuanLeiChongDatas[i].LeiChongId);
            int gotTarget = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(mManager.GetXianShiLeiChongYiLingQuTarget(dianQuanLeiChongDatas[i].LeiChongId)).Replace(key, ""));
            if (gotTarget != p2)
            {//未领取的有钻石奖励的累充
                // The reward amount is read with the same config key used for the target strings
                // removed before parsing.
                string tmp = QiaoGeNiuBi.LianHuaQingWenstr(dianQuanLeiChongDatas[i].JinDuJiangLiCount);
                tmp = tmp.Replace(interval, "");
                xianShiLeiChongRewards.Add(new JinxReward() { rewardType = IapContent.VIRTUAL_CURRENCY_NAME, rewardCount = IntTool.Parse(tmp) });
            }
        }

        if (xianShiLeiChongRewards.Count > 0)
        {
            // The whole object is hidden while the reward page shows, and the page's callback then
            // finishes through SetHaveXianShiLeiChongCanGet(false), which destroys it.
            this.gameObject.SetActive(false);
            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(xianShiLeiChongRewards, () =>
            {
                SetHaveXianShiLeiChongCanGet(false);
            });
        }
        else
        {
            // An empty reward list still records the current event and closes the window.
            SetHaveXianShiLeiChongCanGet(false);
        }
    }


    /// <summary>
    /// 有无累充奖励可领取
    /// </summary>
    /// <param name="have">true可领取</param>
    private void SetHaveXianShiLeiChongCanGet(bool have)
    {
        // A true value does nothing, and only false closes the window.
        if (!have)
        {
            QiaoYeXianShiLeiChongBaseData data = mManager.GetCurXianShiLeiChongBaseData();
            // Writing the current event's name and ticks makes the next CheckQiaoYeXianShiLeiChong
            // call take its same-event branch and return false.
            mManager.SetCurXianShiLeiChongEventName(data.EventName, data.EndTime.Ticks);
            mManager.ClearXianShiLeiChongData();
            mOnCloseWindow?.Invoke();
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 控制心窗口的显示隐藏
    /// </summary>
    /// <param name="show"></param>
    private void ShowWindow(bool show)
    {
        window.SetActive(show);
    }
}
