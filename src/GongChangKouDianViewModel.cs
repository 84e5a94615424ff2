/*
 * When its tween ends, hides the label and returns its GameObject to the default object pool.
 */
using BrireRel;
using UnityEngine;

/// <summary>
/// 显示扣电要显示的label视图
/// </summary>
public class GongChangKouDianViewModel : UILabelModel_Int
{
    public void OnTweenFinish()
    {
        HideView();
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}
