/*
 * Declares an item view that adds nothing to HuoDongDuiHuanItemUIView.
 */
using UnityEngine;
using BrireRel;

public class WuSuoPuDuiHuanItemUIView : HuoDongDuiHuanItemUIView
{


}
