/*
 * Shows the current and next arrow directions of an arrow-input sequence and the number of arrows
 * left, and swaps an arrow for its reward object once no arrow remains in that slot. IniteList
 * sets up the first state, and RefreshCurListItem updates the display after each step. When a step
 * reports a finished arrow, RefreshCurListItem puts its direction in FinishContralJianTou.
 * DelayReturnJinWUTuanJianTouYanYi then drains that queue into pooled effect objects under
 * tranyanYiParent, and each object goes back to the pool after half a second.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class GameJinWuTuanControlView : ViewBase
{

    #region 脚本上的变量

    [SerializeField]
    private UISprite uiSpriteCurArrow;

    [SerializeField]
    private UISprite uiSpriteNextArrow;

    [SerializeField]
    private UILabel lableftArrowCount;

    [SerializeField]
    private Transform tranyanYiParent;

    /// <summary>
    /// Per-direction tints used by SetArrowColor; only the current arrow is tinted, the next arrow
    /// keeps its own color.
    /// </summary>
    [SerializeField]
    private Color curUpColor;
    [SerializeField]
    private Color curLeftColor;
    [SerializeField]
    private Color curRightColor;

    [SerializeField]
    private Color curDownColor;

    [SerializeField]
    private GameObject GobjCurReward;
    [SerializeField]
    private GameObject gobjCurArrow;
    [SerializeField]
    private GameObject GobjNextReward;
    [SerializeField]
    private GameObject gobjNextArrow;


    #endregion

    #region 外部调用方法

    /// <summary>
    /// 排队 缓存 完成 特效 下的箭头
    /// </summary>
    private Queue<ControlFangXiangType> FinishContralJianTou = new Queue<ControlFangXiangType>();
    /// <summary>
    /// Set while the queue is being drained, so a PlayeFinishEffect call during that drain does not
    /// start a second drain.
    /// </summary>
    private bool isShow;

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="_curList"> 当前 和 下一个 箭头 奖励 列表</param>
    /// <param name="LeftArrowCount">剩余 箭头 数量</param>
    public void IniteList(JinWuTuanCurDatasList _curList,  int LeftArrowCount)
    {
        // Both reward objects start hidden and both arrows shown, even when a slot has no arrow
        // data.
        GobjCurReward.SetActive(false);
        GobjNextReward.SetActive(false);
        gobjCurArrow.SetActive(true);
        gobjNextArrow.SetActive(true);
        if (_curList.CurJianTouData != null)
        {
            SetArrowColor(uiSpriteCurArrow, _curList.CurJianTouData.Value);
        }
        if (_curList.CurJianTouData != null)
        {
            SetArrowFangXiang(uiSpriteCurArrow, _curList.CurJianTouData.Value);
        }

        if (_curList.NextJianTouData != null)
        {
            SetArrowFangXiang(uiSpriteNextArrow, _curList.NextJianTouData.Value);
        }


        // Here the count is always written, unlike RefreshCurListItem, which skips it when the
        // current arrow is missing.
        SetLeftCount(LeftArrowCount);

    }
    /// <summary>
    /// 刷新 当前 奖励
    /// </summary>
    /// <param name="_curList"></param>
    public void RefreshCurListItem(JinWuTuanCurDatasList _curList, int LeftArrowCount)
    {
        if (_curList.CurJianTouData!=null)
        {
            SetArrowColor(uiSpriteCurArrow,_curList.CurJianTouData.Value);
            SetArrowFangXiang(uiSpriteCurArrow, _curList.CurJianTouData.Value);
            gobjCurArrow.SetActive(true);
            GobjCurReward.SetActive(false);
        }
        else
        {
            // With no current arrow, both slots switch to the current reward only and the method
            // returns early. The arrow count is then not updated and no finished arrow is queued.
            gobjCurArrow.SetActive(false);
            GobjCurReward.SetActive(true);
            GobjNextReward.SetActive(false);
            gobjNextArrow.SetActive(false);
            return;
        }

        // A missing next arrow shows the next reward object in that slot instead.
        if (_curList.NextJianTouData!=null)
        {
            SetArrowFangXiang(uiSpriteNextArrow, _curList.NextJianTouData.Value);
            GobjNextReward.SetActive(false);
            gobjNextArrow.SetActive(true);
        }
        else
        {
            GobjNextReward.SetActive(true);
            gobjNextArrow.SetActive(false);
        }
        // Each finished arrow is queued before the drain starts, so arrows queued before it are
        // shown in arrival order.
        if (_curList.LastJianTouData!=null)
        {
            FinishContralJianTou.Enqueue(_curList.LastJianTouData.Value);
            PlayeFinishEffect();
        }

        SetLeftCount(LeftArrowCount);
    }

    #endregion

    #region 业务逻辑

    /// <summary>
    /// A direction outside the four cases leaves the sprite color as it was.
    /// </summary>
    private void SetArrowColor(UISprite curArrowSprit, ControlFangXiangType curFangXiangType) {
        switch (curFangXiangType) {
            case ControlFangXiangType.Up:
                curArrowSprit.color = curUpColor;
                break;
            case ControlFangXiangType.Left:
                curArrowSprit.color = curLeftColor;
                break;
            case ControlFangXiangType.Right:
                curArrowSprit.color = curRightColor;
                break;
            case ControlFangXiangType.Down:
                curArrowSprit.color = curDownColor;
                break;
        }
    }

    /// <summary>
    /// Rotates the sprite about z in quarter turns: Right 0°, Up 90°, Left 180°, Down 270°. Other
    /// values keep the previous rotation.
    /// </summary>
    private  void SetArrowFangXiang(UISprite curArrowSprit, ControlFangXiangType curFangXiangType)
    {
        switch (curFangXiangType)
        {
            case ControlFangXiangType.Up:
                curArrowSprit.transform.localEulerAngles = new Vector3(0, 0, 90);
                break;
            case ControlFangXiangType.Left:
                curArrowSprit.transform.localEulerAngles = new Vector3(0, 0, 180);
                break;
            case ControlFangXiangType.Right:
                curArrowSprit.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case ControlFangXiangType.Down:
                curArrowSprit.transform.localEulerAngles = new Vector3(0, 0, 270);
                break;
        }

    }

    private  void SetLeftCount(int leftArrowCount)
    {

        // Pads to at least two digits: 5 becomes "05", 12 stays "12", and 123 stays "123".
        lableftArrowCount.text = string.Format("{0:00}", leftArrowCount);


    }

    private void PlayeFinishEffect() {

        if (isShow == false)
        {
            isShow = true;
            DelayReturnJinWUTuanJianTouYanYi();
        }
    }
    /// <summary>
    /// 延迟回收 箭头 演艺 游戏物体
    /// </summary>
    private void DelayReturnJinWUTuanJianTouYanYi()
    {
        // The loop ends only as the callbacks dequeue entries; each callback pairs one pooled
        // object with the oldest queued direction.
        while (FinishContralJianTou.Count > 0)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("JinWuTuanArrowYanYi", (gameobject) =>
            {
                GameObject tempYanYiGO = gameobject;
                // Reparented, centred and reset to unit scale, so a reused pooled object does not
                // keep an old position or scale.
                tempYanYiGO.transform.parent = tranyanYiParent.transform;
                tempYanYiGO.transform.localPosition = Vector3.zero;
                tempYanYiGO.transform.localScale = Vector3.one;
                JingWuTuanYanYiItemView tempItemView = tempYanYiGO.GetComponent<JingWuTuanYanYiItemView>();
                ControlFangXiangType type = FinishContralJianTou.Dequeue();
                tempItemView.Inite(type);
                // The object returns to the pool after 0.5 seconds, so each direction effect is
                // visible only for that time.
                ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(tempYanYiGO, 0.5f);
            }
            );
        }

        isShow = false;
    }



    #endregion
}
