/*
 * Fallback IMomentSDK held as a SingleTon whose members are implemented explicitly, so they are
 * reachable only through an IMomentSDK reference. IsOpen is the negation of a GameGate flag,
 * OpenMoment opens a fixed external page, and OpenSpecialMomentEntrance always reports false.
 * Every other member, including callback registration and OnInitService, has an empty body, so
 * callers get no events back from this class.
 */
using System;
using BrireRel;
using UnityEngine;

public class DefaultMomentSDK : SingleTon<DefaultMomentSDK>, IMomentSDK
{
    bool IMomentSDK.IsOpen
    {
        get
        {
            return !GameGate.IsReviewVersion;
        }
    }
    void IMomentSDK.FetchNotification(object args)
    {
    }
    void IMomentSDK.OpenMoment()
    {
        // Application.OpenURL hands the fixed address to the platform's browser or link handler;
        // no open or close callbacks follow.
        Application.OpenURL("https://community.example/invite");
    }
    /// <summary>
    /// Returns false for every sceneId, so callers never see a special entrance as opened.
    /// </summary>
    bool IMomentSDK.OpenSpecialMomentEntrance(string sceneId)
    {
        return false;
    }
    void IMomentSDK.CloseMoment()
    {
    }
    void IMomentSDK.CloseMomentByTips(string title, string desc)
    {
    }
    void IMomentSDK.RemoveOnMomentPublishCallback(Action<bool, string> onMomentPublishCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentPublishPageCloseCallback(Action onMomentPublishPageCloseCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentGetNoticeCallback(Action<bool, string> onMomentGetNoticeCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentOpenCallback(Action onMomentOpenCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentCloseCallback(Action onMomentCloseCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentAutoCloseCallback(Action<bool> onMomentAutoCloseCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentLoggedCallback(Action onMomentLoggedCallback)
    {
    }
    void IMomentSDK.RemoveOnMomentSceneEventCallback(Action<string> onMomentSceneEventCallback)
    {
    }

    /// <summary>
    /// Add methods discard the handler, so none registered here is ever called and the matching
    /// Remove methods have nothing to undo.
    /// </summary>
    void IMomentSDK.AddOnMomentPublishCallback(Action<bool, string> onMomentPublishCallback)
    {
    }

    void IMomentSDK.AddOnMomentPublishPageCloseCallback(Action onMomentPublishPageCloseCallback)
    {
    }

    void IMomentSDK.AddOnMomentGetNoticeCallback(Action<bool, string> onMomentGetNoticeCallback)
    {
    }

    void IMomentSDK.AddOnMomentOpenCallback(Action onMomentOpenCallback)
    {
    }

    void IMomentSDK.AddOnMomentCloseCallback(Action onMomentCloseCallback)
    {
    }

    void IMomentSDK.AddOnMomentAutoCloseCallback(Action<bool> onMomentAutoCloseCallback)
    {
    }

    void IMomentSDK.AddOnMomentLoggedCallback(Action onMomentLoggedCallback)
    {
    }

    void IMomentSDK.AddOnMomentSceneEventCallback(Action<string> onMomentSceneEventCallback)
    {
    }

    /// <summary>
    /// No setup is needed because the class keeps no state.
    /// </summary>
    public override void OnInitService()
    {
    }
}
