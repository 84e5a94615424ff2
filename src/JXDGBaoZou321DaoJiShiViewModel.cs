/*
 * Runs a three-step countdown on its view and then reports completion. StartDaoJiShi shows 3, 2
 * and 1 one second apart, runs the callback stored by SetDaoJiShiCB, then hides the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;


[RequireComponent(typeof(JXDGBaoZou321DaoJiShiView))]
public class JXDGBaoZou321DaoJiShiViewModel : ViewModeBase<JXDGBaoZou321DaoJiShiView>
{
    private System.Action daoJiShiEndCB;


    public void SetDaoJiShiCB(System.Action CallBack)
    {
        daoJiShiEndCB = CallBack;
    }

    protected override void OnReadyHideView()
    {
        base.OnReadyHideView();
        // Hiding stops the countdown coroutine, so a view hidden before the last second never
        // reaches the callback.
        StopAllCoroutines();
    }

    public void StartDaoJiShi()
    {
        // The coroutine is started by name, and the StopAllCoroutines call when hiding stops it.
        StartCoroutine("DaoJiShiShuMiao");
    }

    IEnumerator DaoJiShiShuMiao()
    {
        int Count = 3;
        while (Count > 0)
        {
            mUIView.SetDaoJiShiShow(Count);
            Count--;
            yield return new WaitForSeconds(1);
        }
        daoJiShiEndCB?.Invoke();
        HideView();
    }
}
