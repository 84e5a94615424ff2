/*
 * Chooses which of three item view models is shown, moving through stages in a fixed order: the
 * JinLi data, then the QiLinLuo data, then all done. At each stage both that stage's own item and
 * DianQuanChange are loaded with the same data, and an ownership check decides which of them is
 * shown. The finish callback given to each load moves on to the next stage. mCurJinLiLeiChong
 * tracks the visible item, so RefreshLeiChongInfo updates only that item and each step can hide
 * it.
 */
using UnityEngine;

public class DianQuanJinLiLeiChongManager : MonoBehaviour
{
    /// <summary>
    /// 进阶礼包
    /// </summary>
    [SerializeField] private DianQuanJinLiLeiChongItemUIViewModel JinLiItem;
    
    /// <summary>
    /// 麒麟椪礼包
    /// </summary>
    [SerializeField] private DianQuanJinLiLeiChongItemUIViewModel QiLinLuoItem;

    /// <summary>
    /// 点券折换券礼包
    /// </summary>
    [SerializeField] private DianQuanJinLiLeiChongItemUIViewModel DianQuanChange;
    
    /// <summary>
    /// 管理器
    /// </summary>
    private QiaoYeBiManager mManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurQiaoGeBiManager(); } }

    /// <summary>
    /// 全部购买成功的回调
    /// </summary>
    private System.Action mOnGetAllLeiChongCallback;
    
    /// <summary>
    /// 现在显示的礼包
    /// </summary>
    private DianQuanJinLiLeiChongItemUIViewModel mCurJinLiLeiChong;
    /// <summary>
    /// If this is never called, finishing every stage only deactivates the object, because the
    /// callback is null-checked.
    /// </summary>
    public void InitJinLiLeiChongManager(System.Action onGetAllLeiChongCallback)
    {
        mOnGetAllLeiChongCallback = onGetAllLeiChongCallback;
    }

    /// <summary>
    /// Does nothing before a stage has shown an item or after all stages are done, since
    /// mCurJinLiLeiChong is null in both cases.
    /// </summary>
    public void RefreshLeiChongInfo()
    {
        if (mCurJinLiLeiChong != null)
        {
            mCurJinLiLeiChong.AutoRefreshData();
        }
    }

    /// <summary>
    /// 当前购买过的状态是进阶礼包时 优先购买进阶礼包 购买过麒麟椪礼包时出现麒麟椪礼包 
    /// </summary>
    public void CheckCurSpecialLeiChong(System.Action<bool> SetHaveSpecialLeiChongCanGet, System.Action onShowChestUi, System.Action onHideChestUi)
    {
        // All three items are hidden first so that only the one chosen below ends up visible.
        JinLiItem.HideView();
        QiLinLuoItem.HideView();
        DianQuanChange.HideView();
        JinLiItem.SetLeiChongData(mManager.GetJinLiLeiChongData(), SetHaveSpecialLeiChongCanGet, onShowChestUi, 
            () =>
        {
            onHideChestUi?.Invoke();
            SetLeiChongItemToQiLinLuo(SetHaveSpecialLeiChongCanGet, onShowChestUi, onHideChestUi);
        });
        // DianQuanChange gets the same JinLi data here and is reloaded with the QiLinLuo data if
        // the flow moves on, so its finish callback always matches the stage it is showing.
        DianQuanChange.SetLeiChongData(mManager.GetJinLiLeiChongData(), SetHaveSpecialLeiChongCanGet, onShowChestUi, 
            () =>
            {
                onHideChestUi?.Invoke();
                SetLeiChongItemToQiLinLuo(SetHaveSpecialLeiChongCanGet, onShowChestUi, onHideChestUi);
            });
        // Only JinLiItem's flag is tested; DianQuanChange was loaded with the same data and
        // manager, so its flag matches.
        if (JinLiItem.WeiLingQuGuo)
        {
            var push = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(46);
            bool allGot = true;
            foreach (var data in push.PartDataList)
            {
                if (!data.IsOwn.JieFaLaoZi().Equals(data.UniqueId + "_8888"))
                {
                    allGot = false;
                    break;
                }
            }

            // When every part of entry 46 is owned, DianQuanChange is shown in place of JinLiItem.
            mCurJinLiLeiChong = allGot ? DianQuanChange : JinLiItem;
            mCurJinLiLeiChong.ShowView(true);
            return;
        }

        SetLeiChongItemToQiLinLuo(SetHaveSpecialLeiChongCanGet, onShowChestUi, onHideChestUi);
    }

    private void SetLeiChongItemToQiLinLuo(System.Action<bool> SetHaveSpecialLeiChongCanGet, System.Action onShowChestUi, System.Action onHideChestUi)
    {
        // Hides the item the previous stage showed; this is null when the JinLi stage was skipped.
        if (mCurJinLiLeiChong != null)
        {
            mCurJinLiLeiChong.HideView();
        }
        QiLinLuoItem.SetLeiChongData(mManager.GetQiLinLuoLeiChongData(), SetHaveSpecialLeiChongCanGet, onShowChestUi, () =>
        {
            onHideChestUi?.Invoke();
            SetLeiChongItemToAllDone();
        });
        DianQuanChange.SetLeiChongData(mManager.GetQiLinLuoLeiChongData(), SetHaveSpecialLeiChongCanGet, onShowChestUi, () =>
        {
            onHideChestUi?.Invoke();
            SetLeiChongItemToAllDone();
        });
        if (QiLinLuoItem.WeiLingQuGuo)
        {
            var push = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(324);
            // The same ownership test on entry 324 picks between DianQuanChange and QiLinLuoItem.
            mCurJinLiLeiChong = push.IsOwn.JieFaLaoZi().Equals(push.UniqueId + "_8888") ? DianQuanChange : QiLinLuoItem;
            mCurJinLiLeiChong.ShowView(true);
            return;
        }

        // When the QiLinLuo reward is also already claimed, the flow goes straight to the final
        // state.
        SetLeiChongItemToAllDone();
    }

    private void SetLeiChongItemToAllDone()
    {
        if (mCurJinLiLeiChong != null)
        {
            mCurJinLiLeiChong.HideView();
            mCurJinLiLeiChong = null;
        }
        // The object is deactivated before the callback runs, so the callback sees it inactive.
        gameObject.SetActive(false);
        mOnGetAllLeiChongCallback?.Invoke();
    }
}
