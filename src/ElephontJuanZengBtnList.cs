/*
 * Wires the four JuanZeng buttons to one success callback. The ad button needs no purchase id,
 * while each paid button gets its own sale id before its callback is set.
 */
using UnityEngine;

public class ElephontJuanZengBtnList : MonoBehaviour
{
	[SerializeField] ElephontJuanZengAdBtn btn1;
	[SerializeField] ElephontJuanZengBtn btn2;
	[SerializeField] ElephontJuanZengBtn btn3;
	[SerializeField] ElephontJuanZengBtn btn4;
	#region 外部调用
	public void InitJuanZengBtn(System.Action OnBuyJuanZengSuccess)
	{
		btn1.SetOnBuySuccessCallback(OnBuyJuanZengSuccess);
		btn2.InitJuanZengBtn("SALE_DUIHUAN_BOX_0");
		btn2.SetOnBuySuccessCallback(OnBuyJuanZengSuccess);
		btn3.InitJuanZengBtn("SALE_DUIHUAN_BOX_1");
		btn3.SetOnBuySuccessCallback(OnBuyJuanZengSuccess);
		btn4.InitJuanZengBtn("SALE_DUIHUAN_BOX_2");
		btn4.SetOnBuySuccessCallback(OnBuyJuanZengSuccess);
	}
	#endregion
}
