/*
 * Pushes a countdown progress value straight into the inherited countdown view's slider.
 */
using BrireRel;
using UnityEngine;

public class JXDGBaoZouDaoJiShiView : DaoJiShiBaseView
{
    [SerializeField] private UISlider _curDaoJiShiSlider;

    #region 外部调用
    public void SetDaoJiShiSlider(float curDaoJi)
    {
        _curDaoJiShiSlider.value = curDaoJi;
    }

    #endregion
}
