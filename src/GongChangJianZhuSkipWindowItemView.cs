/*
 * Extends the countdown slider view for a building-skip window item. It adds labels for the
 * building level, the current and next-level bonus, and the skip cost. One flag shows or hides the
 * level-up marker, the speed-up button and the slider parent together. A separate call toggles a
 * guide button.
 */
using BrireRel;
using UnityEngine;
using DG.Tweening;

public class GongChangJianZhuSkipWindowItemView : GongChangJiShiSliderView
{
    [SerializeField] private UILabel _labCurLevel;
    [SerializeField] private UILabel _curLevelAddCount;
    [SerializeField] private UILabel _nextLevelAddCount;
    [SerializeField] private UILabel _labSkipNeedCost;

    [SerializeField] private GameObject _gobjLvUpBiaoShi;
    [SerializeField] private GameObject _gobJiaSuButton;

    [SerializeField] private GameObject _gobSliderParent;
    
    [SerializeField] private GameObject _gobjGuideBtn;

    /// <summary>
    /// Each access fetches the data service from the shared factory again.
    /// </summary>
    private QuaviRiaDataService CurGameDataSv => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();

    public void SetJianZhuLevel(int Level)
    {
        // Uses the "ResultPage_Unlock_Level" localized text as the level prefix.
        _labCurLevel.SetTextEx($"{CurGameDataSv.GetLanguage("ResultPage_Unlock_Level")}:{Level}");
    }

    public void SetJianZhuCurAddBuffCount(string count)
    {
        _curLevelAddCount.SetTextEx(CurGameDataSv.GetLanguage("GongChang_CurLevel") + ":[64E3FF]" +count);
    }

    public void SetJianZhuNextLevelAddBuffCount(string count)
    {
        // The next-level value uses the [FFBC75] color tag, while the current-level value uses
        // [64E3FF].
        _nextLevelAddCount.SetTextEx(CurGameDataSv.GetLanguage("GongChang_NextLevel") + ":[FFBC75]" + count);
    }

    public void SetJianZhuSkipLVUpNeedCost(int count)
    {
        _labSkipNeedCost.SetTextEx(count);
    }

    /// <summary>
    /// The three objects always share one state, so the slider is never shown without the speed-up
    /// button.
    /// </summary>
    public void SetSkipButtonState(bool isShowSkip)
    {
        _gobjLvUpBiaoShi.SetActive(isShowSkip);

        _gobJiaSuButton.SetActive(isShowSkip);

        _gobSliderParent.SetActive(isShowSkip);
    }

    public void ShowGuideBtn(bool show)
    {
        _gobjGuideBtn.SetActive(show);
    }
}
