/*
 * Toggles three effect objects so that each is active only when the given type equals its own
 * value. After a call, at most one of them stays visible.
 */
using UnityEngine;

public class JXDGPlayerDaoGuangContral : MonoBehaviour
{
    [SerializeField] GameObject _gobjNormalDaoGuang;
    [SerializeField] GameObject _gobjLuckyDaoGuang;
    [SerializeField] GameObject _gobjMissDaoGuang;

    /// <summary>
    /// 显示那种类型的导光火焰类型
    /// </summary>
    /// <param name="curDaoGuangType"></param>
    public void ShowDaoGuang(JXDGDaoGuangType curDaoGuangType)
    {
        _gobjNormalDaoGuang.SetActive(curDaoGuangType == JXDGDaoGuangType.Normal);
        _gobjLuckyDaoGuang.SetActive(curDaoGuangType == JXDGDaoGuangType.Lucky);
        _gobjMissDaoGuang.SetActive(curDaoGuangType == JXDGDaoGuangType.Miss);
    }


}
