/*
 * Keeps the last-awakened instance in Instance and loads two child windows from prefab paths,
 * caching each one after its first load. Showing the FangChenMi window hides any visible ChongZhi
 * tips window. Its active state is what IsOnShowingWindow reports to the watcher.
 */
using System;
using UnityEngine;

public class FangChenMiManager : MonoBehaviour
{
    public static FangChenMiManager Instance;

    private GameObject FangChenMi;
    private ChongZhiTipsWindow ChongZhiTips;

    public bool IsOnShowingWindow
    {
        get
        {
            return FangChenMi != null && FangChenMi.activeSelf;
        }
    }
    
    private void Awake()
    {
        Instance = this;
    }

    public void LoadFangChenMiWindow()
    {
        if (FangChenMi == null)
        {
            // The window is assigned and shown inside the load callback. Until that callback runs,
            // FangChenMi stays null and IsOnShowingWindow reports false.
            ViewBaseEx.AddChildEx(transform, "UI/FangChenMiTips", (pretabObj) =>
            {
                FangChenMi = pretabObj;

                FangChenMi.SetActive(true);
            });
        }else
        {
            FangChenMi.SetActive(true);
        }
        
        if (ChongZhiTips != null && ChongZhiTips.gameObject.activeSelf)
        {
            ChongZhiTips.gameObject.SetActive(false);
        }
    }

    public void LoadChongZhiTips()
    {
        if (ChongZhiTips == null)
        {
            ViewBaseEx.AddChildEx<ChongZhiTipsWindow>(transform, "UI/ChongZhiTips", (tips) =>
            {
                ChongZhiTips = tips;

                ChongZhiTips.ShowAutoChongZhiTips();
            }, false);
        }else
        {
            ChongZhiTips.ShowAutoChongZhiTips();
        }
    }

    public void ShowChongZhiTips(string tips, Action<string> onCloseWindow)
    {
        if (ChongZhiTips == null)
        {
            // The callback parameter is named tips1 so it does not shadow the tips string passed
            // on to the window.
            ViewBaseEx.AddChildEx<ChongZhiTipsWindow>(transform, "UI/ChongZhiTips", (tips1) =>
            {
                ChongZhiTips = tips1;

                ChongZhiTips.ShowChongZhiTips(tips, onCloseWindow);
            }, false);
        }else
        {
            ChongZhiTips.ShowChongZhiTips(tips, onCloseWindow);
        }
    }
}
