/*
 * A floating ad reward icon that wanders to random points inside a parent widget's bounds and can
 * close itself after a timeout. When clicked, it shows a rewarded ad, and success grants the
 * configured currency. ShowHuoDongADWing spawns the prefab, and InnerShowHuoDongADWing fills in
 * the icon, count, bounds and first target. Update drives the movement and the timer, and
 * CloseADWing runs the close callback and destroys the object.
 */
using System;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(HuoDongAdWingUIView))]
public class HuoDongAdWingUIViewModel : ViewModeBase<HuoDongAdWingUIView>
{
    public float moveSpeed = 50.0f; // 移动速度

    private IHuoDongAdWingConfig curConfig;
    private Action mOnCloseADWing;
    private bool startMove = false;
    private bool onWatchAd;
    private Vector3 targetPosition;
    private UIWidget boundarySprite; // 移动的边界
    private Bounds boundaryBounds; // 移动的边界

    private float destroyTimer; // 多少秒后自动结束流浪，-1表示永不结束流浪
    private float timer;        // 计时器

    public static void ShowHuoDongADWing(UIWidget parent, IHuoDongAdWingConfig config,
        Action onCloseADWing, float _destroyTimer = -1)
    {
        ViewBaseEx.AddChildEx<HuoDongAdWingUIViewModel>(parent.transform, "PrimitiveObjects/AdWing", obj =>
        {
            // The parent widget is both the new object's parent and its movement boundary.
            obj.InnerShowHuoDongADWing(parent,config, onCloseADWing , _destroyTimer);
        }, false);
    }

    private void InnerShowHuoDongADWing(UIWidget _boundarySprite, IHuoDongAdWingConfig config,
        Action onCloseADWing, float _destroyTimer)
    {
        startMove = false;
        destroyTimer = _destroyTimer;
        timer = 0;
        this.curConfig = config;
        mOnCloseADWing = onCloseADWing;
        
        GoodsInfo info = GoodsConfigService.ShareSingleTon.GetGoodsInfo(config.HuoBiGoodsId.JieFaLaoZi());
        mUIView.SetHuoBiIcon(info);
        mUIView.SetHuoBiCount(config.HuoBiCount.JieFaLaoZheng());

        boundarySprite = _boundarySprite; // 将边界Sprite赋值给边界Sprite变量

        Debug.Log("panel==="+boundarySprite.name);
        
        // 计算边界范围
        CalculateBoundaryBounds();

        // 设置新的随机目标位置
        SetNewTargetPosition();
    }

    private void ClickADWing()
    {
        if (!onWatchAd)
        {
            // The flag blocks repeat clicks and freezes movement and the timeout until the ad
            // fails or the wing closes.
            onWatchAd = true;
            StartCoroutine("WatchAD");
        }
    }

    System.Collections.IEnumerator WatchAD()
    {
        // Buttons are frozen and a loading indicator is shown for ADwaitTime before the ad is
        // requested.
        MyButton.isFreeze = true;
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
        yield return new WaitForSeconds(SDKADTotalManager.ADwaitTime);

        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;

        SDKADTotalManager.sharedInstance.ShowAd(WatchAdSuccess, WatchAdFailed, ADWeiZhi.HuoDongXiTongSpecail, 0,
            () => { FlurryWatchAd(0); });
    }

    void FlurryWatchAd(int step)
    {
        FlurryStatisticsGame.FlurryWatchAd(step, "活动广告翅膀", false,false);
    }

    void WatchAdSuccess()
    {
        FlurryWatchAd(1);
        JinxReward reward = new JinxReward
        {
            rewardType = curConfig.HuoBiGoodsId.JieFaLaoZi(),
            rewardCount = curConfig.HuoBiCount.JieFaLaoZheng()
        };
        
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetLaiYuan(nameof(HuoDongAdWingUIViewModel),nameof(ClickADWing));
        
        // The reward window's close callback closes the wing, so on success onWatchAd stays true
        // until the object is destroyed.
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEWSetCloseChestCB(reward,
            CloseADWing, null, GetRewardWay.Normal);
    }

    void WatchAdFailed(string msg)
    {
        // Clearing the flag lets the wing move again and be clicked again.
        onWatchAd = false;
    }

    void CloseADWing()
    {
        // Stops a pending WatchAD so it can't run after the object is destroyed.
        StopAllCoroutines();
        mOnCloseADWing?.Invoke();
        Destroy(gameObject);
    }


    private void Update()
    {
        if (onWatchAd)
        {
            return;
        }

        // Only positive values count down, so 0 also never closes the wing. The timer uses
        // unscaled time so slow motion doesn't stretch it, while movement uses scaled time, and
        // both stop while an ad is in progress.
        if (destroyTimer > 0)
        {
            timer += Time.unscaledDeltaTime;
            if (timer >= destroyTimer)
            {
                startMove = false;
                CloseADWing();
            }
        }
        
        if (!startMove)
        {
            return;
        }
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, moveSpeed * Time.deltaTime);

        // Within 1 unit of the target a new random target is picked, so the wing keeps wandering.
        if (Vector3.Distance(transform.localPosition, targetPosition) < 1.0f) // 添加一个阈值
        {
            // 设置新的目标位置
            SetNewTargetPosition();
        }

        // 检查边界碰撞
        Vector3 posInPanel = transform.localPosition;
        posInPanel = boundaryBounds.ClosestPoint(posInPanel);
        if (!boundaryBounds.Contains(posInPanel))
        {
            targetPosition = Vector3.Reflect(targetPosition, Vector3.one);
        }
    }

    private void CalculateBoundaryBounds()
    {
        if (boundarySprite != null)
        {
            // With no boundary widget, the bounds keep their previous value.
            boundaryBounds = NGUIMath.CalculateRelativeWidgetBounds(boundarySprite.transform);
        }
    }

    private void SetNewTargetPosition()
    {
        float randomX = UnityEngine.Random.Range(boundaryBounds.min.x, boundaryBounds.max.x);
        float randomY = UnityEngine.Random.Range(boundaryBounds.min.y, boundaryBounds.max.y);
        // The z of the current position is kept, so movement stays in the panel's plane.
        targetPosition = new Vector3(randomX, randomY, transform.localPosition.z);
        
        startMove = true;
    }
}
