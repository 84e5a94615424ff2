/*
 * Configures the settings panel's button groups for the current login state. InitBtn shows either
 * the pre-login group or the post-login group and always hides AfterLogIn_MoonCake. It initialises
 * the common button list and hands it ten window-opening actions in a fixed order. It then sets up
 * the third-party binding buttons and hides KeFuButton, BeiAnButton and m_BindBtn.
 */
using System;
using UnityEngine;

public class SettingButtonManager : MonoBehaviour
{
    [SerializeField] private GameObject BeforLongIn;
    [SerializeField] private GameObject AfterLogIn;
    [SerializeField] private GameObject AfterLogIn_MoonCake;


    [SerializeField] private GameObject KeFuButton;
    [SerializeField] private GameObject BeiAnButton;
    [SerializeField] private SettingDiSanFangButtonManager GobjDiSanFang;
    [SerializeField] private GameObject GobjChangeAccount;
    [SerializeField] private CommonBtnList GobjSetbutton;
    [SerializeField] private GameObject m_BindBtn;
    [SerializeField] private UILabel m_BindBtnText;

    private JinxUserInfoService userInfoService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    public void InitBtn(bool _isLogIn, GameObject buttonTarget, Action ContactUs, Action ShowYingSiWindows, Action ShowPeiYinList, Action ShowLanguageList, Action ShowCDKEYWindows, Action ShowGuideTipsWindows, Action ShowShouGanWindow, Action ShowShiPeiSettingWindow, Action ShowYinPinSettingWindow, Action ShowAppIconSettingWindow)
    {
        // Exactly one of BeforLongIn and AfterLogIn is active after these two calls.
        BeforLongIn.SetActive(!_isLogIn);
        AfterLogIn_MoonCake.SetActive(false);
        AfterLogIn.SetActive(_isLogIn);
        
        // InitBtnList runs before SetBtnFun, and the actions are passed by position, so their
        // order must match SetBtnFun's parameters.
        GobjSetbutton.InitBtnList();
        GobjSetbutton.SetBtnFun(ContactUs, ShowYingSiWindows, ShowPeiYinList, ShowLanguageList, ShowCDKEYWindows, ShowGuideTipsWindows, ShowShouGanWindow, ShowShiPeiSettingWindow, ShowYinPinSettingWindow, ShowAppIconSettingWindow);
        GobjDiSanFang.SetThirdBindBth();
        KeFuButton.SetActive(false);
        BeiAnButton.SetActive(false);
        m_BindBtn.SetActive(false);
        RefreshThirdBth();
    }

    public void RefreshThirdBth()
    {
    }

    
}
