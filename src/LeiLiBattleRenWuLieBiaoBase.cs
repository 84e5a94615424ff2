/*
 * Holds the config list and click callback passed to SetRenWuList, which the base list reads
 * through mConfigs and NeedHideList when RefreshRenWuList runs. Each bound item gets this class's
 * OnClickItem as its click handler, so a click on any item calls the one list-level callback.
 */
using System;
using System.Collections.Generic;
public abstract class LeiLiBattleRenWuLieBiaoBase<T> : LeiLiRenWuLieBiaoBase<T> where T : UnityEngine.MonoBehaviour, ILeiLiBattleRenWuItemUIViewModel
{
    private List<LeiLiRenWuConfigData> _configs;
    private Action mOnClickItem;

    public override bool NeedHideList
    {
        // True for a null list or an empty one, so zero configs hides the list in
        // RefreshRenWuList.
        get { return _configs == null || !(_configs.Count > 0); }
    }

    protected override List<LeiLiRenWuConfigData> mConfigs => _configs;

    public void SetRenWuList(List<LeiLiRenWuConfigData> configs, Action clickItemFun)
    {
        _configs = configs;
        mOnClickItem = clickItemFun;
    }

    protected override void SetRenWuItem(T item, LeiLiRenWuConfigData config)
    {
        item.SetClickFun(OnClickItem);
        item.SetRenWuConfig(config);
        item.ShowView(true);
    }

    public void RefreshRenWuUi()
    {

        for (int i = 0; i < listParent.childCount; i++)
        {
            // Visits every child, hidden ones too, so each child of listParent must carry a T
            // component.
            listParent.GetChild(i).GetComponent<T>().RefreshRenWuUi();
        }
    }


    private void OnClickItem()
    {
        mOnClickItem?.Invoke();
    }
}
