/*
 * Shows the currency cost on the decompose button and turns the label red when the player's coins
 * can't cover that cost.
 */
using UnityEngine;
using BrireRel;

public class FenJieFuncButtonView : UISprLabView
{
    private JinxUserInfoService m_mgrUserInfo => JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService();
    private Color32 HuoBiBuChongZhu;
    private Color32 HuoBiBuZhu = new Color32(255,3,3,255);

    [SerializeField]
    private UILabel _huodeBitBShuLiang;

	protected override void DoInitialize()
	{
        // The label's starting color is kept as the color for a cost the player can afford.
        HuoBiBuChongZhu = Lable.color;
	}

	public void SetBitShuLiangLab(int Count)
    {
        _huodeBitBShuLiang.SetTextEx(Count);
    }
   


    public override void SetUILabel(int Value)
        {
            base.SetUILabel(Value);

            //刷新可是颜色
            if(JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService().GetCoinCount() < Value)
            {
                Lable.SetColorEx(HuoBiBuZhu);
            }
            else
            {
                Lable.SetColorEx(HuoBiBuChongZhu);
            }
        }
}
