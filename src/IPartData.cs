/*
 * Combines IZBBaseData and ISuiPianData with part fields: IDs, part type, prefab paths, special
 * bone and upload-material flags, and a part to check. Among the members declared here, only
 * ShanZhiHaveBuff and SortIndex are settable.
 */
using UnityEngine;

public interface IPartData:IZBBaseData,ISuiPianData
{
    int ShanZhiId { get; }
    ZBPartType PartType { get; }
    int UpgradeGroupId { get; }
    bool ShanZhiHaveBuff { get; set; }
    int SortIndex { get; set; }
    string RoleModelEquipPrefabPath { get; }
    string RoleModelEquipPlusPrefabPath { get; }
    string PartPlusPrefabPath { get; }
    bool CanControllSpecialBone { get; }
    bool IsOpenSpecialBoneMoRenValue { get; }
    bool isSiWa { get; }
    bool CanUploadImageChangeMate {get;}
    string CanChangeUploadImageMateName { get; }
    ZBPartType NeeCheckPart { get; }
    
}
