/*
 * Starts a countdown to the given end time through an optional DaoJishiTool, enabling and
 * activating the tool only when the reference is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BagSaleLimitUIView : BrireRel.ViewBase
{
    [SerializeField]
    private DaoJishiTool daoJiShiTool;

    public void SetDaoJiShi(DateTime endTime, Action onFinish)
    {
        if (daoJiShiTool != null)
        {
            daoJiShiTool.enabled = true;
            daoJiShiTool.StartRefreshDaoJiShi(endTime, onFinish);
            daoJiShiTool.gameObject.SetActive(true);
        }
    }
}
