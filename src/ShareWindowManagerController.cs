/*
 * Loads the share window UI as a child on Awake and keeps it in a static field; ShowShareWindow
 * forwards calls to it and does nothing until loading has set it.
 */
using System;
using UnityEngine;

public class ShareWindowManagerController : MonoBehaviour
{
    private static ShareWindowManager ShareInstance;

    private void Awake()
    {
        ViewBaseEx.AddChildEx<ShareWindowManager>(transform, "UI/ShareWin", obj =>
        {
            ShareInstance = obj;
        }, false);
    }

    public static void ShowShareWindow(Action onCloseWindow, bool isJieTu, string imagePath, Texture2D texture2D, bool needShowSaveBtn)
    {
        if (ShareInstance != null)
            ShareInstance.ShowShareWindow(onCloseWindow, isJieTu, texture2D, needShowSaveBtn);
    }
}
