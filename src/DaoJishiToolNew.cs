/*
 * Drives a milliseconds countdown shown on a UILabel as seconds:milliseconds. StartRefreshDaoJiShi
 * adds time and stores a callback. Each unpaused frame, Update draws the remaining time and
 * subtracts the frame's delta. Once the remainder is zero or below, it shows 00:000 and fires the
 * callback a single time. From 5 seconds left it enables the tween effect and starts a coroutine
 * that plays the voice clips counting down. SetisPause freezes both Update and that coroutine
 * between clips, and OnDisable clears the remaining time.
 */
using System;
using System.Collections;
using PreviewLabs;
using UnityEngine;
public class DaoJishiToolNew : MonoBehaviour
{
    [SerializeField]
    UILabel LabLeftTime;
    [SerializeField]
    TweenColor Last5texiao;
    [SerializeField]
    UISprite SprDaojishiBg;
    /// <summary>
    /// Set false on enable and true on disable, but every unpaused frame Update overwrites it from
    /// whether time remains.
    /// </summary>
    public bool isClosed = true;
    System.Action TimeUpDoCallBack = null;
    /// <summary>
    /// Remaining milliseconds. Update can drive it below zero by up to one frame's delta before the
    /// next frame treats it as finished.
    /// </summary>
    long LeftTimesHaoMiao = 0;
    bool isPause = false;
     /// <summary>
     /// True once the voice coroutine has started. It stops GetTimeinForm from starting another one
     /// every frame, and reaching zero or calling PlusDaojishiTime clears it.
     /// </summary>
     public bool isShowVo=false;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
     Hashtable datatimes = new Hashtable();
    string _timeinfo = "";
    string stringSecond = "";
    string stringhaomiao = "";
    int ShowintSecond;
    int Showinthaomiao;
    int leftSecond;
    int QuanPinDaojishitime = 0;
    void Start()
    {
        if (LabLeftTime == null)
        {
            LabLeftTime = gameObject.transform.GetComponent<UILabel>();
        }
        // Starts disabled so the effect only runs once GetTimeinForm sees 5 seconds or less.
        Last5texiao.enabled = false;
        SprDaojishiBg.color = Color.red;
    }
    void OnEnable()
    {
        if (LabLeftTime == null)
        {
            LabLeftTime = gameObject.transform.GetComponent<UILabel>();
        }
        isClosed = false;
    }
    void Update()
    {
        if (isPause)
        {
            return;
        }
        if (LeftTimesHaoMiao > 0)
        {
            isClosed = false;
        }
        else
        {
            isClosed = true;
        }
        if (isClosed)
        {
            ShowintSecond = 0;
            Showinthaomiao = 0;
            stringSecond = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", ShowintSecond);
            stringhaomiao = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D3}", Showinthaomiao);
            LabLeftTime.text = stringSecond + ":" + stringhaomiao;
            isShowVo = false;
            if (TimeUpDoCallBack != null)
            {
                // The callback is copied and cleared before it is invoked, so it fires once even
                // though this branch runs every frame. A callback that starts a new countdown
                // therefore keeps its newly stored callback.
                System.Action callBack = TimeUpDoCallBack;
                TimeUpDoCallBack = null;
                callBack();
            }
        }
        else
        {
            // Formatted before the decrement, so the label shows the value at the start of the
            // frame.
            LabLeftTime.text = GetTimeinForm(LeftTimesHaoMiao);
            LabLeftTime.gameObject.SetActive(true);
            // For example, a frame with deltaTime 0.016 removes 16 ms.
            LeftTimesHaoMiao -= (long)(Time.deltaTime * 1000);
        }
    }
    /// <summary>
    /// start dao jishi time 
    /// </summary>
    /// <param name="_LeftTimesHaoMiao"></param>
    /// <param name="_TimeUpDoCallBack"></param>
    public void StartRefreshDaoJiShi(long _LeftTimesHaoMiao, System.Action _TimeUpDoCallBack = null)
    {
        // Adds to any time still left instead of replacing it, and replaces any previously stored
        // callback.
        LeftTimesHaoMiao += _LeftTimesHaoMiao;
        TimeUpDoCallBack = _TimeUpDoCallBack;
        if (LabLeftTime != null)
        { LabLeftTime.text = GetTimeinForm(LeftTimesHaoMiao); }
    }
    /// <summary>
    ///  1s 1000haomiao
    /// </summary>
    /// <param name="haomiao"></param>
    /// <returns></returns>
    private string GetTimeinForm(long haomiao)
    {
        // For example, 15483 gives 15 seconds and 483 ms.
        leftSecond = (int)haomiao / 1000;//15
        ShowintSecond = leftSecond;
        Showinthaomiao = (int)(haomiao % 1000);//483
        // A negative input gives a negative remainder, which is shown as 000.
        if (Showinthaomiao < 0)
        {
            Showinthaomiao = 0;
        }
        // Integer division makes this true from 5.999 s downward.
        if (leftSecond <= 5)//只有0-5时显示倒计时纹理
        {
            if (!isShowVo)
            {
                StartCoroutine("StartVODaojishi");
            }
            Last5texiao.enabled = true;
        }
        else
        {
            Last5texiao.enabled = false;
            SprDaojishiBg.color = Color.red;
        }
        if (leftSecond >= 99)
        {
            stringSecond = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D3}", leftSecond);
        }
        else
        {
            stringSecond = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D2}", leftSecond);
        }
        stringhaomiao = string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0:D3}", Showinthaomiao);
        _timeinfo = stringSecond + ":" + stringhaomiao;
        return _timeinfo;
    }

    /// <summary>
    /// plus the left time not set
    /// </summary>
    /// <param name="_LeftTimesHaoMiao"></param>
    public void PlusDaojishiTime(long _LeftTimesHaoMiao)
    {
        // A negative argument subtracts time. The result is clamped at zero so the next Update
        // finishes the countdown.
        LeftTimesHaoMiao += _LeftTimesHaoMiao;
        if (LeftTimesHaoMiao < 0)
        {
            LeftTimesHaoMiao = 0;
        }
        isShowVo = false;
        // Stopping by name matches the string-based StartCoroutine call, so a later drop to 5
        // seconds can restart the voice.
        StopCoroutine("StartVODaojishi");
    }
    /// <summary>
    /// time out countdown
    /// </summary>
    private IEnumerator StartVODaojishi()
    {
        isShowVo = true;
        int Max = 5;
        // Plays TimeVo5 down to TimeVo0, one per second plus any paused time, and breaks after
        // TimeVo0 without waiting.
        for (int i = 0; i < 6; i++)
        {
            mAudioService.PlaytAudio("TimeVo" + (Max - i).ToString(), 1f, false);
            QuanPinDaojishitime = Max - i;
            if (QuanPinDaojishitime == 0)
            {
                break;
            }
            yield return new WaitForSeconds(1f);
            yield return new WaitWhile(() => isPause);
        }
    }

    public void SetisPause(bool PisPause)
    {
        isPause = PisPause;
    }
    public long GetLeftTimesHaoMiao()
    {
        return LeftTimesHaoMiao;
    }
    void OnDisable()
    {
        LeftTimesHaoMiao = 0;
        isClosed = true;
    }
}
