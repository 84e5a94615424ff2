/*
 * Extension helpers that put an item grade on UI widgets: grade labels get the grade's text and a
 * text color, grade backgrounds get a separate background color, and bonus labels show a fraction
 * as a signed, rounded percentage. The two color lookups are public, so other code can use the
 * same palette without a widget.
 */
using BrireRel;
using UnityEngine;

public static class XinZBExpansion
{
    //——部分控件的属性展示——
    #region 控件属性展示
    /// <summary>
    /// 设置 品阶文本 的 字本内容 和 字体颜色
    /// </summary>
    public static void SetPinJieLabel(this UILabel label, ItemPinJie pinJie)
    {
        // The text is the enum member's name, so a grade shows as a name such as SSS.
        label.SetTextEx($"{pinJie}");

        label.SetColorEx(pinJie.GetPinJieLabColor());
    }

    /// <summary>
    /// 设置 品阶文本框 的 背景颜色
    /// </summary>
    public static void SetPinJieBg(this UISprite sprite, ItemPinJie pinJie)
    {
        sprite.SetColorEx(pinJie.GetPinJieBgColor());
    }

    public static Color32 GetPinJieLabColor(this ItemPinJie pinJie)
    {
        // Any grade other than B, A, S, SS or SSS gets the default color, and every returned color
        // is fully opaque.
        switch (pinJie)
        {
            case ItemPinJie.B:
                return new Color32(176, 255, 0, 255);
            case ItemPinJie.A:
                return new Color32(0, 229, 255, 255);
            case ItemPinJie.S:
                return new Color32(216, 103, 255, 255);
            case ItemPinJie.SS:
                return new Color32(255, 244, 0, 255);
            case ItemPinJie.SSS:
                return new Color32(255, 52, 84, 255);
            default:
                return new Color32(231, 231, 231, 255);
        }
    }

    /// <summary>
    /// Covers the same grades as the label palette, but A, SS and the default use different RGB
    /// values than the text colors, while B, S and SSS match them.
    /// </summary>
    public static Color32 GetPinJieBgColor(this ItemPinJie pinJie)
    {
        switch (pinJie)
        {
            case ItemPinJie.B:
                return new Color32(176, 255, 0, 255);
            case ItemPinJie.A:
                return new Color32(0, 199, 255, 255);
            case ItemPinJie.S:
                return new Color32(216, 103, 255, 255);
            case ItemPinJie.SS:
                return new Color32(255, 200, 0, 255);
            case ItemPinJie.SSS:
                return new Color32(255, 52, 84, 255);
            default:
                return new Color32(140, 140, 140, 255);
        }
    }

    /// <summary>
    /// 设置 属性加成文本框 的 加成文本显示
    /// </summary>
    public static void SetFenShuJiaChengLabel(this UILabel label, float jiaCheng, bool withPercent = true)
    {
        // Multiplies by 100 and rounds with Mathf.RoundToInt, which sends halves to the even
        // integer: 0.125 gives "+12%", 0.2 gives "+20%", and 0.125 with withPercent false gives
        // "+12".
        label.SetTextEx($"+{Mathf.RoundToInt(jiaCheng * 100)}{(withPercent ? "%" : "")}");
    }

    #endregion
}
