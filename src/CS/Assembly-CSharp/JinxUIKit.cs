using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TryClothIndexComparerByLoginDays : IComparer<JinxTryClothData> {
	public int Compare(JinxTryClothData x, JinxTryClothData y) {
		int num = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays();
		if (((num % 3 == 2) && y.TryEQUIPID == "e10")) {
			return -1;
		}

		if (((num % 3 == 0) && y.TryEQUIPID == "e16")) {
			return -1;
		}
		return 1;
	}
}
public class HomeSaleItemInfoIndexComparerByPrice : IComparer<HomeSaleItemInfo> {
	public int Compare(HomeSaleItemInfo x, HomeSaleItemInfo y) {
		if (x.ItemisShowInHome) {
			return -1;
		}
		if (x.ItemPrice > y.ItemPrice) {
			return 1;
		}
		if (x.ItemPrice < y.ItemPrice) {
			return -1;
		}
		if (x.ItemPrice == y.ItemPrice) {
			return 0;
		}
		return 1;
	}
}

public class JinxMarketSaleDataComparerBySaleDays : IComparer<JinxMarketLiBaoData> {
	public int Compare(JinxMarketLiBaoData x, JinxMarketLiBaoData y) {
		if (x.PushOrder > y.PushOrder) {
			return 1;
		}
		if (x.PushOrder < y.PushOrder) {
			return -1;
		}
		if (x.PushOrder == y.PushOrder) {
			return 0;
		}
		return 1;
	}
}
