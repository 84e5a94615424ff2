/*
 * Displays the total score. StartSetTotalScore can pulse the label's scale, then counts the number
 * up with a tween and, when counting ends, shows or hides the new-best tips with sounds.
 * SetDeFenLabUIState switches sprites and colours between the fever and normal looks. The normal
 * colours come from values saved by IniteColor, so IniteColor must run before the first switch
 * back to normal. Each new call kills the running sequence of the same kind before building a
 * fresh one.
 */
using System.Collections;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GameTotalFenShuView : UISprLabView
{
    private Sequence FlashTotalScoreSequenceScale;
    private Sequence FlashTotalScoreValue;
    [SerializeField] private UILabel _labBestTips;
    [SerializeField] private UISprite _sprTotalFenShuBg;
    [SerializeField] private GameObject _gobjFenShuLabBestTips;
    [SerializeField] private GameObject _gobjUIBestTips;
    /// <summary>
    /// Value the counting tween moves. It keeps its last value between calls, so each count starts
    /// where the previous one stopped.
    /// </summary>
    private int TempTweenScroe;
    /// <summary>
    /// Pulse settings: the label scales to 1.6 in 0.05 s, then back to 1 in 0.09 s.
    /// </summary>
    private float tweenScoreScaleDaXiao = 1.6f;
    private float tweenScoreScaleTime = 0.05f;
    private float tweenScoreScaleHuanYuanTime = 0.09f;

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); 

    private Color _colorSprTotalFenShuBg;
    private Color _colorLabel;
    private Color _colorSprite;
    private Color _colorLabBestTips;
    
    /// <summary>
    /// Saves the inspector colours that the non-fever branch of SetDeFenLabUIState puts back.
    /// </summary>
    public void IniteColor()
    {
        _colorSprTotalFenShuBg = _sprTotalFenShuBg.color;
        _colorLabel = Lable.color;
        _colorSprite = Sprite.color;
        _colorLabBestTips = _labBestTips.color;
    }
    
    
    public void SetDeFenLabUIState(bool isInfever)
    {
        if (isInfever)
        {
            Sprite.spriteName = "ingmae_fever_Jiangbei";
            _sprTotalFenShuBg.color = new Color32(0, 0, 0, 255);
            Lable.color = PostEffectFever.FeverColor;
            Sprite.color = PostEffectFever.FeverColor;
            _labBestTips.color = PostEffectFever.FeverColor;
            _labBestTips.applyGradient = false;
            _labBestTips.gameObject.GetComponent<TweenColor>().enabled = false;
            _gobjFenShuLabBestTips.SetActive(false);
        }
        else
        {
            Sprite.spriteName = "Player_Icon_Jiangbei_Big";
            _sprTotalFenShuBg.color = _colorSprTotalFenShuBg;
            Lable.color = _colorLabel;
            Sprite.color = _colorSprite;
            _labBestTips.color = _colorLabBestTips;
            _labBestTips.applyGradient = true;
            _labBestTips.gameObject.GetComponent<TweenColor>().enabled = true;
            _gobjFenShuLabBestTips.SetActive(true);
        }
    }

    public void StartSetTotalScore(int curScore,bool isNeedTipsBest, bool NeedShowTween = true)
    {
        if (NeedShowTween)
        {
            TweenScroeLabScale();
        }

        SetScoreLabAndPlaAddScoreyEffect(curScore, isNeedTipsBest);
    }

    private void SetScoreLabAndPlaAddScoreyEffect(int totalScore,bool isNeedTipsBest)
    {
        // When an earlier count is still running, the tips are first updated with the new flag and
        // then the old count is killed.
        if (FlashTotalScoreValue != null)
        {
            ShowBestTips(isNeedTipsBest);
            FlashTotalScoreValue.Kill();
            FlashTotalScoreValue = null;
        }

        FlashTotalScoreValue = DOTween.Sequence();
        DG.Tweening.TweenSettingsExtensions.SetLoops<Sequence>(FlashTotalScoreValue, 1);
        // Counts linearly over 0.3 s and writes the label on every step. The callback appended
        // after it applies the tips once the count ends.
        FlashTotalScoreValue.Append(DOTween.To(() => TempTweenScroe, x => TempTweenScroe = x, totalScore, 0.3f)
            .SetEase(Ease.Linear).OnUpdate(() => { SetUILabel(TempTweenScroe); }));
        FlashTotalScoreValue.AppendCallback(() => { ShowBestTips(isNeedTipsBest); });

        FlashTotalScoreValue.Play<Sequence>();
    }

    private void ShowBestTips(bool CanShow)
    {
        if (CanShow)
        {
            // The sounds and the hide timer start only when the score-side tip turns active. A
            // repeated best score while the tip is already active stays silent.
            if (!_gobjFenShuLabBestTips.activeSelf)
            {
                _gobjFenShuLabBestTips.SetActive(true);
                _gobjUIBestTips.SetActive(true);

                //播放音效
                mAudioService.PlaytAudio("SFX_F_GetChest");
                mAudioService.PlayYuYin("SFX_BINGO");
                // The coroutine is started by name, so renaming DelycloseNewBestScoreTishi breaks
                // this call. After 4.1 s only _gobjUIBestTips is hidden; the score-side tip stays
                // until ShowBestTips(false).
                StartCoroutine("DelycloseNewBestScoreTishi");
            }
        }
        else
        {
            _gobjFenShuLabBestTips.SetActive(false);
            _gobjUIBestTips.SetActive(false);
        }
    }

    private IEnumerator DelycloseNewBestScoreTishi()
    {
        yield return new WaitForSeconds(4.1f);
        _gobjUIBestTips.SetActive(false);
    }

    /// <summary>
    /// Label的方法
    /// </summary>
    private void TweenScroeLabScale()
    {
        // A pulse cut short leaves the label at its current scale, and the new pulse starts from
        // there.
        if (FlashTotalScoreSequenceScale != null)
        {
            FlashTotalScoreSequenceScale.Kill();
        }

        FlashTotalScoreSequenceScale = DOTween.Sequence();
        FlashTotalScoreSequenceScale.SetLoops<Sequence>(1);
        FlashTotalScoreSequenceScale.Append(DOTween.To(() => Lable.transform.localScale, x => Lable.transform.localScale = x,
            Vector3.one * tweenScoreScaleDaXiao, tweenScoreScaleTime).SetEase(Ease.Linear));
        FlashTotalScoreSequenceScale.Append(DOTween.To(() => Lable.transform.localScale, x => Lable.transform.localScale = x,
            Vector3.one, tweenScoreScaleHuanYuanTime).SetEase(Ease.Linear));
        FlashTotalScoreSequenceScale.Play<Sequence>();
    }
}
