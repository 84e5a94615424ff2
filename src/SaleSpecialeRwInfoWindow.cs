/*
 * Fills a WindowBase with a special reward's icon from a UIAtlas, its title and description, and
 * forwards the close click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaleSpecialeRwInfoWindow : MonoBehaviour
{
    [SerializeField]
    private WindowBase ItemInfo;
    public void ShowSaleSpecialeRwInfoWindow(string ItemIconSprName, string ItemName, string InfoLab, UIAtlas SprAtlas)
    {
        ItemInfo.SetInfoSpr(ItemIconSprName, SprAtlas);
        ItemInfo.SetTitle(ItemName);
        ItemInfo.Setinfo(InfoLab);
    }

    private void ClickClose()
    {
        ItemInfo.ClickClose();
    }
}
