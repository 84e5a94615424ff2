/*
 * Passive view for one acquisition route, with two mutually exclusive layouts: a plain icon, name
 * and intro, or the same with a progress slider. SetGetWayStutas picks the layout, and the other
 * setters only write to widgets of that layout.
 */
using BrireRel;
using UnityEngine;

public class LuFeiGetWayUIView : ViewBase
{
    [SerializeField]
    private GameObject GobjGoButton;

    [SerializeField]
    private GameObject GobjNormalWay;
    [SerializeField]
    private UISprite NormalWayIcon;
    [SerializeField]
    private UILabel NormalWayName;
    [SerializeField]
    private UILabel NormalWayIntro;

    [SerializeField]
    private GameObject GobjSliderWay;

    [SerializeField]
    private UISprite SliderWayIcon;
    [SerializeField]
    private UILabel SliderWayName;
    [SerializeField]
    private UILabel SliderWayIntro;
    [SerializeField]
    private UISlider SliderJinDu;

    public void ShowGoButton( bool show)
    {
        GobjGoButton.SetActiveEx( show);
    }

    /// <summary>
    /// Exactly one of the two layouts is active after this call.
    /// </summary>
    public void SetGetWayStutas(bool isSlider)
    {
        GobjSliderWay.SetActiveEx( isSlider);
        GobjNormalWay.SetActiveEx( !isSlider);
    }

    /// <summary>
    /// The atlas type chooses which atlas the sprite name is looked up in.
    /// </summary>
    public void SetNormalGetWayIcon(string icon,AtlasTypes temp)
    {
        NormalWayIcon.spriteName_UIAtlas( icon, temp);
    }

    public void SetNormalGetWayName(string wayName)
    {
        NormalWayName.SetTextEx( wayName);
    }

    public void SetNormalGetWayIntro(string wayIntro)
    {
        NormalWayIntro.SetTextEx( wayIntro);
    }

    public void SetSliderGetWayIcon(string icon, AtlasTypes temp)
    {
        SliderWayIcon.spriteName_UIAtlas( icon, temp);
    }

    public void SetSliderGetWayName(string wayName)
    {
        SliderWayName.SetTextEx( wayName);
    }

    public void SetSliderGetWayIntro(string wayIntro)
    {
        SliderWayIntro.SetTextEx( wayIntro);
    }

    /// <summary>
    /// Writes the progress value to the slider layout only; it has no effect while the plain layout
    /// is shown.
    /// </summary>
    public void SetSliderGetWayJinDu(float value)
    {
        SliderJinDu.SetValueEx( value);
    }
}
