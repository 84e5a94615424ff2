/*
 * View that shows an icon and an amount for two kinds of coin through four string setters. Two
 * setters forward sprite names to UISprite fields and two forward text to UILabel fields.
 */
using BrireRel;
using UnityEngine;

public class JXDGSaleCunQianGuangView : ViewBase
{
    [CustomLabel("加速币文本")]
    [SerializeField]
    UILabel JXDGJiaSuBiShuLiang;

    [CustomLabel("战场币数量文本")]
    [SerializeField]
    UILabel JXDGZhanChangBishuliang;

    [CustomLabel("机械帝国兑换币图标")]
    [SerializeField]
    UISprite JXDGZhanChangBiTuPian;

    [CustomLabel("机械帝国加速币图标")]
    [SerializeField]
    UISprite JXDGJiaSuBiTuPian;
    public void setZhangChangDuiHuanBiTuPian(string ZhanChangBiTuPian)
    {
        JXDGZhanChangBiTuPian.SetSpriteNameEx(ZhanChangBiTuPian);
    }
    public void setXDGJiaSuBiTuPian(string JiaSuBiTuPian)
    {
        JXDGJiaSuBiTuPian.SetSpriteNameEx(JiaSuBiTuPian);
    }
    /// <summary>
    /// Takes preformatted text rather than a number, so the caller decides the number format.
    /// </summary>
    public void setZhanChangBishuliang(string ZhanChangBiShuLiang)
    {
        JXDGZhanChangBishuliang.SetTextEx(ZhanChangBiShuLiang);
    }
    /// <summary>
    /// Like the other label setter, this passes the string through unchanged.
    /// </summary>
    public void setJXDGJiaSuBiShuLiang(string JiaSuBiShuLiang)
    {
        JXDGJiaSuBiShuLiang.SetTextEx(JiaSuBiShuLiang);
    }
}
