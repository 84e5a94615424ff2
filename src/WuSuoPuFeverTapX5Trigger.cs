/*
 * Extends the base trigger's PlayAudio by playing a second sound effect right after the base
 * audio.
 */
using UnityEngine;

/// <summary>
/// 倍数为5x的专用触发器，继承父类
/// 可自定义内容
/// </summary>
public sealed class WuSuoPuFeverTapX5Trigger : WuSuoPuFeverTapTrigger
{
    public override void PlayAudio()
    {
        base.PlayAudio();
        audioService.PlayYinXiao("SuperVo");
    }
}
