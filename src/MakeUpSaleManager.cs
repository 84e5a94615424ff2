/*
 * Opens the make-up sale list window. It starts the sale countdown, hooks the back button to close
 * the window, and asynchronously creates one item per sale config in listParent. It then fills the
 * items in order, repositions the grid and resets the scroll view before calling onShowWindow.
 */
using System;
using System.Collections.Generic;
using Core.Kernel;
using UnityEngine;

public class MakeUpSaleManager : MonoBehaviour
{
    [SerializeField] private Transform listParent;

    private Action mOnCloseWindow;

    public async void ShowWindow(Action onShowWindow, Action onCloseWindow)
    {
        JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().SaleStartDaoJiShi();
        mOnCloseWindow = onCloseWindow;
        SetAndroidBackBtn();

        List<MakeUpSaleConfig> _list = JinxServiceFactory.SharedJinxServiceFactory().GetMakeUpSaleDataManager().GetMakeUpSaleConfigs();

        List<MakeUpSaleItemUIViewModel> allItem = await listParent.AddChildEx<MakeUpSaleItemUIViewModel>("UI/MakeUpSale/##MakeUpSaleItem", _list.Count);
        for (int i = 0; i < allItem.Count; i++)
        {
            // Items and configs are matched by index, and the loop runs over the items that were
            // created.
            allItem[i].SetData(_list[i]);
        }
        listParent.GetComponent<UIGrid>().repositionNow = true;
        listParent.parent.GetComponent<UIScrollView>().ResetPosition();
        onShowWindow?.Invoke();
    }

    private void SetAndroidBackBtn()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    private void CloseWindow()
    {
        // The caller's close callback runs before this object is destroyed.
        mOnCloseWindow?.Invoke();
        Destroy(gameObject);
    }
}
