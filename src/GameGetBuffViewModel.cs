/*
 * Fills and opens the buff popup. It looks up the buff type's goods info through BuffDataService,
 * then pushes the localized name and a formatted count through bindable properties that OnInite
 * attaches to the view. The icon is set on the view directly, and then the view is shown.
 */
using System;
using UnityEngine;
using BrireRel;

/// <summary>
/// 获得Buff的ViewModel，当玩家获得了新的Buff之后
/// ，会弹出该界面，然后获得新的Buff信息，显示
/// 该Buff的Icon名称，Buff的名字，Buff的基础对应的数值
/// 然后大弹出后，再收回来
/// </summary>
[RequireComponent(typeof(GameGetBuffView))]
public class GameGetBuffViewModel : ViewModeBase<GameGetBuffView>
{

    BindableProperty<String> BuffName = new BindableProperty<string>();
    BindableProperty<String> BuffCount = new BindableProperty<string>();

    /// <summary>
    /// 得到对应的BUFF的ICON和名字，然后设置上对应的Pbuff的值,弹出弹窗
    /// </summary>
    /// <param name="CurGetBuffType"></param>
    public void SetGetBuffWindowAndToShow(BuffType CurGetBuffType, int PBuffCount, float CondiNuTimes)
    {
        // Runs before any property value is set; OnInite is where the two properties are tied to
        // the view setters.
        Inite();
        GoodsInfo BuffGoodsInfo = BuffDataService.ShareSingleTon.GetBuffGoodInfo(CurGetBuffType);

       
   
        // The name shown is the language service's text for the goods info's localizedName key.
        BuffName.Value = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(BuffGoodsInfo.localizedName);
       
      

        // A count of 0 gives empty text, which hides the label. Player_Scale_Big,
        // Player_Scale_Small, LVJING, Camera_POS and AddJumpHeigh never show a number. The
        // time-based types get an "s" suffix, so 5 shows "5s". Every other type shows the bare
        // number, so 20 shows "20".
        if (PBuffCount==0)
        {
            BuffCount.Value = "";
        }
        else
        {
            switch (CurGetBuffType)
            {
                case BuffType.Player_Scale_Big:
                case BuffType.Player_Scale_Small:
                case BuffType.LVJING:
                case BuffType.Camera_POS:
                case BuffType.AddJumpHeigh:
                    BuffCount.Value = "";
                    break;

                case BuffType.LeftTimeAdd:
                case BuffType.LeftTimeJian:
                case BuffType.SHIELD:
                case BuffType.KNIEF:
                case BuffType.DOUBLE_ENERGY:
                    BuffCount.Value = PBuffCount.ToString() + "s";
                    break;


                default:
                    BuffCount.Value = PBuffCount.ToString();
                    break;
            }
        }
            

        mUIView.SetBuffICON(BuffGoodsInfo.spriteName,BuffGoodsInfo.AtlasType);

        ShowGetBuffWindow(CurGetBuffType, CondiNuTimes);

    }

    void ShowGetBuffWindow(BuffType CurBuffType,float ContinuTimes)
    {
        mUIView.DoShow();
    }

    public override void AutoRefreshData()
    {
       
    }

    protected override void OnInite()
    {
       
        BuffName.AddEvent(mUIView.SetBuffName);
        BuffCount.AddEvent(mUIView.SetBuffAddCount);
    }

    protected override void OnRest()
    {
       
     

    }
}
