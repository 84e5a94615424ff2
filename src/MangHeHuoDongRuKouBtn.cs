/*
 * Entry button with an optional countdown added on top of its base button.
 */
using BrireRel;
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 盲盒活动入口按钮
/// </summary>
public class MangHeHuoDongRuKouBtn : ChangZhuHuoDongRuKouBtn
{
    /// <summary>
    /// 活动倒计时
    /// </summary>
    [SerializeField]
    private DaoJishiTool daoJiShi;
    /// <summary>
    /// 设置活动倒计时
    /// </summary>
    public void SetDaoJiShi(DateTime time, Action onTimeOut)
    {
        // Does nothing when no countdown is assigned. Otherwise it enables the tool, starts it
        // toward the given time and shows its object.
        if (daoJiShi != null)
        {
            daoJiShi.enabled = true;
            daoJiShi.StartRefreshDaoJiShi(time, onTimeOut);
            daoJiShi.gameObject.SetActive(true);
        }
    }
}
