/*
 * Runs a popup of coin sale items. InitHuoBiSale fills each serialized item from the data
 * manager's ZhanChangBi configs and stores a close callback. ShowWindow toggles the GameObject,
 * and CloseWindow hides it and then invokes the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WuSuoPuXinPianSaleTanChuangManager : MonoBehaviour
{
    [SerializeField]
    List<WuSuoPuSaleItemUIViewModel> huoBiSaleList;

    private WuSuoPuDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager();
        }
    }

    private Action mcloseCallBack;
    public void InitHuoBiSale(System.Action _callBack)
    {
        List<WuSuoPuCuXiaoConfig> datas = dataManager.GetZhanChangBiSaleConfigs();
        // Needs at least huoBiSaleList.Count configs, or datas[i] throws.
        for (int i = 0; i < huoBiSaleList.Count; i++)
        {
            huoBiSaleList[i].SetData(datas[i]);
        }
        mcloseCallBack = _callBack;
    }

    public void ShowWindow(bool isNeedShow)
    {
        gameObject.SetActive(isNeedShow);
    }

    void CloseWindow()
    {
        ShowWindow(false);
        // Does nothing if InitHuoBiSale was never called or was given null.
        mcloseCallBack?.Invoke();
    }
}
