using UnityEngine;

/// <summary>
/// 摸鱼猫 - 仓库技能
/// </summary>
[RequireComponent(typeof(XunBaoJiNengItemUIView))]
public class XunBaoCangKuJiNengUIViewModel : XunBaoJiNengItemUIViewModel
{
     
}
