/*
 * Holds two parent transforms set in the inspector: one for chosen items and one for the owned
 * material list.
 */
using UnityEngine;

/// <summary>
/// 负责初始化所有的材料列表
/// </summary>
public class FenJiePageManager : MonoBehaviour
{
    [SerializeField]
    private Transform ChoosedParent;

    [SerializeField]
    private Transform OwnerCaiLiaoListParent;
}
