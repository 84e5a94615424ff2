using UnityEngine;



/// <summary>
/// 动画曲线 枥数据处理工具
/// </summary>
public static class AnimationCurveTool
{
    /// <summary>
    /// 修改某个动画曲线上指定关键帧的数据
    /// </summary>
    /// <param name="PCheckClip">需要检查的动画文件</param>
    /// <param name="PCheckName">哪条轨道的动画文件,可以缺省值，按顺序case</param>
    /// <param name="frameIndex">需要更改关键帧的下标</param>
    /// <param name="NewValue">新的数据</param>
    public static void ChangeAnimationCurveKeyframeValue(AnimationClip PCheckClip, string PCheckName, int frameIndex, float NewValue)
    {
    }


    public static AnimationCurve GetAnimationCurve(AnimationClip PCheckClip, string PCheckName)
    {
        return null;
    }
}
