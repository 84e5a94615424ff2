/*
 * Runs the countdown for one buff icon and pushes the remaining time into its view. OnInite binds
 * three properties to the view's label, slider and visibility setters. Update counts CurLeftTime
 * down on each unpaused frame and calls AutoRefreshData to feed those properties. IniteBuffICON
 * adds time to whatever the icon already has. KillBuffICONEnd stops the countdown, hides the icon
 * and runs both callbacks.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(GameBuffICONView))]
public class GameBuffICONViewModel : ViewModeBase<GameBuffICONView>
{
    private BindableProperty<float> DaoJiShiLabValue = new BindableProperty<float>(true, 0);
    private BindableProperty<float> DaoJiShiSliderValue = new BindableProperty<float>(true, 0);
    private BindableProperty<bool> isShowDaoJiShi = new BindableProperty<bool>(false, false);


    private BuffType CurBuffType;
    private Action<BuffType> Call4Complate;
    private Action TimeEndDO;


    private float TotalTime = 0;

    private float CurLeftTime = 0;
    private bool isStartDaoJishi = false;
    private bool isShowDaoJiShiPartical = false;

    private bool isShowDaoJiShiVale = true;
    /// <summary>
    /// While the shared BuffManager reports a pause, Update returns early and the countdown
    /// freezes.
    /// </summary>
    private bool isPause => SingleTon<BuffManager>.ShareSingleTon.GetBuffisPause();

    private AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }


    public override void AutoRefreshData()
    {
        DaoJiShiLabValue.Value = CurLeftTime;
        // Slider fill is the share of total time still left: 3 s left of 12 s gives 0.25.
        DaoJiShiSliderValue.Value = (CurLeftTime) / TotalTime;

        isShowDaoJiShi.Value = isShowDaoJiShiVale;
    }

    protected override void OnInite()
    {
        HideView();
        DaoJiShiLabValue.AddEvent(mUIView.SetChiXuShiJian);
        DaoJiShiSliderValue.AddEvent(mUIView.SetDaoJiShiSliderValue);
        isShowDaoJiShi.AddEvent(mUIView.ShowDaojiShi);
    }


    protected override void OnRest()
    {
    }

    private void Update()
    {
        if (isPause) return;
        if (isStartDaoJishi)
        {
            // Once time has been clamped to 0, the icon ends on the following frame. The label and
            // slider therefore get one refresh at 0 first.
            if (CurLeftTime == 0)
            {
                KillBuffICONEnd();
            }
            else
            {
                CurLeftTime -= Time.deltaTime;
                if (CurLeftTime < 0.0f)
                {
                    CurLeftTime = 0.0f;
                }
                else if (!isShowDaoJiShiPartical && CurLeftTime >= 3 && CurLeftTime < 4)
                {
                    mAudioService.PlaytAudio("SFX_IngameTool_CountDown",1,false);
                    isShowDaoJiShiPartical = true;
                }

                AutoRefreshData();                
            }

            if (JinxHideUI.ISHideUi)
            {
                HideView();
            }
        }
    }


    /// <summary>
    /// 初始化Buff
    /// </summary>
    /// <param name="buffType"></param>
    /// <param name="PTotleTime"></param>
    /// <param name="funcComplate"></param>
    public void IniteBuffICON(BuffType buffType, float PTotleTime, Action<BuffType> funcComplate, Action PTimeEndDO)
    {
        CurBuffType = buffType;

        // Time accumulates. With 2 s left from an earlier 10 s buff, adding 5 s gives CurLeftTime
        // 7 and TotalTime 15.
        TotalTime += PTotleTime;
        CurLeftTime += PTotleTime;
        Call4Complate = funcComplate;
        TimeEndDO = PTimeEndDO;

        isShowDaoJiShiPartical = false;

        //根据是否有无限时长展示倒计时
        isShowDaoJiShiVale = (PTotleTime > 0);

        var tempInfo = SingleTon<BuffDataService>.ShareSingleTon.GetBuffGoodInfo(buffType);
        mUIView.SetBuffTypeICON(tempInfo.spriteName, tempInfo.AtlasType);
        ShowView(true);

        // With no positive total, no countdown runs. The icon then stays until KillBuffICONEnd is
        // called from outside.
        isStartDaoJishi = TotalTime > 0;

        if (JinxHideUI.ISHideUi)
        {
            HideView();
        }
    }

    public void KillBuffICONEnd()
    {
        isStartDaoJishi = false;
        TotalTime = 0;
        CurLeftTime = -1;
        
        mAudioService.StopAudio("SFX_IngameTool_CountDown");
        mAudioService.PlaytAudio("SFX_IngameTool_Disappear",1,false);

        HideView();
        // Call4Complate runs first; from the manager it removes the icon from the dictionary and
        // returns it to the pool. TimeEndDO runs after it.
        Call4Complate?.Invoke(CurBuffType);
        TimeEndDO?.Invoke();
    }
}
