/*
 * Shows a pooled damage number and returns its game object to ObjectPool.DefaultObjectPool one
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(JXDGHurtTextView))]
public class JXDGHurtTextViewModel : ViewModeBase<JXDGHurtTextView>
{
    public void ShowHurtCount(JXDGAttackType CurAttackType, int HurtCount,bool isLeft)
    {
        mUIView.ShowHurtText(CurAttackType,HurtCount,isLeft);
        // Started by method name as a string, so renaming AutoReturnPartical breaks this call with
        // no compile error.
        StartCoroutine("AutoReturnPartical");
    }

    public IEnumerator AutoReturnPartical()
    {
        yield return new WaitForSeconds(1);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }


    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Stopping here means an object disabled before the second passes is not returned by this
    /// coroutine.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
