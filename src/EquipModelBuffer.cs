/*
 * Finds a clothing model's skinned mesh renderers among its children by name suffix and returns
 * the one for a body part. FindProperty fills the five renderer fields from children named after
 * this GameObject plus "_0" to "_4". GetMeshRenderer then maps a PartIndexType to one of those
 * fields, and picks the big-chest top instead of the normal top when isSexyMode is set.
 * FindProperty has to run first, or the fields hold only what was assigned in the inspector.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 服装模型缓存
/// </summary>
public class EquipModelBuffer : ModelBuffer
{
    [CustomLabel("普通上装")]
    public SkinnedMeshRenderer NormalUp;

    [CustomLabel("普通手")]
    public SkinnedMeshRenderer NormalHands;

    [CustomLabel("普通下装")]
    public SkinnedMeshRenderer NormalBotton;

    [CustomLabel("普通鞋")]
    public SkinnedMeshRenderer NormalShoes;

    [CustomLabel("大胸上装")]
    public SkinnedMeshRenderer BigBarUp;
    
    // 寻找模型组件
    public override void FindProperty()
    {
        // For a GameObject named X, the searched children are X_0 (top), X_1 (hands), X_2
        // (bottom), X_3 (shoes) and X_4 (big-chest top).
        NormalUp = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name + "_0", true);
        NormalHands = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name + "_1", true);
        NormalBotton = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name + "_2", true);
        NormalShoes = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name + "_3", true);
        BigBarUp = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name + "_4", true); 
        // A model without an "_4" child falls back to the "_0" top, so sexy mode then shows the
        // same top as normal mode.
        if (BigBarUp == null) { BigBarUp = UIViewEx.FindAllChildEx<SkinnedMeshRenderer>(transform, gameObject.name + "_0", true); }
    }

    // 获取Mesh渲染器
    public override SkinnedMeshRenderer GetMeshRenderer(PartIndexType partIndexType, bool isSexyMode)
    {
        SkinnedMeshRenderer _meshRenderer = null;
        // Any part other than Top, Gloves, Bottom or Boots matches no case, and the method returns
        // null.
        switch (partIndexType)
        {
            case PartIndexType.Top:
                if (isSexyMode)
                {
                    _meshRenderer = BigBarUp;
                }
                else
                {
                    _meshRenderer = NormalUp;
                }

                break;

            case PartIndexType.Gloves:
                _meshRenderer = NormalHands;
                break;


            case PartIndexType.Bottom:
                _meshRenderer = NormalBotton;
                break;

            case PartIndexType.Boots:
                _meshRenderer = NormalShoes;
                break;
        }

        return _meshRenderer;
    }
}
