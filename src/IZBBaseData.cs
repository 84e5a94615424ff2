/*
 * Extends ISuiPianData with item data: IDs, prefab path, name, intro, PinJie, star levels, return
 * values and unlock config. Many values are strings with UI-prefixed int or float twins, such as
 * UIHeChengSuiPianCost and UIFenShuJiaCheng. IsOwn and IsTry are settable strings, while
 * IsOwnForSort is a read-only bool.
 */
using UnityEngine;

public interface IZBBaseData:ISuiPianData
{
    string UniqueId { get; }
    string RoleModelEquipPrefabId { get; }
    string PartPrefabPath { get; }
    string PartName { get; }
    string PartIntro { get; }
    ItemPinJie PinJie { get; }
    int UIHeChengSuiPianCost { get; set; }
    int UIReturnXinPian { get; set; }

    string StartStarLevel { get; }
    string TopStarLevel { get; }
    string ReturnXinPian { get; }
    string ReturnYuBi { get; }
    ItemUnlockConfig UnlockConfig { get; }
    string IsOwn { get; set; }
    bool IsOwnForSort { get; }
    string IsTry { get; set; }
    string FenShuJiaCheng { get; set; }
    float UIFenShuJiaCheng { get; set; }

    ZBLocate Locate { get; set; }



}
