/*
 * Runs the nurse page's tutorial guide on two tracks, a four-step main track and a redeem track,
 * each resuming one past the step saved in the progress store. Init must run first because it sets
 * the static instance that the button highlighter attaches to. Each main step shows its UI and
 * starts the guide dialogue. When the dialogue ends, the step wires a one-shot click handler or a
 * notification observer, and a later trigger calls NextStep_Main again. Release clears the static
 * click delegates and observers, then destroys the highlighter and this component, and it runs on
 * disable.
 */
using System.Collections.Generic;
using UnityEngine;
using static JinxBlaBlaBla;

public class JinxNursePage_ElmeTia : MonoBehaviour
{
    JinxNursePageManager pageManager;
    List<ulong> list_EventID = new List<ulong>();
    /// <summary>
    /// Static, so every page instance shares one highlighter; it is added to instance on first
    /// access, so nothing may read it before Init sets instance.
    /// </summary>
    static GuideGuangQuanControl _buttonControl;
    protected static GuideGuangQuanControl buttonControl
    {
        get
        {
            if (_buttonControl == null)
            {
                _buttonControl = instance.AddComponent<GuideGuangQuanControl>();
            }

            return _buttonControl;
        }
    }

    public static bool ElmeTiaIsWan_Main
    {
        get
        {
            return ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.EventMarket);
        }
    }
    public static bool ElmeTiaIsWan_Redeem
    {
        get
        {
            return ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.EventMarketDuiHuan);
        }
    }

    /// <summary>
    /// Zero until a step starts, then the saved step plus one.
    /// </summary>
    public static int Current_StepMain { get; private set; }
    public static int Current_StepRedeem { get; private set; }
    public static GameObject instance;



    private static ModelInfo modelInfo;
    public static ModelInfo ModelInfo
    {
        get
        {
            if (modelInfo == null)
            {
                // Built on first read and reused by both tracks for every guide call.
                modelInfo = new ModelInfo("h51_4", "e28_0", "e28_1", "e28_2", "e28_3", "k000", "FD_zui00_2", "FD_eyesball0_1", "FD_eyesball0_1", "FD_yanying00_4", 1);
            }

            return modelInfo;
        }
    }

    public const string DuiHuaName = "NURSE";

    public void Init(JinxNursePageManager jinxNursePageManager)
    {
        pageManager = jinxNursePageManager;
        instance = this.gameObject;

        Current_StepMain = 0;
        // A completed main track starts no step, and its counter stays 0.
        if (!ElmeTiaIsWan_Main)
        {
            NextStep_Main();
        }

        Current_StepRedeem = 0;
        if (!ElmeTiaIsWan_Redeem)
        {
            // The redeem guide waits for the first redeem page click instead of starting now.
            JinxNursePageManager.onClick_DuiHuanPage += NextStep_Redeem;
        }
    }

    void NextStep_Redeem()
    {
        // Unsubscribing first makes the redeem guide start once even if the page is clicked again.
        JinxNursePageManager.onClick_DuiHuanPage -= NextStep_Redeem;
        // For example, a saved step of 0 gives step 1.
        Current_StepRedeem = ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.EventMarketDuiHuan) + 1;
        GuideStepInvoker.StartGuideByChangeEquip(ElmeTiaXiaoBaiModule.EventMarketDuiHuan, Current_StepRedeem, ModelInfo, DuiHuaName);
    }

    void NextStep_Main()
    {
        Current_StepMain = ElmeTiaNeiHan.GetXiaoBaiSte(ElmeTiaXiaoBaiModule.EventMarket) + 1;
        if (Current_StepMain == 1)
        {
            pageManager.ShowRoleShowPage();
            GuideStepInvoker.StartGuideByChangeEquip(ElmeTiaXiaoBaiModule.EventMarket, Current_StepMain, ModelInfo, DuiHuaName, null, () =>
            {
                // Highlights the chest page button, then waits for the player to press it before
                // moving to step 2.
                pageManager.quanquan_OpenChestPageButton.SetActive(true);
                buttonControl.Refresh_ButtonList(pageManager.button_OpenChestPage);
                JinxNursePageManager.onClick_ChestPage += () =>
                {
                    // Assigning null rather than removing this lambda clears any other handler on
                    // the static event as well, which keeps the handler one-shot.
                    JinxNursePageManager.onClick_ChestPage = null;
                    buttonControl.UnFreeze();
                    NextStep_Main();
                    pageManager.quanquan_OpenChestPageButton.SetActive(false);
                };
            });
        }
        else if (Current_StepMain == 2)
        {
            pageManager.ShowOpenChestPage();
            GuideStepInvoker.StartGuideByChangeEquip(ElmeTiaXiaoBaiModule.EventMarket, Current_StepMain, ModelInfo, DuiHuaName, (int i) =>
            {
                // The reward is granted only when the guide reports 1 to this callback.
                if (i == 1)
                {
                    JiangLi();
                }
            });
        }
        else if (Current_StepMain == 3)
        {
            pageManager.quanquan_OpenOneChest.SetActive(true);
            GuideStepInvoker.StartGuideByChangeEquip(ElmeTiaXiaoBaiModule.EventMarket, Current_StepMain, ModelInfo, DuiHuaName, null, () =>
            {
                buttonControl.Refresh_ButtonList(pageManager.button_OpenOneChest);
                JinxNursePageManager.onClick_OpenChestBtn += () =>
                {
                    // The highlight is removed after the first press; the step itself advances
                    // only when the chest playing UI closes.
                    JinxNursePageManager.onClick_OpenChestBtn = null;
                    buttonControl.UnFreeze();
                    pageManager.quanquan_OpenOneChest.SetActive(false);
                };
                var ID = NotificationCenter.DefaultCenter.AddObserver(JinXNotificationConstant.JINX_ChestPlayingUI_CloseEvent,()=>
                {
                    NextStep_Main();
                });
                // The observer ID is kept so that Release can remove it.
                list_EventID.Add(ID);
            });
        }
        else if (Current_StepMain == 4)
        {
            pageManager.quanquan_OpenOneChest.SetActive(false);
            pageManager.quanquan_OpenChestPageButton.SetActive(false);
            GuideStepInvoker.StartGuideByChangeEquip(ElmeTiaXiaoBaiModule.EventMarket, Current_StepMain, ModelInfo, DuiHuaName, null, () =>
            {
                // When the last step's dialogue ends, the whole guide tears itself down.
                Release();
            });
        }
        else
        {
            // Any step number outside 1 to 4 logs an error and stops the main track there.
            Debug.LogError("未知的新手步骤号:" + Current_StepMain.ToString() + "请检查配置表有没有该索引");
        }
    }

    // 获得奖励
    void JiangLi()
    {
        List<JinxReward> list = new List<JinxReward>();
        JinxReward reward = new JinxReward();
        // A fixed one-entry reward with a count of 2.
        reward.rewardCount = 2;
        reward.rewardType = "NC001";
        list.Add(reward);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetJinxDuplicateRewardlist(list);
        chestPlayingUIManager.chestPlayingUIManagerInstance.SetCloseChestPlayingUICallBack(() =>
        {
            pageManager.MJinxNurseOpenChestPage.DoPlayChestCount();
            // NextStep_Main reads saved progress again, so the step it reaches depends on that
            // store having been updated.
            NextStep_Main();
        });
        chestPlayingUIManager.chestPlayingUIManagerInstance.ShowRewardPage(null, GetRewardWay.Normal);
    }


    public void Release()
    {
        // All five static click delegates are nulled, including ones this class never subscribes
        // to.
        JinxNursePageManager.onClick_ChestPage = null;
        JinxNursePageManager.onClick_DuiHuanPage = null;
        JinxNursePageManager.onClick_OpenChestBtn = null;
        JinxNursePageManager.onClick_RolePage = null;
        JinxNursePageManager.onClick_SalePage = null;

        for (int i = 0; i < list_EventID.Count; i++)
        {
            NotificationCenter.DefaultCenter.RemoveObserver(list_EventID[i]);
        }
        list_EventID.Clear();
        
        Destroy(buttonControl);
        Destroy(this);
    }

    private void OnDisable()
    {
        // Disabling the object ends the guide, and Release also destroys this component.
        Release();
    }

}
