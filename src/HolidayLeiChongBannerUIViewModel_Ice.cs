/*
 * After base.SetDatas runs, puts Price into the tip label and shows the grade of the part with id
 * h00_112.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(HolidayLeiChongBannerUIView_Ice))]
public class HolidayLeiChongBannerUIViewModel_Ice : HolidayLeiChongBannerUIViewModelBase<HolidayLeiChongBannerUIView_Ice>
{
    public override void SetDatas(HolidayLeiChongData data, Action closeChestUICallBack, Action closeWindowCallBack)
    {
        base.SetDatas(data, closeChestUICallBack, closeWindowCallBack);
        mUIView.SetLabGetTips(Price);
        IPartData aoZHaData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId("h00_112");
        mUIView.SetLabPinJie(aoZHaData.PinJie);
    }
}
