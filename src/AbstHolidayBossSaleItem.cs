/*
 * Base for holiday boss sale-item views: subclasses fill labels from a config in InitItem, and a
 * buy click passes the item itself to one registered callback.
 */
using System;
using UnityEngine;

public abstract class AbstHolidayBossSaleItem : MonoBehaviour
{
    protected HolidayBossSaleConfig mConfig;
    public HolidayBossSaleConfig CurConfig { get { return mConfig; } }

    public abstract void InitItem(HolidayBossSaleConfig config);

    protected System.Action<AbstHolidayBossSaleItem> mOnClickBuyButton;

    protected virtual void ClickBuyButton()
    {
        mOnClickBuyButton?.Invoke(this);
    }

    public void SetOnClickBuyButton(System.Action<AbstHolidayBossSaleItem> OnClickBuyButton)
    {
        // Replaces any earlier callback; null makes clicks do nothing.
        mOnClickBuyButton = OnClickBuyButton;
    }

    public virtual void RefreshBuyButton(bool canGet)
    {
        
    }
}
