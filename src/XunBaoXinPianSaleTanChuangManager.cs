/*
 * Fills a popup's coin sale items from the ZhanChang configs and stores a close callback.
 * CloseWindow hides the window and then runs that callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XunBaoXinPianSaleTanChuangManager : MonoBehaviour
{
    [SerializeField]
	private List<XunBaoSaleItemUIViewModel> huoBiSaleList;

    Action mcloseCallBack;

	private XunBaoDataManager dataManager
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetXunBaoDataManager();
		}
	}

	public void InitHuoBiSale(Action _callBack)
	{
		var bianChangSaleList = this.dataManager.GetZhanChangBiSaleConfigs();
		for (var i = 0; i < this.huoBiSaleList.Count; i++)
		{
			// Each view model takes the config at its own index, so the config list needs at least
			// as many entries as there are views.
			this.huoBiSaleList[i].SetData(bianChangSaleList[i]);
		}

        mcloseCallBack = _callBack;
	}

    public void ShowWindow(bool isNeedShow)
	{
        this.gameObject.SetActive(isNeedShow);
	}

	private void CloseWindow()
	{
        ShowWindow(false);

        // The callback runs only after hiding, and a null callback is skipped.
        mcloseCallBack?.Invoke();
	}
}
