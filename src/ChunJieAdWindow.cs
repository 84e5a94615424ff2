/*
 * Shows an ad window that needs several close presses before it really closes. Each CloseWindow
 * call moves tipIndex to the next entry in closeTips until the list runs out. ShowWindow expects
 * args[0] to be the watch-ad Action. A non-Action value throws on the cast, while null is accepted
 * and ignored on click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class ChunJieAdWindow : WindowManagerBase
{
    [SerializeField]
    private List<GameObject> closeTips;
    
    [SerializeField]
    private List<GameObject> closeBtns;
    
    private int tipIndex;

    private Action mOnClickWatchAdBtn;
    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);
        mOnClickWatchAdBtn = (Action) args[0];
        // Starting at -1 means no tip is shown at first and closeBtns[0] is the active button.
        tipIndex = -1;
        
        RefreshUi();
    }


    public override void CloseWindow()
    {
        // With two tips, the first close shows tip 0 and button 1, the second shows tip 1 and
        // button 2, and the third reaches 2 ≥ 2 and really closes.
        tipIndex++;
        if (tipIndex < closeTips.Count)
        {
            RefreshUi();
        } else { base.CloseWindow();}
    }

    /// <summary>
    /// Closes at once, skipping the remaining tips.
    /// </summary>
    public void FinishAdCloseWindow()
    {
        base.CloseWindow();
    }

    private void ClickWatchAD()
    {
        mOnClickWatchAdBtn?.Invoke();
    }

    private void RefreshUi()
    {
        for (int i = 0; i < closeTips.Count; i++)
        {
            if (i == tipIndex)
            {
                closeTips[i].SetActiveEx(true);
            }
            else
            {
                closeTips[i].SetActiveEx(false);
            }
        }

        for (int i = 0; i < closeBtns.Count; i++)
        {
            // The button shown is always one step ahead of the tip index, so each close press
            // reveals the next button.
            if (i == tipIndex+1)
            {
                closeBtns[i].SetActiveEx(true);
            }
            else
            {
                closeBtns[i].SetActiveEx(false);
            }
        }
    }
}
