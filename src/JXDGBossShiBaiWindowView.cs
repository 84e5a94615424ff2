/*
 * Boss defeat window that shows the boss level as Lv.n and toggles a guide highlight object.
 */
using BrireRel;
using UnityEngine;

public class JXDGBossShiBaiWindowView : ViewBase
{
    [SerializeField] private UILabel _labCurBossLevel;
    [SerializeField] private GameObject gobjGuideQuanQuan;
    #region 外部调用

    public void ShowGobjGuideQuanQuan(bool show)
    {
        gobjGuideQuanQuan.SetActiveEx(show);
    }

    public void SetCurBossLevel(int Level)
    {
        _labCurBossLevel.SetTextEx(string.Format("Lv.{0}",Level));
    }

    #endregion
}
