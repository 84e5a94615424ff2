/*
 * Drives the page for opening blind boxes of one level, set up by InitPage and filled by ShowPage
 * from a BlindBoxChestData. The box count is read from m_BlindBoxService as a string, run through
 * FaLaoHuHang.JieFaLaoZi, stripped of the user id and parsed; the result goes into CurBoxCount,
 * whose change handler redraws the count labels and buttons. OpenBox checks that count, shows the
 * chest-playing UI for 1 to 10 copies of the chest id and writes the negative count back to the
 * service. GetRewardCallBack rereads the count once that UI closes. In ShowPage, OpenBox and
 * GetRewardCallBack, any exception inside the try runs a local SetPlayerZuoBi, which writes a "0"
 * entry, saves user data and shows a popup.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using UnityEngine;
using BrireRel;

public class JinxBlindBoxOpenBoxPage : MonoBehaviour
{
    /// <summary>
    /// Fetched from the factory on every access, so each read goes through JinxServiceFactory
    /// rather than a cached reference.
    /// </summary>
    private BlindBoxServiceImpl m_BlindBoxService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
        }
    }
    
    [SerializeField] private GameObject SBox                        = null;
    [SerializeField] private GameObject ABox                        = null;
    [SerializeField] private GameObject BBox                        = null;
    [SerializeField] private GameObject CBox                        = null;
    [SerializeField] private GameObject MultipleOpen                = null;
    [SerializeField] private GameObject GobjOpenMore                = null;
    [SerializeField] private GameObject GobjQuick                   = null;
    [SerializeField] private GameObject GobjOpenQuickBtn            = null;
    [SerializeField] private GameObject GobjQuickIcon               = null;
    [SerializeField] private GameObject GobjOpenOnceBtnGuidePoint   = null;
    [SerializeField] private UILabel    LabOpenMore                 = null;
    [SerializeField] private UILabel    BoxCount                    = null;
    [SerializeField] private UILabel    LabOpenQuick                = null;

    [SerializeField] private GameObject gobjBaoDiTips = null; //保底提示
    [SerializeField] private UISlider   sliBaoDiValue = null; //保底值
    [SerializeField] private UILabel   labBaoDiTips  = null; //保底描述
    
    /// <summary>
    /// 是否为快速开箱模式
    /// </summary>
    private BindableProperty<bool> IsOpenQuickMode = new BindableProperty<bool>(true, false);
    private BindableProperty<int> CurBoxCount = new BindableProperty<int>(true, 0);
    /// <summary>
    /// Format string for the multi-open labels, filled by InitPage; until then it stays "", so
    /// OnChangeBoxCount would write empty button text.
    /// </summary>
    private string BlindBox_OpenButton_Multiple = "";
    
    //开启黑A宝箱界面
    private JinxBlindBoxShopBoxPage jinxBlindBoxShopBoxPage;
    
    /// <summary>
    /// 当前抽奖数据
    /// </summary>
    private BlindBoxChestData  CurBoxData   = null;
    
    /// <summary>
    /// Invoked by GetRewardCallBack after the count is refreshed; ClosePage clears it, so
    /// SetCloseChestUiCallBack must run again before the next reward callback can use it.
    /// </summary>
    private Action CloseChestUiFunc = null;
    private Action ClosePageFunc = null;
    private Action<BlindBoxChestData> OnQuickOpenBox = null;
    
    /// <summary>
    /// Must run before ShowPage: ShowPage and GetRewardCallBack read
    /// jinxBlindBoxShopBoxPage.ShopManager. The shop page is kept from the first call only; later
    /// calls ignore a different boxPage.
    /// </summary>
    public void InitPage(JinxBlindBoxShopBoxPage boxPage)
    {
        if (jinxBlindBoxShopBoxPage == null)
        {
            jinxBlindBoxShopBoxPage = boxPage;    
        }

        BlindBox_OpenButton_Multiple = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_OpenButton_Multiple");

         //监听抽奖盒子剩余次数
         CurBoxCount.AddEvent(OnChangeBoxCount);

         // Quick mode swaps the buttons: true shows the quick button and icon and hides the
         // open-more group; false does the reverse.
         IsOpenQuickMode.AddEvent(isQuick =>
         {
             GobjOpenMore.SetActive(!isQuick);
             GobjOpenQuickBtn.SetActive(isQuick);
             GobjQuickIcon.SetActive(isQuick);
         });
    }
    
    /// <summary>
    /// 展示抽奖界面
    /// </summary>
    /// <param name="data"></param>
    public void ShowPage(BlindBoxChestData data)
    {
        //用户ID
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Shared failure path: writes a "0" entry joined with the user id for the current level,
        // saves user data and shows the popup keyed "XiuBlinboxOwer". It reads CurBoxData.Level,
        // so it needs CurBoxData set.
        void SetPlayerZuoBi()
        {
            Debug.Log("作弊了:修改supercoin");
            //修改值,作弊了
            string huJinBi = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), huJinBi,"JinxBlindBoxOpenBoxPage", "ShowPageZuoBi", true);
            //更新服务器数据
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
            //显示作弊提示弹窗
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }

        //玩家id不能使空，说明没有登录账号，无法加密数据不能继续操作。
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            // An empty user id or "-1" stops here with only a log, so no page state is changed.
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
           
        try
        {  
            // Assigned before the parse so that, if the parse throws, SetPlayerZuoBi still has the
            // new box's Level.
            CurBoxData = data; 
            //解密
            int value = (FaLaoHuHang.JieFaLaoZi(m_BlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, "")).Parse();
            
            //显示
            ShowBox(data.Level);
            
            //记录抽奖盒子数量
            CurBoxCount.Value = value ;
            
            //展示指引
            ShowGobjOpenOnceBtnGuidePoint(false);
            // The guide point is first hidden, then shown again only while the shop manager
            // reports IsInGuide, so a point left from an earlier guide is cleared.
            if (jinxBlindBoxShopBoxPage.ShopManager.IsInGuide)
            {
                ShowGobjOpenOnceBtnGuidePoint(true);
            }
            RefreshBaoDiTips();
        }
        catch (Exception)
        {
            SetPlayerZuoBi();
        }
    }
    

    /// <summary>
    /// 当盒子减少会调用显示
    /// </summary>
    /// <param name="count"></param>
    private void OnChangeBoxCount(int count)
    {
        // Example: count 7 shows MultipleOpen, hides GobjQuick and labels both buttons with 7.
        // Count 30 shows both, with 10 on open-more and 30 on quick; count 80 gives 10 and 50.
        MultipleOpen.SetActiveEx(count > 1);
        GobjQuick.SetActiveEx(count > 10);
        BoxCount.SetTextEx(count.ToStringEX());
        LabOpenMore.SetTextEx(string.Format(JinxServerTimeServiceImpl.cultureInfo, BlindBox_OpenButton_Multiple, Mathf.Min(count, 10)));
        LabOpenQuick.SetTextEx(string.Format(JinxServerTimeServiceImpl.cultureInfo, BlindBox_OpenButton_Multiple, Mathf.Min(count, 50)));
        // Ten boxes or fewer cannot use quick mode, so it is switched off, which also swaps the
        // buttons back through the handler set in InitPage.
        if (count <= 10 && IsOpenQuickMode.Value)
        {
            IsOpenQuickMode.Value = false;
        }
        
    }

    /// <summary>
    /// 重新设置关闭开箱子后续操作的回调方法
    /// </summary>
    /// <param name="CloseChestUiCallBack"></param>
    public void SetCloseChestUiCallBack(Action CloseChestUiCallBack)
    {
        CloseChestUiFunc = CloseChestUiCallBack;
    }

    /// <summary>
    /// 重新设置关闭开箱界面的关闭按钮
    /// </summary>
    /// <param name="ClosePageCallBack"></param>
    public void SetClosePageCallBack(Action ClosePageCallBack)
    {
        ClosePageFunc = ClosePageCallBack;
    }

    /// <summary>
    /// The handler receives CurBoxData when OpenQuick is called; this page changes no count itself
    /// on that path.
    /// </summary>
    public void SetOnQuickOpenBox(Action<BlindBoxChestData> onQuickOpenBox)
    {
        OnQuickOpenBox = onQuickOpenBox;
    }

    /// <summary>
    /// 根据宝箱等级切换盒子显示
    /// </summary>
    /// <param name="level"></param>
    private void ShowBox(BlindBoxLevel level)
    {
        // Each level turns on only its own box object. A level outside S, A, B and C leaves all
        // four hidden.
        SBox.SetActiveEx(level == BlindBoxLevel.S);
        ABox.SetActiveEx(level == BlindBoxLevel.A);
        BBox.SetActiveEx(level == BlindBoxLevel.B);
        CBox.SetActiveEx(level == BlindBoxLevel.C);
    }
    
  
    /// <summary>
    /// 点击单抽按钮，打开一个宝箱
    /// </summary>
    private void OpenOnce()
    {
        OpenBox(OpenType.Once);
        ShowGobjOpenOnceBtnGuidePoint(false);
    }

    /// <summary>
    /// 点击连抽按钮，打开10个宝箱
    /// </summary>
    private void OpenMore()
    {
        OpenBox(OpenType.Ten);
    }

    /// <summary>
    /// 点击快速开箱按钮
    /// </summary>
    private void OpenQuick()
    {
        // Without a registered handler this does nothing.
        OnQuickOpenBox?.Invoke(CurBoxData);
    }

    /// <summary>
    /// 开宝箱
    /// </summary>
    /// <param name="type"></param>
    private void OpenBox(OpenType type)
    {
        //用户ID
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        void SetPlayerZuoBi()
        {
            Debug.Log("作弊了:修改supercoin");
            //修改值,作弊了
            string huJinBi = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), huJinBi,"JinxBlindBoxOpenBoxPage", "OpenBoxZuoBi", true);
            //更新服务器数据
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
            //显示作弊提示弹窗
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }

        //玩家id不能使空，说明没有登录账号，无法加密数据不能继续操作。
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
    
        try
        {
            //解密 （可能有10个）如果小于开箱子的数量就不能开
            int value = (FaLaoHuHang.JieFaLaoZi(m_BlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, "")).Parse();
            //计算最大能开的宝箱数量
            int countNum = 1;
            // Ten is capped by what is left: a count of 4 gives Clamp(4, 1, 10) = 4 boxes. A count
            // of 0 still gives 1, so the check below catches an empty stock for both modes.
            if (type == OpenType.Ten)
            {
                countNum = Mathf.Clamp(value, countNum, 10);
            }
            //不满足条件（抽奖盒子不够） 提示玩家抽奖箱子不够
            if (value < countNum)
            {
                // Shows the not-enough popup and returns before any UI is opened or count written.
                JinxServiceFactory.SharedJinxServiceFactory().GetCommonPopup().ShowSimplePopupByLocalKey("BlindBox_Tips_BlindBox_NotEnough");
                return;
            }
    
            // The chest-playing UI gets one entry per box, each the same ChestId; three boxes give
            // a list of three equal ids.
            List<string> chestList = new List<string>();
            for (int i = 0; i < countNum; i++)
            {
                chestList.Add(CurBoxData.ChestId);
            }
            //打开界面
            JinxServiceFactory.SharedJinxServiceFactory().GetChestPlayingUIManager().NEWJinxUITreasureChestPageShow(chestList,
               null);
            // Registered after the UI is shown; when it closes, GetRewardCallBack rereads the
            // count instead of this method updating CurBoxCount.
            JinxServiceFactory.SharedJinxServiceFactory().GetChestPlayingUIManager().SetCloseChestPlayingUICallBack(GetRewardCallBack);//添加开箱子回调方法
    
             // The used count is written as a negative number followed by the user id, for example
             // "-10" and then the id for ten boxes; reads strip the id with Replace before
             // parsing.
             string huJinBi = FaLaoHuHang.JiaFaLao($"{-countNum}{UserID}");
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), huJinBi,"JinxBlindBoxOpenBoxPage", "OpenBox", true);

            FlurryStatisticsGame.SuperBox_OpenBox(CurBoxData.Level,countNum);

        }
        catch (Exception)
        {
            SetPlayerZuoBi();
        }

        
    }


    /// <summary>
    /// 关闭宝箱后的回调
    /// </summary>
    private void GetRewardCallBack()
    {
        //用户ID
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        void SetPlayerZuoBi()
        {
            Debug.Log("作弊了:修改supercoin");
            //修改值,作弊了
            string huJinBi = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), huJinBi,"JinxBlindBoxOpenBoxPage", "GetRewardCallBackZuoBi", true);
            //更新服务器数据
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false, null);
            //显示作弊提示弹窗
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }
        
        //玩家id不能使空，说明没有登录账号，无法加密数据不能继续操作。
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        
        
        // Assigning CurBoxCount refreshes the labels through OnChangeBoxCount before the close
        // callback and guide end run.
        try
        {
            
            
            //解密
            int value = (FaLaoHuHang.JieFaLaoZi(m_BlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, "")).Parse();
            //赋值
            CurBoxCount.Value = value;
    
    
            // 然后播放关闭动画
            CloseChestUiFunc?.Invoke();

            // A running guide is ended after the first box opening that reaches this callback.
            if (jinxBlindBoxShopBoxPage.ShopManager.IsInGuide)
            {
                jinxBlindBoxShopBoxPage.ShopManager.ShowGuideEnd();
            }
            RefreshBaoDiTips();
        }
        catch (Exception)
        {
            SetPlayerZuoBi();
        }

        
    }

    /// <summary>
    /// 关闭抽奖界面
    /// </summary>
    private void ClosePage()
    {
        // The close callback runs at most once: it is cleared after the call, so a second
        // ClosePage only hides the object.
        if (ClosePageFunc != null)
        {
            ClosePageFunc();
            ClosePageFunc = null;
        }
        
        if (CloseChestUiFunc != null)
        {
            CloseChestUiFunc = null;
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 开启或关闭快速开箱模式
    /// </summary>
    private void ClickQuickBtn()
    {
        // Turning quick mode on has no count check here; OnChangeBoxCount turns it off again on
        // the next count of 10 or less.
        IsOpenQuickMode.Value = !IsOpenQuickMode.Value;
    }

    /// <summary>
    /// 显示开一次指引
    /// </summary>
    /// <param name="active"></param>
    public void ShowGobjOpenOnceBtnGuidePoint(bool active)
    {
        GobjOpenOnceBtnGuidePoint.SetActiveEx(active);
    }

    /// <summary>
    /// 刷新保底额度
    /// </summary>
    public void RefreshBaoDiTips()
    {
        // A BaoDiChest that yields "none" hides the tips block, skipping the slider and text.
        if (FaLaoHuHang.JieFaLaoZi(CurBoxData.BaoDiChest).Equals("none"))
        {
            gobjBaoDiTips.SetActiveEx(false);
            return;
        }

        gobjBaoDiTips.SetActiveEx(true);
        int curCost = FaLaoHuHang.JieFaLaoZheng(m_BlindBoxService.GetCurBaoDiCost(CurBoxData.Level));
        int totalCost = FaLaoHuHang.JieFaLaoZheng(CurBoxData.BaoDiCost);
        // Both sides are cast to float so that, for example, 30 of 100 gives 0.3 instead of the
        // integer result 0.
        sliBaoDiValue.SetValueEx((float) curCost / (float) totalCost);

        string tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("OpenSuperBoxNotWeaponTips");
        string rewardDesc = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage(CurBoxData.RewardListTittle);
        // The text gets the remaining amount and the reward title; with 30 of 100 spent the first
        // argument is 70.
        labBaoDiTips.SetTextEx(string.Format(tips,totalCost - curCost, rewardDesc));
    }


    /// <summary>
    /// 抽奖枚举
    /// </summary>
    private enum OpenType
    {
        /// <summary>
        /// Once opens a single box; Ten opens up to ten, limited by the remaining count.
        /// </summary>
        Once,
        Ten,
    }
}
