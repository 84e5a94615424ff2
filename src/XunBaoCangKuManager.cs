/*
 * Builds and drives the warehouse list. InitCangKuManager subscribes to ShangYe skill level
 * changes, stores two callbacks and then asynchronously spawns one item view per config, cached by
 * YuId. The item views report price changes to OnYuCountChange, which adds them to a running total
 * shown on a label, and they pass sell clicks upward through mOnClickMaiYu. OnCloseEvent is the
 * counterpart of InitCangKuManager: it returns every view to the object pool, drops the cache and
 * unsubscribes. ChangeTenMode switches a background and every cached item between normal and ten
 * mode.
 */
using BrireRel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class XunBaoCangKuManager : MonoBehaviour
{
    [SerializeField]
    private Transform yuListParent;
    [SerializeField]
    private UILabel allYuPrice;
    [SerializeField]
    private UILabel labShangYeBeiShu;
    [SerializeField]
    private Transform upgradeTeXiaoParent;
    [SerializeField]
    private GameObject gobjJiaCheng;
    [SerializeField]
    private GameObject gobjTenBg;

    /// <summary>
    /// The data manager is fetched from the service factory on every access and is never cached.
    /// </summary>
    private XunBaoDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
    /// <summary>
    /// Running total, built by adding each delta that OnYuCountChange receives.
    /// </summary>
    private long TempAllYuPrice;
    /// <summary>
    /// Latest multiplier derived from the ShangYe skill config, set in OnChangeShangYeJiNengLevel.
    /// </summary>
    private float TempShangYeBeiShu;

    private System.Action<Transform> mOnUpgradeJiNengLevel;

    private Dictionary<string, XunBaoCangKuItemUIViewModel> yuItemListCache;
    private System.Action<bool, long, long, float, bool> mOnClickMaiYu;

    public void InitCangKuManager(System.Action<bool, long, long, float, bool> onClickMaiYu,
        System.Action<Transform> onUpgradeJiNengLevel)
    {
        // This runs before mOnUpgradeJiNengLevel is assigned, so a handler call made during
        // registration reaches a null delegate, which the null-conditional invoke skips.
        dataManager.RegisterJiNengLevelEvent(XunBaoJiNengType.ShangYe, OnChangeShangYeJiNengLevel, InvokeAfterRegisting: true);
        mOnUpgradeJiNengLevel = onUpgradeJiNengLevel;
        mOnClickMaiYu = onClickMaiYu;
        // InitYuList is async void, so this returns before the views exist and the cache stays
        // empty until loading finishes.
        InitYuList();
    }

    public void OnCloseEvent()
    {
        if(yuItemListCache != null)
        {
            // The keys are copied first so the dictionary is not enumerated while its entries are
            // processed and then cleared.
            var keyList = yuItemListCache.Keys.ToList();
            for (int i = 0; i < keyList.Count; i++)
            {
                // Each item receives its close call before its GameObject goes back to the pool.
                yuItemListCache[keyList[i]].OnCloseEvent();
                ObjectPool.DefaultObjectPool.returnObjectToPool(yuItemListCache[keyList[i]].gameObject);
            }
            yuItemListCache.Clear();
            yuItemListCache = null;
        }

        // This runs even when the cache was already null, and it removes the same handler that was
        // registered in InitCangKuManager.
        dataManager.UnregisterJiNengLevelEvent(XunBaoJiNengType.ShangYe, OnChangeShangYeJiNengLevel);
    }

    private async void InitYuList()
    {
        // The cache is created before the await, so lookups made during loading find it empty
        // rather than null.
        yuItemListCache = new Dictionary<string, XunBaoCangKuItemUIViewModel>();
        var configs = dataManager.GetYuConfigs();
        // Spawns configs.Count children from the prefab path, and viewList is indexed in step with
        // configs.
        var viewList = await yuListParent.AddChildEx<XunBaoCangKuItemUIViewModel>("PrimitiveObjects/BigEvent/XunBao/~~AiNiLuItem", configs.Count);
        for (int i = 0; i < configs.Count; i++)
        {
            var config = configs[i];
            var view = viewList[i];
            view.InitYuItem(config, OnClickMaiYu, OnYuCountChange);
            view.ShowView();
            // For a duplicate YuId, TryAdd keeps the first view; a later duplicate is still shown
            // but is not cached.
            yuItemListCache.TryAdd(config.YuId, view);
        }

        // Asks the grid to lay out the new children on its next update.
        yuListParent.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnYuCountChange(long totalPrice)
    {
        // The argument is added as a delta: reports of +300 and then -100 raise the total by 200.
        TempAllYuPrice += totalPrice;

        allYuPrice.SetTextEx(NumberUtil.GetUnitString(TempAllYuPrice, 2, 3));
    }

    private void OnChangeShangYeJiNengLevel(XunBaoJiNengConfig config)
    {
        // NowLevelValue passes through FaLaoHuHang.JieFaLaoFu and is shown with two decimals, so
        // 1.5 displays as "x1.50".
        TempShangYeBeiShu = FaLaoHuHang.JieFaLaoFu(config.NowLevelValue);
        labShangYeBeiShu.SetTextEx("x" + TempShangYeBeiShu.ToStringEX("F2"));

        mOnUpgradeJiNengLevel?.Invoke(upgradeTeXiaoParent);
    }

    public void TweenAddYuCount(string yuId, int count)
    {
        // A zero count runs no tween, and an unknown id is ignored.
        if(count == 0)
        {
            return;
        }

        if(yuItemListCache.TryGetValue(yuId, out var value))
        {
            value.TweenAddYuCount(count);
        }
    }

    public void RigisterGuideEvent()
    {
        // Only the first config's item is used, so GetYuConfigs must not be empty and that item
        // must already be cached by the async load.
        var id = dataManager.GetYuConfigs()[0].YuId;
        if (yuItemListCache.TryGetValue(id, out var item))
        {
            item.RigisterGuideEvent();
        }
    }

    public void ChangeTenMode(bool isTenMode)
    {
        gobjTenBg.SetActive(isTenMode);
        // Ten mode moves the bonus object to local x 10000 instead of deactivating it, and normal
        // mode puts it back at x 0.
        gobjJiaCheng.transform.SetLocalVector3_X(isTenMode ? 10000 : 0);
        // The cache is null before init and after close; the background still toggles then, but no
        // item is updated.
        if (yuItemListCache != null)
        {
            foreach (var value in yuItemListCache.Values)
            {
                value.SetTenState(isTenMode);
            }
        }
    }

    /// <summary>
    /// Converts all items at once through the data manager, syncs each returned id's count, then
    /// reports the result as an unlocked click through the same callback as a single item.
    /// </summary>
    private void YiJianMai()
    {
        dataManager.YiJianYuChange2DuiHuanBi(out long addCount, out long totalPrice, out var yuList, out float shangYeJiaCheng, out bool isTenMode);

        foreach (var he in yuList)
        {
            // Ids that have no cached view are skipped.
            if(yuItemListCache.TryGetValue(he.Key, out var item))
            {
                item.SetYuCount(he.Value);
            }
        }

        OnClickMaiYu(true, addCount, totalPrice, shangYeJiaCheng, isTenMode);
    }

    private void OnClickMaiYu(bool isUnlock, long curCount, long totalDuiHuanBi, float shangYeJiaCheng, bool isTenMode)
    {
        // The null-conditional invoke makes clicks before InitCangKuManager do nothing.
        mOnClickMaiYu?.Invoke(isUnlock, curCount, totalDuiHuanBi, shangYeJiaCheng, isTenMode);
    }
}
