/*
 * Spawns pooled damage-number objects under _TranshangHai and returns them to the pool when the
 * manager is hidden or disabled.
 */
using UnityEngine;
using BrireRel;
using UnityEngine.UI;
using System;

/// <summary>
/// 伤害管理者
/// </summary>
public class JXDGHurtTextManager : MonoBehaviour
{
    [SerializeField]
    private Transform _TranshangHai;
    /// <summary>
    /// Flipped after each spawned number, so consecutive numbers alternate sides.
    /// </summary>
    bool isLeft = false;

    private void OnDisable()
    {
        HideHurtManager();
    }
    public void ShowHurtManager()
    {
        this._TranshangHai.gameObject.SetActive(true);
    }
    public void HideHurtManager()
    {
        for (int i = 0; i < this._TranshangHai.childCount; i++)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(this._TranshangHai.GetChild(i).gameObject);
        }
    }
    public void ShowShangHaiText(JXDGAttackType CurAttackType, int HurtCount)
    {
        // The pooled object is reparented and its local transform reset before ShowHurtCount, so a
        // reused object starts at the container's origin with no leftover rotation or scale.
        Action<GameObject> OnGetGameObject = delegate (GameObject gobj)
        {
            gobj.SetActive(true);
            gobj.transform.parent = _TranshangHai;
            gobj.transform.localPosition = Vector3.zero;
            gobj.transform.localEulerAngles = Vector3.zero;
            gobj.transform.localScale = Vector3.one;
            gobj.GetComponent<JXDGHurtTextViewModel>().ShowHurtCount(CurAttackType, HurtCount, isLeft);
            isLeft = !isLeft;
        };

        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/MiniCodeVPre/$$MiniCodeFenShu", OnGetGameObject, null, null);
    }
}
