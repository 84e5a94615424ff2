/*
 * View for the crosshair settings panel. It toggles the settings object, reads and writes a
 * stepped slider as a 0–1 value or as a step index, and sets the alpha of the panel sprite.
 */
using BrireRel;
using UnityEngine;

public class BattleZhunXinUIView : ViewBase
{
    [SerializeField] private UISprite SprPanelParent;

    [SerializeField] private GameObject GobjSetting;

    [SerializeField] private UISlider sliderKeDu;

    public void ShowGobjSetting(bool show)
    {
        GobjSetting.SetActiveEx(show);
    }

    /// <summary>
    /// 获取设置的亮度值 范围0-1
    /// </summary>
    /// <returns></returns>
    public float GetSliderValue()
    {
        return sliderKeDu.value;
    }
    
    /// <summary>
    /// 获取设置的亮度连续范围大小
    /// </summary>
    /// <returns></returns>
    public int GetSliderNumberOfSteps()
    {
        return sliderKeDu.numberOfSteps;
    }

    /// <summary>
    /// 设置拖拽进度条的值
    /// </summary>
    /// <param name="keDu"></param>
    public void SetSliderKeDu(int keDu)
    {
        // This turns a step index into the 0–1 range with numberOfSteps - 1 intervals: with 5
        // steps, step 2 gives 1/4 * 2 = 0.5.
        sliderKeDu.value = 1/(float)((sliderKeDu.numberOfSteps - 1)) * keDu;
    }

    public void SetPanelValue(float alpha)
    {
        SprPanelParent.alpha = alpha;
    }
}
