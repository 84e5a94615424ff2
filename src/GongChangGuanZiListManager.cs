/*
 * Sets how many child views under one parent are shown, and which JianZhuPinJie tier each one
 * carries, from the production building's level in the current GongChang data service.
 * IniteGuanZiList resets every child, ShowGuanZiList turns the row on and redraws it, and
 * RefreshGuanZiList does the layout. RefreshGuanZiList can also play a level-up effect on one
 * child. GetJianZhuPinJie turns a tier index into the enum value given to each child.
 */
using UnityEngine;
using BrireRel;

public class GongChangGuanZiListManager : MonoBehaviour
{
    [SerializeField] private Transform _tranGuanZiParent;

    /// <summary>
    /// Read from the shared service factory on each access; the value is not cached.
    /// </summary>
    private GongChangHDDataService CurGongChangData => JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong();
    public void IniteGuanZiList()
    {
        for (int i = 0; i < _tranGuanZiParent.childCount; i++)
        {
            // Each child object is activated while its view model is told to hide, so every child
            // starts in the same state.
            _tranGuanZiParent.GetChild(i).SetActiveEx(true);
            _tranGuanZiParent.GetChild(i).GetComponent<GongChangGuanZiModelViewModel>().HideView();
        }
    }
    public void ShowGuanZiList()
    {
        _tranGuanZiParent.SetActiveEx(true);
        RefreshGuanZiList(false);
    }
    public void RefreshGuanZiList(bool isLevelUp)
    {
        // MaxLevel is the production building level passed through FaLaoHuHang.JieFaLaoZheng,
        // minus one, and it is the count used to fill children.
        int MaxLevel = FaLaoHuHang.JieFaLaoZheng(CurGongChangData.GetJianZhuLevel(JianZhuType.ShengChan));
        MaxLevel -= 1;
        // At four or below, the first MaxLevel children show the LV tier and the rest are hidden.
        // For example, MaxLevel 3 shows children 0 to 2, and on a level-up child 2 plays the
        // effect.
        if (MaxLevel <= 4)
        {
            for (int i = 0; i < _tranGuanZiParent.childCount; i++)
            {
                GongChangGuanZiModelViewModel CurViewModel = _tranGuanZiParent.GetChild(i).GetComponent<GongChangGuanZiModelViewModel>();
                if (i < MaxLevel)
                {
                    CurViewModel.SetGuanZiPinJie(JianZhuPinJie.LV);
                    CurViewModel.ShowView(true);
                    if (MaxLevel == i + 1 && isLevelUp)
                        CurViewModel.ShowShengJiPartTiCal(JianZhuPinJie.LV);
                }
                else
                {
                    CurViewModel.HideView();
                }
            }
        }
        else
        {
            // Above four, every child is shown and tiers wrap by childCount, so the parent needs
            // at least one child. With five children and MaxLevel 7 the remainder is 2 and the
            // quotient 1. Children 0 and 1 get Zi, children 2 to 4 get LV, and a level-up plays on
            // child 1.
            int remainder = MaxLevel % _tranGuanZiParent.childCount;
            int Quotient = MaxLevel / _tranGuanZiParent.childCount;
            JianZhuPinJie CurPinJie = GetJianZhuPinJie(Quotient);
            // Quotient minus one is passed on unchecked; any index other than 0, 1 or 2 comes back
            // as LV.
            JianZhuPinJie NextPinJie = GetJianZhuPinJie(Quotient - 1);
            for (int i = 0; i < _tranGuanZiParent.childCount; i++)
            {
                GongChangGuanZiModelViewModel CurViewModel = _tranGuanZiParent.GetChild(i).GetComponent<GongChangGuanZiModelViewModel>();
                CurViewModel.ShowView(true);
                if (i < remainder)
                {
                    CurViewModel.SetGuanZiPinJie(CurPinJie);
                    if (isLevelUp)
                    {
                        if (remainder==0)
                        {
                            if (i==_tranGuanZiParent.childCount-1)
                                CurViewModel.ShowShengJiPartTiCal(CurPinJie);
                        }
                        else
                        {
                            if (i+1==remainder)
                                CurViewModel.ShowShengJiPartTiCal(CurPinJie);
                        }
                    }
                }
                else
                {
                    CurViewModel.SetGuanZiPinJie(NextPinJie);
                    if (isLevelUp)
                    {
                        // When the remainder is 0, every child takes NextPinJie and the effect
                        // goes to the last child. For example, five children and MaxLevel 10 give
                        // quotient 2, so all five show Zi.
                        if (remainder==0)
                        {
                            if (i==_tranGuanZiParent.childCount-1)
                                CurViewModel.ShowShengJiPartTiCal(NextPinJie);
                        }
                        else
                        {
                            if (i+1==remainder)
                                CurViewModel.ShowShengJiPartTiCal(NextPinJie);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends the same flag to each child's view model, whether or not that child is visible.
    /// </summary>
    public void ShowGuanZiListRainBowState(bool isRaiBow)
    {
        for (int i = 0; i < _tranGuanZiParent.childCount; i++)
            _tranGuanZiParent.GetChild(i).GetComponent<GongChangGuanZiModelViewModel>().ShowGuanZiRainBowState(isRaiBow);
    }
    private JianZhuPinJie GetJianZhuPinJie(int Level)
    {
        // LV is the default, so any index outside 0 to 2, negatives included, returns LV.
        JianZhuPinJie CurJianZhuPinJie = JianZhuPinJie.LV;
        switch (Level)
        {
            case 0:
                CurJianZhuPinJie = JianZhuPinJie.LV;
                break;
            case 1:
                CurJianZhuPinJie = JianZhuPinJie.Zi;
                break;
            case 2:
                CurJianZhuPinJie = JianZhuPinJie.Cheng;
                break;
        }
        return CurJianZhuPinJie;
    }
}
