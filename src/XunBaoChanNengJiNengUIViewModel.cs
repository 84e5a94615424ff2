using UnityEngine;

/// <summary>
/// 摸鱼猫 - 产能技能
/// </summary>
[RequireComponent(typeof(XunBaoJiNengItemUIView))]
public class XunBaoChanNengJiNengUIViewModel : XunBaoJiNengItemUIViewModel
{

}
