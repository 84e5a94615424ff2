/*
 * A detail-part item: InitItem stores the part data and click callback and shows the part's
 * SpriteIcon; a click passes this item back through the stored callback so the panel can change
 * the selection.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(NewbieNieLianItemUIView))]
public class NewbieNieLianLuFeiDetailItemUIViewModel : NewbieNieLianItemUIViewModel
{
    public ILuFeiDetailData LuFeiDetailData { get; private set; }

    private Action<NewbieNieLianLuFeiDetailItemUIViewModel> mOnClickItem;

    public void InitItem(ILuFeiDetailData data, Action<NewbieNieLianLuFeiDetailItemUIViewModel> onClickItem)
    {
        this.LuFeiDetailData = data;

        mOnClickItem = onClickItem;

        mUIView.SetLuFeiIcon(LuFeiDetailData.SpriteIcon);
    }

    protected override void OnClickItem()
    {
        mOnClickItem?.Invoke(this);
    }
}
