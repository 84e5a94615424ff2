/*
 * Drives a button view that holds two lucky gift slots, Hight and Low. Each Init method looks up a
 * reward's part data through the shared data service, then has the slot load that part's model on
 * layer 8 and show itself. A null reward hides the slot instead. The other methods pass text and
 * got state to the matching slot, and EnableButton switches the box collider.
 */
using UnityEngine;
using BrireRel;
public class HolidayBossLuckyButton : ViewBase
{

    #region System Inspector Variables
    [SerializeField]
    private BoxCollider Button;
    [SerializeField]
    private HolidayBossLuckyGiftItem Hight;
    [SerializeField]
    private HolidayBossLuckyGiftItem Low;
    
    #endregion

    #region Public Functions

    /// <summary>
    /// The parameter shadows the field with the same name, so this.Hight is the slot and Hight is
    /// the reward.
    /// </summary>
    public void InitHightHair(JinxReward Hight)
    {
        if (Hight != null)
        {
            IPartData HightHair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(Hight.rewardType);
            this.Hight.SetLucky(HightHair, 8);
            this.Hight.DoShow();
        }
        else
        {
            this.Hight.DoHide();
        }        
    }

    public void InitLowHair(JinxReward Low)
    {
        if (Low != null)
        {
            IPartData LowHair = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(Low.rewardType);
            this.Low.SetLucky(LowHair, 8);
            this.Low.DoShow();
        }
        else
        {
            this.Low.DoHide();
        }
        
    }

    /// <summary>
    /// 弹出界面按钮
    /// </summary>
    /// <param name="enable"></param>
    public void EnableButton(bool enable)
    {
        // Only the collider is switched, so the button stays visible while it stops taking clicks.
        Button.enabled = enable;
    }
    #endregion

    #region Call Back Functions

    public void RefreshHightLuckyGaiLv(string text)
    {
        Hight.RefreshLuckyGaiLv(text);
    }
    public void RefreshLowLuckyGaiLv(string text)
    {
        Low.RefreshLuckyGaiLv(text);
    }

    public void SetHightLuckyIsGot(bool isGot)
    {
        Hight.SetLuckyIsGot(isGot);
    }

    public void SetLowLuckyIsGot(bool isGot)
    {
        Low.SetLuckyIsGot(isGot);
    }


    #endregion

}
