/*
 * Hair sale banner. After the shared setup, it shows the quality of the part found by the sale's
 * HairID and then displays the view.
 */
using System;
using UnityEngine;

public class LiBaoBannerUIViewModel_Hair : LiBaoBannerUIViewModel<LiBaoBannerUIView_Hair>
{
    public override void ShowLiBao(JinxHomeShowLiBaoData data, DateTime _nextDate, Action<JinxHomeShowLiBaoData> onOnClickBuyButton, Action onShowWindow, Action onCloseWindow)
    {
        base.ShowLiBao(data, _nextDate, onOnClickBuyButton, onShowWindow, onCloseWindow);
        IPartData hair = mShanZhiManager.GetPartDataByPartId(data.HairID);
        mUIView.SetWeaponQuality(hair.PinJie);
        ShowView(true);
    }
}
