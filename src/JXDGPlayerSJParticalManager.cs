/*
 * Spawns pooled upgrade particle objects under one parent, each set to show the effect for a given
 * attribute type. It can also send the children under that parent back to the pool.
 */
using UnityEngine;

/// <summary>
/// 脱靶了一类的粒子控制
/// </summary>
public class JXDGPlayerSJParticalManager : MonoBehaviour
{
    [SerializeField] private Transform _tranjParticalParent;
    /// <summary>
    /// 显示升级后的粒子
    /// </summary>
    /// <param name="curShuXing"> 属性类型</param>
    public void ShowShengJiPartcal(ShuXingType curShuXing)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/MiniCodeVPre/$$MiniCodeShengJi", (gobj) =>
        {
            var curGO = gobj;
            curGO.transform.parent = _tranjParticalParent;
            curGO.transform.localPosition = Vector3.zero;
            curGO.transform.localEulerAngles = Vector3.zero;
            curGO.transform.localScale = Vector3.one;
            var viewContral = curGO.GetComponent<JXDGPlayerSJParticalViewContral>();
            // Toggling the object leaves it freshly enabled and active before ShowShengjiPartical
            // starts its coroutine, which needs an active object.
            curGO.SetActive(false);
            curGO.SetActive(true);//特别要即可计算
            viewContral.ShowShengjiPartical(curShuXing);
        });
    }

    /// <summary>
    /// 隐藏玩家
    /// </summary>
    public void HidePlayerSJParticalManaer()
    {
        for (int i = 0; i < _tranjParticalParent.childCount; i++)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(_tranjParticalParent.GetChild(i).gameObject);
        }
    }


}
