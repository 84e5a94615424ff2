/*
 * Drives one NGUI item row that shows a level, the current and next bonus text, an upgrade cost,
 * and a set of buttons chosen by a state value. Initialization records the icon's starting local
 * position, which SetButtonState later restores or offsets. Showing the view hides the upgrade
 * effect, and ShowShengJiPartical plays a sound only when switching that effect on. Labels take
 * localized prefixes from the data service.
 */
using BrireRel;
using UnityEngine;
using DG.Tweening;

public class GongChangJianZhuLVUpItemView : GongChangJiShiSliderView
{
    [SerializeField] private UILabel _labCurLevel;
    [SerializeField] private UILabel _curLevelAddCount;
    [SerializeField] private UILabel _nextLevelAddCount;
    [SerializeField] private UILabel _labLVUpNeedCost;

    [SerializeField] private GameObject _gobjLvUpBiaoShi;
    [SerializeField] private GameObject _gobJiaSuButton;
    [SerializeField] private GameObject _gobLvUpButton;
    [SerializeField] private GameObject _gobMaxButton;
    [SerializeField] private GameObject _gobCompleteLvUpButton;

    [SerializeField] private GameObject _gobSliderParent;

    [SerializeField] private GameObject _gobIConPaPa;

    [SerializeField] private GameObject _ShengJiPartiCAL;

    [SerializeField] private GameObject _SJRedPont;

    [SerializeField] private GameObject _gobjGuideBtn;

    /// <summary>
    /// Resolved through the shared factory on every access rather than cached.
    /// </summary>
    protected QuaviRiaDataService CurGameDataSv => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
    
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    private Vector3 IConStartVector;
    
    protected override void DoInitialize() 
    {
        base.DoInitialize();    
        
        // Captured once here and used by SetButtonState as its base position, so that call must
        // come after initialization.
        IConStartVector = _gobIConPaPa.transform.localPosition;
    }
    
    public override void DoShow()
    {
        base.DoShow();
        
        // Passing false hides any leftover effect without playing the sound.
        ShowShengJiPartical(false);
    }

    public void SetJianZhuLevel(int Level)
    {
        _labCurLevel.SetTextEx($"{CurGameDataSv.GetLanguage("ResultPage_Unlock_Level")}:{Level}");
    }

    public void SetJianZhuCurAddBuffCount(string count)
    {
        // The bracketed hex tag is NGUI colour markup applied to the count that follows.
        _curLevelAddCount.SetTextEx(CurGameDataSv.GetLanguage("GongChang_CurLevel") + ":[64E3FF]" + count);
    }

    public void SetJianZhuNextLevelAddBuffCount(string count)
    {
        _nextLevelAddCount.SetTextEx(CurGameDataSv.GetLanguage("GongChang_NextLevel") + ":[FFBC75]" + count);
    }

    public void SetJianZhuLevelUpNeedCost(int count)
    {
        _labLVUpNeedCost.SetTextEx(count);
    }

    public void SetButtonState(JianZhuButtState CurState,JianZhuType CurJianZhuType)
    {
        // Each object is tied to one state. The indicator, speed-up button and slider all share
        // LevelUping.
        _gobjLvUpBiaoShi.SetActive(CurState == JianZhuButtState.LevelUping);

        _gobJiaSuButton.SetActive(CurState == JianZhuButtState.LevelUping);

        _gobLvUpButton.SetActive(CurState == JianZhuButtState.CanLevelUp);

        _gobMaxButton.SetActive(CurState == JianZhuButtState.Max);

        _gobSliderParent.SetActive(CurState == JianZhuButtState.LevelUping);

        _gobCompleteLvUpButton.SetActive(CurState == JianZhuButtState.CompelteLvUp);

        // Only a non-Battle type in LevelUping moves the icon to y 35, keeping x and z. Every
        // other case restores the recorded start position.
        if (CurState == JianZhuButtState.LevelUping && CurJianZhuType != JianZhuType.Battle)
        {
            _gobIConPaPa.transform.localPosition = new Vector3(IConStartVector.x, 35, IConStartVector.z);
        }
        else
        {
            _gobIConPaPa.transform.localPosition = IConStartVector;
        }
    }

    public void ShowShengJiPartical(bool isNeedShow)
    {
        if (isNeedShow)
        {
            mAudioService.PlaytAudio("SFX_GongChangSJ");
        }
        
        // Deactivating first means a true request always re-activates the object from the inactive
        // state, even if it was already shown.
        _ShengJiPartiCAL.SetActiveEx(false);

        _ShengJiPartiCAL.SetActiveEx(isNeedShow);
    }

    public void ShowSJRedPont(bool show)
    {
        _SJRedPont.SetActiveEx(show);
    }

    public void ShowGuideBtn(bool show)
    {
        _gobjGuideBtn.SetActive(show);
    }
}
