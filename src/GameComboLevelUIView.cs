/*
 * Shows the combo rank. It sets a letter, its colour and a slash colour from the level, plays the
 * "COMBOLEVEL" clip on show, and hides itself when that clip's animation event fires. It also
 * plays a combo voice line chosen by index.
 */
using BrireRel;
using UnityEngine;

public class GameComboLevelUIView : ViewBase
{
    [SerializeField] private UILabel _labLevel;
    [SerializeField] private UITexture TextureZanMeiSlash;

    [SerializeField] private Animation _levelShowAnimation;
    [SerializeField] private AnimationEventControl _anEventLevelShow;
    /// <summary>
    /// Indexed by level minus one, so level must be 1 to 6. For example, 5 gives "S" and 6 gives
    /// "!!".
    /// </summary>
    private string[] levelArrs = { "D", "C", "B", "A", "S", "!!" };

    /// <summary>
    /// 1 
    /// 150 255 0  2
    /// 0 246 255  3
    /// 169 110 255  4
    /// 255 205 0  5
    /// 255 0 0    6 
    /// </summary>
    Color32[] levelLabColor =
    {
        Color.white,
        new Color32(150, 255, 0, 255),
        new Color32(0, 246, 255, 255),
        new Color32(169, 110, 255, 255),
        new Color32(255, 205, 0, 255),
        Color.red,
    };

    /// <summary>
    /// Holds the same six colours as levelLabColor, entry for entry, and uses the same
    /// level-minus-one index.
    /// </summary>
    Color32[] slashColors =
    {
        Color.white,
        new Color32(150, 255, 0, 255),
        new Color32(0, 246, 255, 255),
        new Color32(169, 110, 255, 255),
        new Color32(255, 205, 0, 255),
        Color.red,
    };

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    #region 生命週期函數

    protected override void DoInitialize()
    {
        base.DoInitialize();
        initeZanMeiAnimationEvent();
    }

    public override void DoShow()
    {
        base.DoShow();
        _levelShowAnimation.Play("COMBOLEVEL");
    }

    #endregion

    /// <summary>
    /// 设置连击等级信息
    /// </summary>
    public void SetComboLevelInfo(int level)
    {
        _labLevel.SetTextEx(levelArrs[level - 1]);
        _labLevel.color = levelLabColor[level - 1];
        TextureZanMeiSlash.color = slashColors[level - 1];
    }

    public void playComboSound(int index)
    {
        // The index is followed by a literal 0, so 3 gives "VO_System_30combo". Formatting uses
        // the server time service's culture.
        var so = string.Format(JinxServerTimeServiceImpl.cultureInfo, "VO_System_{0:D}0combo", index);
        mAudioService.PlayYinXiao(so, 1f);
    }

    #region 动画

    private void initeZanMeiAnimationEvent()
    {
        // Hiding is tied to the animation event, so the view stays visible until the clip reaches
        // it.
        _anEventLevelShow.IniteAnimaitonEvent(DoHide, "COMBOLEVEL", -1f, false);
    }

    #endregion

}
