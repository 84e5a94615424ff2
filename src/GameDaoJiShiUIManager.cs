/*
 * Links the three countdown view models: the big per-second number, the added-time popup and the
 * main countdown. IniteDaojishi sets up the countdown and routes its last-seconds callback to the
 * big number. AddTimes updates the countdown, hides the big number and shows the change popup.
 */
using System;
using UnityEngine;

public class GameDaoJiShiUIManager : MonoBehaviour
{
    [SerializeField]
    private GameBigDaoShuViewModel CurGameBigDaoShuVM;
    [SerializeField]
    private GameDaoJiShiAddTimeViewModel CurGameAddTimeVM;
    [SerializeField]
    private GameDaoJiShiViewModel CurGameDaoJishiVM;

    private void Awake()
    {
        // Activates all three objects on Awake so that their components exist before any call from
        // this manager.
        CurGameBigDaoShuVM.gameObject.SetActive(true);
        CurGameAddTimeVM.gameObject.SetActive(true);
        CurGameDaoJishiVM.gameObject.SetActive(true);
    }

    public void IniteDaojishi(long _LeftTimesHaoMiao, Action _TimeUpDoCallBack = null)
    {
        // Any start time of 999000 ms or more becomes 0 before it reaches the view model.
        if (_LeftTimesHaoMiao >= 999000)
        {
            //长期道具修改倒计时时间
            _LeftTimesHaoMiao = 0;
        }

        CurGameDaoJishiVM.IniteDaoJiShi(_LeftTimesHaoMiao, _TimeUpDoCallBack);

        // The view model calls this each second once 5000 ms or less remain, which drives the big
        // countdown.
        CurGameDaoJishiVM.SetLast5miaoFun(QuanPinDaoJiShiFun);
    }

    public void HideAllTimeInfo()
    {
        CurGameBigDaoShuVM.HideView();
        CurGameAddTimeVM.HideView();
        CurGameDaoJishiVM.HideView();
        CurGameBigDaoShuVM.HideView();
    }


    /// <summary>
    /// 只播放倒计时的彩蛋效果不执行超时方法
    /// </summary>
    public void ShowDaoJiShiUI()
    {
        CurGameDaoJishiVM.StartDaoJiShi();
    }

    public void SetDaoJishiPuase(bool isPause)
    {
        CurGameDaoJishiVM.SetDaoJiShiIsPause(isPause);
    }





    public void AddTimes(long haomiao)
    {
        CurGameDaoJishiVM.AddDaoJishi(haomiao);

        // The big number hides right away, because added time may lift the countdown out of its
        // last seconds.
        CurGameBigDaoShuVM.HideView();
        CurGameAddTimeVM.AddDaoJiShiTimes(haomiao);

    }

    public long GetLeftTimesHaoMiao()
    {
        return CurGameDaoJishiVM.GetCurDaoJiShiLeftHaoMiao();
    }

    public string GetDaoJiShiLabText()
    {
        return CurGameDaoJishiVM.GetDaoJiShiLabText();
    }

    /// <summary>
    /// Value is the whole-second count sent by the countdown view model's final-seconds coroutine.
    /// </summary>
    private void QuanPinDaoJiShiFun(int Value)
    {
        CurGameBigDaoShuVM.ShowDaoShu(Value);
    }
}
