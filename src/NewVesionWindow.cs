/*
 * Shows a new-version prompt; every hide, including the one before the package download, runs the
 * close callback and destroys the window.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class NewVesionWindow : ViewBase
{
    private Action onCloseWindow;
    public void SetOnCloseWindowDo(Action onCloseWindow)
    {
        this.onCloseWindow = onCloseWindow;
    }
    void DownNewPackage()
    {
        DoHide();
        DownLoadAssetUiManager.DownNewPackageForAll();
    }

    public override void DoShow()
    {
        base.DoShow();
        AlneNorADManager.SetonClickAndBackBth(DoHide);
    }
    
    public override void DoHide()
    {
        base.DoHide();
        onCloseWindow?.Invoke();
        // Destroying here makes each shown window single-use.
        Destroy(gameObject);
    }
}
