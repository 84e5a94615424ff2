/*
 * Opens the long-term cumulative recharge window and fills one progress item for each recharge
 * tier config. The static ShowTotalAmount adds the window under a parent and keeps it at local x
 * 10000 until setup has finished, then moves it to x 0. Setup stores the close callback and
 * creates the missing tier items. It then sets GuidePanleSFX.StopALLNoise and registers
 * CloseWindow as the click and back handler. Last, it walks the items from the last index to the
 * first, giving each a state and a slider value from the user's progress number n. CloseWindow
 * runs the stored callback, clears the noise flag and destroys the window.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class RechargeWindowController : MonoBehaviour
{
	//属性
	[SerializeField]
	Transform rewardTittleParent;
	List<RechargeLevelTittle> rechargeLevels = new List<RechargeLevelTittle>();

	private JinxUserInfoService userInfoService
	{
		get
		{
			return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
		}
	}

    private ChangQiLeiChongDataManager mService => JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager();
    private List<ChangQiLeiChongConfig> RechargeConfigs => mService.GetChangQiLeiChongConfigs();
    /// <summary>
    /// 展示累充窗口。外部判断解锁后调用此接口打开窗口
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="onCloseWindow"></param>
    public static async Task ShowTotalAmount(Transform parent, Action onCloseWindow)
    {
        RechargeWindowController rechargeWindow = await ViewBaseEx.AddChildEx<RechargeWindowController>(parent, "PrimitiveObjects/BigEvent/RechargePre/##ChangQiLeiChong");
        // The window is built off to the side at x 10000, so the half-filled list is not seen.
        rechargeWindow.transform.SetLocalVector3_X(10000f);

        await rechargeWindow.ShowTotalAmount(onCloseWindow);
        rechargeWindow.transform.SetLocalVector3_X(0f);
    }

    private async Task ShowTotalAmount(Action onCloseWindow)
    {
        //1,设置顶部title状态
        //2,设置底部累充总量进度条和意见Label
        closeWindowCallBack = onCloseWindow;
        await InitTitleList();
        GuidePanleSFX.StopALLNoise = true;

        SetAndBackBtnCallback();
        await SetTotalAmountList();
    }

    void SetAndBackBtnCallback()
    {
        AlneNorADManager.SetonClickAndBackBth(CloseWindow);
    }

    /// <summary>
    ///  1, 加载  +  设置  顶部title状态
    /// </summary>
    async Task SetTotalAmountList()
    {
        // rechargeTittle is still set after the loop ends, so it holds the last item processed,
        // which is index 0.
        RechargeLevelTittle rechargeTittle = null;
        // leiChongCountMin is 0 on the first pass. After that it holds the target of the item
        // handled just before, at index i + 1.
        float leiChongCountMin = 0f;
        // mline is the item in the Now state and mlineNext is the item in the Next state. Each is
        // set at most once and is used to choose states for the items after it.
        RechargeLevelTittle mline = null;
        RechargeLevelTittle mlineNext = null;

        //用户Id
        string userId = userInfoService.GetJinxUserId();

        //当前累充界面的红角标数额
        int n = 0;

        // n stays 0 when there is no user id or the id is "-1".
        if (!string.IsNullOrEmpty(userId) && !userId.Equals("-1"))
        {
            // The progress string is passed through FaLaoHuHang.JieFaLaoZi, each occurrence of the
            // user id is removed, and the rest is parsed as an integer.
            n = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetLeiChongDataManager().GetCurLeiChongJinDu()).Replace(userId, ""));
        }

        // Items and configs share one index, so RechargeConfigs must have at least as many entries
        // as rechargeLevels.
        for (int i = rechargeLevels.Count - 1; i >= 0; i--)
        {
            ChangQiLeiChongConfig leiChongConfig = RechargeConfigs[i];
            rechargeTittle = rechargeLevels[i];

            rechargeTittle.SetOnCloseRoleWindow(SetAndBackBtnCallback);
            //设置侧边进度条
            rechargeTittle.ShowNormalSlider(!(i == 0 || i == rechargeLevels.Count - 1));
            rechargeTittle.ShowTopSlider(i == 0);
            rechargeTittle.ShowDownSlider(i == rechargeLevels.Count - 1);
            LeiChongState change = LeiChongState.NeedHide;

            if (n >= leiChongConfig.UILeiChongTarget)
			{
                change = LeiChongState.Finished;
            }
            else if (n >= leiChongCountMin)
			{
                change = LeiChongState.Now;
			}
            else if(mline != null && mlineNext == null)
			{
                change = LeiChongState.Next;
			}

            await rechargeTittle.SetRechargeLevel(leiChongConfig, change, GetRewardFunction);

            if (change == LeiChongState.Finished)
			{
                rechargeTittle.SetTotalAmountSliderValue(1);
                rechargeTittle.SetTotalAmountLab("");
            }
            else if (change == LeiChongState.Now)
			{
                mline = rechargeTittle;
                // The slider shows progress from the previous target to this one, for example n
                // 150, previous 100 and target 200 give (150 - 100) / (200 - 100) = 0.5.
                float v = (n - leiChongCountMin) / (leiChongConfig.UILeiChongTarget - leiChongCountMin);
                rechargeTittle.SetTotalAmountSliderValue(v);
            }
            else if (change == LeiChongState.Next)
			{
                mlineNext = rechargeTittle;
                rechargeTittle.SetTotalAmountSliderValue(0);
                rechargeTittle.SetTotalAmountLab("");
            }
            else if (change == LeiChongState.NeedHide)
			{
                rechargeTittle.SetTotalAmountSliderValue(0);
                rechargeTittle.SetTotalAmountLab("");
            }

            leiChongCountMin = leiChongConfig.UILeiChongTarget;
            rechargeTittle.gameObject.SetActive(true);
        }
		// If no item reached Now, the label is cleared on the item at index 0.
		if (mline == null)
		{
			mline = rechargeTittle;
		}

        mline.SetTotalAmountLab("");
    }

    //1，加载多个{充值进度展示列表(可以进入领取的bra)}
    private async Task InitTitleList()
    {
        // Only RechargeConfigs.Count minus the existing item count is added, so a repeat call
        // creates just the missing items.
        List<RechargeLevelTittle> list = await rewardTittleParent.AddChildEx<RechargeLevelTittle>("PrimitiveObjects/BigEvent/RechargePre/##ChangQiLeiChongItem", RechargeConfigs.Count - rechargeLevels.Count);
        if (list != null && list.Count > 0)
        {
            rechargeLevels.AddRange(list);
        }
        // The grid is repositioned and the scroll view reset so that the new items are laid out
        // from the start.
        rewardTittleParent.GetComponent<UIGrid>().repositionNow = true;
        rewardTittleParent.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    Action closeWindowCallBack;

    private void CloseWindow()
    {
        // The caller's callback runs before the noise flag is cleared and the window is destroyed.
        closeWindowCallBack?.Invoke();
        GuidePanleSFX.StopALLNoise = false;
        Destroy(gameObject);
    }

    private void GetRewardFunction(List<JinxReward> tempRewards, Action closeUICallBack)
    {
        // The window is hidden while the reward page is shown. The page's close action refreshes
        // the home player, runs the item's callback and shows the window again.
        gameObject.SetActive(false);
        NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(tempRewards, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
            closeUICallBack?.Invoke();
            gameObject.SetActive(true);
        }, null, GetRewardWay.HuoWen);
    }

    public enum LeiChongState
    {
        Finished,
        Now,
        Next,
        NeedHide,
    }
}
