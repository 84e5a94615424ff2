/*
 * Adds an equipment header to a part row, showing the localized name and a bonus percentage.
 * SetEquipmentData fills the header, and ResetItems clears it along with the items.
 */
using UnityEngine;
using BrireRel;

public class ZBRowUIView : ZBPartRowUIView
{
	[SerializeField]
	private UILabel LabEquipmentName;
	[SerializeField]
	private UILabelModel_Int multiple;

	private ShanZhiData equipment;
	public void SetEquipmentData(ShanZhiData equipment)
	{
		this.equipment = equipment;
		LabEquipmentName.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(equipment.EquipmentName));
		multiple.ShowView(true);
		// Scales the fraction to a whole percent, so 0.25 becomes 25 and shows as "+25%".
		multiple.SetValue(Mathf.RoundToInt(equipment.UIFenShuJiaCheng * 100),
			x => string.Format("+{0}%", x));
	}

	/// <summary>
	/// 回收所有配件模型
	/// </summary>
	public override void ResetItems()
	{
		base.ResetItems();
		LabEquipmentName.SetTextEx("");
		multiple.HideView();
	}

    private void ShowMutipletipsCollectEquip()
    {
	    JinxCommonPopup.jinxCommonPopupInstance.ShowMutipleTipsCollcetEquip();
    }
}
