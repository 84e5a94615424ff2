/*
 * Holds a hair model's renderer. FindProperty looks up the child whose name equals this
 * GameObject's own name, and GetMeshRenderer returns that renderer only for the Hair part, and
 * null for every other part.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 头发模型缓存
/// </summary>
public class HairModelBuffer : ModelBuffer
{
    public SkinnedMeshRenderer NormalHair;
    
    // 寻找模型组件
    public override void FindProperty()
    {
        NormalHair = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name, false);
    }

    // 获取Mesh渲染器
    public override SkinnedMeshRenderer GetMeshRenderer(PartIndexType partIndexType, bool isSexyMode)
    {
        SkinnedMeshRenderer _meshRenderer = null;
        if (partIndexType == PartIndexType.Hair)
        {
            _meshRenderer = NormalHair;
        }
        return _meshRenderer;
    }
}
