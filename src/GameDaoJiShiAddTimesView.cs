/*
 * Shows a popup when time is added to or taken from the countdown. It turns milliseconds into
 * minute and second text, puts the text on the add label with "+" or on the reduce label, and
 * starts a coroutine that shows the view. After one second the coroutine plays a sound for a gain.
 * The view hides when the "TimePlusAni" animation event fires.
 */
using BrireRel;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class GameDaoJiShiAddTimesView : ViewBase
{ 
    #region MonoBehaviour


    [SerializeField]
    private UILabel labAddTimes;
    [SerializeField]
    private UILabel labReduceTimes;

    [SerializeField]
    private AnimationEventControl addTimeAnimationEvent;

    private Coroutine _delayHideAddVie;

    string TimeInfo;

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    #endregion


    /// <summary>
    /// 设置文言
    /// </summary>
    /// <param name="AddTimes"></param>
    private void SetAddTimeLab(long AddTimes)
    {
        // Integer division drops the leftover milliseconds. 1500 becomes 1, and -90000 becomes
        // -90, which is not over 60, so it shows as "-90S".
        int LeftSecond = (int)(AddTimes / 1000);
        // The test is strictly greater than 60, so 60 shows "60S". 125 shows "2M5S" and 120 shows
        // "2M".
        if (LeftSecond > 60)
        {
            int fen = LeftSecond / 60;
            LeftSecond = LeftSecond % 60;

            if (LeftSecond > 0)
            {
                TimeInfo = string.Format("{0}M{1}S", fen, LeftSecond);

            }
            else
            {
                TimeInfo = string.Format("{0}M", fen);
            }
        }
        else
        {
            TimeInfo = string.Format("{0}S", LeftSecond);
        }


        // Zero counts as a gain and shows "+0S" on the add label.
        if (AddTimes >= 0)
        {
            labAddTimes.SetTextEx("+" + TimeInfo);
        }
        else
        {
            labReduceTimes.SetTextEx(TimeInfo);
        }

    }
    private void SetLastFramAnimaitonFenShuMoveEvent(System.Action FinishCallBack)
    {

        addTimeAnimationEvent.IniteAnimaitonEvent(FinishCallBack, "TimePlusAni", -1f, false);

    }



    public void ShowAddTimes(long AddTimes)
    {
        SetAddTimeLab(AddTimes);
        labAddTimes.gameObject.SetActive(AddTimes >= 0);
        labReduceTimes.gameObject.SetActive(AddTimes < 0);
        // Stopping the earlier coroutine means a new change restarts the sequence instead of
        // running beside the old one.
        if (_delayHideAddVie != null)
        {
            StopCoroutine(_delayHideAddVie);
        }
        // Only a strictly positive change plays the sound, so zero shows silently.
        _delayHideAddVie = StartCoroutine(StarShowAddTimes(AddTimes > 0));

    }

    private IEnumerator StarShowAddTimes(bool needYinXiao)
    {

        // The hide callback is registered before DoShow, so the clip's event finds it.
        SetLastFramAnimaitonFenShuMoveEvent(HideAddTimes);
        DoShow();
        yield return new WaitForSeconds(1);

        if (needYinXiao)
        {
            //播放+1声效
            mAudioService.PlayYinXiao("TimePlus", 1f);
        }
    }


    public void HideAddTimes()
    {
        DoHide();
    }
}
