/*
 * Draws one buff icon: its sprite, a countdown label and a slider. Each part is kept hidden while
 * JinxHideUI.ISHideUi is set.
 */
using BrireRel;
using UnityEngine;

public class GameBuffICONView : ViewBase
{
    [SerializeField] private UILabel LabChiXuTime;
    [SerializeField] private UISprite SprBuffTypeICON;
    [SerializeField] private UISlider DaoJiShiSlider;
    [SerializeField] private GameObject SliderPApa;


    public void ShowDaojiShi(bool isNeedShow)
    {
        SliderPApa.SetActive(isNeedShow);
        LabChiXuTime.gameObject.SetActive(isNeedShow);

        // The global hide flag wins over isNeedShow, so both parts end up inactive.
        if (JinxHideUI.ISHideUi)
        {
            SliderPApa.SetActive(false);
            LabChiXuTime.gameObject.SetActive(false);
        }
    }

    public void SetChiXuShiJian(float Time)
    {
        // Zero or negative times leave the previous text in place. A value of 2.36 is shown with
        // one decimal as 2.4.
        if (Time > 0)
        {
            LabChiXuTime.SetTextEx(string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:0.0}", Time));
        }
    }


    public void SetBuffTypeICON(string iCONname, AtlasTypes AltType)
    {
        if (JinxHideUI.ISHideUi)
        {
            SprBuffTypeICON.gameObject.SetActive(false);
        }
        // The sprite name is still assigned while the sprite is hidden.
        SprBuffTypeICON.spriteName_UIAtlas(iCONname, AltType);
    }

    public void SetDaoJiShiSliderValue(float value)
    {
        DaoJiShiSlider.value = value;
    }
}
