/*
 * Shows one blind box level in the shop. InitBoxItem stores the level data and the page-opening
 * callback. It then switches between the two open buttons by whether the stored count is above
 * zero, fills the count label and hides the guide point. Both refresh methods read the count the
 * same way: the NaJiBieHeMaoTai output passes through FaLaoHuHang.JieFaLaoZi with the user ID
 * removed. They skip when the ID is empty or "-1" and call their local SetPlayerZuoBi when parsing
 * throws.
 */
using BrireRel;
using System;
using UnityEngine;

public class JinxBlindBosShopBoxItem : ViewBase
{
    [SerializeField]
    private GameObject HaveBoxOpenBtn;

    [SerializeField]
    private GameObject NotHaveBoxOpenBtn;

    [SerializeField]
    private GameObject GobjBtnGuidePoint;

    [SerializeField]
    private UILabel LabBoxCount;

    private BlindBoxChestData CurBoxData;

    private Action<BlindBoxChestData> GoOpenBoxPageFunc;

    private BlindBoxServiceImpl mBlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();



    public void InitBoxItem(BlindBoxChestData BoxData, Action<BlindBoxChestData> GoOpenBoxPage)
    {
        CurBoxData = BoxData;
        GoOpenBoxPageFunc = GoOpenBoxPage;
        RefreshOpenBtn();
        RefreshBoxCountLab();
        ShowGobjBtnGuidePoint(active: false);
    }

    private void RefreshOpenBtn()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        // Runs only when the count cannot be read. It passes a value built from 0 and the user ID
        // to ZengJiBieHeMaoTai, saves user data and calls ShowYouCHEATme.
        void SetPlayerZuoBi()
        {
            UnityEngine.Debug.Log("作弊了:修改supercoin");
            string be = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), be, "JinxBlindBoxOpenBoxPage", "OpenBoxZuoBi", fUserData: true);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(fNoMerge: false);
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }

        if (string.IsNullOrEmpty(UserID) || UserID.Equals("-1"))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密"); return;
        }

        try
        {
            // A count of 0 or below shows NotHaveBoxOpenBtn instead of HaveBoxOpenBtn.
            bool hasBox = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(mBlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, "")) > 0;
            UIViewEx.SetActiveEx(HaveBoxOpenBtn, hasBox);
            UIViewEx.SetActiveEx(NotHaveBoxOpenBtn, !hasBox);
        }
        catch (System.Exception e)
        {
            SetPlayerZuoBi();
        }
    }

    private void RefreshBoxCountLab()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        void SetPlayerZuoBi()
        {
            UnityEngine.Debug.Log("作弊了:修改supercoin");
            string be = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            mBlindBoxService.ZengJiBieHeMaoTai(FaLaoHuHang.JiaFaLao(CurBoxData.Level.ToString()), be, "JinxBlindBoxOpenBoxPage", "RefreshBoxCountLabZuoBi", fUserData: true);
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(fNoMerge: false);
            GameGate.sharedInstance.ShowYouCHEATme("XiuBlinboxOwer");
        }


        if (string.IsNullOrEmpty(UserID) || UserID.Equals("-1"))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密"); return;
        }

        try
        {
            // Text "3" followed by the user ID leaves "3", so the label shows 3.
            var boxCountText = FaLaoHuHang.JieFaLaoZi(mBlindBoxService.NaJiBieHeMaoTai(CurBoxData.Level)).Replace(UserID, "");
            int BoxCount = IntTool.Parse(boxCountText);
            UIViewEx.SetTextEx(LabBoxCount, BoxCount);
        }
        catch (System.Exception e)
        {
            SetPlayerZuoBi();
        }
    }
    /// <summary>
    /// 本开箱页显示btn点击
    /// </summary>
    public void ClickButton()
    {
        // The guide point is hidden before CurBoxData is handed to the page callback. With no
        // callback stored, only the hiding happens.
        ShowGobjBtnGuidePoint(false);
        GoOpenBoxPageFunc?.Invoke(CurBoxData);
    }

    public void ShowGobjBtnGuidePoint(bool active)
    {
        UIViewEx.SetActiveEx(GobjBtnGuidePoint, active);
    }

}
