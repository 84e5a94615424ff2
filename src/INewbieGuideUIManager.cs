/*
 * Declares guide display: try show, indicator state with optional dark color, and its visibility.
 */
using UnityEngine;

public interface INewbieGuideUIManager
{
    void TryShowGuide();
    void SetZhishiGojState(bool isShow, bool isNeedDarkColor = false);
    bool GobjZhiYinIsShowing { get; }
    void ShowGobjZhiYin(bool isShow);
}
