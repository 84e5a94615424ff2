/*
 * Shows the ShengChanBi count waiting to be collected as an animated "current/max" label, plus a
 * "+N" pop-up with a coin sound and an overflow marker. SetShengChanBiWaitGetCount tweens the
 * number from CurValue to the new count over 0.3 seconds. It writes into the max-state label once
 * the count reaches the cap and into the normal label otherwise. CurValue changes only when a
 * tween completes, so the next tween starts from the last value that was reached.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangShengChanBiCountView : ViewBase
{
   [SerializeField]
   private UILabel _labCurTotleDuiHuanBiCount;
   [SerializeField]
   private UILabel _LabCurAddCount;

   [SerializeField]
   private UILabel _LabCurMaxStateTotleDuiHuanBiCount;
   [SerializeField]
   private GameObject _gobjCurAddCountParent;

   [SerializeField]
   private GameObject _gobjMaxStateLabTotlDuiHuanParent;
   
   [SerializeField]
   private GameObject _gobjNorMalStateLabTotlDuiHuanParent;

   [SerializeField]
   private GameObject _labCurAddCountisYiChu;
   
   
    private int CurValue;

    private int TargetValue;
    
    private Tweener  tweenValue;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public void SetShengChanBiWaitGetCount(int CurCount,int MaxConut)
    {
	    TargetValue = CurCount;
	    var time = 0.3f;
	    if (CurCount == 0)
	    {
		    time = 0.3f;
	    }
	    
	    // Any running tween is first killed with completion, so only one tween writes a label at a
	    // time.
	    if (tweenValue != null)
	    {
		    tweenValue.Kill(true);
		    tweenValue = null;
	    }

		
	    // At or above the cap, the max-state parent replaces the normal one: 50 of a max of 50
	    // uses the max-state label, while 49 uses the normal one.
	    if (CurCount >= MaxConut)
	    {
		    _gobjMaxStateLabTotlDuiHuanParent.SetActive(true);
		    _gobjNorMalStateLabTotlDuiHuanParent.SetActive(false);
		    tweenValue = DOTween.To(() => { return CurValue; }, x => { _LabCurMaxStateTotleDuiHuanBiCount.SetTextEx($"{x}/{MaxConut}"); }, TargetValue, time).OnComplete(() =>
		    {
			    // Stores the reached value as the starting point for the next call.
			    CurValue = TargetValue;
			    tweenValue.Kill(false);
			    tweenValue = null;
		    });
	    }
	    else
	    {
		    _gobjMaxStateLabTotlDuiHuanParent.SetActive(false);
		    _gobjNorMalStateLabTotlDuiHuanParent.SetActive(true);
		    tweenValue = DOTween.To(() => { return CurValue; }, x => { _labCurTotleDuiHuanBiCount.SetTextEx($"{x}/{MaxConut}"); }, TargetValue, time).OnComplete(() =>
		    {
			    CurValue = TargetValue;
			    tweenValue.Kill(false);
			    tweenValue = null;
		    });
	    }
    }

    public void ShowAddCount(int AddCount)
    {
	    _LabCurAddCount.SetTextEx($"+{AddCount}");
	    // Switching the parent off and then on restarts whatever runs when it is activated, each
	    // time a new amount arrives.
	    _gobjCurAddCountParent.SetActive(false);
	    _gobjCurAddCountParent.SetActive(true);
	    mAudioService.PlayYinXiao("SFX_Enemy_Coin");

    }

    public void HideAddCount()
    {
        _gobjCurAddCountParent.SetActive(false); 
    }

    public void ShowYiChuLab()
    {
	    _labCurAddCountisYiChu.SetActive(true);
    }

    public void HideYiChuLab()
    {
	    _labCurAddCountisYiChu.SetActive(false);
    }
}
