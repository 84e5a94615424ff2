/*
 * Shows one of seven serialized effect objects according to a DaoGuangType value and hides the
 * other six.
 */
using UnityEngine;
using BrireRel;

public class DaoGuangShowPrefeb : MonoBehaviour
{

    [SerializeField] private GameObject _leftDaoGuangPrefb;
    [SerializeField] private GameObject _rightDaoGuangPrefb;
    [SerializeField] private GameObject _upLeftDaoGuangPrefb;
    [SerializeField] private GameObject _upRightDaoGuangPrefb;
    [SerializeField] private GameObject _downLeftDaoGuangPrefb;
    [SerializeField] private GameObject _downRightDaoGuangPrefb;
    [SerializeField] private GameObject _resultDaoGuangPrefb;

    /// <summary>
    /// Each object is set from its own comparison, so a type outside these seven cases leaves all
    /// seven inactive.
    /// </summary>
    public void SetNeedShowPrefeb(DaoGuangType CurDaoGuangType)
    {

        //将每个光效设置隐藏
        _leftDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.left);
        _rightDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.Right);
        _upLeftDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.LeftUp);
        _upRightDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.RightUp);
        _downLeftDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.LeftDown);
        _downRightDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.RightDown);
        _resultDaoGuangPrefb.SetActiveEx(CurDaoGuangType == DaoGuangType.Result);
    }
}
