/*
 * Monster health bar. It shows the level as LV.n, the health as cur / max text, and a matching
 * slider fraction.
 */
using UnityEngine;
using BrireRel;
public class JXDGMonsterXueLevelInfoView : UIJinDuTiaoView
{
    [SerializeField] private UILabel _labMonsterLevel;

    #region 外部调用
    /// <summary>
    /// 设置怪物等级
    /// </summary>
    /// <param name="Level"></param>
    public void SetMonsterLevel(int Level)
    {
        _labMonsterLevel.SetTextEx(string.Format("LV.{0}", Level));
    }

    public void SetMonsterXueLiang(int CurXueLaing,int MaxXueLiang)
    {
        // Negative health is clamped to 0, so -20 of 500 shows 0 / 500 and an empty bar.
        if (CurXueLaing < 0)
        {
            CurXueLaing = 0;
        }
        SetSliderLab(string.Format("{0} / {1}", CurXueLaing, MaxXueLiang));
        // 150 of 600 gives a slider value of 0.25.
        float SliderValue = (CurXueLaing * 1.0f) / (MaxXueLiang*1.0f);
        SetSlider(SliderValue);
    }

    #endregion
}
