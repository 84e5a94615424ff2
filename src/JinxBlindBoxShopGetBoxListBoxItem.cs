/*
 * Drives one box on the blind-box opening page. InitItem creates a TurnBoxItemUIView child or
 * reuses the existing one, wires its click to ClickShowBox and resets the open flags. ClickShowBox
 * reports the opening to the owner through the stored callback, plays the open animation and
 * sound, and disables the collider so the box opens once. StarShake lets the owner chain a
 * teardown step: opened boxes report completion at once, and unopened ones shake first.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using BrireRel;

/// <summary>
/// 开启页面道具类
/// </summary>
public class JinxBlindBoxShopGetBoxListBoxItem : MonoBehaviour
{
    [SerializeField]
    private UILabel labCount;//数量文本
    [HideInInspector] 
    public bool IsOpen = false;//是否正在播放开启动画
    [HideInInspector]
    public bool IsOpenningAll = false;//是否全部开启
    private Action OpenBoxFunc;//开启回调
    private TurnBoxItemUIView mBoxItem;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    
    public void InitItem(string BoxName, Action OpenBoxCallBack, bool IsSpecialBox = false)//初始化物品
    {
        if (mBoxItem == null) //若还未初始化 则创建宝箱模型
        {
            // The box model is created only on the first call; later calls re-initialise the same
            // child with the new box name.
            transform.AddChildEx<TurnBoxItemUIView>("PrimitiveObjects/BigEvent/ManghePre/Turnbox", obj =>
            {
                mBoxItem = obj;
                mBoxItem.Init(BoxName, ClickShowBox);
                mBoxItem.EnableCollider(true);
            });
        }
        else
        {
            mBoxItem.Init(BoxName, ClickShowBox);
            //重置状态
            mBoxItem.EnableCollider(true);
        }
        // The callback and both flags are reset on every call, so a reused item starts closed and
        // in single-open mode.
        OpenBoxFunc = OpenBoxCallBack;
        IsOpen = false;
        IsOpenningAll = false;
        //若为一键特殊宝箱 则模拟点击打开
        if (IsSpecialBox)
        {
            ClickShowBox();
        }
    }
    
    public void SetLabCount(int count)//设置宝箱数量
    {
        labCount.SetTextEx(count);
    }
    
    public void ClickShowBox()//点击开启宝箱
    {
        // IsOpen guards against a second open from another click or from the open-all path.
        if (!IsOpen) //宝箱未被开启
        {
            OpenBoxFunc?.Invoke();//开启回调
            // Open-all mode uses the longer 1.5 duration, and a single click uses 1.2.
            mBoxItem.PlayOpenAnimation(IsOpenningAll ? 1.5f : 1.2f);//播放宝箱开启动画
            IsOpen = true;
            
            mAudioService.PlayYinXiao("SFX_BoxOpen_Fever",1f);
            mAudioService.PlayYinXiao("SFX_BoxOpen_Fever",1f);
            //防止加速开启状态下, 宝箱开启音频重叠播放
            mBoxItem.EnableCollider(false);
            
        }
    }
    //播放销毁动画
    public void StarShake(Action CompleteCallBack)
    {
        // Already opened boxes skip the shake and move straight to the next teardown step.
        if (IsOpen) //若已开启
        {
            CompleteCallBack?.Invoke();//进入下一钟销毁动画
        }
        else //若未开启
        {
            mBoxItem.ShakeBox(() =>
            {
                CompleteCallBack?.Invoke();//进入下一钟销毁动画
            });
        }
    }
}
