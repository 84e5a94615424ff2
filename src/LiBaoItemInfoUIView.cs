/*
 * Generic item info view that writes the data's PinJie value into its label; subclasses fill in
 * further fields.
 */
using BrireRel;
using UnityEngine;

public class LiBaoItemInfoUIView<TData> : ViewBase where TData : IZBBaseData
{
    [SerializeField] private UILabel labPinJie;

    public virtual void SetItemInfo(TData data)
    {
        labPinJie.SetPinJieLabel(data.PinJie);
    }
}
