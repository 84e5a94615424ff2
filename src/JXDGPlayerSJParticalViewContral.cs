/*
 * Pooled upgrade effect that activates the single child effect matching the attribute type. After
 * two seconds it returns its own object to the default pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 卡牌属性升级后的粒子
/// </summary>
public class JXDGPlayerSJParticalViewContral : MonoBehaviour
{
    //轻手
    [SerializeField] GameObject _gobjATKSJPartical;
    //破甲
    [SerializeField] GameObject _gobjPoJiaSJPartical;
    //命中
    [SerializeField] GameObject _gobjMingZhongSJPartical;
    //幸运d
    [SerializeField] GameObject _gobjLuckyAttackSJPartical;
    //暴走掉落
    [SerializeField] GameObject _gobjBaoZouDiaoLuoSJPartical;


    //卡牌属性随机改变，显示粒子
    /// <summary>
    /// 显示升级后的粒子
    /// </summary>
    /// <param name="curShuXingType"> 属性类型</param>
    public void ShowShengjiPartical(ShuXingType curShuXingType)
    {
        // Each effect object is active only when the type matches its own value. A type matching
        // none of the five leaves all of them off.
        _gobjATKSJPartical.SetActive(curShuXingType == ShuXingType.ATK);
        _gobjLuckyAttackSJPartical.SetActive(curShuXingType == ShuXingType.LuckyAttack);
        _gobjMingZhongSJPartical.SetActive(curShuXingType == ShuXingType.MinZhong);
        _gobjPoJiaSJPartical.SetActive(curShuXingType == ShuXingType.PoJia);
        _gobjBaoZouDiaoLuoSJPartical.SetActive(curShuXingType == ShuXingType.BaoZouDiaoLuo);

        // Started by name, so the string must match the coroutine method AutoReturnPartical.
        StartCoroutine("AutoReturnPartical");
    }
    /// <summary>
    /// 2 秒后自动回归物体
    /// </summary>
    /// <returns></returns>
    public IEnumerator AutoReturnPartical()
    {
        yield return new WaitForSeconds(2);
        ObjectPool.DefaultObjectPool.returnObjectToPool(this.gameObject);
    }

    public void OnDestroy()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Disabling or destroying the object stops the pending return. An object disabled within the
    /// two seconds is not sent back by this coroutine.
    /// </summary>
    public void OnDisable()
    {
        StopAllCoroutines();
    }
}
