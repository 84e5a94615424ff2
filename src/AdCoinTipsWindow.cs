/*
 * Credits a random coin reward as soon as the window is shown and displays the amount, then plays
 * a coin-flight exit animation before closing. The exit runs as a chain of DOTween callbacks:
 * playExit moves, spins and shrinks the coin, playExitPart2 and playExitPart3 make it pulse, and
 * AnimationClose closes the window. playExit hides the labels, tips and coin children and turns
 * off the Animator so the tweens can drive the transforms. AnimationClose turns everything back on
 * so the next show starts from the animated layout. The coins are granted in ShowWindow, so the
 * animation is only visual.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;
using BrireRel;

public class AdCoinTipsWindow : WindowManagerBase
{
    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    
    [SerializeField]
    private UILabel LabCoinCount;
    
    [SerializeField]
    private GameObject GobjGOShopBth;
    
    [SerializeField] 
    private Transform CoinSicon;
    
    [SerializeField] 
    private GameObject realCoin;
    
    [SerializeField] 
    private GameObject Tips;
    [SerializeField] 
    private GameObject NoADtips;
    
    [SerializeField] 
    private Animator curAnimator;
    
    private bool isInited = false;

    private Vector3 CoinSiconPos;
    
    /// <summary>
    /// Hides the shop button each time the window opens; the isInited guard would skip this once
    /// the flag is true.
    /// </summary>
    private void InitWindow()
    {
        if (isInited)
            return;
        
        GobjGOShopBth.SetActive(false);
        
    }

    public override void ShowWindow(Action onCloseWindow, params object[] args)
    {
        base.ShowWindow(onCloseWindow, args);
        InitWindow();

        // Draws a base value from 16 to 27, because Random.Range with int arguments excludes the
        // maximum. It multiplies by the default character's level and adds 9 when the product ends
        // in 0. For example, 20 at level 1 gives 20, which becomes 29, and 25 at level 2 gives 50,
        // which becomes 59.
        static int GetRadomFei10()
        {
            int curAdCoinCount = UnityEngine.Random.Range(16, 28);
            var instance = JinxServiceFactory.SharedJinxServiceFactory();
            curAdCoinCount *= instance.GetJinxRoleService().GetDefaultCharacter().level;
            if (curAdCoinCount % 10 == 0)
                curAdCoinCount += 9;
            return curAdCoinCount;
        }
        
        int curAdCoinCount = GetRadomFei10();
        LabCoinCount.text = curAdCoinCount.ToString();
        // The coins are credited here, before any exit animation. The amount passes through
        // FaLaoHuHang.JiaFaLao, and the call also passes this window's name and method as context.
        JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().JiaJinB(FaLaoHuHang.JiaFaLao(curAdCoinCount), "AdCoinTipsWindow", "ShowWindow");
    }
    

    void RefreshCoin()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_REFRESH_HOME_ASSET);
        mAudioService.PlaytAudio("SFX_Buy_Succeed", 1, false);

    }

    void playExit()
    {
        // The flight target is the coin icon's world position. Without an icon it falls back to
        // the coin's own position, so the x/y movement below becomes a no-op.
        CoinSiconPos = CoinSicon != null ? CoinSicon.position : realCoin.transform.position;
        // The Animator would overwrite the transforms every frame, so it is turned off before the
        // tweens start and turned back on in AnimationClose.
        curAnimator.enabled = false;
        LabCoinCount.SetActiveEx(false);
        Tips.SetActive(false);
        NoADtips.SetActive(false);
        GobjGOShopBth.SetActive(false);
        realCoin.transform.GetChild(2).gameObject.SetActive(false);
        realCoin.transform.GetChild(3).gameObject.SetActive(false);
        realCoin.transform.localScale = Vector3.one;
        realCoin.transform.GetChild(0).eulerAngles = new Vector3(-90f, 0, 0);
        // Resets the coin to a fixed start pose (unit scale, -90° tilt, fixed local position) so
        // every exit flight begins from the same place.
        realCoin.transform.localPosition = new Vector3(0, 78, 643);
        mAudioService.PlaytAudio("SFX_IngameTool_Disappear", 1, false);


        // Moves the coin to the icon's x/y but keeps the window's own z depth.
        DOTween.To(() => realCoin.transform.position,
            x => realCoin.transform.position = x,
            new Vector3(CoinSiconPos.x, CoinSiconPos.y,transform.position.z),
            0.5f);

        DOTween.To(()=> realCoin.transform.GetChild(0).eulerAngles,
            x => realCoin.transform.GetChild(0).eulerAngles = x,
            new Vector3(realCoin.transform.GetChild(0).eulerAngles.x, 720, 0),
            0.5f);
        // All three tweens last 0.5s, so only the scale tween carries the OnComplete that
        // continues the chain. The coin shrinks to 0.3.
        DOTween.To(()=>realCoin.transform.localScale,
            x =>
            {
                realCoin.transform.localScale = x;
            },Vector3.one *0.3f, 0.5f)
            .OnComplete(playExitPart2);
        
    
    }
    
    
    void playExitPart2()
    {


        // First half of a 0.2s pulse, growing 0.3 to 0.4. The whole exit takes 0.5 + 0.1 + 0.1 =
        // 0.7s.
        DOTween.To(()=>realCoin.transform.localScale,
            x =>
            {
                realCoin.transform.localScale = x;
            },Vector3.one * 0.4f, 0.1f)
            .OnComplete(playExitPart3);
        
        
    }
    
    
    void playExitPart3()
    {
        // The home asset refresh and purchase sound play here, at the pulse peak, when the coin
        // reaches the icon.
        RefreshCoin();

        DOTween.To(()=>realCoin.transform.localScale,
            x =>
            {
                realCoin.transform.localScale = x;
            },Vector3.one * 0.3f, 0.1f)
            .OnComplete(AnimationClose);
        
        
    }

    void AnimationClose()
    {
        CloseWindow();
        curAnimator.enabled = true;
        LabCoinCount.SetActiveEx(true);
        Tips.SetActive(true);
        NoADtips.SetActive(true);
        // Passing true makes GetComponentsInChildren include inactive objects, so the coin
        // children hidden in playExit are re-enabled too. The loop variable shadows
        // Component.transform.
        foreach (var transform in curAnimator.transform.GetComponentsInChildren<Transform>(true))
        {
            transform.gameObject.SetActive(true);
        }
    }
    private void  GotoShop()
    {
        // The market notification is posted right after the exit animation starts and does not
        // wait for it to finish.
        playExit();
        NotificationCenter.DefaultCenter.PostNotification(this,
            JinXNotificationConstant.JINX_HOME_TO_MARKET);

    }

}
