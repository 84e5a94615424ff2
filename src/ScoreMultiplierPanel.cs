/*
 * Shows a popup that counts a "+N" label up from 0 to a given value, with one of three icons
 * picked by a code, and holds button input until the count ends. ShowPopup freezes all MyButton
 * input, disables the confirm button, resets the bound value and shows the window. It then starts
 * a coroutine that waits 0.3 s and tweens the value over 0.15 s. Each change is pushed to the
 * label through SetScoreMultiple, and when the tween completes input is released again. Confirming
 * hides the window, runs the stored callback and then plays a timed run of four sounds before
 * clearing the chest-open flag that ShowPopup set.
 */
using System;
using System.Collections;
using DG.Tweening;
using BrireRel;
using UnityEngine;

/// <summary>
/// 无尽鸟蛋界面
/// </summary>
public class ScoreMultiplierPanel : MonoBehaviour
{
    /// <summary>
    /// Awake falls back to the first child when this is not assigned in the inspector.
    /// </summary>
    [SerializeField] private GameObject gobjContainer;
    [SerializeField] private GameObject GobjWeaponMutiplier;
    [SerializeField] private GameObject GobjSuitMutplier;
    [SerializeField] private GameObject GobjRoleMutplier; 
    [SerializeField] private MyButton CofirmBth;
    [SerializeField] private UILabel labMutiplier;
    //飘字
    private BindableProperty<int> tweentScoreMultiple = new BindableProperty<int>(true, 0);
    /// <summary>
    /// Seconds to wait after the window opens before the count starts.
    /// </summary>
    private float delayTweenScoreMultiple = 0.3f;
    /// <summary>
    /// Length of the count tween, in seconds.
    /// </summary>
    private float tweenScoreMultipleTime = 0.15f;

    /// <summary>
    /// Value the tween ends on, set by ShowPopup.
    /// </summary>
    private int endScoreMultiple;
    
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }
    /// <summary>
    /// Callback stored by ShowPopup and invoked when confirm is clicked.
    /// </summary>
    private Action comfirmButtonClicle;

    private void Awake()
    {
        if (!gobjContainer)
        {
            gobjContainer = transform.GetChild(0).gameObject;
        }

        if (!labMutiplier)
        {
            // This fallback reads from gobjContainer, so the container must be resolved first.
            labMutiplier = gobjContainer.transform.GetChild(0).GetComponent<UILabel>();
        }

        // The panel starts hidden and only appears through ShowPopup.
        ShowWindow(false);
        // Subscribes the label to every change of the bound value, so the tween drives the shown
        // number.
        tweentScoreMultiple.AddEvent(SetScoreMultiple, -1, true);
    }
    /// <summary>
    /// Sounds play at about 0, 0.4, 1.0 and 1.6 s cumulative, and the chest-open flag is cleared
    /// only after the last one.
    /// </summary>
    private IEnumerator comfirmaudioDelayPLay()
    {
        yield return new WaitForSeconds(0);
        mAudioService.PlayYinXiao("SFX_IngameTool_Get", 1);
        yield return new WaitForSeconds(0.4f);
        mAudioService.PlayYinXiao("SFX_IngameTool_Disappear", 1);
        yield return new WaitForSeconds(0.6f);
        mAudioService.PlayYinXiao("SFX_Case_Attack", 1);
        yield return new WaitForSeconds(0.6f);
        mAudioService.PlayYinXiao("SFX_Weapon_MAX", 1);
        AlneNorADManager.SetisOpenChest(false);
    }
    private void ComfirmClicle()
    {
        ShowWindow(false);
        // The sounds and the flag reset run only when a callback was given.
        if (comfirmButtonClicle != null)
        {
            comfirmButtonClicle();
            StartCoroutine("comfirmaudioDelayPLay");
        }
    }


    /// <summary>
    /// 播放茧加分动画
    /// </summary>
    public void ShowPopup(int up, Action callBack, int where)
    {
        // Input stays blocked until TweenScoreMultipleComplete, so the popup cannot be confirmed
        // partway through the count.
        MyButton.isFreeze = true;
        AlneNorADManager.SetisOpenChest(true);
        CofirmBth.enabled = false;
        comfirmButtonClicle = callBack;
        // Reset before showing, so the label starts at "+0" and not at the last value shown.
        tweentScoreMultiple.Value = 0;
        endScoreMultiple = up;
        ShowWindow(true);
        // where picks the icon: 0 role, 1 weapon, 2 suit; any other value hides all three.
        GobjWeaponMutiplier.SetActiveEx(where == 1);
        GobjSuitMutplier.SetActiveEx(where == 2);
        GobjRoleMutplier.SetActiveEx(where == 0);
        StartCoroutine(StartTweenScoreMultiple());
        
    }

    private IEnumerator StartTweenScoreMultiple()
    {
        yield return new WaitForSeconds(delayTweenScoreMultiple);
        // For up = 5, after 0.3 s the value climbs to 5 over 0.15 s and the label ends on "+5".
        tweentScoreMultiple.TweenValue(endScoreMultiple, tweenScoreMultipleTime).OnComplete(TweenScoreMultipleComplete);
    }

    private void SetScoreMultiple(int value)
    {
        labMutiplier.SetTextEx("+" + value.ToStringEX());
    }

    private void ShowWindow(bool show)
    {
        gobjContainer.SetActive(show);
    }
    private void TweenScoreMultipleComplete()
    {
       MyButton.isFreeze = false;
        CofirmBth.enabled = true;
    }
}
