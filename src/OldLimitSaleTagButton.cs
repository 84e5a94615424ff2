/*
 * Tag button for one old holiday sale, tied to a fixed position in the data manager's sale list.
 * InitButton stores that position and the click handler, sets the selected look from the shared
 * RandomIndex, then refreshes the button. RefreshButtonState reloads the icon only when the sale
 * data changes, and for a bought sale it disables clicking and shows the owned marker.
 */
using UnityEngine;
using BrireRel;

public class OldLimitSaleTagButton : UserIconBaseUIView
{   
    [SerializeField] private GameObject gobjOwnTag;
    [SerializeField] private GameObject gobjSelected;
    [SerializeField] private GameObject gobjUnselected;
    [SerializeField] private BoxCollider button;
    
    private int index;
    
    private System.Action<int> onClicked;
    
    private JinxMarketHolidaySaleData saleData;
    
    public void InitButton(int index,System.Action<int> onClicked)
    {
        this.index = index;
        this.onClicked = onClicked;
        SetSelected(index == OldHolidaySaleRuKouBtn.RandomIndex.Value);
        RefreshButtonState();
    }

    public void RefreshButtonState()
    {
        var datas = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService().GetOldHolidaySale();
        var data =
            JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService()
                .GetSaleDataBySaleID(datas[index]);
        // The cached data is compared with the current data, so the icon prefab loads only when
        // the sale at this index differs from the last refresh.
        if (!Equals(saleData, data))
        {
            saleData = data;
            var icon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService()
                .GetUserIconBySpriteName(data.Icon);
            if (icon != null)
            {
                var path = icon.PrePath;
                LoadIconPrefab(path);
            }
        }

        bool isBuy = JinxServiceFactory.SharedJinxServiceFactory().GetHolidaySaleDataService()
            .GetHolidaySaleIsBuy(data);
        // With the BoxCollider turned off, a bought sale's tag gets no click input.
        button.enabled = !isBuy;
        gobjOwnTag.SetActive(isBuy);
    }

    public void SetSelected(bool selected)
    {
        gobjSelected.SetActive(selected);
        gobjUnselected.SetActive(!selected);
    }

    private void OnClicked()
    {
        // Reports this tag's position back through the handler passed to InitButton.
        onClicked?.Invoke(index);
    }
}
