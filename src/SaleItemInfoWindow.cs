/*
 * Fills a WindowBase with an item's icon, title and description, and forwards the close click to
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaleItemInfoWindow : MonoBehaviour
{
    [SerializeField]
    private WindowBase ItemInfo;
    public void ShowSaleItemInfoWindow(string ItemIconSprName, AtlasTypes atlasTypes, string ItemName, string InfoLab)
    {
        // Passes whether an icon name was given, so an empty name can hide the icon; the
        // INGUIAtlas overload passes no such flag.
        ItemInfo.SetInfoSpr(ItemIconSprName, atlasTypes, !string.IsNullOrEmpty(ItemIconSprName));
        ItemInfo.Setinfo(InfoLab);
        ItemInfo.SetTitle(ItemName);
    }
    public void ShowSaleItemInfoWindow(string ItemIconSprName, INGUIAtlas atlas, string ItemName, string InfoLab)
    {
        ItemInfo.SetInfoSpr(ItemIconSprName, atlas);
        ItemInfo.Setinfo(InfoLab);
        ItemInfo.SetTitle(ItemName);
    }

    private void ClickClose()
    {
        ItemInfo.ClickClose();
    }
}
