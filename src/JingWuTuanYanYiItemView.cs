/*
 * Pooled effect item that shows one finished arrow. Inite points the arrow sprite in the given
 * direction in white, and ShowYanYi restarts the attached effect object.
 */
using UnityEngine;
using BrireRel;
using DG.Tweening;

public class JingWuTuanYanYiItemView : ViewBase
{
    #region 脚本上的变量

    [SerializeField]
    private UISprite uiSpriteArrow;

    [SerializeField]
    private GameObject gobjYanYiEffect;

    #endregion

    #region 外部方法

    /// <summary>
    /// 初始化 方向 和 颜色
    /// </summary>
    /// <param name="_curFaXiangType"></param>
    public void Inite(ControlFangXiangType _curFaXiangType)
    {
        // Uses the same quarter-turn angles as the control view's arrows: Right 0°, Up 90°, Left
        // 180°, Down 270°. Every case uses white, not a per-direction color. A value outside the
        // four keeps the rotation and color left from the object's last pooled use.
        switch (_curFaXiangType)
        {
            case ControlFangXiangType.Up:
                {
                    uiSpriteArrow.transform.localEulerAngles = new Vector3(0, 0, 90);
                    uiSpriteArrow.color = Color.white;
                }
                break;
            case ControlFangXiangType.Left:
                {
                    uiSpriteArrow.transform.localEulerAngles = new Vector3(0, 0, 180);
                    uiSpriteArrow.color = Color.white;
                }
                break;
            case ControlFangXiangType.Right:
                {
                    uiSpriteArrow.transform.localEulerAngles = new Vector3(0, 0, 0);
                    uiSpriteArrow.color = Color.white;
                }
                break;
            case ControlFangXiangType.Down:
                {
                    uiSpriteArrow.transform.localEulerAngles = new Vector3(0, 0, 270);
                    uiSpriteArrow.color = Color.white;
                }
                break;
        }
    }

    /// <summary>
    /// 演艺
    /// </summary>
    public void ShowYanYi()
    {
        // Hiding before showing means a repeated call activates the effect again instead of
        // leaving an already active object as it is.
        gobjYanYiEffect.SetActiveEx(false);
        gobjYanYiEffect.SetActiveEx(true);
    }



    #endregion

}
