/*
 * Contract for a sale item view given its data and two callbacks.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;

public interface JinxMarketYRSaleItemModelBase 
{

    void SetItemInfo(JinxYuRenSaleData _TempSaleData, Action getRewardCallBack, Action setBackBtnToCloseShop);
}
