/*
 * Drives one selectable pre-game buff cell: ShowPreGameToolItem loads the tool data, stores its
 * cost in a hash-checked field and lays out the owned count or the diamond price, and
 * Call4OnClickTool later spends an owned copy or diamonds, marks the cell chosen and disables it.
 * The types ATK_UP, PREGAMESHIELD, COIN_MULTIPLIER and CHUNJIETIMEUP pay in diamonds unless ATK_UP
 * is free, while other types use an owned copy first. Call4Init must run before either, since it
 * finds the icon, selection marker and parent dialog they use.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class VwCells4PreUseBuff : ViewBtn
{
    GameObject gobjChoose;
    GameObject gobItembg;
    /// <summary>
    /// Owned count for the tool; it is only refreshed for types outside the four diamond-only ones,
    /// so for those it keeps its last value (0 on a new cell).
    /// </summary>
    int numCur;
    private string _md5_costVal = "";
    private string _costVal;

    private RenWuJianTingManager mRenWuJianTingManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); }
    }

    private PreGameTool preToolData;
    private VwDialogs4ToolActivePage dialogActivePage;

    private System.Action callOnClick;

    /// <summary>
    /// Every write stores the value with its MD5 hash; every read re-hashes and throws if the two
    /// no longer match, so the cost must be assigned (Awake sets it empty) before any read.
    /// </summary>
    private string costVal
    {
        set
        {
            _costVal = value;
            _md5_costVal = Core.Kernel.Cipher.MD5Ex.encrypt(_costVal);
        }
        get
        {
            if (!_md5_costVal.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_costVal)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _costVal;
        }
    }

    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    private void Awake()
    {
        costVal = "";
    }


    public override void Call4Init()
    {
        base.Call4Init();
        gobItembg = FindGobj("icon");
        gobjChoose = FindGobj("xuanzhong");
        gobjChoose.SetActive(false);

        if (dialogActivePage == null)
            dialogActivePage = transform.parent.parent.parent.GetComponent<VwDialogs4ToolActivePage>();
    }

    private void executeCall4Click()
    {
        callOnClick?.Invoke();
    }

    public void Call4OnClickTool()
    {
        int curDiamondSum = JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetDiamondCount();
        // The cost string is turned into an int through JieFaLaoZheng; reading costVal throws if
        // its hash check fails.
        int toolCost = FaLaoHuHang.JieFaLaoZheng(costVal);
        bool isFree = false;
        if (preToolData != null)
        {
            // These four types ignore owned copies and always charge diamonds, except ATK_UP when
            // the default character has PreBuffAddATKNoADS.
            if (preToolData.preToolType == JINX_TOOL_TYPE.ATK_UP ||
                preToolData.preToolType == JINX_TOOL_TYPE.PREGAMESHIELD ||
                preToolData.preToolType == JINX_TOOL_TYPE.COIN_MULTIPLIER ||
                preToolData.preToolType == JINX_TOOL_TYPE.CHUNJIETIMEUP)
            {
                if (preToolData.preToolType == JINX_TOOL_TYPE.ATK_UP)
                {
                    if(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter()
                        .PreBuffAddATKNoADS)
                    {
                        isFree = true;
                    }

                    Debug.Log("isFree==="+isFree.ToString());
                }

                // With 50 diamonds and a cost of 30 the buff is applied and 30 is taken; with 20
                // diamonds and no free flag the buy-diamond popup opens and nothing changes.
                if (curDiamondSum >= toolCost || isFree)
                {
                    if (!isFree)
                    {
                        // The balance change is the negated cost passed through JiaFaLao, so a
                        // cost of 30 becomes a change of -30.
                        JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService()
                            .JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-toolCost), "VwCells4PreUseBuff", "Call4OnClickTool",
                                true, true, true);

                        UpUseDiamondToflurry(toolCost);
                    }
                    
                    // Stopping the icon tweens could leave it mid-rotation or mid-scale, so its
                    // scale and rotation are reset before the selection marker shows.
                    dialogActivePage.SetTimeScaleSlow();
                    SeticonTweenScale(false);
                    gobItembg.transform.localScale = Vector3.one;
                    gobItembg.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    gobjChoose.SetActive(true);

                    executeCall4Click();
                    // Disabling the collider blocks a second click on the same cell.
                    transform.GetComponent<BoxCollider>().enabled = false;
                    // Stopping before playing makes the banner sound start again from the
                    // beginning.
                    mAudioService.StopAudio("SFX_Banner");
                    mAudioService.PlaytAudio("SFX_Banner");
                    // Tool use counts towards the task counter only outside the guide.
                    if (!Player.sharedPlayer().isGuide)
                        mRenWuJianTingManager.AddUseSaiQianGameToolCount(FaLaoHuHang.JiaFaLao(1));
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
                }

                // Returning keeps these four types out of the owned-copy path below.
                return;
            }
        }

        // Other types use an owned copy first; diamonds are spent only when numCur is 0, so numCur
        // 2 uses a copy even with 0 diamonds.
        if (curDiamondSum >= toolCost || numCur > 0)
        {
            if (numCur <= 0)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService()
                    .JiaZuanB1Zheng(FaLaoHuHang.JiaFaLao(-toolCost), "VwCells4PreUseBuff", "Call4OnClickTool",
                        true, true, true);
                UpUseDiamondToflurry(toolCost);
            }
            else
            {
                // Only the tool-use statistic is sent here; this method changes no count itself.
                UpUseToolToflurry(preToolData.toolName);
            }

            dialogActivePage.SetTimeScaleSlow();
            SeticonTweenScale(false);
            gobItembg.transform.localScale = Vector3.one;
            gobItembg.transform.localRotation = Quaternion.Euler(0, 0, 0);
            gobjChoose.SetActive(true);

            executeCall4Click();
            transform.GetComponent<BoxCollider>().enabled = false;
            // The count is read back from the tool service after the click callback, and the label
            // under child 2 shows the new value.
            numCur = JinxServiceFactory.SharedJinxServiceFactory().GetToolService()
                .GetPregameToolCount(preToolData.preToolType);
            Setlab_PreGameItemCount(numCur);
            mAudioService.StopAudio("SFX_Banner");
            mAudioService.PlaytAudio("SFX_Banner");
            if (!Player.sharedPlayer().isGuide)
                mRenWuJianTingManager.AddUseSaiQianGameToolCount(FaLaoHuHang.JiaFaLao(1));
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowBuyDiamodPopup();
        }
    }


    /// <summary>
    /// Must run before Call4OnClickTool, since it sets the cost and preToolData that the click path
    /// reads.
    /// </summary>
    public void ShowPreGameToolItem(JINX_TOOL_TYPE _jinxTOOLTYPE, System.Action actionFunc)
    {
        callOnClick = actionFunc;
        preToolData = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetToolData(_jinxTOOLTYPE);
        var pretoolCost = preToolData.toolCost;
        costVal = pretoolCost;

        // The four diamond-only types return early, so numCur and the count and price children
        // below are left untouched for them.
        if (_jinxTOOLTYPE == JINX_TOOL_TYPE.ATK_UP)
        {
            SetSpecailOnlyZuanShi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService()
                .GetDefaultCharacter().PreBuffAddATKNoADS);
            return;
        }
        else if (_jinxTOOLTYPE == JINX_TOOL_TYPE.PREGAMESHIELD)
        {
            SetSpecailOnlyZuanShi(JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService()
                .GetUserHaveVipCard());
            return;
        }
        else if (_jinxTOOLTYPE == JINX_TOOL_TYPE.COIN_MULTIPLIER) //金币倍数道具强制用钻石
        {
            SetSpecailOnlyZuanShi(false);
            return;
        }else if (_jinxTOOLTYPE == JINX_TOOL_TYPE.CHUNJIETIMEUP) 
        {
            SetSpecailOnlyZuanShi(false);
            return;
        }

        numCur = JinxServiceFactory.SharedJinxServiceFactory().GetToolService().GetPregameToolCount(_jinxTOOLTYPE);
        // Child 2 shows the owned count and child 3 the diamond price, with only one active:
        // numCur 3 shows "3" under child 2 and hides child 3.
        if (numCur > 0)
        {
            transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = numCur.ToString();
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text =
                FaLaoHuHang.JieFaLaoZi(pretoolCost);
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(3).gameObject.SetActive(true);
        }
    }

    void SetSpecailOnlyZuanShi(bool HaveBuff)
    {
        // The ad icon is always hidden; the price group "items" is hidden when HaveBuff is true,
        // and its label still gets the cost.
        GameObject Adicon = FindGobj("ADICON");
        GameObject items = FindGobj("items");
        Adicon.SetActive(false);
        items.SetActive(!HaveBuff);
        FindComponent<UILabel>("items/Gems_lable").text = FaLaoHuHang.JieFaLaoZi(preToolData.toolCost);
    } 

    void Setlab_PreGameItemCount(int number)
    {
        transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = number.ToString();
    }

    void SeticonTweenScale(bool _bool)
    {
        // false freezes the icon's rotation and scale animation; true restarts it.
        gobItembg.transform.GetComponent<TweenRotation>().enabled = _bool;
        gobItembg.transform.GetComponent<TweenScale>().enabled = _bool;
    }

    void UpUseDiamondToflurry(int _sum)
    {
        // Diamond statistics are split by whether event mode is on at the time of payment.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())
        {
            FlurryStatisticsGame.Diamond_Use_Way_EventGamePreTool(_sum);
        }
        else
        {
            FlurryStatisticsGame.Diamond_Use_Way_NormalGamePreTool(_sum);
        }
    }

    void UpUseToolToflurry(string toolName)
    {
        // Tool-use statistics follow the same event-mode split.
        if (JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventModeStatus())
        {
            FlurryStatisticsGame.Tool_Use_Way_Event(toolName);
        }
        else
        {
            FlurryStatisticsGame.Tool_Use_Way_Normal(toolName);
        }
    }

    public void ShowChoose()
    {
        // Shows the selection marker without charging or disabling the cell.
        gobjChoose.SetActive(true);
    }
}
