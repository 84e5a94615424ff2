/*
 * A second-level battle rule tip (战斗规则提示二级规则) that, when shown, nearly freezes game time and
 * closes itself after 50 frames, calling exceCallDestroy first when it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
/// <summary>
/// 战斗规则提示二级规则
/// </summary>
public class VwDialogs4BattleTipSecond : ViewBase
{
    public System.Action exceCallDestroy;

    public sealed override void Call4Init()
    {
        base.Call4Init();
    }

    public sealed override void Call4Show()
    {
        base.Call4Show();
        // Started by name so that StopCoroutine with the same string can cancel it.
        StartCoroutine("em4CloseSelf");
    }

    System.Collections.IEnumerator em4CloseSelf()
    {
        //暂停游戏
        Time.timeScale = 0.0001f;
        //等待运行一会儿 ，在停止弹窗显示
        for (int i = 0; i < 50; i++)
        {
            // Waiting for null counts rendered frames, so the near-zero timeScale does not
            // lengthen the 50-frame wait.
            yield return null;
        }

        if (exceCallDestroy != null)
        {
            exceCallDestroy();
        }

        DoHide();
    }

    public void HideVwDialogs4BattleTipSecond()
    {
        // Stopping first means a manual close skips exceCallDestroy.
        StopCoroutine("em4CloseSelf");
        DoHide();
    }
}
