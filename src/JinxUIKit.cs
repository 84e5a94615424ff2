/*
 * Provides comparers for sorting: try-cloth entries with one equip ID pushed to the end depending
 * on total login days, home sale items with shown-in-home ones first then by ascending price, and
 * gift-pack data by ascending push order.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TryClothIndexComparerByLoginDays : IComparer<JinxTryClothData> {
	public int Compare(JinxTryClothData x, JinxTryClothData y) {
		// For example, 5 login days gives 5 % 3 = 2, so "e10" sorts after every other entry; at 1
		// % 3 all entries compare equal.
		int num = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetLogInTotalDays();
		if (((num % 3 == 2) && y.TryEQUIPID == "e10")) {
			return x.TryEQUIPID == "e10" ? 0 : -1;
		}

		if (((num % 3 == 0) && y.TryEQUIPID == "e16")) {
			return x.TryEQUIPID == "e16" ? 0 : -1;
		}
		if (((num % 3 == 2) && x.TryEQUIPID == "e10") || ((num % 3 == 0) && x.TryEQUIPID == "e16")) {
			return 1;
		}
		return 0;
	}
}
public class HomeSaleItemInfoIndexComparerByPrice : IComparer<HomeSaleItemInfo> {
	public int Compare(HomeSaleItemInfo x, HomeSaleItemInfo y) {
		// Shown-in-home items sort first, regardless of price.
		if (x.ItemisShowInHome != y.ItemisShowInHome) {
			return x.ItemisShowInHome ? -1 : 1;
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
