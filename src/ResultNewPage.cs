/*
 * Result page view that holds the serialized NGUI references for the round summary and the bottom
 * buttons. It exposes small setters and getters so a view model can drive the page without
 * touching the nodes. Text and visibility changes go through BrireRel.UIViewEx helpers. The two
 * UIGrid parents are re-laid out by setting repositionNow after children are shown, hidden or
 * added.
 */
using UnityEngine;

public class ResultNewPage : global::BrireRel.ViewBase
{
    #region 本局战场相关节点
    [Header("本局战场相关节点")]
    [SerializeField] private UISprite Spr_ModeIcon;
    [SerializeField] private UILabel Lab_ModeName;
    [SerializeField] private UIGrid ShouYiParent;//本局战场收益父物体
    [SerializeField] private GameObject BestScoreTips;//新纪录标识
    [SerializeField] private Transform Trans_CurRoleModelPoint;//当前角色模型挂载节点
    [SerializeField] private UILabel Lab_CurScore;//本局战场得分
    [SerializeField] private UILabel Lab_CurScoreMultiple;//本局战场当前倍数
    [SerializeField] private UISprite Spr_CurScoreType;
    [SerializeField] private GameObject Gobj3Bei;
    [SerializeField] private Transform ScoreMulControllerParent;//倍数统计组件
    [SerializeField] private GameObject SkipLiuChengButton;//跳过动画按钮
    #endregion

    public void SetModeIcon(string spriteName,INGUIAtlas altas)
    {
    }
    /// <summary>
    /// Text goes through UIViewEx.SetTextEx rather than writing the label directly.
    /// </summary>
    public void SetModeName(string text)
    {
        BrireRel.UIViewEx.SetTextEx(Lab_ModeName, text);
    }
    public void ShowGobjShouYi(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(ShouYiParent, show);
    }
    /// <summary>
    /// Callers attach reward items under this transform, then call SortShouYiItem so the grid lays
    /// them out again.
    /// </summary>
    public Transform GetShouYiParent()
    {
        return ShouYiParent.transform;
    }
    /// <summary>
    /// NGUI applies repositionNow on the grid's next update, not immediately.
    /// </summary>
    public void SortShouYiItem()
    {
        ShouYiParent.repositionNow = true;
    }
    public void ShowBestScoreTips(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(BestScoreTips, show);
    }
    public Transform GetCurRoleModelPoint()
    {
        return Trans_CurRoleModelPoint;
    }
    public void SetCurScore(string text)
    {
        BrireRel.UIViewEx.SetTextEx(Lab_CurScore, text);
    }
    public void SetCurScoreMultiple(string text)
    {
        BrireRel.UIViewEx.SetTextEx(Lab_CurScoreMultiple, text);
    }
    /// <summary>
    /// Returned so callers can move or animate the multiplier label itself.
    /// </summary>
    public Transform GetCurScoreMultipleTrans()
    {
        return Lab_CurScoreMultiple.transform;
    }
    /// <summary>
    /// The sprite is shown only when a name is given, so passing null or "" hides the score-type
    /// icon.
    /// </summary>
    public void SetCurSocreType(string spriteName)
    {
        BrireRel.UIViewEx.SetSpriteNameEx(Spr_CurScoreType,spriteName,!string.IsNullOrEmpty(spriteName));
    }
    public Transform GetSpriteCurSocreType()
    {
        return Spr_CurScoreType.transform;
    }


    #region 下方按钮相关节点
    [Header("按钮相关节点")]
    [SerializeField] private UIGrid ButtonParent;
    [SerializeField] private GameObject Button_Home;//回到主城按钮对象
    [SerializeField] private GameObject Button_Next;
    [SerializeField] private GameObject Button_Retry;//再战一局
    [SerializeField] private GameObject GuideButton_Home;//引导层-回到主城按钮对象
    [SerializeField] private GameObject GuideButton_Retry;//引导层-再战一局
    [SerializeField] private GameObject Button_3Bei;//看广告三倍奖励
    [SerializeField] private GameObject Button_GongLue;//通关攻略按钮
    #endregion

    public void ShowButtonHome(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(Button_Home, show);
    }
    public void ShowButtonNext(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(Button_Next, show);
    }
    public void ShowButtonRetry(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(Button_Retry, show);
    }
    public void ShowButtonGongLue(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(Button_GongLue, show);
    }
    /// <summary>
    /// Call after toggling any of the buttons below so the grid closes the gaps left by hidden
    /// ones.
    /// </summary>
    public void SortButton()
    {
        ButtonParent.repositionNow = true;
    }
    public void ShowGuideButtonHome(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GuideButton_Home, show);
    }
    public void ShowGuideButtonRetry(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(GuideButton_Retry, show);
    }
    /// <summary>
    /// Hides or shows the whole button row at once, independent of each button's own state.
    /// </summary>
    public void ShowButtonParent(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(ButtonParent, show);
    }
    public void ShowWatchAD3BeiButton(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(Button_3Bei, show);
    }
    public void Show3BeiBiaoShi(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(Gobj3Bei, show);
    }

    /// <summary>
    /// Builds a ScoreMulController under its parent node with (0, 0, -4000), Vector3.one and
    /// Vector3.zero. Once the build callback hands back the controller, it plays its animation and
    /// passes finish on, so finish runs only after both the build and the animation.
    /// </summary>
    public void PlayScoreMulController(System.Action finish)
    {
        ScoreMulController.BuildController(ScoreMulControllerParent, new Vector3(0, 0, -4000), Vector3.one, Vector3.zero, CMC => {
            CMC.PlayAnimation(finish);
        });
    }
    /// <summary>
    /// Controls the button that lets the player skip the result animation.
    /// </summary>
    public void ShowSkipLiuChengButton(bool show)
    {
        BrireRel.UIViewEx.SetActiveEx(SkipLiuChengButton,show);
    }
}
