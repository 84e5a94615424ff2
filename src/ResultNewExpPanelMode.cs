/*
 * Animates the result-screen experience bar for the default character. It keeps a copy of the
 * character's level and exp from before the round, then moves the level label and bar from there
 * up to the level and exp that roleDetailData holds, one level at a time. Handlers registered in
 * OnInite on two bindable properties push their values to the view. Each gained level alternates a
 * DOTween tween with a 0.2 s coroutine. Both the normal route and the skip route end by invoking
 * the callback given to SetStartUnlockScreenNow.
 */
using DG.Tweening;
using Core.Kernel.Cipher;
using System;
using System.Collections;
using UnityEngine;

public class ResultNewExpPanelMode : global::BrireRel.ViewModeBase<global::ResultNewExpPanel>
{
    private BindableProperty<int> mCurRoleLevelExp = new BindableProperty<int>(true, -1);
    private BindableProperty<int> mCurRoleLevel = new BindableProperty<int>(true, 0);

    private string characterID;
    private RoleDetailData roleDetailData;
    private JinxCharacterData characterData;
    private JinxLevelUpConfiguredData levelUpData;
    private Tweener tweener;

    /// <summary>
    /// Each masked setter draws a fresh key in 0..65534, stores value XOR key, and records an MD5Ex
    /// digest of the stored number. Each getter recomputes that digest and throws if it differs,
    /// otherwise it XORs with the key again. Example: value 5 with key 3 stores 6, and 6 ^ 3 gives
    /// back 5.
    /// </summary>
    private int _levelBefore;   //加密
    private int _levelBeforeKey;//密钥
    private string _md5_levelBefore = "";

    private int _expBefore; //加密
    private int _expBeforeKey;//密钥
    private string _md5_expBefore = "";

    /// <summary>
    /// Unlike the others, this value is stored as is and only guarded by its digest.
    /// </summary>
    private float _multiplierBefore; //加密
    private string _md5_multiplierBefore = "";

    private int _expInCurrentRound; //加密
    private int _expInCurrentRoundKey;//密钥
    private string _md5_expInCurrentRound = "";

    private int levelBefore
    {
        get
        {
            if (!_md5_levelBefore.Equals(MD5Ex.encrypt(_levelBefore)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _levelBefore ^ _levelBeforeKey;
        }
        set
        {
            _levelBeforeKey = UnityEngine.Random.Range(0, ushort.MaxValue);
            _levelBefore = value ^ _levelBeforeKey;
            _md5_levelBefore = MD5Ex.encrypt(_levelBefore);
        }
    }
    private int expBefore
    {
        get
        {
            if (!_md5_expBefore.Equals(MD5Ex.encrypt(_expBefore)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _expBefore ^ _expBeforeKey;
        }
        set
        {
            _expBeforeKey = UnityEngine.Random.Range(0, ushort.MaxValue);
            _expBefore = value ^ _expBeforeKey;
            _md5_expBefore = MD5Ex.encrypt(_expBefore);
        }
    }
    private float multiplierBefore
    {
        get
        {
            if (!_md5_multiplierBefore.Equals(MD5Ex.encrypt(_multiplierBefore)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _multiplierBefore;
        }
        set
        {
            _multiplierBefore = value;
            _md5_multiplierBefore = MD5Ex.encrypt(_multiplierBefore);
        }
    }
    private int expInCurrentRound
    {
        get
        {
            if (!_md5_expInCurrentRound.Equals(MD5Ex.encrypt(_expInCurrentRound)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _expInCurrentRound ^ _expInCurrentRoundKey;
        }
        set
        {
            _expInCurrentRoundKey = UnityEngine.Random.Range(0, ushort.MaxValue);
            _expInCurrentRound = value ^ _expInCurrentRoundKey;
            _md5_expInCurrentRound = MD5Ex.encrypt(_expInCurrentRound);
        }
    }
    /// <summary>
    /// Both services are fetched from the shared factory on every access rather than cached.
    /// </summary>
    private RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    private QuaviRiaDataService mGameDataService => JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();

    protected override void OnInite()
    {
        // Writing zero first gives every guarded field a key and a matching digest before anything
        // below reads it.
        levelBefore = 0;
        expBefore = 0;
        multiplierBefore = 0;
        expInCurrentRound = 0;
        // Shows "exp / max" and the bar fraction, and does nothing while levelUpData is still
        // null. Example: x = 30 with upGradeExp 120 shows "30 / 120" and a slider of 0.25.
        mCurRoleLevelExp.AddEvent((int x) =>
        {
            if (levelUpData != null)
            {
                mUIView.SetLabExpCount(x.ToString(JinxServerTimeServiceImpl.cultureInfo) + " / " + levelUpData.upGradeExp.ToString(JinxServerTimeServiceImpl.cultureInfo));
                mUIView.SetExpSlider((float)x / (float)levelUpData.upGradeExp);
            }
        }, -1, false);
        mCurRoleLevel.AddEvent((int x) =>
        {
            mUIView.SetLabPlayerLevel(string.Format("Lv: {0}", x));
        }, -1, true);
        mUIView.SetLabExpShow("");

        characterID = roleService.GetDefaultCharacter().characterId;
        roleDetailData = roleService.GetCharacter(characterID);
        characterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterID);

        // These values are the starting point of the animation in LevelUpUi, and
        // WaitForUnclokParticle advances them.
        levelBefore = roleDetailData.level;
        expBefore = roleDetailData.exp;
        multiplierBefore = mGameDataService.GetCharacterLevelUpData(levelBefore).scoreMultiper;

        // The bar max for level N comes from the data of level N+1. At or above the top level, the
        // top level's own data is used and the bar is shown full. levelUpData is assigned before
        // the exp value so the exp handler divides by the matching max.
        if (roleDetailData.level >= characterData.topLevel)
        {
            levelUpData = mGameDataService.GetCharacterLevelUpData(characterData.topLevel);
            mCurRoleLevel.Value = characterData.topLevel;
            mCurRoleLevelExp.Value = levelUpData.upGradeExp;
        }
        else
        {
            levelUpData = mGameDataService.GetCharacterLevelUpData(roleDetailData.level + 1);
            mCurRoleLevel.Value = roleDetailData.level;
            mCurRoleLevelExp.Value = roleDetailData.exp;
        }
    }
    private Action StartUnlockScreenNow;
    private Action<float, Action> RoleScoreMultiplierAnim;
    public void SetStartUnlockScreenNow(Action callBack) => StartUnlockScreenNow = callBack;
    public void SetRoleScoreMultiplierAnim(Action<float, Action> callBack) => RoleScoreMultiplierAnim = callBack;

    /// <summary>
    /// Must run before ShowExpUp. It stores the round's exp for the "+exp" label and passes it to
    /// the role service.
    /// </summary>
    public void SetExpInCurrentRound(int exp)
    {
        Inite();
        expInCurrentRound = exp;
        roleService.SetCharacterExpNew(characterID, exp);
    }
    public void ShowExpUp()
    {
        // At the top level there is no label and no animation, so the callback fires at once.
        if (roleDetailData.level >= characterData.topLevel)
        {
            StartUnlockScreenNow?.Invoke();
            return;
        }

        string colorStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("AddExp_WenBenTips");
        mUIView.SetLabExpShow($"{colorStr} {expInCurrentRound}");

        LevelUpUi();
    }
    /// <summary>
    /// Stops the per-level wait coroutine and any running tween, then sets the final level and exp
    /// directly. The gained-exp label is written only below the top level, which matches ShowExpUp.
    /// </summary>
    public void SkipExpUp()
    {
        base.StopAllCoroutines();
        if (tweener != null && !tweener.IsComplete())
        {
            tweener.Kill();
            tweener = null;
        }

        if (roleDetailData.level >= characterData.topLevel)
        {
            levelUpData = mGameDataService.GetCharacterLevelUpData(characterData.topLevel);
            mCurRoleLevel.Value = characterData.topLevel;
            mCurRoleLevelExp.Value = levelUpData.upGradeExp;
        }
        else
        {
            levelUpData = mGameDataService.GetCharacterLevelUpData(roleDetailData.level + 1);
            mCurRoleLevel.Value = roleDetailData.level;
            mCurRoleLevelExp.Value = roleDetailData.exp;
            string colorStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("AddExp_WenBenTips");
            mUIView.SetLabExpShow($"{colorStr} {expInCurrentRound}");
        }

        ShowMultiplierPanel();
    }

    /// <summary>
    /// One step per level. Example: before level 3 with exp 40, and after level 5 with exp 30.
    /// Level 3 tweens 40 to full, level 4 tweens 0 to full, and level 5 tweens 0 to 30 and then
    /// opens the multiplier step.
    /// </summary>
    private void LevelUpUi()
    {
        mCurRoleLevel.Value = levelBefore;
        mCurRoleLevelExp.Value = expBefore;
        levelUpData = mGameDataService.GetCharacterLevelUpData(levelBefore + 1);

        if (levelBefore < roleDetailData.level)
        {
            //slider加载至100%
            TweenExp(expBefore, levelUpData.upGradeExp, levelUpData.upGradeExp, () =>
            {
                //稍等后进行下一级
                base.StartCoroutine("WaitForUnclokParticle");
            });
        }
        else
        {
            //达到的等级是这一轮的最后一级，有经验或无经验
            if (roleDetailData.exp > 0)
                TweenExp(expBefore, roleDetailData.exp, levelUpData.upGradeExp, ShowMultiplierPanel);
            else
                ShowMultiplierPanel();
        }
    }
    /// <summary>
    /// The 0.2 s pause sits between two bars. Reaching the top level stops the chain with a full
    /// bar instead of starting another step.
    /// </summary>
    IEnumerator WaitForUnclokParticle()
    {
        yield return new WaitForSeconds(0.2f);
        levelBefore++;
        expBefore = 0;
        if (levelBefore >= characterData.topLevel)
        {
            levelUpData = mGameDataService.GetCharacterLevelUpData(characterData.topLevel);
            mCurRoleLevel.Value = characterData.topLevel;
            mCurRoleLevelExp.Value = levelUpData.upGradeExp;
            ShowMultiplierPanel();
        }
        else
        {
            LevelUpUi();
        }
    }
    private void TweenExp(int from, int target, int max, TweenCallback onComplete)
    {
        // The duration scales with the share of the bar covered. Example: from 40 to 100 with a
        // max of 100 takes 0.6 × 0.6 = 0.36 s, so a full bar takes 0.6 s.
        float expUpDoTime = 0.6f;
        float curDoTime = (float)(target - from) / (float)max;
        // Keeping the tweener lets SkipExpUp kill it mid-run.
        tweener = DOTween.To(() => mCurRoleLevelExp.Value, (x) =>
        {
            mCurRoleLevelExp.Value = x;
        }, target, curDoTime * expUpDoTime).OnComplete(onComplete);
    }

    /// <summary>
    /// Every route through the animation and the skip ends here.
    /// </summary>
    public void ShowMultiplierPanel()
    {
        RolePageScoreMultiplierUp();
    }
    //角色页倍数统计
    private void RolePageScoreMultiplierUp()
    {
        StartUnlockScreenNow?.Invoke();
    }
}
