/*
 * Builds and runs the blind box result page. An entry method picks which slot layout to fill: one
 * small box, three small boxes, a big list with an optional special box, or a tallied multiplier
 * grid. It asks the blind box service for a name per slot, registers each result with the service,
 * and gives every item AddOpenedBoxCount as its open callback. Opens are counted against
 * AllBoxCount; when the count reaches it, the open-all button gives way to the close button and,
 * in guide mode, the return guide coroutine starts. BlindBoxBaoDi threads a pity counter, read
 * from and saved back to the service as a string, through the draws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using BrireRel;

public class JinxBlindBoxShopGetBoxListPage : MonoBehaviour
{
    /// <summary>
    /// Fetched from the service factory on every access rather than kept in a field, so each use
    /// goes through SharedJinxServiceFactory.
    /// </summary>
    public BlindBoxServiceImpl m_BlindBoxService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();
        }
    }
    

    [SerializeField] private Transform BoxListParent;//大图
    [SerializeField] private Transform SpecialBoxListParent;//大图神秘箱子
    [SerializeField] private Transform ThreeBoxParent;//小图3个
    [SerializeField] private Transform OneBoxParent;//小图1个
    [SerializeField] private Transform AllBoxParent;//倍数小图
    [SerializeField] private GameObject OpenAllBtn;//全开按钮
    [SerializeField] private GameObject ClosePageBtn;//关闭页面
    [SerializeField] private GameObject BigPushBoxList;//大图列表集合
    [SerializeField] private GameObject GobjOpenAllGuidePoint;//引导
    [SerializeField] private GameObject GobjClosePageGuidePoint;//引导
    [SerializeField] private List<JinxBlindBoxShopGetBoxListBoxItem> BigList;//图集
    [SerializeField] private List<JinxBlindBoxShopGetBoxListBoxItem> SmallList;//图集
    [SerializeField] private List<JinxBlindBoxShopGetBoxListBoxItem> AllList;//倍数图集
    [SerializeField] private JinxBlindBoxShopGetBoxListBoxItem OneBox;//小图1个箱子
    [SerializeField] private JinxBlindBoxShopGetBoxListBoxItem SpecialBox;//大图神秘箱子
    /// <summary>
    /// Set by the init path that fills a small or big list; ClikcShowAllBox and ShowBigPushAllBox
    /// walk it by index, so it must hold at least NormalBoxCount items.
    /// </summary>
    private List<JinxBlindBoxShopGetBoxListBoxItem> CurChooseList;//当前显示的小图列表

    public List<JinxBlindBoxShopGetBoxListBoxItem> GetCurChooseList { get { return CurChooseList; } }

    private int NormalBoxCount;//当前开箱页面显示的普通箱子数量
    /// <summary>
    /// Compared with OpenedBoxCount in AddOpenedBoxCount and in the shake methods; e.g. 5 normal
    /// boxes plus 1 special gives 6, so the close button appears only after the sixth open.
    /// </summary>
    private int AllBoxCount;//加上了大图中的神秘箱子
    private Action ClosePageFunc;//关闭页面时的触发方法
    private Action<Action> ReturnBoxPageGuide;//结束引导时的触发方法

    private int OpenedBoxCount;//已经打开箱子数量，到总数之后，显示继续按钮
    private bool IsOpenningAllBox;//是否正在打开全部
    /// <summary>
    /// Counts draws that came out as BlindBox1 or BlindBox2 within one fill; the random-name
    /// lambdas reroll such names once it reaches its cap, and the multiplier path resets it each
    /// round.
    /// </summary>
    private int AplusBoxCount = 0;//已经抽取了几个礼包过B和s的箱子 最多3个

    /// <summary>
    /// Cap used outside guide mode; in guide mode the lambda in InitBigBoxList rerolls after the
    /// first such box.
    /// </summary>
    const int MaxCanGetAplusBoxCount = 3;
    
    #region 添加中适配 

    //三星适配 (Rect(0(+-左右), 0.111(+-下移减少黑边), 1(左右), 0.779(左右))
    //谷歌(16:9)适配 (Rect(0, 0.085f, 1, 0.837f)
    //ipex(Rect(0, 0.111f, 1, 0.779f)
    //ipad pro (9.7) (Rect(0, 0.117f, 1, 0.7552f)
    //索尼 (Rect(0, 0.07219955f, 1, 0.8555008f)
    //华为 p40 (Rect(0, 0.07719959f, 1, 0.8455009f)
    Rect normal = new Rect (0f, 0.088f, 1f, 0.823f);
    Rect ipxnormal = new Rect (0f, 0.111f,1f, 0.779f);
    Rect samsunnormal = new Rect (0f, 0.111f,1f, 0.779f);
    Rect googlenormal = new Rect (0f, 0.085f, 1f, 0.837f);
    Rect iPadPronormal = new Rect (0f, 0.117f, 1f, 0.7552f);
    Rect SonYnormal = new Rect (0f, 0.072f, 1f, 0.8555f);
    Rect HuwWainormal = new Rect (0f, 0.077f, 1f, 0.8455f);

    /// <summary>
    /// Overwrites the normal field with the rect for the current ResolutionType and applies it to
    /// both the 3D and the particle camera clip; a type with no branch keeps whatever normal
    /// already holds, which after an earlier call may be a device rect rather than the initial one.
    /// Rect arguments are x, y, width, height, so y 0.111 with height 0.779 leaves 0.11 of the
    /// viewport above the rect.
    /// </summary>
    void SetCameraClip()
    {
        if (GameGate.sharedInstance.GetResolutionType == ResolutionType.Samsun)
        {
            normal = samsunnormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPX)
        {
            normal = ipxnormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.iPadPro)
        {
            normal = iPadPronormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.SonyXperia1)
        {
            normal = SonYnormal;
        }
        else if (GameGate.sharedInstance.GetResolutionType == ResolutionType.HuaWei)
        {
            normal = HuwWainormal;
        }
        CamraCull Dang3D;
        CamraCull Dang2D;
        Dang3D = JinxRootController.Get3DCamclip();
        Dang2D = JinxRootController.GetParticalCamclip();
        Dang3D.Set4CameraRect(normal);
        Dang2D.Set4CameraRect(normal);
    }
    #endregion

    /// <summary>
    /// Shared by StarShakeBox and StarShakeThreeBox, so a new chain avoids the index the previous
    /// chain last used; -1 means no box has shaken yet.
    /// </summary>
    private int LastShakeIndex = -1;//上次抖动的箱子序列号

    private bool isPopupWindow;//是否是弹出框形式
    private bool isGuide;//是否是新手引导
    /// <summary>
    /// 从里面打开箱子进到此页面
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="ClosePageCallBack">关闭此页面回调</param>
    /// <param name="isGuide">是否新手阶段</param>
    /// <param name="ReturnBoxPageGuide">返回主页签到的引导相关</param>
    public void InitPageFromOpenPage(BlindBoxShopOpenBoxData data, int multipluer, Action ClosePageCallBack, bool isGuide, Action<Action> ReturnBoxPageGuide, bool isPop = false)
    {
        // Fields and the close callback are set before InitBoxList, since AddOpenedBoxCount reads
        // isGuide and ReturnBoxPageGuide once items start opening; the
        // RefreshOpenAllBtnAndCloseBtn(false) call is a default that InitBoxList may override for
        // the multiplier layout.
        this.isGuide = isGuide;
        this.ReturnBoxPageGuide = ReturnBoxPageGuide;
        this.isPopupWindow = isPop;
        CloseAllList();
        ClosePageFunc = ClosePageCallBack;
        RefreshOpenAllBtnAndCloseBtn(false);
        InitBoxList(data, multipluer);

        // Guide points start hidden; callers can show the open-all point afterwards through
        // ShowGobjOpenAllGuidePoint.
        GobjOpenAllGuidePoint.SetActive(false);
        GobjClosePageGuidePoint.SetActive(false);
    }

    /// <summary>
    /// 从外面打开箱子进到此页面
    /// </summary>
    /// <param name="BoxName">箱子名字</param>
    /// <param name="BoxCount">红蓝水晶</param>
    /// <param name="NeedOpenInShow">需要直接打开所有箱子（购买款式）还是选择打开箱子（广告款式）</param>
    /// <param name="ClosePageCallBack">关闭此页面回调</param>
    /// <param name="isGuide">是否新手阶段</param>
    public void InitPageFromSalePage(string BoxName, string BoxCount, bool NeedOpenInShow, Action ClosePageCallBack, bool isGuide, bool isPop = false)
    {
        // BoxCount arrives as a string and is turned into the slot count by
        // FaLaoHuHang.JieFaLaoZheng; the user id check below returns before any page state is
        // touched, leaving the page as it was.
        int boxCount = FaLaoHuHang.JieFaLaoZheng(BoxCount);
        string UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if(string.IsNullOrEmpty(UserId) || "-1".Equals(UserId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        this.isGuide = isGuide;
        this.ReturnBoxPageGuide = null;
        this.isPopupWindow = isPop;
        CloseAllList();
        ClosePageFunc = ClosePageCallBack;
        // Both counts equal the box count because this path has no special box, so the close
        // button appears once every shown box has been opened.
        NormalBoxCount = boxCount;
        AllBoxCount = boxCount;
        RefreshOpenAllBtnAndCloseBtn(false);
        if (boxCount == 1)
        {
            CurChooseList = new List<JinxBlindBoxShopGetBoxListBoxItem>();
            CurChooseList.Add(OneBox);
            string BoxShowName = m_BlindBoxService.GetBlindBoxName(BoxName);

            // The level comes from the last character of the name minus one, e.g. "BlindBox3"
            // gives index 2 for EnumGetter<BlindBoxLevel>; a name not ending in a digit would make
            // int.Parse throw.
            BlindBoxLevel boxLv = EnumGetter<BlindBoxLevel>.GetEnum(int.Parse(BoxShowName.Substring(BoxShowName.Length - 1)) - 1);
            string multiplier = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", 1, UserId));
            // Registers the drawn box with the service; the final argument is true here, while in
            // the three-box loop it is true only on the last of the three calls.
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(boxLv.ToString()), multiplier, "JinxBlindBoxShopGetBoxListPage", "SetBoxItem", true);
            // The reported tag depends on the source box name; any other name sends no report.
            switch (BoxName)
            {
                case "BlindBox1":
                    GiftBoxUpFlurry("firstbuy_88", BoxShowName, 1);
                    break;
                case "BlindBox2":
                    GiftBoxUpFlurry("firstbuy_30", BoxShowName, 1);
                    break;
                case "BlindBox5":
                    GiftBoxUpFlurry("watch_ad", BoxShowName, 1);
                    break;
                default:
                    break;
                    
            }

            // NeedOpenInShow reaches the item only on the single-box path; the three-box path
            // always passes false.
            OneBox.InitItem(BoxShowName, AddOpenedBoxCount, NeedOpenInShow);
            OneBoxParent.gameObject.SetActive(true);
            // Starts the shake chain; StarShakeOneBox is handed to the item as its callback, so
            // shaking repeats until the box is opened.
            StarShakeOneBox();
        }
        else if (boxCount == 3)
        {
            // The inspector items are reused, so SmallList must hold at least three entries.
            CurChooseList = SmallList;
            for (int i = 0; i < boxCount; i++)
            {
                string BoxShowName = m_BlindBoxService.GetBlindBoxName(BoxName);
                BlindBoxLevel boxLv = EnumGetter<BlindBoxLevel>.GetEnum(int.Parse(BoxShowName.Substring(BoxShowName.Length - 1)) - 1);
                string multiplier = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", 1, UserId));
                m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(boxLv.ToString()), multiplier, "JinxBlindBoxShopGetBoxListPage", "SetBoxItem", i == boxCount - 1);

                switch (BoxName)
                {
                    case "BlindBox1":
                        GiftBoxUpFlurry("firstbuy_88", BoxShowName, 1);
                        break;
                    case "BlindBox2":
                        GiftBoxUpFlurry("firstbuy_30", BoxShowName, 1);
                        break;
                    case "BlindBox5":
                        GiftBoxUpFlurry("watch_ad", BoxShowName, 1);
                        break;
                    default:
                        break;
                        
                }
                SmallList[i].InitItem(BoxShowName, AddOpenedBoxCount, false);
            }
            ThreeBoxParent.gameObject.SetActive(true);
            StarShakeThreeBox();
        }
        else
        {
            // Any other count shows no layout and leaves CurChooseList unchanged, but the lists
            // have already been hidden and the close callback replaced.
            Debug.LogError("数量只能是1个或者是3个，受UI节点所限");
        }

        GobjOpenAllGuidePoint.SetActive(false);
        GobjClosePageGuidePoint.SetActive(false);
    }


    /// <summary>
    /// 先关闭所有的展示列表
    /// </summary>
    private void CloseAllList()
    {
        // Every entry point hides all four layouts first so that only the layout chosen afterwards
        // is visible.
        BigPushBoxList.SetActiveEx(false);
        ThreeBoxParent.SetActiveEx(false);
        OneBoxParent.SetActiveEx(false);
        AllBoxParent.SetActiveEx(false);
    }

    /// <summary>
    /// 刷新全开与关闭按钮
    /// </summary>
    /// <param name="AllBoxIsOpen">是否已全部打开</param>
    private void RefreshOpenAllBtnAndCloseBtn(bool AllBoxIsOpen)
    {
        // The two buttons are always in opposite states: open-all while boxes remain, close once
        // everything is open.
        OpenAllBtn.SetActive(!AllBoxIsOpen);
        ClosePageBtn.SetActive(AllBoxIsOpen);
    }

    /// <summary>
    /// 获取初始化箱子列表
    /// </summary>
    private void InitBoxList(BlindBoxShopOpenBoxData data, int multipluer)
    {
        // Big boxes with a multiplier above 1 go to the tallied grid with the close button shown
        // at once; a multiplier of 1 or less uses the big list, and any other open type uses the
        // three-slot small list.
        if ((int)data.OpenType == (int)OpenBoxType.Big)
        {
            if (multipluer > 1)
            {
                RefreshOpenAllBtnAndCloseBtn(true);
                InitMultipluerBigBoxList(data,multipluer);
            }
            else
            {
                RefreshOpenAllBtnAndCloseBtn(false);
                InitBigBoxList(data,isGuide);
                CurChooseList = BigList;
            }
        }
        else
        {
            RefreshOpenAllBtnAndCloseBtn(false);
            InitSmallBoxList(data);
            CurChooseList = SmallList;
        }
    }

    /// <summary>
    /// 使用小图3
    /// </summary>
    private void InitSmallBoxList(BlindBoxShopOpenBoxData data)
    {
        string UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserId) || "-1".Equals(UserId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }


        bool isChet=false;
        // Each count is turned into an int by GanSiNiGeSB.DecrypToInt; if either callback fires,
        // it reports through ShowYouCHEATme and sets isChet, and the method returns before
        // touching counts or items.
        int _BoxCount = GanSiNiGeSB.DecrypToInt(data.BoxCount,()=>{
            GameGate.sharedInstance.ShowYouCHEATme("InitPageFromOpenPage==="+data.BoxCount);
            isChet=true;
        });
        int _SpecialBoxCount = GanSiNiGeSB.DecrypToInt(data.SpecialBoxCount,()=> {
            GameGate.sharedInstance.ShowYouCHEATme("InitPageFromOpenPage===" + data.SpecialBoxCount);
            isChet = true;
        });

        if(isChet)
        {
            return;
        }

        NormalBoxCount = _BoxCount;
        // AllBoxCount includes special boxes so that opens are measured against both kinds
        // together.
        AllBoxCount = _BoxCount + _SpecialBoxCount;
        List<string> BoxList = new List<string>(); //小图数据上报
        // The pity counter is read once, passed by reference through each draw and saved once
        // after the loop, so all draws of this fill share one running count.
        string baodi = m_BlindBoxService.GetOpenBoxNotSBoxCount();
        for (int i = 0; i < _BoxCount; i++)
        {
            string boxName = m_BlindBoxService.GetBlindBoxName(data.NormalBoxName, true);
            boxName = BlindBoxBaoDi(boxName, ref baodi);
            
            BlindBoxLevel boxLv = EnumGetter<BlindBoxLevel>.GetEnum(int.Parse(boxName.Substring(boxName.Length - 1)) - 1);
            string multiplier = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", 1, UserId));
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(boxLv.ToString()), FaLaoHuHang.JiaFaLao(1), "JinxBlindBoxShopGetBoxListPage", "SetBoxItem", false);
            
            BoxList.Add(boxName);
            // SmallList is indexed by draw, so a _BoxCount above the list size would throw
            // ArgumentOutOfRangeException.
            SmallList[i].InitItem(boxName, AddOpenedBoxCount);
        }
        m_BlindBoxService.SetOpenBoxNotSBoxCount(baodi);
        PushBoxUpFlurry(OpenBoxType.Small, BoxList);
        ThreeBoxParent.gameObject.SetActive(true);
        StarShakeThreeBox();
    }


    /// <summary>
    /// 使用大图箱子
    /// </summary>
    private void InitBigBoxList(BlindBoxShopOpenBoxData data,bool isGuide)
    {
        string UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserId) || "-1".Equals(UserId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        bool isChet = false;
        int _BoxCount = GanSiNiGeSB.DecrypToInt(data.BoxCount, () => {
            GameGate.sharedInstance.ShowYouCHEATme("InitPageFromOpenPage==="+data.BoxCount);
            isChet = true;
        });
        int _SpecialBoxCount = GanSiNiGeSB.DecrypToInt(data.SpecialBoxCount, () => {
            GameGate.sharedInstance.ShowYouCHEATme("InitPageFromOpenPage===" + data.SpecialBoxCount);
            isChet = true;
        });

        if (isChet)
        {
            
            return;
        }
      
        NormalBoxCount = _BoxCount;
        AllBoxCount = _BoxCount + _SpecialBoxCount;
        if (_BoxCount > 0)
        {
            AplusBoxCount = 0;
            List<string> BoxList = new List<string>(); //大图数据上报
            string boxName;//引导专属
            string baodi = m_BlindBoxService.GetOpenBoxNotSBoxCount();
            // In guide mode, a BlindBox1 is turned into BlindBox2 until one BlindBox1 or BlindBox2
            // has been counted; after that, those names are rerolled until the service returns
            // another. Outside guide mode, rerolling starts only after MaxCanGetAplusBoxCount such
            // boxes.
            Func<string, string> GetRandomBoxName = boxname =>
            {
                string BoxShowName = m_BlindBoxService.GetBlindBoxName(boxname);
                if (isGuide)
                {
                   
                    if (AplusBoxCount >= 1)
                    {
                        while (BoxShowName == "BlindBox1" || BoxShowName == "BlindBox2")
                        {
                            BoxShowName = m_BlindBoxService.GetBlindBoxName(boxname);
                        }
                    }
                    else
                    {
                        if (BoxShowName == "BlindBox1")
                        {
                            BoxShowName = "BlindBox2";
                        }
                    }
                    return BoxShowName;
                }
                else
                {
                    if (AplusBoxCount >= MaxCanGetAplusBoxCount)
                    {
                        while (BoxShowName == "BlindBox1" || BoxShowName == "BlindBox2")
                        {
                            BoxShowName = m_BlindBoxService.GetBlindBoxName(boxname);
                        }
                    }
                    return BoxShowName;
                }
            };
            for (int i = 0; i < _BoxCount; i++)
            {
                boxName = GetRandomBoxName(data.NormalBoxName);

                if (!isGuide)
                {
                    // The pity rule is skipped in guide mode, and the count below is taken after
                    // it, so a box turned into BlindBox1 here also counts toward the cap.
                    boxName = BlindBoxBaoDi(boxName, ref baodi);
                }

                if (boxName == "BlindBox1" || boxName == "BlindBox2")
                {
                    AplusBoxCount++;
                }

                // If no BlindBox1 or BlindBox2 has come out by the last draw, the last draw
                // becomes BlindBox2; e.g. draws BlindBox4, 3, 4, 3, 3 end as BlindBox4, 3, 4, 3,
                // 2.
                if (i == _BoxCount - 1 && AplusBoxCount == 0)
                {
                    //若最后一次少于1次  要给开一次
                    boxName = "BlindBox2";
                }

                BlindBoxLevel boxLv = EnumGetter<BlindBoxLevel>.GetEnum(int.Parse(boxName.Substring(boxName.Length - 1)) - 1);
                string multiplier = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", 1, UserId));
                m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(boxLv.ToString()), FaLaoHuHang.JiaFaLao(1), "JinxBlindBoxShopGetBoxListPage", "SetBoxItem", false);

                BigList[i].InitItem(boxName, AddOpenedBoxCount);
                BoxList.Add(boxName);
            }
            m_BlindBoxService.SetOpenBoxNotSBoxCount(baodi);
            PushBoxUpFlurry(OpenBoxType.Big,BoxList);
        }

        // The special box is drawn from SpecialBoxName into its own slot, not into BigList, so
        // ShowBigPushAllBox never opens it; it is reported once with the full special count.
        if (_SpecialBoxCount > 0)
        {
            string BoxShowName = m_BlindBoxService.GetBlindBoxName(data.SpecialBoxName);
            BlindBoxLevel boxLv = EnumGetter<BlindBoxLevel>.GetEnum(int.Parse(BoxShowName.Substring(BoxShowName.Length - 1)) - 1);
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(boxLv.ToString()), FaLaoHuHang.JiaFaLao(1),
                "JinxBlindBoxShopGetBoxListPage", "SetBoxItem", true);

            SpecialBox.InitItem(BoxShowName, AddOpenedBoxCount, true);

            GiftBoxUpFlurry("push_15_give", BoxShowName, _SpecialBoxCount);
        }
           
        BigPushBoxList.SetActive(true);
        // StarShakeBox picks indexes from BoxListParent's children but shakes BigList items, so
        // BigList needs at least as many entries as that parent has children.
        StarShakeBox();
    }


    /// <summary>
    /// 初始化倍数显示
    /// </summary>
    private void InitMultipluerBigBoxList(BlindBoxShopOpenBoxData data, int multipluer)
    {
        string UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserId) || "-1".Equals(UserId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        bool isChet = false;
        int _BoxCount = GanSiNiGeSB.DecrypToInt(data.BoxCount, () => {
            GameGate.sharedInstance.ShowYouCHEATme("InitPageFromOpenPage==="+data.BoxCount);
            isChet = true;
        });
        int _SpecialBoxCount = GanSiNiGeSB.DecrypToInt(data.SpecialBoxCount, () => {
            GameGate.sharedInstance.ShowYouCHEATme("InitPageFromOpenPage===" + data.SpecialBoxCount);
            isChet = true;
        });

        if (isChet)
        {
            
            return;
        }

        // Tallies per name across all rounds; only these four keys exist, so any other name would
        // make the indexer throw KeyNotFoundException.
        Dictionary<string, int> NumberDict = new Dictionary<string, int>();
        NumberDict.Add("BlindBox1", 0);
        NumberDict.Add("BlindBox2", 0);
        NumberDict.Add("BlindBox3", 0);
        NumberDict.Add("BlindBox4", 0);

        Func<string, string> GetRandomBoxName = boxname =>
        {
            string BoxShowName = m_BlindBoxService.GetBlindBoxName(boxname);
            if (AplusBoxCount >= MaxCanGetAplusBoxCount)
            {
                while (BoxShowName == "BlindBox1" || BoxShowName == "BlindBox2")
                {
                    BoxShowName = m_BlindBoxService.GetBlindBoxName(boxname);
                }
            }
            return BoxShowName;
        };

        string baodi = m_BlindBoxService.GetOpenBoxNotSBoxCount();
        // Each round draws _BoxCount boxes with its own cap and guarantee, since AplusBoxCount is
        // reset per round, plus one special box when the special count is above zero. For example,
        // multipluer 2, _BoxCount 5 and special 1 give 12 tallies in all.
        for (int i = 0; i < multipluer; i++)
        {
            AplusBoxCount = 0;
            for (int j = 0; j < _BoxCount; j++)
            {
                string boxName = GetRandomBoxName(data.NormalBoxName);
                boxName = BlindBoxBaoDi(boxName,ref baodi);
                if (boxName == "BlindBox1" || boxName == "BlindBox2")
                {
                    AplusBoxCount++;
                }

                if (j == _BoxCount - 1 && AplusBoxCount == 0)
                {
                    //若最后一次少于1次  要给开一次
                    boxName = "BlindBox2";
                }

                NumberDict[boxName]++;
            }
            if (_SpecialBoxCount > 0)
            {
                string boxName = m_BlindBoxService.GetBlindBoxName(data.SpecialBoxName);
                NumberDict[boxName]++;
            }
        }

        // One grid item per key, so AllList must hold at least four items; each item gets its
        // name's total, and a name with a zero total is still shown with a count of 0.
        string[] boxNameArr = NumberDict.ToArrayEx(x => x.Key);
        for (int i = 0, iMax = boxNameArr.Length; i < iMax; i++)
        {
            var item = AllList[i];
            var boxName = boxNameArr[i];
            var boxNum = NumberDict[boxName];
            
            BlindBoxLevel boxLv = EnumGetter<BlindBoxLevel>.GetEnum(int.Parse(boxName.Substring(boxName.Length - 1)) - 1);
            // Unlike the other paths, the amount registered with the service is the tallied total
            // per name rather than 1.
            string multiplier = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", boxNum, UserId));
            m_BlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(boxLv.ToString()), FaLaoHuHang.JiaFaLao(boxNum), "JinxBlindBoxShopGetBoxListPage", "InitMultipluerBigBoxList", false);

            item.InitItem(boxName, AddOpenedBoxCount, true);
            item.SetLabCount(NumberDict[boxName]);
        }
        // No shake chain is started for this grid; the items still report opens through
        // AddOpenedBoxCount.
        AllBoxParent.SetActiveEx(true);
        
        // As in the other fills, the pity counter is saved once, after all rounds.
        m_BlindBoxService.SetOpenBoxNotSBoxCount(baodi);
    }

    #region 开箱操作

    /// <summary>
    /// 全开点击
    /// </summary>
    private void ClikcShowAllBox()
    {
        // Starts only when some item in CurChooseList is unopened and no open-all is already
        // running; StopAllCoroutines also stops a pending StartReturnBoxPageGuide.
        ShowGobjOpenAllGuidePoint(false);
        for (int i = 0; i < CurChooseList.Count; i++)
        {
            if (!CurChooseList[i].IsOpen && !IsOpenningAllBox)
            {
                IsOpenningAllBox = true;
                StopAllCoroutines();
                StartCoroutine("ShowBigPushAllBox");
                break;
            }
        }
    }

    /// <summary>
    /// 全开协程
    /// </summary>
    private IEnumerator ShowBigPushAllBox()
    {
        OpenAllBtn.SetActive(false);
        int ShowCount = 0;
        // Walks only the first NormalBoxCount items and skips opened ones without waiting, pausing
        // 0.3 s after each open. For example, with five boxes and the second already open, it
        // makes four opens over about 1.2 s before clearing IsOpenningAllBox.
        while (ShowCount < NormalBoxCount)
        {
            JinxBlindBoxShopGetBoxListBoxItem boxItem = CurChooseList[ShowCount];
            if (boxItem.IsOpen)
            {
                ShowCount++;
                continue;
            }
            boxItem.IsOpenningAll = true;
            boxItem.ClickShowBox();
            ShowCount++;
            yield return new WaitForSeconds(0.3f);
        }
        IsOpenningAllBox = false;
    }

    /// <summary>
    /// 关闭正常箱子页面
    /// </summary>
    private void ClosePage()
    {
        // Closing is ignored while open-all runs, so the page cannot close in the middle of that
        // sequence.
        if (IsOpenningAllBox)
        {
            return;
        }
        // Counts are reset so that a later init starts from zero opens; NormalBoxCount is left as
        // is and is set again by the next init.
        OpenedBoxCount = 0;
        AllBoxCount = 0;
        StopAllCoroutines();
        if (ClosePageFunc != null)
        {
            // The callback is cleared after one call, so a second close does not run it again.
            ClosePageFunc();
            ClosePageFunc = null;
        }
        gameObject.SetActive(false);
        if (isPopupWindow)
        {
            // Pop-up pages are destroyed; otherwise the object is only hidden and can be filled
            // again by another init call.
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// 每次增加完一次箱子，都触发一次方法
    /// </summary>
    private void AddOpenedBoxCount()
    {
        // Every item gets this as its open callback, including the special box and the grid items;
        // the >= test means calls past the total keep the buttons in the closed state.
        OpenedBoxCount += 1;
        if (OpenedBoxCount >= AllBoxCount)
        {
            RefreshOpenAllBtnAndCloseBtn(true);
            if (isGuide)
            {
                // Stopped before starting, so repeated triggers leave only one pending guide.
                StopCoroutine("StartReturnBoxPageGuide");
                StartCoroutine("StartReturnBoxPageGuide");
            }
        }
    }

    /// <summary>
    /// 开始返回主页签到抽奖页面引导
    /// </summary>
    private IEnumerator StartReturnBoxPageGuide()
    {
        // Waits one second, then hands ReturnBoxPageGuide a callback that shows the close-page
        // guide point; sale-page inits set it to null, so nothing happens there.
        yield return new WaitForSeconds(1);
        if (ReturnBoxPageGuide != null)
        {
            ReturnBoxPageGuide(() =>
            {
                GobjClosePageGuidePoint.SetActive(true);
            });
        }
    }


    /// <summary>
    /// 大图箱子抖动
    /// </summary>
    private void StarShakeBox()
    {
        if (IsOpenningAllBox)
        {
            return;
        }

        if (OpenedBoxCount >= AllBoxCount)
        {
            return;
        }

        // Picks a random child index that differs from the last shaken one, giving up after 101
        // tries so that a single child cannot loop forever. StarShakeBox is handed to the item as
        // its callback, which keeps the chain going until all boxes are open or open-all starts.
        int ShakeIndex;
        int _Index=0;
        do
        {
            ShakeIndex = UnityEngine.Random.Range(0, BoxListParent.childCount);
            _Index++;
        } while (_Index<=100&&ShakeIndex == LastShakeIndex);//都没有找到不相同的就直接执行，避免死循环
        LastShakeIndex = ShakeIndex;
        BigList[ShakeIndex].StarShake(StarShakeBox);
    }


    /// <summary>
    /// 小3图箱子抖动
    /// </summary>
    private void StarShakeThreeBox()
    {
        if (IsOpenningAllBox)
        {
            return;
        }
        if (OpenedBoxCount >= AllBoxCount)
        {
            return;
        }
        int ShakeIndex;
        int _Index = 0;
        do
        {
            // Same selection as StarShakeBox, but over ThreeBoxParent's children and SmallList.
            ShakeIndex = UnityEngine.Random.Range(0, ThreeBoxParent.childCount);
            _Index++;
        } while (_Index<=100&& ShakeIndex == LastShakeIndex);
        LastShakeIndex = ShakeIndex;
        SmallList[ShakeIndex].StarShake(StarShakeThreeBox);
    }

    private void StarShakeOneBox()
    {
        if (IsOpenningAllBox)
        {
            return;
        }
        if (OpenedBoxCount >= AllBoxCount)
        {
            return;
        }
        
        // With one box there is no index to vary, so the same item is shaken again through its
        // callback.
        OneBox.StarShake(StarShakeOneBox);
    }


    /// <summary>
    /// Counts the four known names and sends the totals in one FlurryStatisticsGame call; any other
    /// name is not counted.
    /// </summary>
    private void PushBoxUpFlurry(OpenBoxType type,List<string> BoxList)
    {
        int BlindBox1 = 0;
        int BlindBox2 = 0;
        int BlindBox3 = 0;
        int BlindBox4 = 0;
        for (int i = 0; i < BoxList.Count; i++)
        {
            switch (BoxList[i])
            {
                case "BlindBox1":
                    BlindBox1 += 1;
                    break;
                case "BlindBox2":
                    BlindBox2 += 1;
                    break;
                case "BlindBox3":
                    BlindBox3 += 1;
                    break;
                case "BlindBox4":
                    BlindBox4 += 1;
                    break;
                default:
                    break;
            }
        }
        FlurryStatisticsGame.SuperBox_PushBox(type, BlindBox1, BlindBox2, BlindBox3, BlindBox4);
    }


    private void GiftBoxUpFlurry(string GetWay, string BoxName, int Count)
    {
        // Count is the number of boxes of that name, e.g. the full special count from
        // InitBigBoxList or 1 from the sale-page paths.
        FlurryStatisticsGame.SuperBox_GetWay(GetWay, BoxName, Count);
    }


    #endregion

    /// <summary>
    /// 显示全开引导点
    /// </summary>
    /// <param name="active">是否显示</param>
    public void ShowGobjOpenAllGuidePoint(bool active)
    {
        if (GobjOpenAllGuidePoint != null)
        {
            GobjOpenAllGuidePoint.SetActive(active);
        }

    }

    /// <summary>
    /// Any name not ending in "1" adds one to the counter, and when the counter reaches the
    /// service's MaxOpenBoxNotSBoxNeedGetSBox the name becomes BlindBox1 and the counter resets; a
    /// name ending in "1" also resets it. For example, with a limit of 10 and a counter of 9, a
    /// BlindBox3 draw returns BlindBox1 and stores 0. The counter is read with JieFaLaoZheng and
    /// written back through the ref parameter with JiaFaLao.
    /// </summary>
    private string BlindBoxBaoDi(string BoxName,ref string BaoDiCount)
    {
        int BaoDi = FaLaoHuHang.JieFaLaoZheng(BaoDiCount);
        if (!BoxName.EndsWith("1"))
        {
            BaoDi+=1;
            if (BaoDi >= FaLaoHuHang.JieFaLaoZheng(m_BlindBoxService.MaxOpenBoxNotSBoxNeedGetSBox))
            {
                BoxName = "BlindBox1";
                BaoDi = 0;
            }
        }
        else
        {
            BaoDi = 0;
        }
        BaoDiCount = FaLaoHuHang.JiaFaLao(BaoDi);
        return BoxName;
    }
}
