/*
 * View with one label that shows the box's coin amount, set from preformatted text.
 */
using BrireRel;
using UnityEngine;

public class JXDGSaleWeiLaiHeZiView : ViewBase
{
    [CustomLabel("盒子里的加速币文本")]
    [SerializeField]
    UILabel JXDGShiKongHeZiJiaSuBiShuLiang;
    public void setJXDGShiKongHeZiBiShuLiang(string HeZiJiaSuBiShuLiang)
    {
        JXDGShiKongHeZiJiaSuBiShuLiang.SetTextEx(HeZiJiaSuBiShuLiang);
    }
}
