/*
 * Animates one row of the unlock screen. RefreshUnlockItem reads the value this row's unlock type
 * had before the round and the player's current value. It fills the gap, progress,
 * gained-this-round and unlock-count labels. When the value rose, it animates toward the next
 * threshold: the traveled type counts the integer GapVaule down, and the other types tween the
 * slider. Crossing a threshold raises UnlockCount, shows the unlock effect and count badge and
 * plays sounds. A coroutine then fetches the following threshold and re-enters the same tween
 * method with it. Coroutines are started by name so StopUnlockItemALLCoroutine can stop them, and
 * tweens target this component so DOTween.Kill(this) ends them.
 */
using DG.Tweening;
using BrireRel;
using System;
using System.Collections;
using UnityEngine;

//解锁界面解锁选项脚本
public class JinxUnlockItem : JinxHomeUnlockItem
{

  [SerializeField] private UILabel GetVauleThisRound;
  [SerializeField] private UILabel UnlockCountUILabel;

  /// <summary>
  /// Distance still to cover to TempNextLevelValue in the traveled mode; the tween drives it toward
  /// 0 or toward the leftover gap, and the label value is derived as TempNextLevelValue minus it.
  /// </summary>
  public int GapVaule;
  private Action CompeleteItemAddCallBack;
  /// <summary>
  /// Raised once per threshold crossed during the animation; a value of 0 hides the count badge.
  /// </summary>
  private int UnlockCount;
  /// <summary>
  /// Value of this row's unlock type at the start of the round, as read by GetThisItemBeforeValue.
  /// </summary>
  private int beforevalue;
  /// <summary>
  /// Unlock effect instance, created under LockIcon on first request and reused afterwards.
  /// </summary>
  private GameObject _UnlockTexiao;

  /// <summary>
  /// Duration in seconds of each bar or gap tween segment.
  /// </summary>
  private float upGradeTweenBarTime = 0.8f;
  /// <summary>
  /// Delay before the no-gain path calls TweenComplete.
  /// </summary>
  private float TweenGetwayICONtime = 0.8f;
  private float mShowSuoTeXiaoTime = 0.8f;//解锁特效播放时间

  /// <summary>
  /// On the first call, loads the effect as a child of LockIcon and hands it over from the
  /// AddChildEx callback; later calls pass the cached instance straight to onComplete.
  /// </summary>
  private void GetUnlockTeXiao(Action<GameObject> onComplete)
  {
    if (_UnlockTexiao == null)
    {
      LockIcon.transform.AddChildEx("PrimitiveObjects/particles/jiesuo", (GameObject obj) =>
      {
        _UnlockTexiao = obj;
        onComplete?.Invoke(_UnlockTexiao);
      });
    }
    else
    {
      onComplete?.Invoke(_UnlockTexiao);
    }
  }

  private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

  /// <summary>
  /// Both temp thresholds are zeroed first, so the label code sees them as equal, which it treats
  /// as the idle state. In that state a zero gap shows the max text.
  /// </summary>
  public override void RefreshUnlockItem()
  {
    TempLastLevelValue = 0;
    TempNextLevelValue = 0;
    Playercurrectvalue = GetCurrectValue(m_NewUnlockway);
    beforevalue = GetThisItemBeforeValue();
    int nextValue = GetNextValue(m_NewUnlockway, beforevalue);
    int lastValue = GetLastValue(m_NewUnlockway, beforevalue);
    SetGapNextUnlockVaule(beforevalue, nextValue);
    SetUiSliderVaule(beforevalue, nextValue, lastValue);
    SetGetVauleThisRound(Playercurrectvalue, beforevalue);
    SetUnlockCountUILabel();
    // The animation only runs when the value grew this round; otherwise the row goes straight to
    // completion.
    if (Playercurrectvalue > beforevalue)
    {
      // The effect starts hidden and is shown only when a threshold is crossed.
      GetUnlockTeXiao((GameObject UnlockTexiao) =>
      {
        UnlockTexiao.SetActive(false);
      });
      if (m_NewUnlockway == ItemUnlockType.NorMalTraveled)
      {
        // Starts the countdown at the full distance: before 12 and next 20 gives GapVaule 8, so
        // the label first reads the value 12.
        GapVaule = nextValue - beforevalue;
        StartCoroutine(DelayTweenGapVaule(nextValue, lastValue));
      }
      else
      {
        StartCoroutine(DelayTweenUiSliderVaule(nextValue, lastValue));
      }
    }
    else
    {
      // Stores the real threshold so TweenComplete redraws the label with it. Stopping by name
      // first keeps only one pending completion.
      TempNextLevelValue = nextValue;
      const string delayTweenComplete = "DelayTweenComplete";
      StopCoroutine(delayTweenComplete);
      StartCoroutine(delayTweenComplete);
    }
  }

  private int GetLastValue(ItemUnlockType unlockway, int value)
  {
    return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
      .GetSpecailGetwayLastUnclockEquipmentpartSpecailPrice(0, unlockway, value);
  }

  private int GetNextValue(ItemUnlockType unlockway, int value)
  {
    return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
      .GetSpecailGetwayNextLevelUnclockEquipmentpartSpecailPrice(0, unlockway, value);
  }

  private void SetGapNextUnlockVaule(int M_currectvalue, int M_NextLevelValue)
  {
    // Later checks in this method overwrite the text chosen earlier, so their order decides the
    // final label.
    int gapvalue = Convert.ToInt32(M_NextLevelValue - M_currectvalue);
    if (m_NewUnlockway == ItemUnlockType.NorMalTraveled || m_NewUnlockway == ItemUnlockType.JueSeLevel)
    {
      // Traveled and role-level rows show the target value itself rather than the remaining gap.
      GapNextUnlockVaule.text = M_NextLevelValue.ToString();
    }
    else if (gapvalue == 0)
    {
      if (TempNextLevelValue != TempLastLevelValue)
      {
        // Plain ToString is used here because the "#,#" format renders zero as an empty string.
        GapNextUnlockVaule.text = gapvalue.ToString();
      }
      else
      {
        GapNextUnlockVaule.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UnlockEquipeMax");
      }
    }
    else
    {
      // For example, current 1200 and next 3500 give 2300, grouped per the shared culture.
      GapNextUnlockVaule.text = gapvalue.ToString("#,#", JinxServerTimeServiceImpl.cultureInfo);
    }
    // A negative gap, or a zero gap while idle (both temps equal), means no further threshold, so
    // the max text replaces the number.
    if (gapvalue < 0 || (gapvalue == 0 && TempNextLevelValue == TempLastLevelValue))
    {
      GapNextUnlockVaule.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UnlockEquipeMax");
    }
    if (gapvalue == 0 && m_NewUnlockway == ItemUnlockType.Score && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isMaxEquipScore())
    {
      GapNextUnlockVaule.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UnlockEquipeMax");
    }
  }

  private void SetUiSliderVaule(int M_currectvalue, int M_NextLevelValue, int M_lastLevelValue)
  {
    // Traveled rows have no progress bar: the second and third child objects are hidden and the
    // slider value is left as it is.
    if (m_NewUnlockway == ItemUnlockType.NorMalTraveled)
    {
      transform.GetChild(1).gameObject.SetActive(false);
      transform.GetChild(2).gameObject.SetActive(false);
      return;
    }
    float progressvalue;
    if (M_NextLevelValue - M_lastLevelValue > 0)
    {
      // Fraction of the span between thresholds: last 100, next 300 and current 250 give 0.75.
      progressvalue = (M_currectvalue - M_lastLevelValue) / (float)(M_NextLevelValue - M_lastLevelValue);
    }
    else
    {
      // A zero or negative span is drawn as a full bar.
      progressvalue = 1;
    }
    UnlockItemSlider.value = progressvalue;
  }

  private void SetGetVauleThisRound(int M_CurrectValue, int BeforValue)
  {
    // Hidden while the text is rebuilt, then shown again at the end.
    GetVauleThisRound.gameObject.SetActive(false);
    int gapvalue;
    if (m_NewUnlockway == ItemUnlockType.NorMalTraveled)
    {
      // Traveled rows show MaxTraval and role-level rows show the default character's level, not
      // the difference from the start value.
      gapvalue = MaxTraval;
      GetVauleThisRound.text = gapvalue.ToString();
    }
    else if (m_NewUnlockway == ItemUnlockType.JueSeLevel)
    {
      gapvalue = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
      GetVauleThisRound.text = gapvalue.ToString();
    }
    else
    {
      gapvalue = M_CurrectValue - BeforValue;
      if (gapvalue == 0)
      {
        if (m_NewUnlockway == ItemUnlockType.Score)
        {
          if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isMaxEquipScore())
          {
            GetVauleThisRound.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UnlockEquipeMax");
          }
          else
          {
            // Arabic places the plus sign after the number; zero avoids "#,#", which would print
            // nothing.
            GetVauleThisRound.text = GameLanguageIP.isAR ? gapvalue + "+" : "+" + gapvalue;
          }
        }
        else
        {
          GetVauleThisRound.text = GameLanguageIP.isAR ? gapvalue + "+" : "+" + gapvalue;
        }
      }
      else
      {
        GetVauleThisRound.text = GameLanguageIP.isAR ? gapvalue.ToString("#,#", JinxServerTimeServiceImpl.cultureInfo) + "+" : "+" + gapvalue.ToString("#,#", JinxServerTimeServiceImpl.cultureInfo);
      }
    }
    GetVauleThisRound.gameObject.SetActive(true);
  }

  private void SetUnlockCountUILabel()
  {
    if (UnlockCount == 0)
    {
      UnlockCountUILabel.transform.parent.SetActiveEx(false);
      return;
    }

    UnlockCountUILabel.text = UnlockCount.ToString();
    UnlockCountUILabel.transform.parent.SetActiveEx(true);
  }

  /// <summary>
  /// Unlock types not listed here keep 0. The traveled case also falls back to 0 when there is no
  /// shared Player.
  /// </summary>
  private int GetThisItemBeforeValue()
  {
    int beforevalue = 0;
    switch (m_NewUnlockway)
    {
      case ItemUnlockType.Score:
        {
          beforevalue = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBeforeTotalScore();
          break;
        }
      case ItemUnlockType.NorMalTraveled:
        {
          beforevalue = Player.sharedPlayer() != null ? Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.BeforeMaxLevel() : 0;
          break;
        }
      case ItemUnlockType.Combo:
        {
          beforevalue = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBeforeTotallCombo();
          break;
        }
      case ItemUnlockType.Perfect:
        {
          beforevalue = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBeforeTotalPerfect();
          break;
        }
      case ItemUnlockType.JueSeLevel:
        {
          beforevalue = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetPlayerLevelByStartGame();
          break;
        }
    }
    return beforevalue;
  }

  /// <summary>
  /// Pops the badge to 1.5x over half the effect time, then the coroutine scales it back over the
  /// other half (0.4 s each with 0.8). Both steps are skipped on an inactive object, since Unity
  /// cannot start coroutines there.
  /// </summary>
  private void ShowUnlockCountUILabel()
  {
    var scale = 1.5f;
    SetUnlockCountUILabel();
    if (UnlockCountUILabel.transform.parent.gameObject.activeSelf && gameObject.activeInHierarchy)
    {
      UnlockCountUILabel.transform.parent.DOScale(Vector3.one * scale, mShowSuoTeXiaoTime / 2);
    }

    const string huifuUnlockCountUILabel = "HuifuUnlockCountUILabel";
    StopCoroutine(huifuUnlockCountUILabel);
    if (gameObject.activeInHierarchy)
    {
      StartCoroutine(huifuUnlockCountUILabel);
    }
  }

  private IEnumerator HuifuUnlockCountUILabel()
  {
    yield return new WaitForSeconds(mShowSuoTeXiaoTime / 2); if (gameObject.activeInHierarchy)
    {
      UnlockCountUILabel.transform.parent.DOScale(Vector3.one, mShowSuoTeXiaoTime / 2);
    }
  }

  private IEnumerator DelayTweenComplete()
  {
    yield return new WaitForSeconds(TweenGetwayICONtime);
    TweenComplete();
  }

  /// <summary>
  /// Final redraw using the real current value, then notifies the owner. The temps are reset so
  /// later label calls see the idle state.
  /// </summary>
  private void TweenComplete()
  {
    SetGapNextUnlockVaule(Playercurrectvalue, TempNextLevelValue);
    CompeleteItemAddCallBack?.Invoke();
    TempLastLevelValue = 0;
    TempNextLevelValue = 0;
  }

  /// <summary>
  /// Plays the unlock sound and waits briefly before the gap countdown begins.
  /// </summary>
  private IEnumerator DelayTweenGapVaule(int M_NextLevelValue, int M_lastLevelValue)
  {
    mAudioService.PlaytAudio("SFX_ICON_Unlock", 1f, false);
    const float time = 0.1f;
    yield return new WaitForSeconds(time);
    TweenGapVaule(M_NextLevelValue, M_lastLevelValue);
  }

  private void TweenGapVaule(int M_NextLevelValue, int M_lastLevelValue)
  {
    // No higher threshold exists, so the row shows max, fills the bar and finishes at once.
    if (M_NextLevelValue - M_lastLevelValue <= 0)
    {
      GapNextUnlockVaule.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UnlockEquipeMax");
      UnlockItemSlider.value = 1f;
      CompeleteItemAddCallBack?.Invoke();
      return;
    }

    mAudioService.StopAudio("SFX_ExpUp");
    mAudioService.PlaytAudio("SFX_ExpUp", 1f, false);
    // Records the current threshold pair so the per-frame update and the continuation coroutine
    // can read it.
    TempNextLevelValue = M_NextLevelValue;
    TempLastLevelValue = M_lastLevelValue;
    // Reaching the threshold tweens the gap to 0 and chains to the crossing handler. Otherwise,
    // with before 12, next 20 and current 17, GapVaule goes from 8 to 3 and the row completes.
    if (Playercurrectvalue >= M_NextLevelValue)
    {
      UnlockCount++;
      DOTween.To(() => GapVaule, x => GapVaule = x, 0, upGradeTweenBarTime).SetTarget(this).OnUpdate(TweenGapNextUnlockVauleInTweenGapVauleMode).OnComplete(TweenGapfullComplete);
    }
    else
    {
      var gapvalue = M_NextLevelValue - Playercurrectvalue;
      DOTween.To(() => GapVaule, x => GapVaule = x, gapvalue, upGradeTweenBarTime).SetTarget(this).OnUpdate(TweenGapNextUnlockVauleInTweenGapVauleMode).OnComplete(TweenComplete);
    }
  }

  /// <summary>
  /// Per-frame update of the traveled tween. It turns the shrinking GapVaule back into a value so
  /// the label follows the count.
  /// </summary>
  private void TweenGapNextUnlockVauleInTweenGapVauleMode()
  {
    var NextValue = TempNextLevelValue - GapVaule;
    SetGapNextUnlockVaule(NextValue, TempNextLevelValue);
  }

  /// <summary>
  /// Handles a threshold crossing in the gap mode: effect, badge pop and sounds, then the
  /// continuation. Restarting by name replaces any pending continuation.
  /// </summary>
  private void TweenGapfullComplete()
  {
    GetUnlockTeXiao((GameObject UnlockTexiao) =>
    {
      UnlockTexiao.SetActive(true);
    });
    ShowUnlockCountUILabel();

    mAudioService.StopAudio("SFX_ICON_Unlock");
    mAudioService.PlaytAudio("SFX_ICON_Unlock", 1f, false);

    mAudioService.StopAudio("SFX_GetDiamond");
    mAudioService.PlaytAudio("SFX_GetDiamond", 1f, false);

    mAudioService.StopAudio("SFX_Attack1");
    mAudioService.PlaytAudio("SFX_Attack1", 1f, false);

    const string delayCountineTweenGapVaule = "DelayCountineTweenGapVaule";
    StopCoroutine(delayCountineTweenGapVaule);
    if (transform.gameObject.activeInHierarchy)
    {
      StartCoroutine(delayCountineTweenGapVaule);
    }
  }

  /// <summary>
  /// After 0.5 s, the crossed threshold becomes the lower bound and the next one is fetched.
  /// Crossing 20 with 35 next resets GapVaule to 15. After 0.2 s the countdown restarts, and the
  /// effect is hidden 0.3 s later (0.8 minus 0.5).
  /// </summary>
  private IEnumerator DelayCountineTweenGapVaule()
  {
    const float huifutime = 0.2f;
    const float DelayshowNextValuetime = 0.5f;

    yield return new WaitForSeconds(DelayshowNextValuetime);
    int UnlockIconComplete_NextLevelValue = GetNextValue(m_NewUnlockway, TempNextLevelValue);
    int UnlockIconComplete_LastLevelValue = TempNextLevelValue;
    SetGapNextUnlockVaule(UnlockIconComplete_LastLevelValue, UnlockIconComplete_NextLevelValue);
    GapVaule = UnlockIconComplete_NextLevelValue - UnlockIconComplete_LastLevelValue;

    yield return new WaitForSeconds(huifutime);
    TweenGapVaule(UnlockIconComplete_NextLevelValue, UnlockIconComplete_LastLevelValue);
    yield return new WaitForSeconds(mShowSuoTeXiaoTime - DelayshowNextValuetime);
    GetUnlockTeXiao((GameObject UnlockTexiao) =>
    {
      UnlockTexiao.SetActive(false);
    });
  }

  /// <summary>
  /// The slider path waits longer (1.1 s) than the gap path before tweening.
  /// </summary>
  private IEnumerator DelayTweenUiSliderVaule(int M_NextLevelValue, int M_lastLevelValue)
  {
    mAudioService.PlaytAudio("SFX_ICON_Unlock", 1f, false);
    const float time = 1.1f;
    yield return new WaitForSeconds(time);
    TweenUiSliderVaule(M_NextLevelValue, M_lastLevelValue);
  }

  /// <summary>
  /// Mirrors TweenGapVaule but drives the slider: a full bar on crossing, otherwise the fraction of
  /// the span already reached.
  /// </summary>
  private void TweenUiSliderVaule(int M_NextLevelValue, int M_lastLevelValue)
  {
    if (M_NextLevelValue - M_lastLevelValue <= 0)
    {
      GapNextUnlockVaule.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("UnlockEquipeMax");
      UnlockItemSlider.value = 1f;
      CompeleteItemAddCallBack?.Invoke();
      return;
    }

    mAudioService.StopAudio("SFX_ExpUp");
    mAudioService.PlaytAudio("SFX_ExpUp", 1f, false);

    TempNextLevelValue = M_NextLevelValue;
    TempLastLevelValue = M_lastLevelValue;
    if (Playercurrectvalue >= M_NextLevelValue)
    {
      UnlockCount++;
      DOTween.To(() => UnlockItemSlider.value, x => UnlockItemSlider.value = x, 1, upGradeTweenBarTime).SetTarget(this).OnUpdate(TweenGapNextUnlockVaule).OnComplete(TweenSliderfullComplete);
    }
    else
    {
      float progressvalue;
      if (M_NextLevelValue - M_lastLevelValue > 0)
      {
        progressvalue = (Playercurrectvalue - M_lastLevelValue) / (float)(M_NextLevelValue - M_lastLevelValue);
      }
      else
      {
        progressvalue = 1;
      }
      if (progressvalue > 0)
      {
        DOTween.To(() => UnlockItemSlider.value, x => UnlockItemSlider.value = x, progressvalue, upGradeTweenBarTime).SetTarget(this).OnUpdate(TweenGapNextUnlockVaule).OnComplete(TweenComplete);
      }
      else if (progressvalue == 0)
      {
        // A zero fraction needs no tween, so the bar is set and the row completes directly.
        UnlockItemSlider.value = 0;
        TweenComplete();
      }
    }
  }

  /// <summary>
  /// Maps the slider back to a value: slider 0.5 with last 100 and next 300 gives 200, so the gap
  /// label reads 100 as the bar moves.
  /// </summary>
  private void TweenGapNextUnlockVaule()
  {
    var M_NextLevelValue = Convert.ToInt32(UnlockItemSlider.value * (TempNextLevelValue - TempLastLevelValue) + TempLastLevelValue);
    SetGapNextUnlockVaule(M_NextLevelValue, TempNextLevelValue);
  }
  /// <summary>
  /// Handles a threshold crossing in the slider mode with the same effect, badge and sounds as the
  /// gap mode.
  /// </summary>
  private void TweenSliderfullComplete()
  {
    GetUnlockTeXiao((GameObject UnlockTexiao) =>
    {
      UnlockTexiao.SetActive(true);
    });
    ShowUnlockCountUILabel();

    mAudioService.StopAudio("SFX_ICON_Unlock");
    mAudioService.PlaytAudio("SFX_ICON_Unlock", 1f, false);

    mAudioService.StopAudio("SFX_GetDiamond");
    mAudioService.PlaytAudio("SFX_GetDiamond", 1f, false);

    mAudioService.StopAudio("SFX_Attack1");
    mAudioService.PlaytAudio("SFX_Attack1", 1f, false);

    const string delayCountineTweenUiSliderVaule = "DelayCountineTweenUiSliderVaule";
    StopCoroutine(delayCountineTweenUiSliderVaule);
    StartCoroutine(delayCountineTweenUiSliderVaule);
  }

  /// <summary>
  /// Waits for the whole effect time and hides the effect. It then fetches the next threshold and
  /// redraws an empty bar (current equals last), and after 0.8 s re-enters the slider tween.
  /// </summary>
  private IEnumerator DelayCountineTweenUiSliderVaule()
  {
    const float huifutime = 0.8f;

    yield return new WaitForSeconds(mShowSuoTeXiaoTime);
    GetUnlockTeXiao((GameObject UnlockTexiao) =>
    {
      UnlockTexiao.SetActive(false);
    });
    int UnlockIconComplete_NextLevelValue = GetNextValue(m_NewUnlockway, TempNextLevelValue);
    int UnlockIconComplete_LastLevelValue = TempNextLevelValue;
    SetGapNextUnlockVaule(UnlockIconComplete_LastLevelValue, UnlockIconComplete_NextLevelValue);
    SetUiSliderVaule(UnlockIconComplete_LastLevelValue, UnlockIconComplete_NextLevelValue, UnlockIconComplete_LastLevelValue);
    yield return new WaitForSeconds(huifutime);
    TweenUiSliderVaule(UnlockIconComplete_NextLevelValue, UnlockIconComplete_LastLevelValue);
  }

  /// <summary>
  /// The stored action runs when the row finishes, either from TweenComplete or when no higher
  /// threshold exists.
  /// </summary>
  public void SetCallback(Action callback)
  {
    CompeleteItemAddCallBack = callback;
  }

  /// <summary>
  /// Stops the named continuation and completion coroutines and kills every tween whose target is
  /// this component.
  /// </summary>
  public void StopUnlockItemALLCoroutine()
  {
    StopCoroutine("DelayCountineTweenGapVaule");
    StopCoroutine("HuifuUnlockCountUILabel");
    StopCoroutine("DelayTweenComplete");
    StopCoroutine("DelayCountineTweenUiSliderVaule");
    DOTween.Kill(this);
  }
}
