/*
 * Switches a depth (Z) correction on or off per equipment part. The same Correction and two
 * offsets go to the part's outline controller and to every special bone cached for the matching
 * PartIndexType. The mapping is YiFu to Top, ShouTao to Gloves, KuZi to Bottom, XieZi to Boots,
 * and FaXing to Hair, the last on FaceMaterialsOutLine. A HashSet records which parts are open:
 * Open adds a part and Reset removes it. CheckIsOpenMaterialsZCorrection reapplies the
 * controller's current values to the bones only for parts in the set. The All variants loop over
 * every ZBPartType value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BrireRel;

/// <summary>
/// 角色的材质描边管理器（Outline）
/// </summary>
public class CharacterMaterialsOutLineController : MonoBehaviour
{
    /// <summary>
    /// Parts whose correction is currently on. Being a set, repeated Open calls record a part once,
    /// and resetting a part never opened changes nothing here.
    /// </summary>
    private HashSet<ZBPartType> OnOpenMaterialsZCorrectionIndex =new HashSet<ZBPartType>();

    [SerializeField] private DesktopRimOutlineController YiFuMaterialsOutLine;
    [SerializeField] private DesktopRimOutlineController ShouMaterialsOutLine;
    [SerializeField] private DesktopRimOutlineController KuZiMaterialsOutLine;
    [SerializeField] private DesktopRimOutlineController XieZiMaterialsOutLine;
    [SerializeField] private DesktopRimOutlineController FaceMaterialsOutLine;

    /// <summary>
    /// Source of the per-part bone lists; each switch asks it for the list matching the part.
    /// </summary>
    [SerializeField] private CharacterSpecialBoneCache BoneCache;





    #region 对外


    /// <summary>
    /// (临时使用，当需要修正时)打开修正,批量
    /// </summary>
    /// <param name="Correction"></param>
    /// <param name="Offset1"> 时使用的偏移基准(相当于向上移动了)</param>
    /// <param name="Offset2"> 使用的偏移基准(相当于向上移动了)</param>
    public void OpenAllMaterialsZCorrection(float Correction = 0f,float Offset1 = 0f, float Offset2 = 0f)
    {
        // Every enum value is visited. Values without a switch case are still added to the open
        // set but change no controller or bone.
        foreach (ZBPartType item in Enum.GetValues(typeof(ZBPartType)))
        {
            OpenMaterialsZCorrection(item, Correction, Offset1, Offset2);
        }
    }

    /// <summary>
    /// 重置所有修正
    /// </summary>
    public void ResetAllMaterialsZCorrection()
    {
        // Unhandled enum values are only removed from the set, with no other effect.
        foreach (ZBPartType item in Enum.GetValues(typeof(ZBPartType)))
        {
            ResetMaterialsZCorrection(item);
        }
    }

    /// <summary>
    /// 检查部件是否开启修正，如果开启会重置本次的自己的部件值
    /// </summary>
    /// <param name="partType"></param>
    public void CheckIsOpenMaterialsZCorrection(ZBPartType partType)
    {
        // Parts not in the open set are skipped, so their bones keep whatever values they already
        // have.
        if (OnOpenMaterialsZCorrectionIndex.Contains(partType))
        {
            List<SpecialBone> temp = null;
            DesktopRimOutlineController.CorrectionValue tempValue = null;
            switch (partType)
            {
                case ZBPartType.YiFu:
                    // ResetZCorrectionToCurValue returns the controller's correction values, which
                    // are then copied onto the part's bones. This keeps the bones matched to the
                    // outline controller.
                    tempValue = YiFuMaterialsOutLine.ResetZCorrectionToCurValue();
                    temp = BoneCache.GetSpecialBoneCache(PartIndexType.Top);
                    break;
                case ZBPartType.ShouTao:
                    tempValue = ShouMaterialsOutLine.ResetZCorrectionToCurValue();
                    temp = BoneCache.GetSpecialBoneCache(PartIndexType.Gloves);
                    break;
                case ZBPartType.KuZi:
                    tempValue = KuZiMaterialsOutLine.ResetZCorrectionToCurValue();
                    temp = BoneCache.GetSpecialBoneCache(PartIndexType.Bottom);
                    break;
                case ZBPartType.XieZi:
                    tempValue = XieZiMaterialsOutLine.ResetZCorrectionToCurValue();
                    temp = BoneCache.GetSpecialBoneCache(PartIndexType.Boots);
                    break;
                case ZBPartType.FaXing:
                    tempValue = FaceMaterialsOutLine.ResetZCorrectionToCurValue();
                    temp = BoneCache.GetSpecialBoneCache(PartIndexType.Hair);
                    break;
                default:
                    break;
            }
            // tempValue is read only when temp is non-null, which happens only in the five handled
            // cases, where tempValue was also set.
            if (temp!=null)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    temp[i].OpenZCorrection(tempValue.Correction,tempValue.Offset1,tempValue.Offset2);
                }
            }
        }
    }

    /// <summary>
    /// (临时使用，当需要修正时)打开修正
    /// </summary>
    /// <param name="partType"></param>
    public void OpenMaterialsZCorrection(ZBPartType partType, float Correction = 0f, float Offset1 = 0f, float Offset2 = 0f)
    {
        // The part is recorded before the switch, so even an unhandled part type counts as open.
        OnOpenMaterialsZCorrectionIndex.Add(partType);
        List<SpecialBone> temp=null;
        switch (partType)
        {
            case ZBPartType.YiFu:
                YiFuMaterialsOutLine.OpenZCorrection(Correction, Offset1, Offset2);
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Top);
                break;
            case ZBPartType.ShouTao:
                ShouMaterialsOutLine.OpenZCorrection(Correction, Offset1, Offset2);
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Gloves);
                break;
            case ZBPartType.KuZi:
                KuZiMaterialsOutLine.OpenZCorrection(Correction, Offset1, Offset2);
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Bottom);
                break;
            case ZBPartType.XieZi:
                XieZiMaterialsOutLine.OpenZCorrection(Correction, Offset1, Offset2);
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Boots);
                break;
            case ZBPartType.FaXing:
                FaceMaterialsOutLine.OpenZCorrection(Correction, Offset1, Offset2);
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Hair);
                break;
            default:
                break;
        }
        // Bones get the same three values as the outline. For example,
        // OpenMaterialsZCorrection(KuZi, 0.5f) sets Correction 0.5 with offsets 0 on
        // KuZiMaterialsOutLine and on every Bottom bone.
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; i++)
            {
                temp[i].OpenZCorrection(Correction, Offset1, Offset2);
            }
        }
    }

    /// <summary>
    /// 重置修正
    /// </summary>
    /// <param name="partType"></param>
    public void ResetMaterialsZCorrection(ZBPartType partType)
    {
        // The part is removed first, so a later CheckIsOpenMaterialsZCorrection for it does
        // nothing until Open is called again.
        OnOpenMaterialsZCorrectionIndex.Remove(partType);
        List<SpecialBone> temp = null;
        switch (partType)
        {
            case ZBPartType.YiFu:
                YiFuMaterialsOutLine.ResetZCorrection();
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Top);
                break;
            case ZBPartType.ShouTao:
                ShouMaterialsOutLine.ResetZCorrection();
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Gloves);
                break;
            case ZBPartType.KuZi:
                KuZiMaterialsOutLine.ResetZCorrection();
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Bottom);
                break;
            case ZBPartType.XieZi:
                XieZiMaterialsOutLine.ResetZCorrection();
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Boots);
                break;
            case ZBPartType.FaXing:
                FaceMaterialsOutLine.ResetZCorrection();
                temp = BoneCache.GetSpecialBoneCache(PartIndexType.Hair);
                break;
            default:
                break;
        }
        if (temp != null)
        {
            for (int i = 0; i < temp.Count; i++)
            {
                // Bones are reset together with the controller, so none keep the old correction.
                temp[i].ResetZCorrection();
            }
        }
    }


    #endregion
}
