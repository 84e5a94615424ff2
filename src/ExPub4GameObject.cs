using UnityEngine;

/// <summary>
/// 公共的模型显示入口：角色模型由 JinxSingleModel 组装
/// </summary>
public static class ExPub4GameObject
{
    /// <summary>
    /// 在 node 下显示角色模型
    /// </summary>
    public static void ShowModel(Transform node, int characterId, bool isUI = true)
    {
        JinxSingleModel.sharedInstance.ShowModel(node, characterId, isUI);
    }

    /// <summary>
    /// 结算界面显示角色模型：结算用的模型（CharacterFramework{id}_Result，由 JinxModeCompounder 换装）放到 wrap 下，使用给定的位置和缩放
    /// </summary>
    public static void ShowModelInResult(Transform wrap, int characterId, Vector3 locPos, Vector3 locScale, bool isUI = true)
    {
        JinxModeCompounder.sharedModeCompounder().VwInResultPage(wrap, characterId, locPos, locScale);
    }
}
