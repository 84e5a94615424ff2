/*
 * Daily task list for the home page. It refills its items from the daily configs and runs a
 * countdown to the next server date. When the countdown fires, every item animates out, the list
 * is rebuilt and all items animate back in. It also switches between a buy tip and an owned tip
 * for the monthly card. Buying a card through the popup forwards the resulting state to the
 * callback from SetYueKaWindowCallback, shows the owned tip and marks every current item as
 * card-owned.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class LeiLiDailyRenWuHomeLieBiao : LeiLiRenWuHomeLieBiaoBase<LeiLiHomeDailyRenWuItemUIViewModel>
{
    [SerializeField]
    private DaoJishiTool daoJiShi;

    [SerializeField]
    private GameObject gobjBuyYueKaTips;

    [SerializeField]
    private GameObject gobjOwnYueKaTips;

    private Action<int> mOnLingQuRenWuCallback;

    private Action mSetBackBtnToCloseLeiLiWindow;

    private Action<YueKaState> mOnBuySuccessYueKa;

    private YueKaDataManager yueKaManager => JinxServiceFactory.SharedJinxServiceFactory ().GetYueKaDataManager ();

    /// <summary>
    /// The daily list stays visible even with no configs, unlike the normal and challenge lists,
    /// which hide once theirs are empty.
    /// </summary>
    public override bool NeedHideList => false;

    protected override List<LeiLiRenWuConfigData> mConfigs => dataManager.GetDailyRenWuConfig ();

    protected override string ItemModelPathName => "UI/LeiLi/~~LeiliRenwuDay";

    /// <summary>
    /// Rebuilds the items through the base class, restarts the countdown to the next server date,
    /// then picks which monthly-card tip to show.
    /// </summary>
    public override void RefreshRenWuList ()
    {
        base.RefreshRenWuList ();

        if (daoJiShi != null)
        {
            daoJiShi.enabled = true;
            daoJiShi.StartRefreshDaoJiShi (JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate (), RefreshNextDateRenWuList);
            daoJiShi.gameObject.SetActive (true);
        }

        bool isUsedTiaoZhanShiYongWeiYueKaId = false;
        string guoQiMinutes = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian ();
        // The owned tip shows only when the manager returns a non-empty id whose processed text,
        // once the manager's key string is removed and the rest is split on underscores, ends in a
        // segment that parses to 753. Otherwise the buy tip is shown.
        if (!string.IsNullOrEmpty (guoQiMinutes))
        {
            string miYaoStr = yueKaManager.GetCurYiGouMaiYueKaIdMiYao ();
            var strGroup = guoQiMinutes.LianHuaQingWenstr ().Replace (miYaoStr, "").Split ("_");
            if (IntTool.Parse (strGroup[strGroup.Length - 1]) == 753)
            {
                isUsedTiaoZhanShiYongWeiYueKaId = true;
            }
        }
        RefreshYueKaTips (isUsedTiaoZhanShiYongWeiYueKaId);
    }

    private void RefreshNextDateRenWuList ()
    {
        // Every child moves out, but only the last child's completion rebuilds the list. If there
        // are no children, the loop never runs and no rebuild happens.
        for (int i = 0; i < listParent.childCount; i++)
        {
            if (i == listParent.childCount - 1)
            {
                listParent.GetChild (i).GetComponent<LeiLiHomeDailyRenWuItemUIViewModel> ().MoveOut (() =>
                {
                    RefreshRenWuList ();
                    // Children are read again after the rebuild, so MoveIn reaches every item that
                    // exists once RefreshRenWuList has finished.
                    for (int j = 0; j < listParent.childCount; j++)
                    {
                        listParent.GetChild (j).GetComponent<LeiLiHomeDailyRenWuItemUIViewModel> ().MoveIn ();
                    }
                });
            }
            else
            {
                listParent.GetChild (i).GetComponent<LeiLiHomeDailyRenWuItemUIViewModel> ().MoveOut (null);
            }
        }
    }

    private void RefreshYueKaTips (bool isOwnYueKa)
    {
        gobjBuyYueKaTips.SetActiveEx (!isOwnYueKa);
        gobjOwnYueKaTips.SetActiveEx (isOwnYueKa);
    }

    private void ClickBuyYueKa ()
    {
        // On success the external handler runs first, then the tips and every item are switched to
        // the owned state. The other delegate passed here only forwards to the back-button
        // callback.
        JinxCommonPopup.jinxCommonPopupInstance.ShowYueKaWindow (
            StaticDataConstant.Sdk_purchase_scene_LeiLi,
            (state) =>
            {
                mOnBuySuccessYueKa?.Invoke (state);
                RefreshYueKaTips (true);
                for (int i = 0; i < listParent.childCount; i++)
                {
                    listParent.GetChild (i).GetComponent<LeiLiHomeDailyRenWuItemUIViewModel> ().SetIsOwnYueKa (true);
                }
            },
            null,
            () =>
            {
                mSetBackBtnToCloseLeiLiWindow?.Invoke ();
            },
            null);
    }

    /// <summary>
    /// Either callback may be null; both are invoked with null-conditional calls.
    /// </summary>
    public void SetYueKaWindowCallback (Action setBackBtnDo, Action<YueKaState> onBuyYueKaSuccess)
    {
        mSetBackBtnToCloseLeiLiWindow = setBackBtnDo;
        mOnBuySuccessYueKa = onBuyYueKaSuccess;
    }
}
