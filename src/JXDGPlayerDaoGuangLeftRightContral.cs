/*
 * Holds left and right effect controllers. StartShow hides both, and each later call picks one
 * side, sets its effect type and re-enables it.
 */
using UnityEngine;

/// <summary>
/// 导光连击左右管理控制器
/// </summary>
public class JXDGPlayerDaoGuangLeftRightContral : MonoBehaviour
{
    [SerializeField] JXDGPlayerDaoGuangContral _LeftDaoGuangTC;
    [SerializeField] JXDGPlayerDaoGuangContral _RightDaoGuangTC;

    public void StartShow()
    {
        _LeftDaoGuangTC.gameObject.SetActive(false);
        _RightDaoGuangTC.gameObject.SetActive(false);
    }
    /// <summary>
    /// 设置左右导光效果展现  isLeft 表示左边的导光
    /// </summary>
    /// <param name="isLeft">左边的是否为true</param>
    /// <param name="curDaoGuangType"> 导光的 类型 闪避幸运绵绵伞</param>
    public void SetDaoGuangLRType(bool isLeft,JXDGDaoGuangType curDaoGuangType)
    {
        if(isLeft==true)
        {
            _LeftDaoGuangTC.ShowDaoGuang(curDaoGuangType);
            // Deactivating before activating makes enable-time behaviour such as OnEnable run
            // again, even when this side is already showing.
            _LeftDaoGuangTC.gameObject.SetActive(false);
            _LeftDaoGuangTC.gameObject.SetActive(true);
        }
        else
        {
            _RightDaoGuangTC.ShowDaoGuang(curDaoGuangType);
            // Applies the same restart to the right side.
            _RightDaoGuangTC.gameObject.SetActive(false);
            _RightDaoGuangTC.gameObject.SetActive(true);

        }
    }
}
