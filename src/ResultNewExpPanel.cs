/*
 * Exposes setters that write experience and level values into its serialized slider and labels.
 */
using BrireRel;
using UnityEngine;

public class ResultNewExpPanel : BrireRel.ViewBase
{

    [SerializeField]
    private UISlider expSlider;

    [SerializeField]
    private UILabel playerLevel;

    //经验数值
    [SerializeField]
    private UILabel expCount;

    //经验增加显示
    [SerializeField]
    private UILabel expShow;

    public void SetLabExpShow(string text)
    {
        // The second argument is true only for non-null, non-empty text; the level setter below
        // passes no such flag.
        expShow.SetTextEx(text, !string.IsNullOrEmpty(text));
    }

    public void SetExpSlider(float value)
    {
        expSlider.SetValueEx(value);
    }

    public void SetLabExpCount(string text)
    {
        expCount.SetTextEx(text, !string.IsNullOrEmpty(text));
    }
    public void SetLabPlayerLevel(string level)
    {
        playerLevel.SetTextEx(level);
    }



}
