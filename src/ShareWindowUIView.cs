/*
 * ShareWindowUIView is a ViewBase exposing the share window's widgets: a shown texture and a share
 * texture shown one at a time, a gift object versus a countdown, the reward count, the
 * accumulated-days label with its button and red point, and an intro animation. On initialize it
 * widens the shown texture when the screen ratio from IpxConfigData exceeds the default.
 */
using System;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class ShareWindowUIView : ViewBase
{
    [SerializeField]
    private UITexture showTexture;
    [SerializeField]
    private UITexture shareTexture;
    [SerializeField]
    private GameObject gobjShowTexture;
    [SerializeField]
    private GameObject gobjShareTexture;
    [SerializeField]
    private GameObject gobjShareGift;
    [SerializeField]
    private UILabel labShareRewardCount;
    [SerializeField]
    private DaoJishiTool daoJiShiTool;
    [SerializeField]
    private GameObject gobjDaoJiShi;
    // 累计分享奖励
    [SerializeField]
    private GameObject gobjLeiJiShareRewardBtn;
    [SerializeField]
    private GameObject gobjLeiJiShareRewardRedPoint;
    [SerializeField]
    private UILabel labShareLeiJiDays;
    [SerializeField]
    private Animator curShowAnimator;
    
    protected override void DoInitialize()
    {
        IniteShiPei();
    }

    public void IniteShiPei()
    {
        int sourceKuan = showTexture.width;
        // bi = MoRenGao * ScreenKuanGaoBi / MoRenKuan in float; only bi above 1 changes the width,
        // e.g. width 600 and bi 1.2 give 720, while bi 0.9 leaves 600, so the width only ever
        // grows.
        float bi = (IpxConfigData.MoRenGao * IpxConfigData.ScreenKuanGaoBi * 1.0f / IpxConfigData.MoRenKuan);
        
        // 超长屏幕的需要一些特殊配置
        if( bi > 1 )
        {
            int newKuan = (int)(sourceKuan * bi);
            showTexture.width = newKuan;
        }
    }

    public void SetShowTexture2D(Texture2D texture2D)
    {
        showTexture.mainTexture = texture2D;
    }

    public void SetShareTexture2D(Texture2D texture2D)
    {
        shareTexture.mainTexture = texture2D;
    }

    public void ShowShareTexture(bool show)
    {
        // The two texture objects are always set opposite to each other.
        gobjShareTexture.SetActiveEx(show);
        gobjShowTexture.SetActiveEx(!show);
    }
    public void ShowGobjShareGift(bool show)
    {
        gobjShareGift.SetActiveEx(show);
        // Likewise the gift object and the countdown are shown exclusively.
        gobjDaoJiShi.SetActiveEx(!show);
    }

    public void SetShareRewardCount(int count)
    {   
        labShareRewardCount.SetTextEx(count);
    }

    public void SetDaoJiShi(Action onFinishDaoJiShi)
    {
        // The countdown is optional; without it no timer starts and onFinishDaoJiShi is not
        // registered.
        if( daoJiShiTool != null )
        {
            daoJiShiTool.enabled = true;
            daoJiShiTool.StartRefreshDaoJiShi(
                JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDate(),
                onFinishDaoJiShi);
            daoJiShiTool.gameObject.SetActive(true);
        }
    }

    public void SetShareDays(string Value)
    {
        labShareLeiJiDays.SetTextEx(Value);
    }
    
    public void ShowLeiJiShareRewardBtn(bool isShow)
    {
        gobjLeiJiShareRewardBtn.SetActive(isShow);   
    }
    public void ShowLeiJiShareRewardRedPoint(bool isShow)
    {
        gobjLeiJiShareRewardRedPoint.SetActive(isShow);
    }

    public void ShowAnimation()
    {
        // Playing at normalized time 0 on layer 0 restarts JieTuAnima from its start even when it
        // is already playing.
        curShowAnimator.Play("JieTuAnima", 0, 0);
    }
}
