/*
 * Serves as the base view for a scrolling list of rows whose items are backed by view models
 * looked up by key. InitList hands the list to the wrap content, makes sure the first child has a
 * SpringPanel, caches the row count and asks the subclass to refresh wrap indices. The bulk
 * methods forward drag, collider and model load or recycle calls to each serialized row. Choose,
 * equip, new-flag and refresh calls find models in CueViewItems by key, and ResetPanel scrolls to
 * a clamped offset for a row index.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public abstract class ZBListBase<TKEY, TMode, TRow> : BrireRel.ViewBase, IZBListBase where TMode : IZBItemUIViewModelBase where TRow : ZBRowBase<TMode>
{
    [SerializeField]
    protected List<TRow> rows;
    [SerializeField]
    protected ZBListWrapContent listWrap;
    [SerializeField]
    protected bool isOpenList;
    [SerializeField]
    protected Transform rowsParent;
    [SerializeField]
    protected float WeapListStartHeigh = -4;

    protected bool IsShowing { get; private set; }
    protected int rowsCount;

    /// <summary>
    /// Key-to-model lookup used by the SetItemTo*, SetItemToNotNew and RefreshItem methods; a key
    /// that is not present is skipped without error.
    /// </summary>
    protected Dictionary<TKEY, TMode> CueViewItems = new Dictionary<TKEY, TMode>();

    public Transform MyTransform { get { return transform; } }

    public abstract void ResetSingleRow(int index, GameObject gobj);
    public abstract void RefreshWrapIndex();

    /// <summary>
    /// Upper bound for ResetPanel's target Y. With the default of -1 and a start of -4, any index
    /// whose offset passes -1 is clamped to -1.
    /// </summary>
    protected float MaxtargetPosY = -1;
    protected SpringPanel springPanel;

    private Action<TMode> onClickPartItem;

    public void SetOnClickPartItem(Action<TMode> callBack)
    {
        onClickPartItem = callBack;
    }

    protected void OnClickPartItem(TMode partItem)
    {
        onClickPartItem?.Invoke(partItem);
    }

    public virtual void InitList()
    {
        // The wrap content is initialised before RefreshWrapIndex runs at the end of this method.
        listWrap.InitWrapContent(this);
        if (springPanel == null)
        {
            springPanel = transform.GetChild(0).gameObject.AddMissingComponent<SpringPanel>();
        }
        IsShowing = false;
        // Snapshot of the row count at init time; it does not follow later changes to rows.
        rowsCount = rows.Count;
        RefreshWrapIndex();
    }

    public void EnabledDrag(bool enable)
    {
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].EnabledDrag(enable);
        }
    }

    public void EnabledBoxCollider(bool enable)
    {
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].EnabledBoxCollider(enable);
        }
    }

    public void LoadItemModel()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].LoadItemModel();
        }
    }

    public void RecycleItemModel()
    {
        for (int i = 0; i < rows.Count; i++)
        {
            rows[i].RecycleItemModel();
        }
    }

    public Action<TMode> CheckOnChooseCallBack;
    public Action<TMode> CheckOnEquipedCallBack;

    protected void CheckOnChoose(TMode partItem)
    {
        CheckOnChooseCallBack?.Invoke(partItem);
    }

    protected void CheckOnEquiped(TMode partItem)
    {
        CheckOnEquipedCallBack?.Invoke(partItem);
    }

    public virtual void SetItemToChoose(TKEY before, TKEY after)
    {
        // Equal keys return early; otherwise the same model would be switched off and then
        // straight back on.
        if (before.Equals(after))
        {
            return;
        }
        TMode beforeMode, afterMode;
        if (CueViewItems.TryGetValue(before, out beforeMode))
        {
            beforeMode.SetPartOnChoose(false);
        }
        if (CueViewItems.TryGetValue(after, out afterMode))
        {
            afterMode.SetPartOnChoose(true);
        }
    }

    public virtual void SetItemToEquiped(TKEY before, TKEY target)
    {
        // Same early return as SetItemToChoose, so one model is never cleared and re-set in one
        // call.
        if (before.Equals(target))
        {
            return;
        }
        TMode beforeMode, afterMode;
        if (CueViewItems.TryGetValue(before, out beforeMode))
        {
            beforeMode.SetPartOnEquiped(false);
        }
        if (CueViewItems.TryGetValue(target, out afterMode))
        {
            afterMode.SetPartOnEquiped(true);
        }
    }

    public virtual void SetItemToNotNew(TKEY target)
    {
        if (CueViewItems.TryGetValue(target, out TMode targetMode))
        {
            targetMode.SetPartIsNew(false);
        }
    }

    public virtual void RefreshItem(TKEY target)
    {
        if (CueViewItems.TryGetValue(target, out TMode targetMode))
        {
            targetMode.RefreshItem();
        }
    }

    public void SetIsShowing(bool IsShowing)
    {
        this.IsShowing = IsShowing;
    }

    public void ResetPanel(int index = 0, Action onFinished = null)
    {
        if (springPanel == null)
        {
            springPanel = transform.GetChild(0).gameObject.AddMissingComponent<SpringPanel>();
        }
        // Example: start -4, itemSize 50, index 2 gives -4 + 100 = 96, which is then clamped to
        // MaxtargetPosY. The upper bound is checked first, so it wins if it sits below the start
        // height.
        float targetPosY = WeapListStartHeigh + index * listWrap.itemSize;

        if (targetPosY > MaxtargetPosY)
        {
            targetPosY = MaxtargetPosY;
        }
        else if (targetPosY < WeapListStartHeigh)
        {
            targetPosY = WeapListStartHeigh;
        }

        if (onFinished != null)
        {
            // The wrapper clears onFinished after running, so the callback fires once. When no
            // callback is passed, any handler already set stays in place.
            springPanel.onFinished = () =>
            {
                onFinished?.Invoke();
                springPanel.onFinished = null;
            };
        }
        springPanel.RefreshPanel(new Vector3(0, targetPosY, 0), 8.0f);
    }
}
