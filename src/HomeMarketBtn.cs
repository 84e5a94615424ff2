/*
 * Home shop button that sets its localized title from "Home_Shop_Icon_Title_SHOP", hides its guide
 * object when initialized, and forwards clicks to the callback given to InitBtn.
 */
using UnityEngine;

public class HomeMarketBtn : MonoBehaviour
{
    [SerializeField] private UILabel ShopName;
    [SerializeField] private GameObject gobjGuide;
    private System.Action mOnClickBtn;
    public void InitBtn(System.Action onClickBtn)
    {
        mOnClickBtn = onClickBtn;
        ShopName.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Home_Shop_Icon_Title_SHOP");
        gobjGuide.SetActive(false);
    }
    /// <summary>
    /// Before InitBtn the callback is null, so a click does nothing.
    /// </summary>
    private void OnClickBtn()
    {
        mOnClickBtn?.Invoke();
    }
}
