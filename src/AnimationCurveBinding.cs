/*
 * ScriptableObject asset, created from the editor's create menu, that holds two editable animation
 * curves named AddPosin_X and AddPosin_Y.
 */
using UnityEngine;

/// <summary>
/// 动画数据绑定集合
/// </summary>
[CreateAssetMenu(menuName = "BrireRel/新建Animation Curve Binding", fileName = "Animation Curve Binding")]
public class AnimationCurveBinding : ScriptableObject
{
    public AnimationCurve AddPosin_X;
    public AnimationCurve AddPosin_Y;



    private const string CheckNameX = "AddPosin.x";
    private const string CheckNameY = "AddPosin.y";

}
